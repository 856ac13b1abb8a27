/*
 * One row of the reserve service list. In Start it localizes the cost title and wires the Btn_fire
 * child of Line2 to open the firing-troops popup, passing this row.
 */
using proto.new_message;
using UnityEngine;

public class reserveService_Item : MonoBehaviour
{


    internal army_num_info Info;


    public UILabel ForceTypeName;
    public UILabel DefTypeTitle;

    public UILabel consumeTitle;// 花费
    public UILabel CountLable;
    public UILabel consumeShow;
    public UISprite Icon;

    public UILabel reserveServiceShow;

    public GameObject Line1;
    public GameObject Line2;

    private Transform btnFire;

    void Start()
    {
        this.consumeTitle.text = I18N.T("resources_info_3");
        // FindChild returns null without a Btn_fire child, and the next line then throws.
        btnFire = Line2.transform.FindChild("Btn_fire");
        UIEventListener.Get(btnFire.gameObject).onClick = ClickFire;
    }

    private void ClickFire(GameObject go)
    {
        UIMgr.Instance.Open(EUIPage.UI_Firing_Troops_POP, this);
    }

    void Update()
    {
    }
}
