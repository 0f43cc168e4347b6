/*
 * Builds and handles the weekly mission list. Init_Mission empties the grid and instantiates one
 * prefab per saved mission of type week. Each entry's name is a state letter plus the mission ID,
 * which the grid's custom sort uses. Award_OnClick reads the ID back from that name, grants the
 * mission's first award, records it as collected in save data and renames the entry. UpdateNewNum
 * shows the warning sprite while any mission is complete but not yet collected. Change_State
 * handles server states for a selected week section.
 */
using UnityEngine;


public class menu_wmission : MonoBehaviour
{

    public GameObject[] gameobj;                            // 0~6 游戏方块

    int m_select_section;                                   // 任務查看
    public GameObject achievementGrid;
    public GameObject multiPrefab;

    public UISprite btn_waring;                             // 任務提示

    // Use this for initialization
    void Start()
    {
        Show_Mission();
    }

    public void Show_Mission()
    {
        Init_Mission();
    }

    void OnEnable()
    {
        // Plays a short scale punch each time the panel becomes enabled.
        iTween.PunchScale(this.gameObject, iTween.Hash("amount", new Vector3(.5f, .5f, 0f),
                                                        "time", 0.2f));
    }

    //關閉面板
    void Hide_Mission()
    {
        // Hides the panel: repositions the grid, clears the UI flag in the main menu scene,
        // deactivates the panel and returns menu_main to item view.
        achievementGrid.GetComponent<UIGrid>().Reposition();
        if (Application.loadedLevelName == Scene_Type.Menu_Main.ToString())
            BaseGame.uicontrol.Set_UiActive(this.gameObject.name, false);
        this.gameObject.SetActive(false);
        menu_main.Instance.Change_State(Main_State.VIEW_ITEM);
    }

    void Init_Mission()
    {
        // Each child is detached before Destroy because Destroy only takes effect later in the
        // frame. Without the detach, childCount would never fall and this loop would not end.
        while (achievementGrid.transform.childCount > 0)
        {
            GameObject go = achievementGrid.transform.GetChild(0).gameObject;

            go.transform.parent = null;
            GameObject.Destroy(go);
        }

        for (int i = 0; i < SaveLoad.instance.Get_Data().pc_mission.Length; i++)
        {
            if (SaveLoad.instance.Get_Data().pc_mission[i].Mission_Type == MissionType.week)
            {
                GameObject tempGameObject = (GameObject)GameObject.Instantiate(multiPrefab);
                string ss=SaveLoad.instance.Get_Data().pc_mission[i].ID.ToString();
                // The name prefix is 'c' for collected, 'a' for complete and collectable, and 'b'
                // for in progress. For example, mission 7 finished but not collected is named
                // "a7".
                if (SaveLoad.instance.Get_Data().pc_mission[i].Already)
                    ss = "c"+ss;
                else if(SaveLoad.instance.Get_Data().pc_mission[i].ProgessOne>=SaveLoad.instance.Get_Data().pc_mission[i].AllProgessOne)
                    ss = "a"+ss;
                else ss = "b"+ss;
                tempGameObject.name = ss;
                tempGameObject.transform.parent = achievementGrid.transform;
                tempGameObject.transform.localScale = Vector3.one;
                // Only Mission_Award[0] is shown, and Award_OnClick grants only that award, so
                // each mission needs at least one award.
                tempGameObject.transform.FindChild("BtnGet/07_mission_item_value").GetComponent<UILabel>().text = SaveLoad.instance.Get_Data().pc_mission[i].Mission_Award[0].AwardNumber+"";
                tempGameObject.transform.FindChild("BtnGet/07_mission_item_img").GetComponent<UISprite>().spriteName = Util_Game.Get_ItemSpriteName((int)SaveLoad.instance.Get_Data().pc_mission[i].Mission_Award[0].AwardType);
                UIEventListener.Get(tempGameObject.transform.FindChild("BtnGet").gameObject).onClick = Award_OnClick;
                tempGameObject.GetComponent<Mission_Item>().SetAchievementItem(SaveLoad.instance.Get_Data().pc_mission[i]);
            }
        }
        // Sets the sort flags and asks the NGUI grid to reposition on its next update.
        achievementGrid.GetComponent<UIGrid>().sorted = true;
        achievementGrid.GetComponent<UIGrid>().sort_by_my_rule = true;
        achievementGrid.GetComponent<UIGrid>().repositionNow = true;
        Data_NetWork.Instance.achievement_change = false;
        UpdateNewNum();
    }


