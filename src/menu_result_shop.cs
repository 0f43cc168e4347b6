/*
 * Runs the shop panel shown on the result screen, where the player upgrades the character, pet and
 * equipment, buys skills and one-use items, and then retries or leaves. Change_State is a small
 * state machine: SET_RESULTDATA fills the disposable slots (Init_ItemShop) and then draws and
 * selects everything (Init_ResultData). A buy goes through a SHOP_BUY request whose callback,
 * Event_NetWork, moves on to ITEM_BUY_COMPLETE or falls back to INIT. Clicking an entry runs
 * Set_Shoptype, which writes the pending purchase into BaseGame.buyinfo[0] and the buy box. That
 * shared record, plus m_select_type and m_select_index, is what a later buy and its completion
 * read. Retry plays a fist animation, then runs SERVER_START, then PLAY_START, then GAME_START.
 */
using UnityEngine;
using System.Collections;

public class menu_result_shop : MonoBehaviour {

    /// <summary>
    /// Index 0 shows the character level, 1 the pet level, 2 the character HP and 3 the character
    /// name, as filled by Set_ShopViewtype.
    /// </summary>
    public UILabel[]        m_chrnpet_label;
    /// <summary>
    /// Indexes 0 and 2 both show the character sprite, and indexes 1 and 3 both show the pet
    /// sprite.
    /// </summary>
    public UISprite[]       m_chrnpet_sprite;

    public UIButton[]       m_btn_item;
    public UIButton[]       m_btn_skill;
    /// <summary>
    /// m_btn_disposable, m_obj_disposable and m_use_item run in parallel, one entry per one-use
    /// item slot, and m_btn_disposable.Length sets the slot count.
    /// </summary>
    public UIButton[]       m_btn_disposable;
    public GameObject[]     m_obj_disposable;

    /// <summary>
    /// Selection highlights, indexed by the int value of RESULTITEM_TYPE, so at least five entries
    /// are expected.
    /// </summary>
    public UISprite[]       m_select_obj;


    public GameObject[]     m_typepage;     //10_panel_item,10_panel_skill

    public UILabel          m_buy_price;
    public UILabel          m_buy_text_sub;
    public UILabel          m_buy_text_title;
    public UIButton         m_buy_btn;
    public UISprite         m_buy_sprite;

    /// <summary>
    /// Type and index of the last clicked entry; ITEM_BUY and ITEM_BUY_COMPLETE act on this pair
    /// rather than on any argument.
    /// </summary>
    private RESULTITEM_TYPE m_select_type;
    private int             m_select_index;

    /// <summary>
    /// Per slot, the item id shown (0 means empty) and its BUY_STATE: SALE_30 for owned items,
    /// SALE_20 for the recommended one, BUY once bought.
    /// </summary>
    resut_item[]            m_use_item;
    /// <summary>
    /// Number of owned items that Check_UseItem packed at the front of m_use_item; the recommended
    /// item goes right after them.
    /// </summary>
    int                     m_useitem_count;
    RESLUT_STATE            m_state;

    /// <summary>
    /// Fist sprites animated by PlayAndStart; each needs TweenPosition, TweenAlpha and TweenScale
    /// components.
    /// </summary>
    public UISprite[] joomuk;
    /// <summary>
    /// True while PlayAndStart runs, so a second retry press does not start another coroutine.
    /// </summary>
    bool isJoomuk;

    void OnDestroy()
    {
        // Drops the slot records so the array and its entries are no longer referenced from this
        // component.
        if (m_use_item != null)
        {
            for (int i = 0; i < m_use_item.Length; ++i)
                m_use_item[i] = null;
            m_use_item = null;
        }
    }

    public void Show_Result_Shop()
    {
        Util.Move_Panel(this.gameObject, true, false);
        Util.Move_Panel("10_menu_top", true);
    }

    void Hide_Result_Shop()
    {
        Util.Move_Panel(this.gameObject, false, false);
        Util.SendMessage_UiPanel("10_menu_top", "Hide_Top");

        {
            // Only in the main game scene are the shop and top bar also switched off through the
            // game's UI controller.
            if (Application.loadedLevelName == Scene_Type.Game_Main.ToString())
            {
                BaseGame.uigamecontrol.Set_UiActive(this.gameObject.name, false);
                BaseGame.uigamecontrol.Set_UiActive("10_menu_top", false);
            }
        }
    }

    /// <summary>
    /// Puts every fist sprite back at its tweens' start values so a later retry animates from rest,
    /// then builds the shop data.
    /// </summary>
    void Init_Result_Shop()
    {
        for (int i = 0; i < joomuk.Length; ++i)
        {
            joomuk[i].transform.localPosition = joomuk[i].GetComponent<TweenPosition>().from;
            joomuk[i].alpha = joomuk[i].GetComponent<TweenAlpha>().from;
            joomuk[i].transform.localScale = joomuk[i].GetComponent<TweenScale>().from;
        }
        Change_State(RESLUT_STATE.SET_RESULTDATA);
    }

