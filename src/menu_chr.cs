/*
 * Drives the character equipment upgrade panel. It fills the four equipment slots in item_obj with
 * level, gauge, sprite and price, and stages the chosen slot as the pending purchase in
 * BaseGame.buyinfo entry 0, which the shared popup and network code then read. Start loads the
 * saved character, and OnEnable hooks the popup's success and OK events, which Exit_Attend
 * unhooks. Tapping a slot's button opens an upgrade prompt. A confirmed ITEM_UP_ASK sends a
 * SHOP_BUY request with buying locked, and Event_NetWork unlocks it and moves the popup to
 * ITEM_UP_PROCESS. The later success states refresh the top bar, the slot and the coin display.
 */
using UnityEngine;
using SmoothMoves;

public class menu_chr : MonoBehaviour {

    /// <summary>
    /// Slot objects indexed 0 to 3; each must have the children "Role/Coin", "Role/Content" and
    /// "Role/06_menu_bottom_endless" that Set_Chr and Set_Item look up.
    /// </summary>
    public GameObject[] item_obj;
    public UISprite indicator_sprite;

    private GameObject m_chr_back;
    private GameObject m_chr_info;
    /// <summary>
    /// Character whose equipment levels Set_Item and Success_BuyItem read.
    /// </summary>
    private int m_select_chr;
    /// <summary>
    /// Slot currently staged in buyinfo[0]; Set_Item overwrites it, so after Set_Chr's loop it
    /// holds 3.
    /// </summary>
    private int m_select_index;

    public UILabel mPhoneNum;

    /// <summary>
    /// Gate for Set_Buy_Item; cleared while a SHOP_BUY request is outstanding and set again when
    /// the reply arrives or the panel is shown.
    /// </summary>
    private bool m_isActivebuy = true;

    // Use this for initialization
    void Start()
    {

        Show_Chracter();
        setPhoneFont();
    }

    void setPhoneFont()
    {
        mPhoneNum.text = "客服电话      4000000000\n客服 Q Q      100000000";
    }

    void instance_OkEvent()
    {
        // The OK event re-runs the buy flow; the null argument is unused because Set_Buy_Item
        // works only from buyinfo[0] and m_select_index.
        Set_Buy_Item(null);
    }

    void OnEnable()
    {
        // Punch-scale pop of the whole panel each time it is enabled.
        iTween.PunchScale(gameObject, iTween.Hash("amount", new Vector3(0.5f, 0.5f, 0), "time", 0.2f));
        // Both handlers are removed again in Exit_Attend before the panel is deactivated.
        menu_popup.instance.successEvent += Success_BuyItem;
        menu_popup.instance.OkEvent += instance_OkEvent;
    }

    public void Show_Chracter()
    {
        // Showing the panel always unlocks buying, even if an earlier request left it locked.
        Set_BuyActiveBtn(true);

        Init_Chracter();
        Util.Move_Panel(gameObject, true, false);
        // The top bar is asked to show only when arriving from a state other than the main,
        // character or pet menus.
        if ((BaseGame.regame_state != GAME_STATE.MENU_MAIN) && (BaseGame.regame_state != GAME_STATE.MENU_CHR) && (BaseGame.regame_state != GAME_STATE.MENU_PET))
        {
            Util.SendMessage_UiPanel("10_menu_top", "Show_Top");
        }
    }

    void Init_Chracter()
    {
        // Starts from the character index stored in the save data.
        Set_Chr(SaveLoad.instance.Get_Data().selectchr);
        item_obj[0].transform.FindChild("Role/Coin");
        Set_Indicator();
    }

    void Set_Indicator()
    {
        BaseGame.price = 8;
        Vector3 temppos = Vector3.zero;
        // The indicator goes to the selected slot only when the staged purchase is an equipment
        // item; otherwise it is placed at the world origin.
        if (BaseGame.buyinfo[BaseGame.buy_select].buy_item_type == SHOP_TYPE.CHR_ITEM)
        {
            temppos = item_obj[m_select_index].transform.position;
        }
        temppos.z = 0;
        indicator_sprite.transform.position = temppos;
        indicator_sprite.alpha = 1;
        indicator_sprite.GetComponent<TweenAlpha>().enabled = true;
    }

    void Set_Pet()
    {
        Util.SendMessage_UiPanel("21_shop_pet", "Show_Pet");
    }

