/// <summary>
/// Reward popup lines. Word and CityAttr items are made by kind, and server rewards by type, id and
/// count. The remaining fields are set afterwards, and server rewards keep Word, the enum's
/// default.
/// </summary>
public enum RewardItemType
{
    Word,
    CityAttr,
}

public class RewardItem
{
    public RewardItemType rItemType;
    public int rRewardType;
    public int rItemID;
    public int rItemCount;
    public string rWordValue;
    public string iconName;
    public bool IsItem;
    public string des;

    public RewardItem(RewardItemType type)
    {
        rItemType = type;
    }

    public RewardItem(int type, int id, int value)
    {
        rRewardType = type;
        rItemID = id;
        rItemCount = value;
    }
}
