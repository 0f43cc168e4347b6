/*
 * Runs the character item and skill purchase panel for BaseGame.sel_chr. Each item row shows its
 * level and a gauge against BaseGame.item_maxlevel, each skill row shows its count, and one row at
 * a time is selected. Set_BuyItem or Set_BuySkill with _isSetIndex true records m_select_item and
 * m_select_type, moves the selection box, writes the pending purchase into BaseGame.buyinfo[0] and
 * fills the price, name and description labels. The buy button goes through Set_BuyItem_Btn to the
 * NET_BUY state, which sends a shop request. On success Change_State reselects the same row so its
 * new values show, then saves and returns to INIT.
 */
using UnityEngine;

public class menu_gateway_skill : MonoBehaviour
{

    /// <summary>
    /// Which kind of row is selected; Set_SelectBox and the purchase-complete step use it to choose
    /// between the item and skill arrays.
    /// </summary>
    RESULTITEM_TYPE m_select_type;
    /// <summary>
    /// Index of the selected row within the array named by m_select_type.
    /// </summary>
    int m_select_item = 0;

    /// <summary>
    /// Found once by scene name and moved over the selected row.
    /// </summary>
    Transform select_box;

    public UILabel m_buy_text_sub;
    public UILabel m_buy_item_name;
    public UILabel m_buy_item_price;

    /// <summary>
    /// Item rows and skill rows share one refresh loop, so m_chr_skill needs at least as many
    /// entries as m_chr_item.
    /// </summary>
    public GameObject[] m_chr_item;
    public GameObject[] m_chr_skill;

    public UIButton m_buy_btn;

    public UILabel btnLabel;

    void OnDestroy()
    {
    }

    public void Show_StageRank()
    {
        Init_StageInfo();
        BaseGame.gateway_type = GATEWAY_TYPE.SKILLNITEM;

        Util.Move_Panel(gameObject, true, false);
    }

    public void Hide_StageRank()
    {
        Util.Move_Panel(gameObject, false, false);

        if (Application.loadedLevelName == Scene_Type.Menu_Main.ToString())
        {
            BaseGame.uicontrol.Set_UiActive(gameObject.name, false);
        }
    }

    void Init_StageInfo()
    {
        if(select_box == null)
        {
            select_box = GameObject.Find("00_stage_item_sel").GetComponent<Transform>();
        }

        // Every row is refreshed without being selected, then skill 0 is selected so buyinfo and
        // the labels always start on it.
        for (int i = 0; i < m_chr_item.Length; i++)
        {
            BaseGame.sel_item[i] = SaveLoad.instance.Get_Data().menuitem_select[i];

            Set_BuyItem(i, false);
            Set_BuySkill(i, false);
        }

        Set_BuySkill(0, true);

        Change_State(GATEWAY_STATE.INIT);
    }

