using System.Collections.Generic;

/// <summary>
/// One reward popup: type 1 rewards, 2 city level, 3 player level.
/// </summary>
public class RewardUIData
{
    public int rType;
    public int rOprValue;
    public List<RewardItem> rItemList = new List<RewardItem>();

    public RewardUIData(int type)
    {
        rType = type;
    }
}
