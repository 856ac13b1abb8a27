using System.Collections.Generic;
using UnityEngine;

public enum EUIPage
{
    UI_Reward,
    UI_ReserveService,
    UI_Firing_Troops_POP,
    UI_Dialog,
}

/// <summary>
/// Keeps each open page, an object named after it, with the data that it shows.
/// </summary>
public class UIMgr : Singleton<UIMgr>
{
    private Dictionary<EUIPage, GameObject> m_Pages = new Dictionary<EUIPage, GameObject>();
    public Dictionary<EUIPage, object> PageData = new Dictionary<EUIPage, object>();

    public void Open(EUIPage page, object data)
    {
        m_Pages[page] = new GameObject(page.ToString());
        PageData[page] = data;
    }

    public GameObject GetPage(EUIPage page)
    {
        GameObject go;
        m_Pages.TryGetValue(page, out go);
        return go;
    }

    public void Close(EUIPage page)
    {
        m_Pages.Remove(page);
        PageData.Remove(page);
    }

    /// <summary>Opens the dialog page with the error's text from the language table.</summary>
    public void PopupDialog(string first, int errorId)
    {
        Open(EUIPage.UI_Dialog, I18N.T("error_" + errorId));
    }
}
