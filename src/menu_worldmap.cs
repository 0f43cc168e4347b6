/*
 * Drives the stage-select world map. When shown, it rebuilds the stage buttons, the star total,
 * the stage cursor and the dungeon entry label from saved progress. While it is visible, it polls
 * the dungeon counter every few frames. It navigates by messaging other panels, or by setting
 * BaseGame.game_stage and switching BaseGame.menucontrol to STAGE_INFO. A small state machine runs
 * the review prompt: REVIEW_POPUP subscribes to the shared popup, Popup_EndEvent unsubscribes and
 * may move on to REVIEW_WEBVIEW, and the server outcome states record the result in save slot 3.
 */
using UnityEngine;
using System;

public class menu_worldmap : MonoBehaviour
{
    //내부 변수
    WOLRDMAP_STATE m_state = WOLRDMAP_STATE.INIT;

    //내부 변수
    public GameObject stage_indicate;

    /// <summary>
    /// Indexed by stage number. Init_WorldMap locks indices 30 to 39, so this needs at least 40
    /// entries, and the save's stage_data must be at least as long as this array.
    /// </summary>
    public menu_stage[] stage_info;

    public menu_stage_dungeon[] dungeon_info;

    public UIDraggablePanel draggable_panel;

    public UILabel dungeon_time;
    WorldInfo[] worldinfo = null;

    bool m_Active = false;

    int m_ViewCount = 0;

    /// <summary>
    /// Poll interval in frames, switched by Update_Dungeon: 1000 while entries remain, 10 while a
    /// refill countdown shows. With 10, the counter passes 10 on its 11th frame, so the label
    /// refreshes every 11 frames.
    /// </summary>
    int m_ViewTimeCount = 10;
    public GameObject[] Lock = null;
    public UILabel m_starnum = null;
    GameObject BtnShop = null;
    public GameObject person = null;
    public GameObject MISSION = null;

    //시작
    void Start()
    {
        // FindChild searches only direct children, so a panel without a BtnShop child throws here
        // when .gameObject is read from the null result.
        BtnShop = this.gameObject.transform.FindChild("BtnShop").gameObject;
        UIEventListener.Get(BtnShop).onClick = BtnShop_OnClick;
    }

    /// <summary>
    /// The clicked object is not used, which is why Select_StageRank can pass null. Return_UI is
    /// what shows the button again.
    /// </summary>
    private void BtnShop_OnClick(GameObject go)
    {
        Util.SendMessage_UiPanel("menu_gateway_shop", "Set_StageNow");
        Util.SendMessage_UiPanel("12_menu_main", "ShowPerson");
        BtnShop.SetActive(false);
    }
    void Return_UI()
    {
        BtnShop.SetActive(true);
    }

    //표시
    public void Show_WorldMap()
    {
        m_Active = true;
        // Must run before game_stage is copied below, because it recomputes BaseGame.stage_index.
        Init_WorldMap();
        Util.Move_Panel(gameObject, new Vector3(0, 0, -2));
        Util.SendMessage_UiPanel("10_menu_top", "Show_Top");
        Util.SendMessage_UiPanel("31_world_bottom", "Show_WorldBottom");
        BaseGame.game_stage = BaseGame.stage_index;
    }

    //숨김
    void Hide_WorldMap()
    {
        person.transform.localPosition = new Vector3(0f, 0f, 0f);
        m_Active = false;
        Util.Move_Panel(gameObject, new Vector3(0, 1000, -1));
        Util.SendMessage_UiPanel("10_menu_top", "Hide_Top");
        Util.SendMessage_UiPanel("31_world_bottom", "Hide_WorldBottom");
    }

