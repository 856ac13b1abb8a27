// Stand-in for NGUI: the widgets, the event listener and the UI camera that the game's scripts use.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text;
}

public class UISprite : MonoBehaviour
{
}

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public VoidDelegate onClick;

    public static UIEventListener Get(GameObject go)
    {
        return go.GetComponent<UIEventListener>() ?? go.AddComponent<UIEventListener>();
    }

    /// <summary>Sent by NGUI when the object is clicked.</summary>
    void OnClick()
    {
        if (onClick != null)
        {
            onClick(gameObject);
        }
    }
}

public class UICamera : MonoBehaviour
{
    public static GameObject hoveredObject;
    public static Camera mainCamera;
}
