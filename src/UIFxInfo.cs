using UnityEngine;

/// <summary>One floating reward effect over a building.</summary>
public class UIFxInfo
{
    public GameObject obj;
    public int type;
    public int value;

    public UIFxInfo(GameObject obj, int type, int value)
    {
        this.obj = obj;
        this.type = type;
        this.value = value;
    }
}