    void Init_ResultData()
    {
        // Draws the character and pet boxes, opens the equipment page, and draws every equipment
        // and one-use slot before anything is selected. The disposable pass reads m_use_item, so
        // Init_ItemShop must already have run.
        Set_ShopViewtype(RESULTITEM_TYPE.CHR_BODY, 0);
        Set_ShopViewtype(RESULTITEM_TYPE.PET_BODY, 0);
        Set_ViewPanel(RESULTITEM_TYPE.CHR_ITEM);

        for (int i = 0; i < m_btn_item.Length; i++)
        {
            Set_ShopViewtype(RESULTITEM_TYPE.CHR_ITEM, i);
        }
        for (int i = 0; i < m_btn_disposable.Length; i++)
        {
            Set_ShopViewtype(RESULTITEM_TYPE.DISPOSABLE_ITEM, i);
        }

        View_Indicator(RESULTITEM_TYPE.CHR_BODY);

        // In the tutorial the skill at index 2 is preselected; otherwise the character body is
        // selected, passing the selected character id as the index.
        if (Application.loadedLevelName == Scene_Type.Game_Tutorial.ToString())
            Set_Shoptype(RESULTITEM_TYPE.CHR_SKILL, 2);
        else
            Set_Shoptype(RESULTITEM_TYPE.CHR_BODY, BaseGame.sel_chr);
    }

    void Set_ViewPanel(RESULTITEM_TYPE _type)
    {
        if (_type == RESULTITEM_TYPE.CHR_SKILL)
        {
            m_typepage[0].SetActive(false); //parent item
            m_typepage[1].SetActive(true); //parent skill
        }
        else
        {
            m_typepage[0].SetActive(true); //parent item
            m_typepage[1].SetActive(false); //parent skill
        }
    }

    //흰화살표 활성화.
    void View_Indicator(RESULTITEM_TYPE _type)
    {
        // Lights only the highlight whose index equals the type's int value, and starts its
        // blinking alpha tween; the other four are hidden and their tweens stopped.
        for (int i = 0; i < 5; i++)
        {
            if (i == (int)_type)
            {
                m_select_obj[i].alpha = 1f;
                m_select_obj[i].GetComponent<TweenAlpha>().enabled = true;
            }
            else
            {
                m_select_obj[i].alpha = 0f;
                m_select_obj[i].GetComponent<TweenAlpha>().enabled = false;
            }
        }
    }

    void Set_IndicatorPos(RESULTITEM_TYPE _type, int _index)
    {
        Vector3 _pos = Vector3.zero;
        // Moves the highlight for a type onto the clicked button. The body cases leave _pos at
        // zero, and any type whose int value is below 2 skips the move, so its highlight stays
        // where it is.
        switch (_type)
        {
            case RESULTITEM_TYPE.CHR_BODY:
            case RESULTITEM_TYPE.PET_BODY:
                break;
            case RESULTITEM_TYPE.CHR_ITEM:
                _pos = m_btn_item[_index].transform.position;
                break;
            case RESULTITEM_TYPE.CHR_SKILL:
                _pos = m_btn_skill[_index].transform.position;
                break;
            case RESULTITEM_TYPE.DISPOSABLE_ITEM:
                _pos = m_btn_disposable[_index].transform.position;
                break;
            default:
                break;
        }

        if ((int)_type >= 2)
            m_select_obj[(int)_type].transform.position = _pos;
    }

    /// <summary>
    /// Redraws one entry from saved game data. Item ids are built by offset: character body 600 +
    /// character id, pet 700 + pet id, equipment 500 + slot index.
    /// </summary>
    void Set_ShopViewtype(RESULTITEM_TYPE _type, int _index)
    {
        // The character id is read for every type, since the equipment and skill cases also depend
        // on the selected character.
        int _chrid = BaseGame.sel_chr;

        switch (_type)
        {
            case RESULTITEM_TYPE.CHR_BODY:
                int _chrlv = Util_Game.Get_Chrlevel(_chrid);
                m_chrnpet_label[0].text = string.Format("{0}", _chrlv);
                m_chrnpet_label[2].text = string.Format("{0}", Util_Game.Get_ChrHp(_chrid, _chrlv));
                m_chrnpet_label[3].text = Util_Game.Get_ItemName(_chrid + 600);
                m_chrnpet_sprite[0].spriteName = string.Format("{0}", Util_Game.Get_ItemSpriteName(_chrid + 600));
                m_chrnpet_sprite[2].spriteName = m_chrnpet_sprite[0].spriteName;
                break;
            case RESULTITEM_TYPE.PET_BODY:
                int _petid = (int)BaseGame.sel_pet;
                m_chrnpet_label[1].text = string.Format("{0}", Util_Game.Get_PetLevel(_petid));
                m_chrnpet_sprite[1].spriteName = Util_Game.Get_ItemSpriteName(_petid + 700);
                m_chrnpet_sprite[3].spriteName = m_chrnpet_sprite[1].spriteName;
                break;
            case RESULTITEM_TYPE.CHR_ITEM:
                int _itemlv = Util_Game.Get_ChrItemlevel(_chrid, _index);
                int _itemid = _index + 500;
                UISlider _gauge_lv = ObjectTools.FindChild(m_btn_item[_index].gameObject, "02_gauge_lv").GetComponent<UISlider>();
                UISprite _img_item = ObjectTools.FindChild(m_btn_item[_index].gameObject, "02_main_item_img").GetComponent<UISprite>();
                UISprite _main_equip = ObjectTools.FindChild(m_btn_item[_index].gameObject, "10_main_equip").GetComponent<UISprite>();
                UISprite _main_disable = ObjectTools.FindChild(m_btn_item[_index].gameObject, "05_main_item_disable").GetComponent<UISprite>();
                UILabel _main_item_lv_value = ObjectTools.FindChild(m_btn_item[_index].gameObject, "21_lv_value").GetComponent<UILabel>();
                _main_item_lv_value.text = string.Format("{0}", _itemlv);
                _img_item.spriteName = Util_Game.Get_ItemSpriteName(_itemid, _itemlv);
                // Fill is level over the maximum: for example, level 3 with item_maxlevel 10 gives
                // 0.3.
                _gauge_lv.sliderValue = (float)_itemlv / (float)BaseGame.item_maxlevel;
                // An unowned item (level 0) hides the equipped mark and shows the disabled overlay
                // at half alpha.
                if (_itemlv == 0)
                {
                    _main_equip.alpha = 0f;
                    _main_disable.alpha = 0.5f;
                }
                else
                {
                    _main_equip.alpha = 1f;
                    _main_disable.alpha = 0;
                }
                break;
            case RESULTITEM_TYPE.CHR_SKILL:
                Chr_Info _chrInfo = Util_Game.Get_Chr(_chrid);
                int _skillcount = _chrInfo.skill_count[_index];
                int _skilllv = _chrInfo.skill_level[_index];
                UISlider _gauge_lv_skill = ObjectTools.FindChild(m_btn_skill[_index].gameObject, "02_gauge_lv").GetComponent<UISlider>();
                UILabel _main_skill_lv_value = ObjectTools.FindChild(m_btn_skill[_index].gameObject, "10_main_skill_lv_value").GetComponent<UILabel>();
                UISprite _main_equip_skill = ObjectTools.FindChild(m_btn_skill[_index].gameObject, "10_main_equip").GetComponent<UISprite>();
                // The equipped mark depends on the number of skill uses held, while the gauge
                // follows the skill level and the label shows the count.
                if (_skillcount == 0)
                {
                    _main_equip_skill.alpha = 0f;
                }
                else
                {
                    _main_equip_skill.alpha = 1f;
                }
                _gauge_lv_skill.sliderValue = (float)_skilllv / (float)BaseGame.skill_maxlevel;
                _main_skill_lv_value.text = string.Format("{0}", _skillcount);
                break;
            case RESULTITEM_TYPE.DISPOSABLE_ITEM:
                Set_ItemView(_index);
                break;
            default:
                break;
        }
    }

