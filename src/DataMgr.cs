/*
 * Holds the player's shared data: user, castles and city timers; AddCityTimeQueue appends without
 * checking for duplicates.
 */
using System.Collections.Generic;

public class DataMgr : Singleton<DataMgr>
{
    public UserData UserData = new UserData();
    public List<UserCastleInfo> CastlesInfo = new List<UserCastleInfo>();
    public List<BarInfo> CityTimeQueue = new List<BarInfo>();

    public void AddCityTimeQueue(BarInfo info)
    {
        CityTimeQueue.Add(info);
    }
}
