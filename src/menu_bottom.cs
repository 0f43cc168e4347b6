/*
 * Drives the bottom menu bar: shows and hides the panel, sets the warning badges from login data,
 * and turns button presses into messages to other named panels, each with a button sound.
 * Set_Start uses the static mark flag to toggle between starting stage 0 and restoring the hidden
 * object.
 */
using UnityEngine;
using UnityEngine.Assertions;

/***底部菜单***/
public class menu_bottom : MonoBehaviour
{

    /***指示精灵***/
    public GameObject indicate_sprite;
    public UISprite[] btn_waring;

    public GameObject ENDLESS;
    public GameObject go;
    /// <summary>
    /// Static, so the toggle state is shared by all instances and survives scene loads.
    /// </summary>
    public static bool mark = true;

    /***显示底部菜单***/
    public void Show_Bottom()
    {
        Util.Move_Panel(gameObject, true, false);
    }

    /***隐藏底部菜单***/
    void Hide_Bottom()
    {
        Util.Move_Panel(gameObject, false, false);
        // Only in the main menu scene is the panel also marked inactive through uicontrol.
        if (Application.loadedLevelName == Scene_Type.Menu_Main.ToString())
            BaseGame.uicontrol.Set_UiActive(name, false);
    }

    public void Init_Bottom()
    {
        // With login data, only badge index 1 is updated, from the mail count; without it, every
        // badge is hidden.
        if (Data_NetWork.Instance.logindata != null)
        {
            if (Data_NetWork.Instance.logindata.MAILCNT > 0)
            {
                //指示消息View
                btn_waring[1].alpha = 1;
            }
            else
            {
                //指示消息Hide
                btn_waring[1].alpha = 0;
            }
        }
        else
        {
            for (int i = 0; i < btn_waring.Length; i++)
            {
                btn_waring[i].alpha = 0;
            }

        }
    }

    void Set_Option()
    {
        Util.SendMessage_UiPanel("15_menu_option", "Show_Option");
        BaseGame.sound.Play_OneShot(Re_Sound.EFF_BUTTON);
    }

    void Set_Welfare()
    {
        Util.SendMessage_UiPanel("70_menu_Welfare", "Show_Welfare");
        BaseGame.sound.Play_OneShot(Re_Sound.EFF_BUTTON);
    }

    void Set_Fight()
    {
        Util.SendMessage_UiPanel("72_menu_fight", "Show_Fight");
        BaseGame.sound.Play_OneShot(Re_Sound.EFF_BUTTON);
    }

    public void Set_Mission()
    {
        Util.SendMessage_UiPanel("17_menu_wmission", "Show_Mission");
        BaseGame.sound.Play_OneShot(Re_Sound.EFF_BUTTON);
    }

    void Set_Message()
    {
        Util.SendMessage_UiPanel("16_menu_message", "Init_Message");
        BaseGame.sound.Play_OneShot(Re_Sound.EFF_BUTTON);
    }

    void Set_Invate()
    {
        Util.SendMessage_UiPanel("19_menu_invate", "Init_Invate");
        BaseGame.sound.Play_OneShot(Re_Sound.EFF_BUTTON);
    }

    void Set_Main()
    {
        BaseGame.menucontrol.Change_MenuState(GAME_STATE.MENU_MAIN);
        BaseGame.sound.Play_OneShot(Re_Sound.EFF_BUTTON);
    }

    void Set_Start()
    {
        // The first call hides go and ENDLESS, resets the stage to 0 and changes to STAGE_INFO.
        // The next call only shows go again, leaving ENDLESS hidden, and flips mark back.
        if (mark)
        {
            go.SetActive(false);
            ENDLESS.SetActive(false);
            mark = false;
            BaseGame.game_stage = 0;
            BaseGame.menucontrol.Change_MenuState(GAME_STATE.STAGE_INFO);
        }
        else
        {
            mark = true;
            go.SetActive(true);
        }
    }
}