    //상태 전이
    public void Change_State(WOLRDMAP_STATE _state)
    {
        // Stored first so Popup_EndEvent can tell which step a popup answer belongs to.
        m_state = _state;
        switch (_state)
        {
            case WOLRDMAP_STATE.INIT: break;
            case WOLRDMAP_STATE.REVIEW_POPUP:
                // Popup_EndEvent removes this handler, so each popup answer is delivered once;
                // entering this state twice before an answer adds the handler twice.
                menu_popup.instance.successEvent += Popup_EndEvent;
                // string.Format with no arguments returns the text unchanged, but it throws if the
                // text holds a {n} placeholder.
                Data_NetWork.Instance.popupmessagetext = string.Format(Text_Game.Get_text(TestType.Common, "TEXT_003"));
                menu_popup.instance.Set_PopupText(Message_State.CONFORM_MESSAGE, Data_NetWork.Instance.popupmessagetext);
                break;
            case WOLRDMAP_STATE.REVIEW_WEBVIEW:
                SaveLoad.instance.Get_Data().save[3] = 1; //저장
                SaveLoad.instance.Save_Data();
                Application.OpenURL(Util_Setting.Get_ReviewUrl());
                break;
            case WOLRDMAP_STATE.REVIEW_SEVER_SUCCESS:
                // REV is set in memory either way. Only a positive ITID shows the reward, writes 3
                // to slot 3 and refreshes the top bar.
                Data_NetWork.Instance.logindata.REV = true;  //저장
                if (Data_NetWork.Instance.reviewdata.ITID > 0)
                {
                    int Itid = Data_NetWork.Instance.reviewdata.ITID;
                    int ItCount = Data_NetWork.Instance.reviewdata.ITCNT;
                    // TEXT_004 gets the item name, the count and the unit as arguments 0, 1 and 2.
                    string str = string.Format(Text_Game.Get_text(TestType.Common, "TEXT_004"), Util_Game.Get_ItemName(Itid), ItCount, Text_Game.Get_Unit(Itid));
                    menu_popup.instance.Set_PopupText(Message_State.ONLY_MESSAGE, str);

                    SaveLoad.instance.Get_Data().save[3] = 3; //저장
                    SaveLoad.instance.Save_Data();
                    Util.SendMessage_UiPanel("10_menu_top", "Init_Top");
                }
                break;
            case WOLRDMAP_STATE.REVIEW_SEVER_FAIL:
                SaveLoad.instance.Get_Data().save[3] = 3; //저장
                SaveLoad.instance.Save_Data();
                break;
        }
    }

    void Show_StageNow()
    {
        BaseGame.game_stage = BaseGame.stage_index;
        BaseGame.sound.Play_OneShot(Re_Sound.EFF_BUTTON);
        BaseGame.menucontrol.Change_MenuState(GAME_STATE.STAGE_INFO);
    }

    void Start_Endless()
    {
        // Endless mode needs at least one star on stage_data[9], the tenth stage; otherwise a
        // timed message is shown and nothing changes.
        if (SaveLoad.instance.Get_Data().stage_data[9].star>0)
        {
            BaseGame.isEndless = true;
            MISSION.SetActive(false);
            BaseGame.game_stage =9999; 
            BaseGame.menucontrol.Change_MenuState(GAME_STATE.STAGE_INFO);
        }
        else
        {
            UIMessage.instance.OpenMessage_Time("该功能需要闯关模式通过第10关后才能开启哦！");
        }
    }

    void Select_StageRank(int _index)
    {
        // _index must be a valid stage_info index. The cursor is reparented under that button at
        // local (0, -5, 0), the same placement Init_WorldMap uses.
        BaseGame.game_stage = _index;
        BtnShop_OnClick(null);
        stage_indicate.transform.parent = stage_info[_index].gameObject.transform;
        stage_indicate.transform.localPosition = new Vector3(0, -5, 0);
    }


    void LockMessage()
    {
        UIMessage.instance.OpenMessage_Time("尚未开启，敬请期待");
    }

    void Quick_Select_StageRank()
    {
        BaseGame.game_stage = BaseGame.stage_index;
        BaseGame.menucontrol.Change_MenuState(GAME_STATE.STAGE_INFO);
    }
    //상태 전이 끝나고
    void Popup_EndEvent(Message_State _state, bool _success, int index)
    {
        menu_popup.instance.successEvent -= Popup_EndEvent;
        switch (m_state)
        {
            case WOLRDMAP_STATE.REVIEW_POPUP:
                // Confirming goes on to the review page. Declining only sets REV in memory and
                // saves nothing.
                if (_success)
                    Change_State(WOLRDMAP_STATE.REVIEW_WEBVIEW);
                else
                    Data_NetWork.Instance.logindata.REV = true;  //저장 - 지금은 팝업 뜨고 보상을 받을 수 있음 하지만 이런식으로 할려면 Main_Login에서 초기셋에 저장
                break;
        }
    }

    void Update()
    {
        if (m_Active)
        {

            m_ViewCount++;
            if (m_ViewCount > m_ViewTimeCount)
            {
                m_ViewCount = 0;
                Update_Dungeon();

            }
        }

    }

