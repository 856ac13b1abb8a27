/*
 * Static events for the reserve screen. Each Raise method checks for null first, since invoking an
 * event with no subscribers would throw. Handlers stay subscribed for the whole process.
 */
using System;
using proto.new_message;

public static class EventSysteam
{
    public static event Action UpdataRsUI;
    public static event Action<internal_operate_type> ArmyInfo_Response;
    public static event Action callup_response;

    public static void RaiseUpdataRsUI()
    {
        if (UpdataRsUI != null)
        {
            UpdataRsUI();
        }
    }

    public static void RaiseArmyInfo_Response(internal_operate_type type)
    {
        if (ArmyInfo_Response != null)
        {
            ArmyInfo_Response(type);
        }
    }

    public static void Raise_callup_response()
    {
        if (callup_response != null)
        {
            callup_response();
        }
    }
}