    void Set_Chr(int _index)
    {
        // Stages the character body itself first, as item 600 + index (character 2 gives item
        // 602). Owned characters (level above 0) get a coin upgrade price and become the saved
        // selection. Unowned ones get a DRAGONBALL purchase price.
        int chrLv = Util_Game.Get_Chrlevel(_index);
        if (_index >= 5)
        {
            m_chr_info.SetActive(false);
        }
        else
        {
        }
        BaseGame.buy_select = 0;
        BaseGame.buyinfo[BaseGame.buy_select].buy_count = 1;
        BaseGame.buyinfo[BaseGame.buy_select].buy_item = (SHOP_ITEM)(600 + _index);
        BaseGame.buyinfo[BaseGame.buy_select].buy_item_type = SHOP_TYPE.CHR_BODY;
        BaseGame.buyinfo[BaseGame.buy_select].buy_dc_percent = 0;
        BaseGame.buyinfo[BaseGame.buy_select].buy_immediately = false;

        if (chrLv > 0)
        {
            BaseGame.buyinfo[BaseGame.buy_select].buy_pay = PAY_TYPE.COIN;
            BaseGame.buyinfo[BaseGame.buy_select].buy_price = Util_Game.Get_Upgrade_ItemPrice((int)BaseGame.buyinfo[BaseGame.buy_select].buy_item, chrLv);
            BaseGame.sel_chr = _index;
            SaveLoad.instance.Get_Data().selectchr = _index;
        }
        else
        {
            BaseGame.buyinfo[BaseGame.buy_select].buy_pay = PAY_TYPE.DRAGONBALL;
            BaseGame.buyinfo[BaseGame.buy_select].buy_price = Util_Game.Get_ItemPrice((int)BaseGame.buyinfo[BaseGame.buy_select].buy_item);

        }
        m_select_index = _index;
        m_select_chr = _index;
        // Each Set_Item call replaces buyinfo[0] with its slot, so the body purchase staged above
        // is overwritten and slot 3 ends up staged. The click handler is assigned with =, so
        // repeated calls do not stack handlers.
        for (int i = 0; i < 4; ++i)
        {
            Set_Item(i, true, item_obj[i]);
            UIEventListener.Get(item_obj[i].transform.FindChild("Role/06_menu_bottom_endless").gameObject).onClick = Set_Buy_Item;
        }
    }

    /// <summary>
    /// Per-slot entry points that refresh one slot, move the indicator and play the button sound;
    /// Success_BuyItem picks one by m_select_index.
    /// </summary>
    void Set_Item_00()
    {
        Set_Item(0, true, item_obj[0]);
        Set_Indicator();
        BaseGame.sound.Play_OneShot(Re_Sound.EFF_BUTTON);
    }

    void Set_Item_01()
    {
        Set_Item(1, true, item_obj[1]);
        Set_Indicator();
        BaseGame.sound.Play_OneShot(Re_Sound.EFF_BUTTON);
    }

    void Set_Item_02()
    {
        Set_Item(2, true, item_obj[2]);
        Set_Indicator();
        BaseGame.sound.Play_OneShot(Re_Sound.EFF_BUTTON);
    }

    void Set_Item_03()
    {
        Set_Item(3, true, item_obj[3]);
        Set_Indicator();
        BaseGame.sound.Play_OneShot(Re_Sound.EFF_BUTTON);
    }

    /// <summary>
    /// Refreshes and re-stages whichever slot is currently selected.
    /// </summary>
    public void Set_Item()
    {
        Set_Item(m_select_index, true, item_obj[m_select_index]);
        Set_Indicator();
    }

