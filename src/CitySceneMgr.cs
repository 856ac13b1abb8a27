using UnityEngine;

/// <summary>
/// The city scene; its children are the city's buildings, named by id.
/// </summary>
public class CitySceneMgr : MonoBehaviour
{
    private static CitySceneMgr m_Instance;

    public static CitySceneMgr Instance
    {
        get { return m_Instance; }
    }

    void Awake()
    {
        m_Instance = this;
    }

    public GameObject GetCityLandObj(int id)
    {
        Transform land = transform.FindChild(id.ToString());
        return land == null ? null : land.gameObject;
    }

    public void SetBuildLvUpEffect(int id)
    {
        new GameObject("BuildLvUpEffect").transform.SetParent(GetCityLandObj(id).transform);
    }
}
