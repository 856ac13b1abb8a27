/*
 * Holds reserve troop data and per-city army totals for the reserve service page and exchanges
 * them with the game server. Awake publishes the singleton and subscribes to
 * EventSysteam.UpdataRsUI, which OnDestroy removes. A refresh runs in this order:
 * SetCallupingState() resets the call-up flags for each castle, c2s_get_ReserveService_request
 * fetches the reserves, the per-city limits and the running call-ups, and its response chains into
 * the all-city army and trap request, whose response rebuilds the per-city totals and raises the
 * army info event. c2s_callup_request starts a call-up and, on success, updates the same state and
 * raises the call-up event. ResSerInst must run before the GetArmy lookups.
 */
using System.Collections.Generic;
using proto.new_message;
using UnityEngine;

public class reserveServiceMgr : MonoBehaviour
{


    /// <summary>
    /// Replaced as a whole by each reserve service response and by each successful call-up
    /// response, and ReserveServiceAllNum is then recomputed as the sum of all_count.
    /// </summary>
    public List<army_num_info> ReserveService_list = new List<army_num_info>();

    /// <summary>
    /// These five maps are keyed by city_id and are cleared and rebuilt together by the all-city
    /// army response.
    /// </summary>
    public Dictionary<int, AllCity_army_Info> AllCity_army_InfoByCityID = new Dictionary<int, AllCity_army_Info>();
    /// <summary>
    /// Sum of normal_count over the city's army groups.
    /// </summary>
    public Dictionary<int, int> AllCity_army_InCity = new Dictionary<int, int>();
    /// <summary>
    /// Sum of all_count over the city's army groups.
    /// </summary>
    public Dictionary<int, int> AllCity_army_CountByCityID = new Dictionary<int, int>();

    /// <summary>
    /// Sum of all_count over the city's trap groups.
    /// </summary>
    public Dictionary<int, int> AllCity_Trap_CountByCityID = new Dictionary<int, int>();

    /// <summary>
    /// Sum of hurt_count over the city's army groups.
    /// </summary>
    public Dictionary<int, int> AllCity_hurt_count_CountByCityID = new Dictionary<int, int>();

    private static reserveServiceMgr Inst;

  




    public uint ReserveServiceAllNum;


    public static reserveServiceMgr Instance
    {
        get { return Inst; }
    }


    /// <summary>
    /// Army lists currently being called up, by city_id; filled from the reserve service response
    /// and from successful call-ups.
    /// </summary>
    public Dictionary<int, List<army_num_info>> CallUpIngGroup = new Dictionary<int, List<army_num_info>>();

    /// <summary>
    /// Keyed by castle GUID. Only the parameterless SetCallupingState creates keys, and the
    /// overload that takes a city ID only changes existing ones.
    /// </summary>
    public Dictionary<uint, bool> IsCalluping_State_Group = new Dictionary<uint, bool>();

    /// <summary>
    /// The call-up maxvalue for each city, from the reserve service response.
    /// </summary>
    public Dictionary<int, int> G_maxValueByCity = new Dictionary<int, int>();

    public bool IsTraingComeIn;


    void Awake()
    {
        Inst = this;


        EventSysteam.UpdataRsUI += UpdataRsUIFunc;
    }


    public void OnDestroy()
    {


        EventSysteam.UpdataRsUI -= UpdataRsUIFunc;
    }

    /// <summary>
    /// Closes and reopens the page, then runs the same reset-and-request sequence as a release on
    /// flagPoint.
    /// </summary>
    void UpdataRsUIFunc()
    {
        UIMgr.Instance.Close(EUIPage.UI_ReserveService);
        Log.E("通过方式2打开UI_ReserveService！！！！！！！！！！！！！");
        UIMgr.Instance.Open(EUIPage.UI_ReserveService, null);
        reserveServiceMgr.Instance.SetCallupingState();
        reserveServiceMgr.Instance.c2s_get_ReserveService_request();
    }


    public void SetCallupingState(uint CityID, bool IsCallUp)
    {

        // An unknown city ID is only logged, so the flag map must already hold the castle list.
        // Callers cast int city IDs to uint to match the GUID keys.
        if (this.IsCalluping_State_Group.ContainsKey(CityID))
        {

            Debug.LogError("CityID=" + CityID + "             IsCallUp=" + IsCallUp);
            IsCalluping_State_Group[CityID] = IsCallUp;
        }
        else
        {

            Debug.LogError("CityID NO FIND!" + CityID);
        }


    }