    void Set_ItemView(int _slotindex)
    {
        // Slots whose object is inactive, whether on its own or through a parent, are skipped.
        // Init_ItemShop therefore activates a slot before drawing it.
        if (m_obj_disposable[_slotindex].activeInHierarchy == false)
            return;

        int _useitemcount = 0;
        int _useitemindex = 0;
        int _itemid = m_use_item[_slotindex].use_item;
        BUY_STATE _state = m_use_item[_slotindex].buy_state;
        
        UILabel _item_cnt = ObjectTools.FindChild(m_obj_disposable[_slotindex], "00_item_text_cnt").GetComponent<UILabel>();
        UILabel _item_name = ObjectTools.FindChild(m_obj_disposable[_slotindex], "00_item_text_name").GetComponent<UILabel>();
        UISprite _item_img = ObjectTools.FindChild(m_obj_disposable[_slotindex], "00_item_img").GetComponent<UISprite>();
        UISprite _item_selling_bg = ObjectTools.FindChild(m_obj_disposable[_slotindex], "02_item_sale_bg").GetComponent<UISprite>();
        UILabel _item_selling_value = ObjectTools.FindChild(m_obj_disposable[_slotindex], "03_text_sales_value").GetComponent<UILabel>();
        
        // The held count comes from the network purchase counts for ids 510–516 (index id − 510),
        // or from the character's skill counts for ids 400–403. Any other id shows 0.
        if (_itemid >= 510 && _itemid <= 516)
        {
            _useitemindex = _itemid - 510;
            _useitemcount = Data_NetWork.Instance.menuitem_buy[_useitemindex];
        }
        else if (_itemid >= 400 && _itemid <= 403)
        {
            Chr_Info _chrInfo = Util_Game.Get_Chr(BaseGame.sel_chr);
            _useitemindex = _itemid - 400;
            _useitemcount = _chrInfo.skill_count[_useitemindex];
        }

        _item_cnt.text= string.Format("{0}", _useitemcount);
        _item_name.text = Util_Game.Get_ItemName(_itemid);
        _item_img.spriteName = Util_Game.Get_ItemSpriteName(_itemid); 
        // The badge colour and text follow the slot state; a state outside these three leaves the
        // badge as it was.
        if (_state == BUY_STATE.SALE_30)
        {
            _item_selling_bg.color = Util.Get_Color(255f, 5f, 0f); // 빨간
            _item_selling_value.text = string.Format(Text_Game.Get_text(TestType.Common, "TEXT_038", 0));
        }
        else if (_state == BUY_STATE.SALE_20)
        {
            _item_selling_bg.color = Util.Get_Color(0f, 76f, 255f); //파랑
            _item_selling_value.text = string.Format(Text_Game.Get_text(TestType.Common, "TEXT_039", 0));
        }
        else if (_state == BUY_STATE.BUY)
        {
            _item_selling_bg.color = Util.Get_Color(1f, 201f, 11f); //노랑
            _item_selling_value.text = string.Format(Text_Game.Get_text(TestType.Common, "TEXT_040", 0));
        }
    }


