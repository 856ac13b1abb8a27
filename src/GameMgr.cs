/*
 * Boots the game in a fixed order. Start first reads the player id and castle list from setting
 * row 1, then connects to the server. Only after that come the reserve setup, the flag assets and
 * the switch to the city scene. The connection is made before anything sends through NetMgr, whose
 * reader and writer are set only in Connect.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The start: reads the setting table, connects to the game server and enters the city.
/// </summary>
public class GameMgr : MonoBehaviour
{
    private static GameMgr m_Instance;

    public static GameMgr Instance
    {
        get { return m_Instance; }
    }

    public Camera m_mainCamera;

    void Awake()
    {
        m_Instance = this;
    }

    void Start()
    {
        m_mainCamera = Camera.main;
        Dictionary<string, string> setting = ConfigMgr.Instance.getLine(1, "setting");
        DataMgr.Instance.UserData.UserID = uint.Parse(setting["user_id"]);
        DataMgr.Instance.CastlesInfo = new List<UserCastleInfo>();
        // castles is a semicolon list: "11;12" gives two castles, with GUIDs 11 and 12. An empty
        // cell makes uint.Parse throw.
        foreach (string castle in setting["castles"].Split(';'))
        {
            DataMgr.Instance.CastlesInfo.Add(new UserCastleInfo { GUID = uint.Parse(castle) });
        }
        NetMgr.Instance.Connect(setting["server_ip"], int.Parse(setting["server_port"]));
        reserveServiceMgr.Instance.ResSerInst();
        ResourceMgr.Instance.LoadFlagAssets();
        SceneMgr.Instance.Cur_Scene = Scene_Type.Scene_City;
    }
}