    void Set_Item(int _index, bool _isSetIndex, GameObject go)
    {
        BaseGame.buy = 1;
        int lv = Util_Game.Get_ChrItemlevel(m_select_chr, _index);
        // Equipment item ids are 500 + slot; slot 1 gives 501, used for the sprite, price and
        // ability text.
        int temp_type = 500 + _index;
        GameObject rock = ObjectTools.FindChild(item_obj[_index], "20_main_item_rock", true);
        UISlider slider = ObjectTools.FindChild(item_obj[_index], "10_main_item_gauge").GetComponent<UISlider>();
        UILabel lv_value = ObjectTools.FindChild(item_obj[_index], "10_main_item_lv_value").GetComponent<UILabel>();
        UISprite item_img = ObjectTools.FindChild(item_obj[_index], "05_main_item_img").GetComponent<UISprite>();
        item_img.spriteName = Util_Game.Get_ItemSpriteName(temp_type, lv);
        // Level as a fraction of BaseGame.item_maxlevel; the float casts keep integer division
        // from truncating it to 0.
        slider.sliderValue = (float)lv / (float)BaseGame.item_maxlevel;
        lv_value.text = string.Format("{0}", lv);
        // Only with this flag does the slot become the selection and the staged purchase; every
        // caller shown passes true.
        if (_isSetIndex == true)
        {
            m_select_index = _index;
            BaseGame.buy_select = 0;
            BaseGame.buyinfo[BaseGame.buy_select].buy_pay = PAY_TYPE.COIN;
            BaseGame.buyinfo[BaseGame.buy_select].buy_item = (SHOP_ITEM)(500 + _index);
            BaseGame.buyinfo[BaseGame.buy_select].buy_item_type = SHOP_TYPE.CHR_ITEM;
            BaseGame.buyinfo[BaseGame.buy_select].buy_count = 1;
            BaseGame.buyinfo[BaseGame.buy_select].buy_dc_percent = 0;
            BaseGame.buyinfo[BaseGame.buy_select].buy_immediately = false;

            // Level 0 uses the base purchase price, and higher levels use the upgrade price for
            // the current level.
            if (lv > 0)
            {
                BaseGame.buyinfo[BaseGame.buy_select].buy_price = Util_Game.Get_Upgrade_ItemPrice((int)BaseGame.buyinfo[BaseGame.buy_select].buy_item, lv);
            }
            else
            {
                BaseGame.buyinfo[BaseGame.buy_select].buy_price = Util_Game.Get_ItemPrice((int)BaseGame.buyinfo[BaseGame.buy_select].buy_item);
            }
            string ablitystring = string.Format("{0} +{1}{2}", Text_Game.Get_ItemSub(temp_type), Util_Game.Get_ItemUseTime(temp_type, lv), Text_Game.Get_AblityUnit(temp_type));
            go.transform.FindChild("Role/Coin").GetComponent<UILabel>().text = string.Format("{0}", BaseGame.buyinfo[BaseGame.buy_select].buy_price);
            go.transform.FindChild("Role/Content").GetComponent<UILabel>().text = ablitystring;
            // Level 20 is treated as full here and in Set_Buy_Item and Success_BuyItem.
            if (lv == 20)
            {
                go.transform.FindChild("Role/06_menu_bottom_endless/btn_font_ready").GetComponent<UILabel>().text = "等级已满";
            }
        }

    }

    void Set_Buy_Item(GameObject go)
    {
        // Taps are ignored while a purchase request is in flight.
        if (!m_isActivebuy)
        {
            return;
        }
        BaseGame.sound.Play_MultySound(Re_Sound.EFF_BUTTON);
        BaseGame.buy_select = 0;
        // Only equipment items are handled; any other staged type falls to default and does
        // nothing.
        SHOP_TYPE temp_type = BaseGame.buyinfo[BaseGame.buy_select].buy_item_type;

        switch (temp_type)
        {
            case SHOP_TYPE.CHR_ITEM:
                // Reads the level through BaseGame.sel_chr, which Set_Chr sets only for a
                // character whose level is above 0.
                int temp_item_lv = Util_Game.Get_ChrItemlevel(BaseGame.sel_chr, m_select_index);
                // At full level the popup is closed instead of asking to upgrade.
                if (temp_item_lv == 20)
                {
                    menu_popup.instance.Hide_Popup();
                }
                else
                {
                    menu_popup.instance.Check_PopupType(Message_State.ITEM_UP_ASK);
                    // Records a per-slot upgrade event, ids 23 to 26 for slots 0 to 3.
                    switch (m_select_index)
                    {
                        case 0:
                            DCItem.buy("23", "装备升级（面具）", 1, 0, "支付", "关卡1");
                            break;
                        case 1:
                            DCItem.buy("24", "装备升级（尾巴）", 1, 0, "支付", "关卡1");
                            break;
                        case 2:
                            DCItem.buy("25", "装备升级（手套）", 1, 0, "支付", "关卡1");
                            break;
                        case 3:
                            DCItem.buy("26", "装备升级（鞋子）", 1, 0, "支付", "关卡1");
                            break;
                    }
                }

                break;
            default:
                break;
        }
    }