    /// <summary>
    /// Writes the clicked entry into BaseGame.buyinfo[0], which the SHOP_BUY request and the top
    /// bar read, then fills the buy box. Every purchase starts as one coin purchase that is not
    /// immediate.
    /// </summary>
    void Set_ShopSelectType(RESULTITEM_TYPE _type, int _index)
    {
        string _str1 = string.Empty;
        string _str2 = string.Empty;
        BaseGame.buy_select = 0;
        BaseGame.buyinfo[BaseGame.buy_select].buy_pay = PAY_TYPE.COIN;
        BaseGame.buyinfo[BaseGame.buy_select].buy_count = 1;
        BaseGame.buyinfo[BaseGame.buy_select].buy_immediately = false;

        switch (_type)
        {
            case RESULTITEM_TYPE.CHR_BODY:
                int _chrlv = Util_Game.Get_Chrlevel(BaseGame.sel_chr);
                BaseGame.buyinfo[BaseGame.buy_select].buy_item = (SHOP_ITEM)(600 + BaseGame.sel_chr);
                BaseGame.buyinfo[BaseGame.buy_select].buy_item_type = SHOP_TYPE.CHR_BODY;
                BaseGame.buyinfo[BaseGame.buy_select].buy_dc_percent = 0;
                BaseGame.buyinfo[BaseGame.buy_select].buy_price = Util_Game.Get_Upgrade_ItemPrice((int)BaseGame.buyinfo[BaseGame.buy_select].buy_item, _chrlv);

                _str1 = Text_Game.Get_text(TestType.Common, "TEXT_UPGRADE", 0);
                // At the character level cap the button is disabled and the shown price is zeroed.
                if (_chrlv < BaseGame.item_lv_max)
                    m_buy_btn.isEnabled = true;
                else
                {
                    BaseGame.buyinfo[BaseGame.buy_select].buy_price = 0;
                    m_buy_btn.isEnabled = false;
                }
                _str2 = Text_Game.Get_ItemSub((int)BaseGame.buyinfo[BaseGame.buy_select].buy_item);
                break;
            case RESULTITEM_TYPE.PET_BODY:
                int _petlv = Util_Game.Get_PetLevel((int)BaseGame.sel_pet);
                BaseGame.buyinfo[BaseGame.buy_select].buy_item = (SHOP_ITEM)(700 + (int)BaseGame.sel_pet);
                BaseGame.buyinfo[BaseGame.buy_select].buy_price = Util_Game.Get_Upgrade_ItemPrice((int)BaseGame.buyinfo[BaseGame.buy_select].buy_item, _petlv);
                BaseGame.buyinfo[BaseGame.buy_select].buy_item_type = SHOP_TYPE.PET_BODY;
                BaseGame.buyinfo[BaseGame.buy_select].buy_dc_percent = 0;

                _str1 = Text_Game.Get_text(TestType.Common, "TEXT_UPGRADE", 0);
                // The pet branch only toggles the button at the level cap; the price computed
                // above is left as it is.
                if (_petlv < BaseGame.pet_maxlevel)
                    m_buy_btn.isEnabled = true;
                else
                    m_buy_btn.isEnabled = false;
                _str2 = Text_Game.Get_PetSelSub(_index, _petlv);
                break;
            case RESULTITEM_TYPE.CHR_ITEM:
                int _itemlv = Util_Game.Get_ChrItemlevel(BaseGame.sel_chr, _index);
                BaseGame.buyinfo[BaseGame.buy_select].buy_item = (SHOP_ITEM)(500 + _index);
                BaseGame.buyinfo[BaseGame.buy_select].buy_item_type = SHOP_TYPE.CHR_ITEM;
                BaseGame.buyinfo[BaseGame.buy_select].buy_dc_percent = 0;
                // An unowned item (level 0) is bought at the base price under the buy caption; an
                // owned one is upgraded at the price for its current level.
                if (_itemlv > 0)
                {
                    BaseGame.buyinfo[BaseGame.buy_select].buy_price = Util_Game.Get_Upgrade_ItemPrice((int)BaseGame.buyinfo[BaseGame.buy_select].buy_item, _itemlv);
                    _str1 = Text_Game.Get_text(TestType.Common, "TEXT_UPGRADE", 0);
                }
                else
                {
                    BaseGame.buyinfo[BaseGame.buy_select].buy_price = Util_Game.Get_ItemPrice((int)BaseGame.buyinfo[BaseGame.buy_select].buy_item);
                    _str1 = Text_Game.Get_text(TestType.Common, "TEXT_BUY", 0);
                }
                if (_itemlv < BaseGame.item_maxlevel)
                    m_buy_btn.isEnabled = true;
                else
                {
                    BaseGame.buyinfo[BaseGame.buy_select].buy_price = 0;
                    m_buy_btn.isEnabled = false;
                }

                int _itemid = (int)BaseGame.buyinfo[BaseGame.buy_select].buy_item;
                // The subtitle joins the decoration text, the description, "+" and the use-time
                // value for the current level, and the ability unit.
                _str2 = string.Format("{0} {1} +{2}{3}", Text_Game.Get_ItemDecoExplain(_itemid), Text_Game.Get_ItemSub(_itemid), Util_Game.Get_ItemUseTime(_itemid, _itemlv), Text_Game.Get_AblityUnit(_itemid));
                break;
            case RESULTITEM_TYPE.CHR_SKILL:
                BaseGame.buyinfo[BaseGame.buy_select].buy_item = (SHOP_ITEM)(400 + _index);
                BaseGame.buyinfo[BaseGame.buy_select].buy_item_type = SHOP_TYPE.CHR_SKILL;
                BaseGame.buyinfo[BaseGame.buy_select].buy_price = Util_Game.Get_ItemPrice((int)BaseGame.buyinfo[BaseGame.buy_select].buy_item);
                BaseGame.buyinfo[BaseGame.buy_select].buy_dc_percent = 0;
                m_select_index = _index;
                _str1 = Text_Game.Get_text(TestType.Common, "TEXT_BUY", 0);
                m_buy_btn.isEnabled = true;
                int _itemid_skill = (int)BaseGame.buyinfo[BaseGame.buy_select].buy_item;
                int _skilllevel = Util_Game.Get_ChrSkilllevel(BaseGame.sel_chr, _index);
                // The item description is used as a format string, and the ability value at the
                // current skill level and its unit are put into it.
                _str2 = string.Format(Text_Game.Get_ItemSub(_itemid_skill), Util_Game.Get_Ability(_itemid_skill, _skilllevel), Text_Game.Get_AblityUnit(_itemid_skill));
                break;
            case RESULTITEM_TYPE.DISPOSABLE_ITEM:
                // Set_Item fills buy_item and the price from the slot, so the subtitle lookup must
                // come after it.
                Set_Item(_index, true);
                _str1 = Text_Game.Get_text(TestType.Common, "TEXT_BUY", 0);
                _str2 = Text_Game.Get_ItemSub((int)BaseGame.buyinfo[BaseGame.buy_select].buy_item);
                break;
            default:
                break;
        }
        Set_BuyItemInfo(BaseGame.buyinfo[BaseGame.buy_select].buy_price, (int)BaseGame.buyinfo[BaseGame.buy_select].buy_item, _str1, _str2);
    }