    void Award_OnClick(GameObject go)
    {
        // The one-letter prefix is dropped and 1 is subtracted, so entry "a7" reads pc_mission[6].
        int index = int.Parse(go.transform.parent.name.Substring(1)) - 1;
        print("index = " + index + ", pc_mission size = " + SaveLoad.instance.Get_Data().pc_mission.Length);
        if (SaveLoad.instance.Get_Data().pc_mission[index].Mission_Award[0].AwardType == SHOP_ITEM.COIN)
        {
            // The amount comes from the value label set by Init_Mission, not from the save data.
            // It is added as coins and reported through AddMission(18, amount).
            GameParms.Plus_Coin(int.Parse(go.transform.FindChild("07_mission_item_value").GetComponent<UILabel>().text));
            Network_Mgmt.Instance._nmrequest.AddMission(18, int.Parse(go.transform.FindChild("07_mission_item_value").GetComponent<UILabel>().text));
            GameParms.Refresh_Coin_Dragonball();
        }
        else if (SaveLoad.instance.Get_Data().pc_mission[index].Mission_Award[0].AwardType == SHOP_ITEM.JOOMUCK)
        {
            // With stamina below 5, isadd is set and saved, and endTime moves earlier by 300 s per
            // unit granted. That matches the 300 s per unit that menu_top regenerates with; for
            // example, awarding 2 moves endTime 600 s earlier.
            if (GameParms.GetJoom() < 5)
            {
                SaveLoad.instance.Get_Data().isadd = true;
                SaveLoad.instance.Save_Data();
                SaveLoad.instance.Get_Data().endTime = SaveLoad.instance.Get_Data().endTime - 5 * 60 * int.Parse(go.transform.FindChild("07_mission_item_value").GetComponent<UILabel>().text);

                //设置体力
                GameParms.Plus_Joom(int.Parse(go.transform.FindChild("07_mission_item_value").GetComponent<UILabel>().text));
            }
            else
            {
                // At 5 or more, endTime moves only if an earlier grant left isadd set, and the
                // flag is then cleared.
                if (SaveLoad.instance.Get_Data().isadd)
                {
                    SaveLoad.instance.Get_Data().endTime = SaveLoad.instance.Get_Data().endTime - 5 * 60 * int.Parse(go.transform.FindChild("07_mission_item_value").GetComponent<UILabel>().text);
                    SaveLoad.instance.Get_Data().isadd = false;
                    SaveLoad.instance.Save_Data();
                }
                GameParms.Plus_Joom(int.Parse(go.transform.FindChild("07_mission_item_value").GetComponent<UILabel>().text));
            }
            GameParms.Refresh_Coin_Dragonball();
        }
        else
        {
            Util_Game.Plus_GetItem((int)SaveLoad.instance.Get_Data().pc_mission[index].Mission_Award[0].AwardType, int.Parse(go.transform.FindChild("07_mission_item_value").GetComponent<UILabel>().text));

        }

        // The mission is recorded as collected and finished and saved before the entry's UI is
        // updated.
        SaveLoad.instance.Get_Data().pc_mission[index].Already = true;
        SaveLoad.instance.Get_Data().pc_mission[index].Mission_State = MissionState.Finish;

        SaveLoad.instance.Save_Data();
        go.transform.parent.GetComponent<Mission_Item>().SetGetAlready();

        // The entry is renamed with the 'c' prefix so the grid sort treats it as collected.
        go.transform.parent.name = "c" + go.transform.parent.name.Substring(1);
        UpdateNewNum();
    }

