/*
 * Declares the SDK surface that each platform class implements. It also gives helpers that turn
 * event kinds, help metadata and help tags into the strings passed on.
 */
using System.Collections.Generic;
using System.Text;

public enum FenvebexBindType
{
    Facebook,
    GameCenter,
    Google,
}

public enum FenvebexEventType
{
    Login,
    Register,
    Pay,
}

public enum FenvebexHelpMeta
{
    UserId,
    ServerId,
}

public enum FenvebexHelpTag
{
    Pay,
    Account,
}

/// <summary>
/// The platform SDK as the game sees it; each platform overrides every call.
/// </summary>
public abstract class FenvebexBase
{
    public abstract void Init(List<string> ids);
    public abstract void LoginGuest();
    public abstract void ShowQuarorioSwitchAccountView();
    public abstract void LogOut();
    public abstract void Bind(FenvebexBindType bindType);
    public abstract void SendEvent(FenvebexEventType eventName, string[] values, string token);
    public abstract void ShowHelpShiftFAQ(Dictionary<FenvebexHelpMeta, string> metas, List<FenvebexHelpTag> tags);
    public abstract void ShowWebView(string url);
    public abstract string GetDeviceInfo();
    public abstract void Pay(string id, string ext);
    public abstract void RePay(string ext);
    public abstract void GetFbName();
    public abstract void GetGcName();
    public abstract string GetIAP();
    public abstract string GetPayTable();

    /// <summary>
    /// The enum member's name, so FenvebexEventType.Pay gives "Pay".
    /// </summary>
    protected string GetEventTypeString(FenvebexEventType eventType)
    {
        return eventType.ToString();
    }

    /// <summary>"key=value" pairs joined with commas.</summary>
    protected StringBuilder GetStringBuilder(Dictionary<FenvebexHelpMeta, string> metas)
    {
        StringBuilder sb = new StringBuilder();
        foreach (var item in metas)
        {
            // A comma is prepended only once the builder holds text. {UserId: "7", ServerId: "2"}
            // gives "UserId=7,ServerId=2", and an empty dictionary gives an empty builder.
            sb.Append(sb.Length > 0 ? "," : "").Append(item.Key).Append('=').Append(item.Value);
        }
        return sb;
    }

    protected StringBuilder GetStringBuilder(List<FenvebexHelpTag> tags)
    {
        // Tags are joined by their enum names: [Pay, Account] gives "Pay,Account".
        return new StringBuilder(string.Join(",", tags));
    }
}
