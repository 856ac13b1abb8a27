/// <summary>
/// Reads one column of the union_flag row for the id; a missing row or column throws.
/// </summary>
public static class FGetTableValue
{
    public static string Get_Union_Flag_string(int id, string column)
    {
        return ConfigMgr.Instance.getValue(id, column, "union_flag");
    }
}