    void Set_BuyItemInfo(int _price, int _item, string _buytext, string _subtext)
    {
        m_buy_price.text = string.Format("{0}", _price);
        m_buy_text_sub.text = _subtext;
        m_buy_text_title.text = _buytext;
    }

    /// <summary>
    /// Fills the pending purchase from a one-use slot; an empty slot (id 0) leaves buyinfo
    /// untouched. _isSetIndex false does nothing.
    /// </summary>
    void Set_Item(int _index, bool _isSetIndex)
    {
        if (m_use_item[_index].use_item == 0)
            return;

        if (_isSetIndex)
        {
            BaseGame.buyinfo[BaseGame.buy_select].buy_item = (SHOP_ITEM)m_use_item[_index].use_item;
            BaseGame.buyinfo[BaseGame.buy_select].buy_item_type = SHOP_TYPE.DISPOSABLE_ITEM;
            BaseGame.buyinfo[BaseGame.buy_select].buy_dc_percent = 0;
            if (m_use_item[_index].buy_state == BUY_STATE.SALE_30)
            {
                BaseGame.buyinfo[BaseGame.buy_select].buy_dc_percent = 30;
                // Takes 30% off and rounds down to a multiple of 10 with integer division: price
                // 155 gives 1085, then 108, then 10, then 100.
                BaseGame.buyinfo[BaseGame.buy_select].buy_price = Util_Game.Get_ItemPrice((int)BaseGame.buyinfo[BaseGame.buy_select].buy_item) * 7 / 10 / 10 * 10;
            }
            else if (m_use_item[_index].buy_state == BUY_STATE.SALE_20)
            {
                BaseGame.buyinfo[BaseGame.buy_select].buy_dc_percent = 20;
                // Takes 20% off with the same rounding: price 155 gives 1240, then 124, then 12,
                // then 120.
                BaseGame.buyinfo[BaseGame.buy_select].buy_price = Util_Game.Get_ItemPrice((int)BaseGame.buyinfo[BaseGame.buy_select].buy_item) * 8 / 10 / 10 * 10;
            }

            // A slot already bought this screen cannot be bought again: the button is disabled and
            // the price is zeroed.
            if (m_use_item[_index].buy_state == BUY_STATE.BUY)
            {
                m_buy_btn.isEnabled = false;
                BaseGame.buyinfo[BaseGame.buy_select].buy_price = 0;
            }
            else
                m_buy_btn.isEnabled = true;
        }
    }

