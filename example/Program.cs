/*
 * Runs the reserve screen flow in one process. BuildCity fills a local GameServer with the
 * player's state, makes the cameras, the manager object and a flag collider, and sends Start.
 * TapFlag replays a press, drag and release on the flag. Main then prints what UIMgr and
 * reserveServiceMgr hold. The server must exist before Start, because GameMgr.Start connects to
 * the same server_port from setting row 1.
 */
using System.Collections.Generic;
using System.Linq;
using proto.new_message;
using UnityEngine;

/// <summary>
/// The start. Plays the engine's part and no more: starts the game server stand-in on the setting
/// table's port, builds the city scene, sends Start, taps the flag and prints what the reserve
/// screen has to show.
/// </summary>
public static class Program
{
    public static readonly Vector3 FlagPosition = new Vector3(100, 80, 0);
    public static GameServer Server;

    /// <summary>Gives the server a few troops and cities, builds the city scene and starts it.</summary>
    public static GameObject BuildCity()
    {
        // The server is created only once per process, since a second listener on the same port
        // would fail to bind. The collections below are replaced on every call.
        if (Server == null)
        {
            Server = new GameServer(int.Parse(ConfigMgr.Instance.getLine(1, "setting")["server_port"]));
        }
        // The reserve holds 500 troops: 300 of type 1001 and 200 of type 1002. City 501 may call
        // up 200 and city 502 may call up 100, and 501 already has 40 of type 1002 being called
        // up.
        Server.Reserve = new List<army_num_info> { Troops(1001, 300, 0), Troops(1002, 200, 0) };
        Server.CallupCaps = new Dictionary<int, uint> { { 501, 200 }, { 502, 100 } };
        Server.Calluping = new Dictionary<int, List<army_num_info>> { { 501, new List<army_num_info> { Troops(1002, 40, 0) } } };
        Server.Cities = new Dictionary<int, AllCity_army_Info>
        {
            { 501, City(501, new[] { Troops(1001, 100, 10), Troops(1002, 50, 0) }, new[] { Troops(2001, 20, 0) }) },
            { 502, City(502, new[] { Troops(1001, 30, 5) }, new army_num_info[0]) },
        };

        Camera.main = new GameObject("Main Camera").AddComponent<Camera>();
        UICamera.mainCamera = new GameObject("UI Camera").AddComponent<Camera>();
        UICamera.hoveredObject = UICamera.mainCamera.gameObject;
        GameObject game = new GameObject("GameMgr");
        game.AddComponent<GameMgr>();
        game.AddComponent<ResourceMgr>();
        game.AddComponent<reserveServiceMgr>();
        GameObject flag = new GameObject("flagPoint");
        // BoxCollider's Awake adds the collider to the list that Physics.Raycast searches. With
        // size 40 by 60 around (100, 80), a point hits when x is 80 to 120 and y is 50 to 110.
        BoxCollider box = flag.AddComponent<BoxCollider>();
        box.center = FlagPosition;
        box.size = new Vector3(40, 60, 1);
        flag.AddComponent<flagPointTouch>();
        // Runs Start on each component that declares one, in the order they were added, so
        // GameMgr's Start comes first.
        game.SendMessage("Start");
        return flag;
    }

    /// <summary>Presses the mouse on the flag, drags it over a point and releases it on the flag.</summary>
    public static void TapFlag(GameObject flag, Vector3 dragPosition)
    {
        // Each message is preceded by the pointer position for that event. Main drags onto
        // FlagPosition itself, so the pointer never leaves the flag.
        Input.mousePosition = FlagPosition;
        flag.SendMessage("OnMouseDown");
        Input.mousePosition = dragPosition;
        flag.SendMessage("OnMouseDrag");
        Input.mousePosition = FlagPosition;
        flag.SendMessage("OnMouseUp");
    }

    private static army_num_info Troops(int configId, int count, int hurt)
    {
        // normal_count is what remains after the wounded: Troops(1001, 100, 10) gives 100 in all,
        // 90 normal and 10 hurt.
        return new army_num_info { config_id = configId, all_count = count, normal_count = count - hurt, hurt_count = hurt };
    }

    private static AllCity_army_Info City(int cityId, army_num_info[] armies, army_num_info[] traps)
    {
        AllCity_army_Info city = new AllCity_army_Info { city_id = cityId };
        city.army_InfoGroup.AddRange(armies);
        city.trap_InfoGroup.AddRange(traps);
        return city;
    }

    static void Main()
    {
        GameObject flag = BuildCity();
        TapFlag(flag, FlagPosition);
        reserveServiceMgr rs = reserveServiceMgr.Instance;
        Debug.Log("UI_ReserveService open: " + (UIMgr.Instance.GetPage(EUIPage.UI_ReserveService) != null));
        Debug.Log("Reserve troops: " + rs.ReserveServiceAllNum);
        foreach (army_num_info item in rs.ReserveService_list)
        {
            Debug.Log("  " + rs.GetArmyTypeName(item.config_id) + " (" + rs.GetArmyIconRes(item.config_id) + "): " + item.all_count);
        }
        foreach (int city in rs.AllCity_army_CountByCityID.Keys)
        {
            // A city with no call-up entry counts as 0 being called up instead of failing the
            // lookup.
            List<army_num_info> callup = rs.CallUpIngGroup.ContainsKey(city) ? rs.CallUpIngGroup[city] : new List<army_num_info>();
            // IsCalluping_State_Group is keyed by uint, hence the cast.
            Debug.Log("City " + city + ": call-up cap " + rs.G_maxValueByCity[city] + ", calling up " + rs.IsCalluping_State_Group[(uint)city]
                + " (" + callup.Sum(item => item.all_count) + "), armies " + rs.AllCity_army_CountByCityID[city]
                + ", traps " + rs.AllCity_Trap_CountByCityID[city] + ", wounded " + rs.AllCity_hurt_count_CountByCityID[city]
                + ", in city " + rs.AllCity_army_InCity[city]);
        }
    }
}
