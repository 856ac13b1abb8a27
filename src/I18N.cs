using System.Collections.Generic;

public static class I18N
{
    /// <summary>The language table's text for the key, else the key itself.</summary>
    public static string T(string key)
    {
        Dictionary<string, Dictionary<string, string>> language = ConfigMgr.Instance.getTable("language");
        return language.ContainsKey(key) ? language[key]["text"] : key;
    }
}
