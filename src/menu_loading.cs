/*
 * Shows and hides a loading panel whose image spins while the component updates.
 */
using UnityEngine;

public class menu_loading : MonoBehaviour
{
    public Transform loading_img;
    
    bool m_isActive = false;

    public void Show_Loading()
    {
        Init_Loading();
        Util.Move_Panel(gameObject, true, false);
    }

    void Hide_Loading()
    {
        // Set_Loadint only records the flag in m_isActive.
        Set_Loadint(false);
        Util.Move_Panel(gameObject, false, false);

        if (Application.loadedLevelName == Scene_Type.Game_Main.ToString())
        {
            BaseGame.uigamecontrol.Set_UiActive(gameObject.name, false);
        }
        else if (Application.loadedLevelName == Scene_Type.Menu_Main.ToString())
        {
            BaseGame.uicontrol.Set_UiActive(gameObject.name, false);
        }
    }

    void Init_Loading()
    {
        Set_Loadint(true);
    }

    void Set_Loadint(bool _isActive)
    {
        m_isActive = _isActive;
    }

    void Update()
    {
        // Turns 5 degrees every frame about the local back axis, so the spin rate follows the
        // frame rate.
        loading_img.transform.Rotate(Vector3.back * 5.0f, Space.Self);
    }
}