    public void SetCallupingState()
    {

        // The map is cleared before Add, which would throw if the castle list held the same GUID
        // twice.
        IsCalluping_State_Group.Clear();

        foreach (UserCastleInfo item in DataMgr.Instance.CastlesInfo)
        {
            IsCalluping_State_Group.Add(item.GUID, false);

        }
    }




    public Dictionary<string, Dictionary<string, string>> ArmTable;


    public void ResSerInst()
    {

        // ArmTable stays null until this runs, and both lookups below index it directly.
        ArmTable = ConfigMgr.Instance.getTable("fight_arms") ;
    }

    public string GetArmyIconRes(int ArmyID)
    {

        string icon = string.Empty;
        // Rows are keyed by the decimal text of the ID, so ArmyID 1001 looks up "1001". A missing
        // row gives an empty string.
        if (ArmTable.ContainsKey(ArmyID.ToString()))
        {
            icon = ArmTable[ArmyID.ToString()]["icon"];
            return icon;

        }
        return icon;

    }

    public string GetArmyTypeName(int ArmyID)
    {


        string IDStr = string.Empty;



        if (ArmTable.ContainsKey(ArmyID.ToString()))
        {
            IDStr = ArmTable[ArmyID.ToString()]["key_name"];
           



            // The row's key_name is localized. A missing row returns the empty string without
            // localizing it.
            return I18N.T(IDStr);
        }
        return IDStr;


    }

    public uint total_time;
    public uint left_time;

    public string GetCitySpriteResStr(int cityLv)
    {
        Debug.Log("===========================cityLv"+ cityLv);
        // "NO FIND" is returned when city_level has no row for the level.
        string icon = "NO FIND";

        if (ConfigMgr.Instance.getTable("city_level").ContainsKey(cityLv.ToString()))
        {
            
            icon = ConfigMgr.Instance.getTable("city_level")[cityLv.ToString()]["icon"]; 

            return icon;



        }
        return icon;
    }


    public void c2s_get_AllCity_army_trap_data_request()
    {
        c2s_get_AllCity_army_trap_data_request _info = new c2s_get_AllCity_army_trap_data_request();

        _info.user_id = DataMgr.Instance.UserData.UserID;
        byte[] msg = Serialize.GetProtocolBuffer(_info);
        NetMgr.Instance.SendMessageToGameSvr(EType.EMSG_C2S_AllCity_army_request, msg, s2c_get_AllCity_army_trap_data_response);



    }

    public void s2c_get_AllCity_army_trap_data_response(byte[] msg)
    {


        s2c_get_AllCity_army_trap_data_response res = Serialize.Gamelogic_Deserialize<s2c_get_AllCity_army_trap_data_response>(msg);
        // An empty army_list leaves every per-city map as it was and raises no event.
        if (res.army_list.Count > 0)
        {


            AllCity_army_InfoByCityID.Clear();
            AllCity_army_InCity.Clear();
            AllCity_army_CountByCityID.Clear();
            AllCity_Trap_CountByCityID.Clear();
            AllCity_hurt_count_CountByCityID.Clear();
            foreach (var item in res.army_list)
            {
                // Add throws if one response lists the same city_id twice.
                AllCity_army_InfoByCityID.Add(item.city_id, item);

                int AllCity_armyNum = 0;


                int AllTrap_num = 0;

                int NomalArmy_num = 0;

                int AllCity_hurt_count = 0;
                // Example: army groups with all_count 10 and 5, hurt_count 2 and 0, and
                // normal_count 8 and 5 give army 15, hurt 2 and in-city 13.
                foreach (var city_item in item.army_InfoGroup)
                {

                    AllCity_armyNum = AllCity_armyNum + city_item.all_count;
                    AllCity_hurt_count = AllCity_hurt_count + city_item.hurt_count;
                    NomalArmy_num = NomalArmy_num + city_item.normal_count;
                }

                foreach (var trap_item in item.trap_InfoGroup)
                {


                    AllTrap_num = AllTrap_num + trap_item.all_count;
                }


                AllCity_army_CountByCityID.Add(item.city_id, AllCity_armyNum);
                AllCity_Trap_CountByCityID.Add(item.city_id, AllTrap_num);


                AllCity_hurt_count_CountByCityID.Add(item.city_id, AllCity_hurt_count);

                AllCity_army_InCity.Add(item.city_id, NomalArmy_num);

            }


            // The event argument depends on armygather's flag for completed training.
            if (armygather.Instance.p_TrainIngIscomplete == true)
            {
                EventSysteam.RaiseArmyInfo_Response(internal_operate_type.internal_operate_type_create_army);
            }
            else
            {
                EventSysteam.RaiseArmyInfo_Response(internal_operate_type.internal_operate_type_none);
            }
          


        }



    }





