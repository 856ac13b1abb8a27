/*
 * Forwards each FenvebexBase operation on Android to a Java method on the current Unity player
 * activity, usually one with the same name. CallMethod and CallMethodWithReturnString look the
 * activity up again from UnityPlayer's static currentActivity field on every call, then invoke the
 * named method with or without arguments. Only GetDeviceInfo brings a result back from Java.
 * GetIAP and GetPayTable return fixed strings without touching Java, and Init does nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class AndroidFenvebex: FenvebexBase
{


    private void CallMethod(string methodName, params object[] args)
    {
        var unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        var activity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        // A null or empty args array goes to the Call overload that takes no Java arguments.
        if (args!=null&&args.Length>0)
        {
        activity.Call(methodName, args);
        }
        else
        {
            activity.Call(methodName);
        }
    }

    private string CallMethodWithReturnString(string methodName, params object[] args)
    {
        var unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        var activity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        if (args != null && args.Length > 0)
        {
            // Call<string> converts the Java method's returned String into the C# string this
            // helper returns.
            return activity.Call<string>(methodName, args);
        }
        else
        {
            return activity.Call<string>(methodName);
        }
    }

	//0初始化
	public override void Init(List<string> ids)
	{
	}

    public override void LoginGuest()
    {
        CallMethod("Login");
    }

    public override void ShowQuarorioSwitchAccountView()
    {
        CallMethod("SwitchAccountView");
    }

    public override void LogOut()
    {
        CallMethod("LogOut");
    }

    //6绑定
    public override void Bind(FenvebexBindType bindType)
    {
        // The enum is sent as its integer value, so the Java Bind method receives an int.
        CallMethod("Bind", (int)bindType);
    }

    //1发统计事件
	public override void SendEvent(FenvebexEventType eventName, string[] values,string token)
	{
		// The values are joined into one comma-separated string, so {"a","b"} becomes "a,b";
		// string.Join throws if values is null.
		CallMethod("SendEvent",GetEventTypeString(eventName),string.Join(",",values),token);
	}
    
    public override void ShowHelpShiftFAQ(Dictionary<FenvebexHelpMeta, string> metas, List<FenvebexHelpTag> tags)
    {
		// Both collections are flattened to text by the base class, and the logged strings are
		// exactly what Java receives.
		var meta = GetStringBuilder(metas).ToString();
		var tag = GetStringBuilder(tags).ToString();
		Log.D("meta:"+meta);
        Log.D("tag:"+tag);
        CallMethod("ShowHelpShiftFAQ", meta, tag);
    }

	//18网页
	public override void ShowWebView(string url)
	{
		CallMethod("ShowWebView",url);
	}

	//26取得设备信息
	public override string GetDeviceInfo()
	{
		return CallMethodWithReturnString("GetDeviceInfo");
	}

    //24支付
    public override void Pay(string id,string ext)
    {
        CallMethod("Pay", id,ext);

    }

    public override void RePay(string ext)
    {
        CallMethod("RePay",ext);
    }

	public override void GetFbName()
	{
        CallMethod("GetFbName");
	}

	public override void GetGcName()
    {
        CallMethod("GetGcName");
    }

    public override string GetIAP()
    {
        // Constant result; no platform call is made.
        return "IAP";
    }

	public override string GetPayTable()
	{
		return "gold_pay_point_google";
	}
}
