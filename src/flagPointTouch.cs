/*
 * Opens the reserve service page when a press on the object named flagPoint is released over it.
 * OnMouseDown arms Istouch. OnMouseDrag clears it when a ray from the main camera hits nothing or
 * another object. OnMouseUp casts again and also requires the city scene and the UI camera's own
 * object as NGUI's hovered object.
 */
using UnityEngine;

public class flagPointTouch : MonoBehaviour {


    public void OnMouseDown()
    {
        Istouch = true;
    }
    private bool Istouch;

    public void OnMouseDrag()
    {

        if (false == Istouch)
        {
            return;
        }

        //射线
        Ray ray = GameMgr.Instance.m_mainCamera.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit))
        {
             if (hit.collider.gameObject.name != "flagPoint")
             {
                 Istouch = false;
             }

        }
        else
        {
            Istouch = false;
        }



    }

    public void OnMouseUp()
    {
        if (false == Istouch)
        {
            return;
        }



        //射线
        Ray ray = GameMgr.Instance.m_mainCamera.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;

        if (Physics.Raycast(ray, out hit) && hit.collider.gameObject.name == "flagPoint" && SceneMgr.Instance.Cur_Scene == Scene_Type.Scene_City && UICamera.hoveredObject == UICamera.mainCamera.gameObject)
        {
            UIMgr.Instance.Open(EUIPage.UI_ReserveService, null);
            // The state reset must come before the request, because the response marks call-ups
            // only for castle IDs already in the state map.
            reserveServiceMgr.Instance.SetCallupingState();
            reserveServiceMgr.Instance.c2s_get_ReserveService_request();


        }





    }




}