    /// <summary>
    /// Its reply then chains into the all-city army request.
    /// </summary>
    public void c2s_get_ReserveService_request()
    {

        c2s_get_ReserveService_request _info = new c2s_get_ReserveService_request();

        _info.user_id = DataMgr.Instance.UserData.UserID;
        byte[] msg = Serialize.GetProtocolBuffer(_info);
        NetMgr.Instance.SendMessageToGameSvr(EType.EMSG_C2S_GET_RESERVESERVICE_REQUEST, msg, s2c_get_ReserveService_response);


    }


    void s2c_get_ReserveService_response(byte[] msg)
    {
        s2c_get_ReserveService_response res = Serialize.Gamelogic_Deserialize<s2c_get_ReserveService_response>(msg);

        ReserveService_list.Clear();

        ReserveService_list.AddRange(res.reserveservice_list);

        // The total is rebuilt from zero; reserves of 20 and 30 give 50.
        ReserveServiceAllNum = 0;
        foreach (var item in ReserveService_list)
        {

            ReserveServiceAllNum = ReserveServiceAllNum + (uint)item.all_count;
        }



        G_maxValueByCity.Clear();
        foreach (var item in res.callupmaxvalue_group)
        {
            G_maxValueByCity.Add(item.city_id, (int)item.maxvalue);
        }

        CallUpIngGroup.Clear();
        foreach (var item in res.calluping_group)
        {
            CallUpIngGroup.Add(item.city_id, item.army_InfoGroup);
            // Each city with a running call-up is flagged true, which needs its key from the
            // earlier state reset.
            SetCallupingState((uint)item.city_id,true);

        }

        // The all-city request is sent only after this reply is processed, so the army totals
        // refresh after the reserve data.
        c2s_get_AllCity_army_trap_data_request();

    }




    public void c2s_callup_request(int cityID, List<army_num_info> ReserveService_list)
    {

        c2s_callup_request _info = new c2s_callup_request();

        _info.city_id = cityID;
        // The caller's list is copied into the message; the parameter hides the field of the same
        // name.
        _info.reserveservice_list.AddRange(ReserveService_list);

        byte[] msg = Serialize.GetProtocolBuffer(_info);

        NetMgr.Instance.SendMessageToGameSvr(EType.EMSG_C2S_CALLUP_REQUEST, msg, s2c_callup_response);
        Debug.LogError("请求征召！");



    }

    void s2c_callup_response(byte[] msg)
    {
        s2c_callup_response res = Serialize.Gamelogic_Deserialize<s2c_callup_response>(msg);

        // error_id 0 means success, and any other value only shows a popup with that error id
        // while leaving all state unchanged.
        if (res.error_id == 0)
        {
            Debug.LogError("请求征召返回，error_id == 0！");
            total_time = res.total_time;
            left_time = res.left_time;
            // Queues a Recruit_Army timer for the city that lasts total_time seconds.
            BarInfo info = new BarInfo(TimeQueueType.Recruit_Army, 43212,(uint)res.city_id);
            info.Seconds = (int)res.total_time;
            DataMgr.Instance.AddCityTimeQueue(info);
            // An existing city's list object is reused and refilled, while a new city stores the
            // response's list itself.
            if (CallUpIngGroup.ContainsKey(res.city_id))
            {
                CallUpIngGroup[res.city_id].Clear();
                CallUpIngGroup[res.city_id].AddRange(res.calluping_group);
            }
            else
            {

                CallUpIngGroup.Add(res.city_id, res.calluping_group);
            }


            foreach (var item in res.calluping_group)
            {
                Debug.LogError("正在征召的数据" + item.config_id + "  num=" + item.all_count);
            }

            // Reserves and their total are recomputed exactly as in the reserve service response.
            ReserveService_list.Clear();

            ReserveService_list.AddRange(res.reserveservice_list);

            ReserveServiceAllNum = 0;
            foreach (var item in ReserveService_list)
            {

                ReserveServiceAllNum = ReserveServiceAllNum + (uint)item.all_count;
            }


            foreach (var item in res.reserveservice_list)
            {
                Debug.LogError("当前预备役数据" + item.config_id + "  num=" + item.all_count);
            }

            //更新当前这个城的状态为征召中···
            SetCallupingState((uint)res.city_id, true);


            // Raised only after the lists, the total and the call-up flag are updated.
            EventSysteam.Raise_callup_response();
        }

        else
        {

            UIMgr.Instance.PopupDialog(null, res.error_id);
        }




    }






}