    void Set_Shoptype(RESULTITEM_TYPE _type, int _index)
    {
        // The highlight is reset only when the type changes; within one type only its position
        // moves.
        if (m_select_type != _type)
            View_Indicator(_type);

        // The tutorial always puts the highlight on button 1, whichever index was clicked.
        if (Application.loadedLevelName == Scene_Type.Game_Tutorial.ToString())
            Set_IndicatorPos(_type, 1);
        else 
            Set_IndicatorPos(_type, _index);

        // Clicking again within the skill page is silent; every other click plays the button
        // sound.
        if (_type == RESULTITEM_TYPE.CHR_SKILL && m_select_type == _type)
        {
        }
        else
        {
            BaseGame.sound.Play_OneShot(Re_Sound.EFF_BUTTON);
        }

        // The selection is stored before Set_ShopSelectType runs, so a later ITEM_BUY or
        // ITEM_BUY_COMPLETE acts on this entry. Every listed type takes the same path, and an
        // unknown type updates nothing.
        m_select_index = _index;
        m_select_type = _type;

        switch (_type)
        {
            case RESULTITEM_TYPE.CHR_BODY:
                Set_ShopSelectType(_type, _index);
                break;
            case RESULTITEM_TYPE.PET_BODY:
                Set_ShopSelectType(_type, _index);
                break;
            case RESULTITEM_TYPE.CHR_ITEM:
                Set_ShopSelectType(_type, _index);
                break;
            case RESULTITEM_TYPE.CHR_SKILL:
                Set_ShopSelectType(_type, _index);
                break;
            case RESULTITEM_TYPE.DISPOSABLE_ITEM:
                Set_ShopSelectType(_type, _index);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// The slot records are created once, sized to the disposable buttons, and reused on each later
    /// rebuild.
    /// </summary>
    void Init_ItemShop()
    {
        if (m_use_item == null)
        {
            m_use_item = new resut_item[m_btn_disposable.Length];
            for (int i = 0; i < m_use_item.Length; ++i)
                m_use_item[i] = new resut_item();
        }
        Check_UseItem();

        // A recommended item is added only when at least two slots are free: with 6 slots and 4
        // owned items, slot 4 gets a random unowned id at SALE_20.
        if (m_useitem_count < m_btn_disposable.Length - 1)
        {
            System.Collections.Generic.List<int> _list = Check_RecommendItem();

            m_use_item[m_useitem_count].use_item = _list[UnityEngine.Random.Range(0, _list.Count)];
            m_use_item[m_useitem_count].buy_state = BUY_STATE.SALE_20;
        }

        // Slots with an item are enabled, shown and drawn; empty ones are disabled and hidden.
        // Activation comes before drawing because Set_ItemView skips inactive objects.
        for (int i = 0; i < m_use_item.Length; i++)
        {
            if (m_use_item[i].use_item > 0)
            {
                m_btn_disposable[i].isEnabled = true;
                m_obj_disposable[i].SetActive(true);
                Set_ShopViewtype(RESULTITEM_TYPE.DISPOSABLE_ITEM, i);
            }
            else
            {
                m_btn_disposable[i].isEnabled = false;
                m_obj_disposable[i].SetActive(false);
            }
        }
    }

    System.Collections.Generic.List<int> Check_RecommendItem()  // 추천 아이템
    {
        System.Collections.Generic.List<int> _recomitemlist = new System.Collections.Generic.List<int>();

        bool _isSame = false;
        // Candidates are ids 510 to 515 that are not among the owned items already placed in the
        // first m_useitem_count slots.
        for (int i = 510; i < 516; ++i)
        {            
            _isSame = false;
            for (int j = 0; j < m_useitem_count; ++j)
            {
                if (i == m_use_item[j].use_item)
                {
                    _isSame = true;
                    break;
                }                
            }

            if (!_isSame)
                _recomitemlist.Add(i);
        }
        return _recomitemlist;
    }

    //보유 아이템 리스트를 체크하고 , 카운트!
    void Check_UseItem()
    {
        // Clears every slot, then packs owned one-use items to the front, as shown by a network
        // purchase count or a saved selection above zero. Each goes in as id 510 + i at SALE_30.
        m_useitem_count = 0;
        for (int i = 0; i < m_use_item.Length; i++)
            m_use_item[i].init();

        for (int i = 0; i < 6; i++)
        {
            if (Data_NetWork.Instance.menuitem_buy[i] > 0 || SaveLoad.instance.Get_Data().menuitem_select[i] > 0)
            {
                m_use_item[m_useitem_count].use_item = 510 + i;
                m_use_item[m_useitem_count].buy_state = BUY_STATE.SALE_30;
                m_useitem_count++;

                // Stops once every slot is filled, so the count never exceeds the slot count.
                if (m_useitem_count > m_btn_disposable.Length - 1)
                    break;
            }
        }
    }

    //상태변수 관련 내용  <--- 페이지 변경 조작 또는 서버 통신처리
    public void Change_State(RESLUT_STATE _state)
    {
        // The state is stored before the switch. Because several cases call Change_State again,
        // m_state ends on the last state entered. Set_BuyItem_Btn acts only while it is INIT.
        m_state = _state;

        switch (_state)
        {
            case RESLUT_STATE.INIT:
                break;

            case RESLUT_STATE.SET_RESULTDATA:  //Set Result Data
                // The item slots must be built before Init_ResultData draws them.
                Init_ItemShop();
                Init_ResultData();
                if (Application.loadedLevelName != Scene_Type.Game_Tutorial.ToString())
                {
                    Util.SendMessage_UiPanel("10_menu_top", "Init_Top");
                    Show_Result_Shop();
                }
                // Setup ends back at INIT, which allows buy presses.
                Change_State(RESLUT_STATE.INIT);
                break;

            case RESLUT_STATE.ITEM_BUY:       // Buy a Item
                if (m_select_type == RESULTITEM_TYPE.DISPOSABLE_ITEM)
                {
                    // A one-use slot already bought returns to INIT without any request.
                    if (m_use_item[m_select_index].buy_state != BUY_STATE.BUY)
                        Network_Mgmt.Instance.Request_Process(NetState.SHOP_BUY, Event_NetWork);
                    else
                        Change_State(RESLUT_STATE.INIT);
                }
                else
                    Network_Mgmt.Instance.Request_Process(NetState.SHOP_BUY, Event_NetWork);
                break;

            case RESLUT_STATE.ITEM_BUY_COMPLETE:     // Buy Complete
                if (m_select_type == RESULTITEM_TYPE.DISPOSABLE_ITEM)
                {
                    // Marks the slot as bought. Redrawing and reselecting then show the new count,
                    // disable the button and zero the price through Set_Item's BUY branch.
                    m_use_item[m_select_index].use_item = (int)BaseGame.buyinfo[BaseGame.buy_select].buy_item;
                    m_use_item[m_select_index].buy_state = BUY_STATE.BUY;
                }
                Set_ShopViewtype(m_select_type, m_select_index);
                Set_ShopSelectType(m_select_type, m_select_index);
                Util.SendMessage_UiPanel("10_menu_top", "Init_Top");
                Change_State(RESLUT_STATE.INIT);
                break;

            case RESLUT_STATE.SERVER_START:
                {
                    if (BaseGame.game_type == GAME_TYPE.ENDLESS)
                        Network_Mgmt.Instance.Request_Process(NetState.PLAY_START, Event_NetWork);
                    else
                        Network_Mgmt.Instance.Request_Process(NetState.PLAY_START, Event_NetWork);
                }
                break;

            case RESLUT_STATE.SERVER_START_COMPLETE:
                Change_State(RESLUT_STATE.GAME_START);
                break;

            case RESLUT_STATE.GAME_START:

                // The list is cleared before the game state changes to GAME_INIT, so nothing
                // carries over from this screen.
                BaseGame.Use_itemlist.Clear();

                Hide_Result_Shop();
                BaseGame.gamecontrol.Change_GameState(GAME_STATE.GAME_INIT);

                BaseGame.sound.Play_MultySound(Re_Sound.EFF_BUTTON);
                break;

            default:
                break;
        }
    }
    
    /// <summary>
    /// Callback for the requests made in Change_State. Success moves the flow forward; any other
    /// result returns to INIT so the player can try again.
    /// </summary>
    void Event_NetWork(NetState _state, NetProcess _process)
    {
        switch (_state)
        {
            case NetState.PLAY_START:
                if (_process == NetProcess.Success)
                {
                    Change_State(RESLUT_STATE.SERVER_START_COMPLETE);
                }
                else
                {
                    Change_State(RESLUT_STATE.INIT);
                }
                break;

            case NetState.SHOP_BUY:
                if (_process == NetProcess.Success)
                {
                    Change_State(RESLUT_STATE.ITEM_BUY_COMPLETE);
                }
                else
                {
                    Change_State(RESLUT_STATE.INIT);
                }
                break;

            default:
                break;
        }
    }
/*BtnFunction*/
    /// <summary>
    /// 아이템 구입
    /// </summary>
    void Set_BuyItem_Btn()
    {
        // In the tutorial, pressing buy moves the tutorial on to step 42.
        if (Application.loadedLevelName == Scene_Type.Game_Tutorial.ToString())
        {
            GameObject _tutorail_control = GameObject.Find("Tutorial_Control");
            _tutorail_control.GetComponent<Tutorial_Control>().Change_TutorialState(TUTORIAL_STATE.TUTORIAL_42);
        }
        BaseGame.sound.Play_MultySound(Re_Sound.EFF_BUTTON);
        // Ignored unless idle, so a press while a request is pending sends no second request.
        if (m_state == RESLUT_STATE.INIT)
        {
            BaseGame.buy_select = 0;
            Change_State(RESLUT_STATE.ITEM_BUY);
        }
    }
    void Set_Result_MainMenu()
    {
          Hide_Result_Shop();
          BaseGame.gamecontrol.Change_GameState(GAME_STATE.MENU_SCENE);
    }

    void Set_Result_Retry()
    {
        // The tutorial simply reloads its own scene; elsewhere a retry is ignored while the fist
        // animation runs.
        if (Application.loadedLevelName == Scene_Type.Game_Tutorial.ToString())
        {
            Application.LoadLevel(Scene_Type.Game_Tutorial.ToString());
        }
        else if (!isJoomuk)
        {

            StartCoroutine(PlayAndStart());
        }
    }

    IEnumerator PlayAndStart()
    {
        bool canPlay = false;
        isJoomuk = true;

        // Dungeon mode needs more than 10 of Get_Joomuck's value to animate; other modes need more
        // than 0.
        if (BaseGame.game_type == GAME_TYPE.DUNGEON)
        {
            if (Util_Game.Get_Joomuck() > 10)
                canPlay = true;
        }
        else if (BaseGame.game_type == GAME_TYPE.ENDLESS)
        {
            if (Util_Game.Get_Joomuck() > 0)
                canPlay = true;
        }
        else
        {
            if (Util_Game.Get_Joomuck() > 0)
                canPlay = true;
        }


        // Only the first sprite named "com_icon_fist" is animated; its tweens are reset and
        // replayed from the start.
        if (canPlay)
        {
            for (int i = 0; i < joomuk.Length; ++i)
            {
	            if (joomuk[i].spriteName == "com_icon_fist")
	            {
	                joomuk[i].GetComponent<TweenPosition>().Reset();
	                joomuk[i].GetComponent<TweenAlpha>().Reset();
	                joomuk[i].GetComponent<TweenScale>().Reset();

	                joomuk[i].GetComponent<TweenPosition>().Play(true);
	                joomuk[i].GetComponent<TweenAlpha>().Play(true);
	                joomuk[i].GetComponent<TweenScale>().Play(true);
	                joomuk[i].GetComponent<TweenPosition>().Reset();
	                joomuk[i].GetComponent<TweenAlpha>().Reset();
	                joomuk[i].GetComponent<TweenScale>().Reset();

	                joomuk[i].GetComponent<TweenPosition>().Play(true);
	                joomuk[i].GetComponent<TweenAlpha>().Play(true);
	                joomuk[i].GetComponent<TweenScale>().Play(true);

	                break;
	            }
            }
        }

        // canPlay only decides whether the animation plays; the one-second wait, the flag reset
        // and SERVER_START run either way.
        yield return new WaitForSeconds(1.0f);

        isJoomuk = false;

        Change_State(RESLUT_STATE.SERVER_START);
    }

    /// <summary>
    /// Opens the equipment page, redraws all its buttons and selects the first one.
    /// </summary>
    void Set_Panel_Item()//01_main_shop/main_shop_panel/10_panel_item
    {

        Set_ViewPanel(RESULTITEM_TYPE.CHR_ITEM);

        for (int i = 0; i < m_btn_item.Length; i++)
        {
            Set_ShopViewtype(RESULTITEM_TYPE.CHR_ITEM, i);
        }
        Set_Shoptype(RESULTITEM_TYPE.CHR_ITEM, 0);
    }

    /// <summary>
    /// Opens the skill page, redraws its buttons and selects the first skill. In the tutorial it
    /// then moves the tutorial on to step 40.
    /// </summary>
    void Set_Panel_Skill() //01_main_shop/main_shop_panel/10_panel_skill
    {
        Set_ViewPanel(RESULTITEM_TYPE.CHR_SKILL);

        for (int i = 0; i < m_btn_skill.Length; i++)
        {
            Set_ShopViewtype(RESULTITEM_TYPE.CHR_SKILL, i);
        }
        Set_Shoptype(RESULTITEM_TYPE.CHR_SKILL, 0);

        if (Application.loadedLevelName == Scene_Type.Game_Tutorial.ToString())
        {
            GameObject _tutorail_control = GameObject.Find("Tutorial_Control");
            _tutorail_control.GetComponent<Tutorial_Control>().Change_TutorialState(TUTORIAL_STATE.TUTORIAL_40);
        }
    }

    /// <summary>
    /// The six one-use item buttons select slots 0 to 5 in order.
    /// </summary>
    void Set_BuyItem_01()
    {
        Set_Shoptype(RESULTITEM_TYPE.DISPOSABLE_ITEM, 0);
    }
    void Set_BuyItem_02()
    {
        Set_Shoptype(RESULTITEM_TYPE.DISPOSABLE_ITEM, 1);
    }

    void Set_BuyItem_03()
    {
        Set_Shoptype(RESULTITEM_TYPE.DISPOSABLE_ITEM, 2);
    }
    void Set_BuyItem_04()
    {
        Set_Shoptype(RESULTITEM_TYPE.DISPOSABLE_ITEM, 3);
    }

    void Set_BuyItem_05()
    {
        Set_Shoptype(RESULTITEM_TYPE.DISPOSABLE_ITEM, 4);
    }
    void Set_BuyItem_06()
    {
        Set_Shoptype(RESULTITEM_TYPE.DISPOSABLE_ITEM, 5);
    }

    void Function_ChrBtn()
    {
        Set_Shoptype(RESULTITEM_TYPE.CHR_BODY, 0);
    }
    /// <summary>
    /// Plays the button sound again, on top of the click sound Set_Shoptype already plays when the
    /// type changes.
    /// </summary>
    void Function_PetBtn()
    {
        Set_Shoptype(RESULTITEM_TYPE.PET_BODY, 0);
        BaseGame.sound.Play_OneShot(Re_Sound.EFF_BUTTON);
    }

    /// <summary>
    /// Equipment buttons 1 to 4 select item slots 0 to 3, each with an extra click sound.
    /// </summary>
    void Set_BuyChrItem_01()
    {
        Set_Shoptype(RESULTITEM_TYPE.CHR_ITEM, 0);
        BaseGame.sound.Play_OneShot(Re_Sound.EFF_BUTTON);
    }
    void Set_BuyChrItem_02()
    {
        Set_Shoptype(RESULTITEM_TYPE.CHR_ITEM, 1);
        BaseGame.sound.Play_OneShot(Re_Sound.EFF_BUTTON);
    }
    void Set_BuyChrItem_03()
    {
        Set_Shoptype(RESULTITEM_TYPE.CHR_ITEM, 2);
        BaseGame.sound.Play_OneShot(Re_Sound.EFF_BUTTON);
    }
    void Set_BuyChrItem_04()
    {
        Set_Shoptype(RESULTITEM_TYPE.CHR_ITEM, 3);
        BaseGame.sound.Play_OneShot(Re_Sound.EFF_BUTTON);
    }

    void Set_BuyChrSkill_01()
    {
        Set_Shoptype(RESULTITEM_TYPE.CHR_SKILL, 0);
    }
    /// <summary>
    /// Selecting the second skill in the tutorial moves it on to step 41.
    /// </summary>
    void Set_BuyChrSkill_02()
    {
        Set_Shoptype(RESULTITEM_TYPE.CHR_SKILL, 1);

        if (Application.loadedLevelName == Scene_Type.Game_Tutorial.ToString())
        {
            GameObject _tutorail_control = GameObject.Find("Tutorial_Control");
            _tutorail_control.GetComponent<Tutorial_Control>().Change_TutorialState(TUTORIAL_STATE.TUTORIAL_41);
        }
    }
    void Set_BuyChrSkill_03()
    {
        Set_Shoptype(RESULTITEM_TYPE.CHR_SKILL, 2);
    }
    void Set_BuyChrSkill_04()
    {
        Set_Shoptype(RESULTITEM_TYPE.CHR_SKILL, 3);
    }

    /// <summary>
    /// Public entry points that let the tutorial start the shop setup and open the skill page.
    /// </summary>
    public void Init_Tutorial_Result_Shop()
    {
        Init_Result_Shop();
    }

    public void Tutorial_Set_Panel_Skill()
    {
        Set_Panel_Skill();
    }
}