    public void Update_Dungeon()
    {
        // Entries left is max minus used. For example, a max of 3 with 1 used shows 2 through
        // DUNGEON_011 and slows polling to every 1001 frames.
        int cn = Data_NetWork.Instance.dungeon_maxcnt - Data_NetWork.Instance.dungeon_cnt;
        if (cn > 0)
        {
            m_ViewTimeCount = 1000;
            dungeon_time.text = string.Format(Text_Game.Get_text(TestType.Common, "DUNGEON_011"), cn);
        }
        else
        {
            m_ViewTimeCount = 10;
            // ConvertJavaTimeStamp gives milliseconds, so dividing by 1000 puts the clock in the
            // same seconds unit as dungeon_time.
            long currentseconds = Common.ConvertJavaTimeStamp(DateTime.Now) / 1000;

            long nextseconds = Data_NetWork.Instance.dungeon_time; // Net에서 받아온 값
            // Example: a dungeon_time of 10060 at a current time of 10000 leaves 60 seconds for
            // Convert_HourText.
            long remainseconds = nextseconds - currentseconds;

            if (remainseconds > 0)
            {
                dungeon_time.text = Util.Convert_HourText(remainseconds);

            }
            else
            {
                // Once the refill time has passed, the used count drops to 0, so the next poll
                // takes the entries-left branch with the full maximum.
                Data_NetWork.Instance.dungeon_cnt = 0;
                dungeon_time.text = Util.Convert_HourText(0f);
            }
        }
    }


    void Init_WorldMap()
    {
        // After this loop, stage_index is one past the highest starred stage: stars on stages 0 to
        // 4 give 5. A starred index of 30 or more gives 29, and with no stars the previous value
        // is kept.
        for (int i = 0; i < SaveLoad.instance.Get_Data().stage_data.Length; i++)
        {
            if (SaveLoad.instance.Get_Data().stage_data[i].star != 0)
            {
                if (i < 30)
                {
                    BaseGame.stage_index = i + 1;
                }
                else
                {
                    BaseGame.stage_index = 29;
                }

            }

        }
        int star_num = 0;

        // Only stages below stage_index are summed, shown out of a fixed 90.
        for (int i = 0; i < BaseGame.stage_index; i++)
        {
            star_num = SaveLoad.instance.Get_Data().stage_data[i].star + star_num;
        }
        m_starnum.text = star_num + "/" + "90";

        int star = 0;
        int now_stage = BaseGame.stage_index;
        if (now_stage >= BaseGame.thema_change)
        {
            draggable_panel.SetDragAmount(1f, 0f, false);
        }
        for (int i = 0; i < stage_info.Length; i++)
        {
            stage_info[i].Set_StageName(i);

            // Stages up to and including now_stage are enabled, so the stage one past the last
            // starred stage is playable.
            if (now_stage >= i)
            {
                stage_info[i].Set_Stage(true);
            }
            else
            {
                stage_info[i].Set_Stage(false);
            }

            star = SaveLoad.instance.Get_Data().stage_data[i].star;
            stage_info[i].Set_StageStar(star);
        }
        for (int i = 30; i < 40; i++)
        {
            stage_info[i].Set_Stage(false);
        }

        // Star gates: going past stage 4, 9, 14, 19 or 24 needs 10, 25, 35, 45 or 55 stars. For
        // example, stage_index 12 with 20 stars fails the 25 gate and steps back to 9. The buttons
        // past the gate stay enabled: menu_stage's tap shows the stars that the gate needs.
        while (BaseGame.stage_index > 4 && star_num < 10 ||
         BaseGame.stage_index > 9 && star_num < 25 ||
            BaseGame.stage_index > 14 && star_num < 35 ||
            BaseGame.stage_index > 19 && star_num < 45 ||
            BaseGame.stage_index > 24 && star_num < 55)
        {
            BaseGame.stage_index--;
            now_stage--;

            print("xx");
        }


        for (int i = 0; i < dungeon_info.Length; i++)
        {
            dungeon_info[i].Set_StageName(-1);
        }

        // Run once here so the label is right before the first poll in Update.
        Update_Dungeon();

        stage_indicate.transform.parent = stage_info[now_stage].gameObject.transform;
        stage_indicate.transform.localPosition = new Vector3(0, -5, 0);
    }
}