    // 成功圖示控制
    void Set_SuccessData(UISprite _img, bool _isSuccess)
    {
        // A true flag shows the sprite at full alpha and a false flag hides it; MakePixelPerfect
        // then resizes it to its source size.
        if (_isSuccess)
            _img.alpha = 1.0f;
        else
            _img.alpha = 0.0f;

        _img.MakePixelPerfect();
    }

    // 獎勵按鈕控制 (true 未激活)
    void Set_GetBtnData(UIButton _button, UISprite _disable_img, bool _isActive)
    {
        // true hides the disabled overlay and enables the button; false half-fades the overlay and
        // disables the button.
        if (_isActive)
        {
            _disable_img.alpha = 0.0f;
            _button.isEnabled = true;
        }
        else
        {
            _disable_img.alpha = 0.5f;
            _button.isEnabled = false;
        }
    }

    // 按鈕狀態服唔器請求
    void Set_GetBtn(int _index)
    {
        // A section is selected and moved to SERVER_GETITEM only while its check value is −1.
        if (SaveLoad.instance.Get_WeekInfo(_index).check == -1)
        {
            m_select_section = _index;
            Change_State(WMISSION_STATE.SERVER_GETITEM);
        }
    }

    // 狀態控制
    public void Change_State(WMISSION_STATE _state)
    {
        switch (_state)
        {
            case WMISSION_STATE.SERVER_GETITEM:
                // This state only writes the selected section into param[0].
                Network_Mgmt.Instance.param[0] = m_select_section + "";
                break;

            case WMISSION_STATE.SERVER_SUCCESS:
                // The popup, list rebuild and top bar refresh happen only when the reward item ID
                // is positive. The check value becomes −2 in every case, so Set_GetBtn no longer
                // accepts that section.
                if (Data_NetWork.Instance.achrwdata.SHOPDATA.ITID > 0)
                {
                    string _msg = string.Format(Text_Game.Get_text(TestType.Common, "TEXT_004", 0), Util_Game.Get_ItemName(Data_NetWork.Instance.achrwdata.SHOPDATA.ITID), Data_NetWork.Instance.achrwdata.SHOPDATA.ITCNT, Text_Game.Get_Unit(Data_NetWork.Instance.achrwdata.SHOPDATA.ITID)); //$DespText$ $Name$獲得 $NUM$$Unit$_獲得道具;
                    menu_popup.instance.Set_PopupText(Message_State.ONLY_MESSAGE, _msg);
                    Init_Mission();
                    Util.SendMessage_UiPanel("10_menu_top", "Init_Top");
                }

                SaveLoad.instance.Get_WeekInfo(m_select_section).check = -2;
                SaveLoad.instance.Save_Data();
                break;

            case WMISSION_STATE.SERVER_FAIL:
                break;
        }
    }

    public string UpdateNewNum()
    {
        // Returns the name of the first mission that is complete but not collected and shows the
        // warning. If there is none, it returns null with the warning hidden.
        btn_waring.alpha = 0.0f;
        for (int i = 0; i < SaveLoad.instance.Get_Data().pc_mission.Length; i++)
        {
            if (SaveLoad.instance.Get_Data().pc_mission[i].ProgessOne >= SaveLoad.instance.Get_Data().pc_mission[i].AllProgessOne && !SaveLoad.instance.Get_Data().pc_mission[i].Already)
            {
                btn_waring.alpha = 1.0f;
                return SaveLoad.instance.Get_Data().pc_mission[i].Name;
            }
        }
        return null;
    }

    public void UpdateAlreadyFinishMission()
    {
        // Only the first complete, uncollected mission gets a message.
        for (int i = 0; i < SaveLoad.instance.Get_Data().pc_mission.Length; i++)
        {
            if (SaveLoad.instance.Get_Data().pc_mission[i].ProgessOne >= SaveLoad.instance.Get_Data().pc_mission[i].AllProgessOne && !SaveLoad.instance.Get_Data().pc_mission[i].Already)
            {
                UIMessage.instance.OpenMessage_Time("恭喜！完成了" + SaveLoad.instance.Get_Data().pc_mission[i].Name + "成就，可领取奖励！");
                break;
            }

        }
    }
}