    void Set_BuyActiveBtn(bool _isActive)
    {
        m_isActivebuy = _isActive;
    }

    void Success_BuyItem(Message_State _state, bool _success, int index)
    {
        // An index of 20 marks the one-step max-level purchase. It sets BaseGame.level to 20, adds
        // mission 4 progress of 19 and records ids 27 to 30 per slot. This runs before the
        // _success check.
        if (index == 20)
        {
            BaseGame.level = 20;
            Network_Mgmt.Instance._nmrequest.AddMission(4, 19);
            switch (m_select_index)
            {
                case 0:
                    DCItem.buy("27", "装备一键满级（面具）", 1, 0, "支付", "关卡1");
                    break;
                case 1:
                    DCItem.buy("28", "装备一键满级（尾巴）", 1, 0, "支付", "关卡1");
                    break;
                case 2:
                    DCItem.buy("29", "装备一键满级（手套）", 1, 0, "支付", "关卡1");
                    break;
                case 3:
                    DCItem.buy("30", "装备一键满级（鞋子）", 1, 0, "支付", "关卡1");
                    break;
            }
        }



        int chrLv = Util_Game.Get_ChrItemlevel(m_select_chr, m_select_index);
        // A failed or cancelled popup stops here, so the slot refresh and the BaseGame.level reset
        // below are skipped.
        if (!_success)
        {
            return;
        }

        switch (_state)
        {
            case Message_State.ITEM_UP_ASK:
                int lv = Util_Game.Get_ChrItemlevel(m_select_chr, m_select_index);
                // Only items below level 20 are sent; buying is locked first so a second tap
                // cannot send another request.
                if (lv < 20)
                {
                    Set_BuyActiveBtn(false);
                    Network_Mgmt.Instance.Request_Process(NetState.SHOP_BUY, Event_NetWork);
                }
                break;
            case Message_State.CHR_BUY_SUCCESS:
            case Message_State.CHR_UP_SUCCESS:
            case Message_State.ITEM_BUY_SUCCESS:
            case Message_State.ITEM_UP_SUCCESS:
                // Any final success state unlocks buying and asks the top bar to redraw its
                // totals.
                Set_BuyActiveBtn(true);
                Util.SendMessage_UiPanel("10_menu_top", "Init_Top");
                break;
        }
        // Re-reads the new level into the slot and moves the indicator back onto it.
        switch (m_select_index)
        {
            case 0:
                Set_Item_00();
                break;
            case 1:
                Set_Item_01();
                break;
            case 2:
                Set_Item_02();
                break;
            case 3:
                Set_Item_03();
                break;
            default:
                break;
        }
        // Returns BaseGame.level to 1 after the slot has been redrawn.
        BaseGame.level = 1;

        GameParms.Refresh_Coin_Dragonball();
    }

    /// <summary>
    /// Unhooks from the popup before the panel is deactivated, and returns the main menu to
    /// VIEW_ITEM.
    /// </summary>
    void Exit_Attend()
    {
        menu_popup.instance.successEvent -= Success_BuyItem;
        menu_popup.instance.OkEvent -= instance_OkEvent;
        menu_main.Instance.Change_State(Main_State.VIEW_ITEM);
        gameObject.SetActive(false);
    }

    void Event_NetWork(NetState _state, NetProcess _process)
    {
        // Buying is unlocked on every reply, success or failure.
        Set_BuyActiveBtn(true);
        switch (_state)
        {
            case NetState.SHOP_BUY:
                if (_process == NetProcess.Success)
                {
                    switch (BaseGame.buyinfo[BaseGame.buy_select].buy_item_type)
                    {
                        case SHOP_TYPE.CHR_ITEM:
                            // A successful equipment purchase adds 1 to mission 4 and advances the
                            // popup to ITEM_UP_PROCESS.
                            Network_Mgmt.Instance._nmrequest.AddMission(4, 1);
                            //--- 성공 하고
                            menu_popup.instance.Check_PopupType(Message_State.ITEM_UP_PROCESS);
                            break;
                    }
                }
                else
                {
                }
                break;
        }
    }
}