    //아이템 구입
    void Set_BuyItem( int _index, bool _isSetIndex)
    {
        // Level of item _index for the selected character; the gauge fill is level /
        // item_maxlevel, so level 3 of 5 gives 0.6.
        int _level = Util_Game.Get_ChrItemlevel(BaseGame.sel_chr, _index);

        UILabel _info_cnt = ObjectTools.FindChild(m_chr_item[_index], "00_item_text_cnt").GetComponent<UILabel>();
        UISlider _sl = ObjectTools.FindChild(m_chr_item[_index], "02_item_gauge").GetComponent<UISlider>();
        UISprite _icon = ObjectTools.FindChild(m_chr_item[_index], "00_item_img").GetComponent<UISprite>();

        _info_cnt.text = string.Format("{0}", _level);
        _sl.sliderValue = (float)_level / (float)BaseGame.item_maxlevel;
        _icon.spriteName = Util_Game.Get_ItemSpriteName((int)SHOP_ITEM.CHR_ITEM + _index, _level);

        if (_isSetIndex)
        {
            m_select_item = _index;
            m_select_type = RESULTITEM_TYPE.CHR_ITEM;

            Set_SelectBox(m_select_item);

            BaseGame.buy_select = 0;
            BaseGame.buyinfo[BaseGame.buy_select].buy_dc_percent = 0;
            BaseGame.buyinfo[BaseGame.buy_select].buy_pay = PAY_TYPE.COIN;
            BaseGame.buyinfo[BaseGame.buy_select].buy_item = SHOP_ITEM.CHR_ITEM + _index;
            BaseGame.buyinfo[BaseGame.buy_select].buy_item_type = SHOP_TYPE.CHR_ITEM;
            BaseGame.buyinfo[BaseGame.buy_select].buy_count = 1;
            BaseGame.buyinfo[BaseGame.buy_select].buy_immediately = false;

            // An owned item (level above 0) is priced as an upgrade from its current level; level
            // 0 uses the base price.
            if (_level > 0)
            {
                BaseGame.buyinfo[BaseGame.buy_select].buy_price = Util_Game.Get_Upgrade_ItemPrice((int)BaseGame.buyinfo[BaseGame.buy_select].buy_item, _level);
            }
            else
            {
                BaseGame.buyinfo[BaseGame.buy_select].buy_price = Util_Game.Get_ItemPrice((int)BaseGame.buyinfo[BaseGame.buy_select].buy_item);
            }
           
            // At max level the price is set to 0 and the buy button is disabled, so no further
            // upgrade can start from this row.
            if (_level < BaseGame.item_maxlevel)
            {
                m_buy_btn.isEnabled = true;
            }
            else
            {
                BaseGame.buyinfo[BaseGame.buy_select].buy_price = 0;
                m_buy_btn.isEnabled = false;
            }

            int _itemindex = (int)BaseGame.buyinfo[BaseGame.buy_select].buy_item;
            // The description is the item text, then "+" with the use time for this level, then
            // its unit.
            string _subtext = string.Format("{0} +{1}{2}",
                                            Text_Game.Get_ItemSub(_itemindex),
                                            Util_Game.Get_ItemUseTime(_itemindex, _level),
                                            Text_Game.Get_AblityUnit(_itemindex));

            Set_BuyInfo(BaseGame.buyinfo[BaseGame.buy_select].buy_pay,
                                            BaseGame.buyinfo[BaseGame.buy_select].buy_price,
                                            _itemindex,
                                            _subtext);
        }
    }

    void Set_BuySkill(int _index, bool _isSetIndex)
    {
        UILabel _info_cnt = ObjectTools.FindChild(m_chr_skill[_index], "00_item_text_cnt").GetComponent<UILabel>();

        Chr_Info _chr = Util_Game.Get_Chr( BaseGame.sel_chr );

        // skill_count is what the row shows; skill_level feeds the ability value in the
        // description.
        int _level  = _chr.skill_count[_index];
        int _ablity = _chr.skill_level[_index];

        _info_cnt.text = string.Format("{0}", _level);

        if (_isSetIndex)
        {
            m_select_item = _index;
            m_select_type = RESULTITEM_TYPE.CHR_SKILL;

            Set_SelectBox(m_select_item);
            // A maxed item selection may have disabled the button, so selecting a skill turns it
            // back on.
            if(!m_buy_btn.isEnabled)
            {
                m_buy_btn.isEnabled = true;
            }

            BaseGame.buy_select = 0;
            BaseGame.buyinfo[BaseGame.buy_select].buy_dc_percent = 0;
            BaseGame.buyinfo[BaseGame.buy_select].buy_pay = PAY_TYPE.COIN;
            BaseGame.buyinfo[BaseGame.buy_select].buy_item = SHOP_ITEM.CHR_SKILL + _index;
            BaseGame.buyinfo[BaseGame.buy_select].buy_item_type = SHOP_TYPE.CHR_ITEM;
            BaseGame.buyinfo[BaseGame.buy_select].buy_count = 1;

            // The skill price does not depend on the skill's count or level.
            BaseGame.buyinfo[BaseGame.buy_select].buy_price = Util_Game.Get_ItemPrice((int)BaseGame.buyinfo[BaseGame.buy_select].buy_item);

            BaseGame.buyinfo[BaseGame.buy_select].buy_immediately = false;

            int _itemindex = (int)BaseGame.buyinfo[BaseGame.buy_select].buy_item;
            // Here the item text itself is the format string, filled with the ability value and
            // the unit.
            string _subtext = string.Format(Text_Game.Get_ItemSub(_itemindex), Util_Game.Get_Ability(_itemindex, _ablity), Text_Game.Get_AblityUnit(_itemindex));

            Set_BuyInfo(BaseGame.buyinfo[BaseGame.buy_select].buy_pay, 
                                            BaseGame.buyinfo[BaseGame.buy_select].buy_price,
                                            _itemindex,
                                            _subtext);


        }
    }

