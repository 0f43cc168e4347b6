/*
 * Stage entry gate. Starting a stage costs one fist (Joom) and updates the refill end time. It
 * then animates a fist icon, waits one second and in Change_State maps BaseGame.game_stage to a
 * game type. Last it clears the used item list and switches the menu to GAME_SCENE. isJoomuk stays
 * true during that second so repeated presses are ignored.
 */
using UnityEngine;
using System.Collections;

public class menu_gateway : MonoBehaviour {

	public menu_gateway_shop m_shop_scrite;
    public UISprite[] joomuk;
    bool isJoomuk = false;
    public GameObject ENDLESS;
    public GameObject MISSION;
    public GameObject Go;

    public void Show_GateWay()
    {
        Go.SetActive(true);
        Util.Move_Panel(gameObject, true, false);
    }
    void Hide_GateWay()
    {
        // In endless mode both mode buttons are shown again, and the MISSION label sprite is
        // reset.
        if (BaseGame.isEndless)
        {
            ENDLESS.SetActive(true);
            MISSION.SetActive(true);
        }
        MISSION.transform.FindChild("Background_name").gameObject.GetComponent<UISprite>().spriteName = "chuangguanmoshiwz";
        Util.Move_Panel(gameObject, false, false);
        if (Application.loadedLevelName == Scene_Type.Menu_Main.ToString())
        {
            BaseGame.uicontrol.Set_UiActive(gameObject.name, false);
        }
        // The dungeon gateway also has its shop rank view hidden.
        if (BaseGame.gateway_type == GATEWAY_TYPE.DUNGEON)
        {
            m_shop_scrite.Hide_StageRank();
        }
        menu_bottom.mark = true;
    }

    void Set_HideStageRank()
    {
        Util.SendMessage_UiPanel("57_game_gateway_mission", "Hide_StageRank");
        Util.SendMessage_UiPanel("58_game_gateway_skill", "Hide_StageRank");
        Util.SendMessage_UiPanel("59_game_gateway_dungeon", "Hide_StageRank");
    }

    void Start_Endless()
    {
        // Stage 9999 is the endless-mode marker that Init_StageInfo recognizes.
        BaseGame.game_stage = 9999;
        BaseGame.menucontrol.Change_MenuState(GAME_STATE.STAGE_INFO);
        MISSION.SetActive(false);
    }

    /// <summary>
    /// Mapping: negative gives DUNGEON, exactly 9999 gives ENDLESS, 10000 and above gives ENDLESS
    /// with isFightHouse, and anything else gives MISSION. For example 10003 is the fight-house
    /// endless, and 12 is a mission. The flag is cleared first so it is true only in the 10000+
    /// case.
    /// </summary>
    void Init_StageInfo()
    {
        Globle.isFightHouse = false;
        if (BaseGame.game_stage < 0)
        {
            BaseGame.game_type = GAME_TYPE.DUNGEON;
        }
        else if (BaseGame.game_stage == 9999)
        {
            BaseGame.game_type = GAME_TYPE.ENDLESS;
        }
        else if (BaseGame.game_stage >= 10000)
        {
            BaseGame.game_type = GAME_TYPE.ENDLESS;
            Globle.isFightHouse = true;
        }
        else
        {
            BaseGame.game_type = GAME_TYPE.MISSION;
        }
    }

    public void Change_State(GATEWAY_STATE _state)
    {
        BaseGame.gateway_state = _state;

        switch (_state)
        {
            // Only NET_START acts; other states are just recorded in BaseGame.gateway_state.
            case GATEWAY_STATE.NET_START:
                Init_StageInfo();
                BaseGame.Use_itemlist.Clear();
                BaseGame.menucontrol.Change_MenuState(GAME_STATE.GAME_SCENE);
                break;
            default:
                break;
        }
    }

    void Set_GameStart()
    {

        // With no fists the start is refused, unless the start animation is already running.
        if (SaveLoad.instance.Get_UserInfo().Joom < 1 && isJoomuk == false)
        {
            UIMessage.instance.OpenMessage_Time("当前拳头不足，请到商店购买！");
            return;
        }

        switch (BaseGame.gateway_state)
        {
            case GATEWAY_STATE.INIT:
                #region
                BaseGame.sound.Play_MultySound(Re_Sound.EFF_BUTTON);
                if (isJoomuk)
                    return;// 洗牌過程中不能按下
                // If the fist count is at or above UpperLimit, the refill timer restarts 300
                // seconds from now; otherwise the existing endTime is pushed back by 300 seconds.
                if (Util_Game.Get_Joomuck() - SaveLoad.instance.Get_Data().UpperLimit >= 0)
                {
                    SaveLoad.instance.Get_Data().endTime = Globle.NowTime() + 5 * 60;
                }
                else
                {
                    SaveLoad.instance.Get_Data().endTime = SaveLoad.instance.Get_Data().endTime + 5 * 60;
                }
                GameParms.Plus_Joom(-1);
                DCEvent.onEvent("每个关卡进入关卡情况");
                DCItem.buy("61", "每个关卡进入关卡情况", 1, 0, "关卡", "关卡" + BaseGame.game_stage);
                StartCoroutine(PlayAndStart());
                Util.SendMessage_UiPanel("10_menu_top", "Init_Top");
                #endregion
                break;
        }
    }

    /// <summary>
    /// A successful payment raises UpperLimit by 2, grants 80 fists and refreshes the totals.
    /// </summary>
    void QQMainPanel_PayEventMessage(bool _success)
    {
        if (_success)
        {
            SaveLoad.instance.Get_Data().UpperLimit += 2;
            GameParms.Plus_Joom(80);
            GameParms.Refresh_Coin_Dragonball();
        }

    }


    IEnumerator PlayAndStart()
    {
        isJoomuk = true;
        for (int i = 0; i < joomuk.Length; i++)
        {
            // Animates only the first icon showing the fist sprite, then stops searching.
            if (joomuk[i].spriteName == "com_icon_fist")
            {
                joomuk[i].GetComponent<TweenPosition>().Reset();
                joomuk[i].GetComponent<TweenScale>().Reset();
                joomuk[i].GetComponent<TweenPosition>().Play(true);
                joomuk[i].GetComponent<TweenScale>().Play(true);
                joomuk[i].GetComponent<TweenPosition>().Reset();
                joomuk[i].GetComponent<TweenScale>().Reset();
                joomuk[i].GetComponent<TweenPosition>().Play(true);
                joomuk[i].GetComponent<TweenScale>().Play(true);
                break;
            }
        }
        // After one second the lock is released and the game scene starts.
        yield return new WaitForSeconds(1f);
        isJoomuk = false;
        Change_State(GATEWAY_STATE.NET_START);
    }
}
