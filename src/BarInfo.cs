/// <summary>
/// A timer entry for a city: its kind, an id, the city and a Seconds count that the constructor
/// leaves at zero.
/// </summary>
public enum TimeQueueType
{
    Recruit_Army,
}

/// <summary>A city timer.</summary>
public class BarInfo
{
    public TimeQueueType Type;
    public int ID;
    public uint CityID;
    public int Seconds;

    public BarInfo(TimeQueueType type, int id, uint cityId)
    {
        Type = type;
        ID = id;
        CityID = cityId;
    }
}