    void Set_BuyInfo(PAY_TYPE _type, int _price, int _itemindex, string _subtext)
    {
        m_buy_item_price.text = string.Format("{0}", _price);
        m_buy_item_name.text = Util_Game.Get_ItemName(_itemindex);
        m_buy_text_sub.text = _subtext;
    }

    /// <summary>
    /// Reads m_select_type, so callers set it before calling.
    /// </summary>
    void Set_SelectBox(int _index)
    {
        if (m_select_type == RESULTITEM_TYPE.CHR_SKILL)
        {
            select_box.position = m_chr_skill[_index].transform.position;
        }
        else
        {
            select_box.position = m_chr_item[_index].transform.position;
        }
        
    }

    public void Change_State(GATEWAY_STATE _state)
    {
		Debug.Log("Menu_Gatewaty_skill Change_State _state = " + _state);
        BaseGame.gateway_state = _state;

        switch (_state)
        {
            case GATEWAY_STATE.INIT:
                break;

            case GATEWAY_STATE.NET_BUY:
                Network_Mgmt.Instance.Request_Process(NetState.SHOP_BUY, Event_NetWork);
                break;

            case GATEWAY_STATE.NET_BUY_COMPLETE:
                // Reselecting the purchased row rereads its level and price and refreshes the
                // labels before data is saved and the top bar redrawn.
                if (m_select_type == RESULTITEM_TYPE.CHR_SKILL)
                {
                    Set_BuySkill(m_select_item, true);
                }
                else
                {
                    Set_BuyItem(m_select_item, true);
                }

                SaveLoad.instance.Save_Data();
                Util.SendMessage_UiPanel("10_menu_top", "Init_Top");
                Change_State(GATEWAY_STATE.INIT);
                break;
        }
    }

    /// <summary>
    /// Callback for the NET_BUY request: success completes the purchase, anything else returns to
    /// INIT.
    /// </summary>
    void Event_NetWork(NetState _state, NetProcess _process)
    {
		Debug.Log("Event_NetWork _state = " + _state + " _process = " + _process);
        switch (_state)
        {
        case NetState.SHOP_BUY:
            {
                if (_process == NetProcess.Success)
                {
                    Change_State(GATEWAY_STATE.NET_BUY_COMPLETE);
                }
                else
                {
                    Change_State(GATEWAY_STATE.INIT);
                }
            }
            break;
        }
    }

    void Set_BuyItem_Btn()
    {
        // Acts only from INIT, so a second tap while a request is in flight is ignored; purchases
        // here go through the network request rather than a local coin check.
        if (BaseGame.gateway_state == GATEWAY_STATE.INIT)
        {
            BaseGame.buy_select = 0;
            Change_State(GATEWAY_STATE.NET_BUY);

            BaseGame.sound.Play_MultySound(Re_Sound.EFF_BUTTON);
        }
    }

    public void Set_StageNow()
    {
        Show_StageRank();
    }

    /// <summary>
    /// Item buttons set the buy button's label, select their row and play a click; the skill
    /// buttons below set a different label and select a skill without a sound.
    /// </summary>
    void Set_BuyItem_00()
    {
        btnLabel.text = "升级";
        Set_BuyItem(0, true);
        BaseGame.sound.Play_OneShot(Re_Sound.EFF_BUTTON);
    }
    void Set_BuyItem_01()
    {
        btnLabel.text = "升级";
        Set_BuyItem(1, true);
        BaseGame.sound.Play_OneShot(Re_Sound.EFF_BUTTON);
    }
    void Set_BuyItem_02()
    {
        btnLabel.text = "升级";
        Set_BuyItem(2, true);
        BaseGame.sound.Play_OneShot(Re_Sound.EFF_BUTTON);
    }
    void Set_BuyItem_03()
    {
        btnLabel.text = "升级";
        Set_BuyItem(3, true);
        BaseGame.sound.Play_OneShot(Re_Sound.EFF_BUTTON);
    }

    void Set_BuySkill_00()
    {
        btnLabel.text = "购买一次";
        Set_BuySkill(0, true);
    }
    void Set_BuySkill_01()
    {
        btnLabel.text = "购买一次";
        Set_BuySkill(1, true);
    }
    void Set_BuySkill_02()
    {
        btnLabel.text = "购买一次";
        Set_BuySkill(2, true);
    }
    void Set_BuySkill_03()
    {
        btnLabel.text = "购买一次";
        Set_BuySkill(3, true);
    }   
}
