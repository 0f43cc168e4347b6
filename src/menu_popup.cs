/*
 * Drives one shared modal popup for shop purchases, upgrades, paid items and plain messages,
 * choosing one of four prefab panels in popup_obj from a Message_State. Set_Popup maps the state
 * to a POPUP_TYPE, binds that panel's child widgets in Init_TypePopup, then Set_PopupType reads
 * the selected BaseGame.buyinfo entry and turns parts and buttons on or off through Set_PopupParts
 * and Set_ButtonType. Update animates the success effect and advances the upgrade gauge, moving
 * PROCESS states to their SUCCESS state once the bar is full. Button handlers (Set_Ok, Set_Yes,
 * Set_No, Set_money) report results to listeners through successEvent and OkEvent and then usually
 * hide the panel. message_state and popup_type are shared by all of these methods and decide every
 * branch.
 */
using UnityEngine;

public class menu_popup : MonoBehaviour
{
	/// <summary>
	/// Listener signature for results. The int is a tag set by the caller: 0 for success popups and
	/// for Set_No, 1 for Set_Yes, and 20 for the pay callback in QQMainPanel_PayEventMessage.
	/// </summary>
	public delegate void EndEvent(Message_State _state, bool _success, int index);

    /// <summary>
    /// Raised by Set_Ok after the popup hides, and also from Set_PopupType when an upgrade reaches
    /// its SUCCESS state.
    /// </summary>
    public delegate void OkDelegate();

    /// <summary>
    /// Indexed by (int)POPUP_TYPE, so element order must match the enum values for MESSAGE,
    /// SHOP_BUY, SHOP_UPGRADE and PAY_ITEM. INIT is never used as an index, because Hide_Popup and
    /// Show_PopupPunch check for it first.
    /// </summary>
    public GameObject[] popup_obj;

    /// <summary>
    /// Type whose children are currently bound to the widget fields below. Only Init_TypePopup
    /// changes it, and Hide_Popup leaves it unchanged, so showing the same type again reuses the
    /// earlier bindings.
    /// </summary>
    private POPUP_TYPE popup_type = POPUP_TYPE.INIT;

    /// <summary>
    /// Widget fields below are looked up by child name in Init_TypePopup. Fields a type does not
    /// bind keep whatever they pointed to under an earlier type; for example, the box sprites are
    /// bound only for MESSAGE.
    /// </summary>
    private UILabel popup_text_sub;

    private UILabel popup_label_explain;

    private UIButton button_ok;

    private UIButton button_yes;

    private UIButton button_no;

    /// <summary>
    /// Assigned in the inspector rather than looked up. It is enabled only in the YES_NO button
    /// layout, together with popup_money_Label.
    /// </summary>
    public UIButton button_money;

    private UILabel ok_label;

    private UILabel yes_label;

    private UILabel no_label;

    /// <summary>
    /// Current popup state. It selects what Update animates and what the button handlers report,
    /// and Hide_Popup resets it to INIT.
    /// </summary>
    private Message_State message_state;

    private UISprite popup_item_sprite;

    private UISprite popup_title_sprite;

    private UISprite popup_lock_sprite;

    private UISprite popup_lock_text_sprite;

    private UISprite popup_effect_font;

    private UISprite popup_pay_sprite;

    private UISprite popup_box1;

    private UISprite popup_box2;

    private UILabel popup_itemname_label;

    private UISlider popup_process_bar;

    private UILabel popup_price_label;

    private UILabel popup_price_text_label;

    private UILabel popup_lv_label;

    private UILabel popup_hp_value_label;

    private UILabel popup_sub_label;

    private UILabel popup_mark_text_label;

    private UILabel popup_mark_value_label;

    private GameObject popup_hp_obj;

    private GameObject popup_lv_obj;

    private GameObject popup_mark_obj;

    private UISprite popup_lv_sprite;

    /// <summary>
    /// Derived from the selected buy item in Set_PopupType: the id minus its category base.
    /// </summary>
    private int m_item_index;

    /// <summary>
    /// Raw buy_item id of the selected entry, used for mark text and ability lookups.
    /// </summary>
    private int m_item_number;

    /// <summary>
    /// Current level of the selected item. For GAME_PAY entries it is not reassigned and keeps its
    /// previous value.
    /// </summary>
    private int m_item_level;

    /// <summary>
    /// HP, use time, fever time or buy count, depending on the shop category. Shown by the HP, mark
    /// and BASIC parts.
    /// </summary>
    private float m_item_value;

    /// <summary>
    /// Free text set by Set_PopupText. It is shown only for ONLY_MESSAGE, CONFORM_MESSAGE,
    /// EVENT_MESSAGE and NET_SESSIONFAIL.
    /// </summary>
    private string m_other_Message;

    private UILabel popup_lv_label_next;

    private UISprite popup_item_sprite_next;

    private UILabel popup_hp_value_label_next;

    private GameObject popup_hp_obj_next;

    private UILabel popup_sub_label_next;

    public UILabel popup_money_Label;

    /// <summary>
    /// Cached result of the instance lookup.
    /// </summary>
    private static menu_popup _instance;

    private bool bo = false;

	/// <summary>
	/// Raised with the state, a success flag and a caller tag. Some call sites check it for null
	/// and others invoke it directly.
	/// </summary>
	public event EndEvent successEvent;
	public event OkDelegate OkEvent;

	public Message_State Get_State()
	{
		return this.message_state;
	}

	/// <summary>
	/// Lazy lookup. It first tries FindObjectOfType, then looks for the object named
	/// "60_menu_popup", and caches whichever succeeds so later reads skip the search.
	/// </summary>
	public static menu_popup instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(menu_popup)) as menu_popup;
				if (_instance == null)
				{
					_instance = GameObject.Find("60_menu_popup").GetComponent<menu_popup>();
				}
			}
			return _instance;
		}
	}

	/// <summary>
	/// Slides the current panel out with Util.Move_Panel, clears the state to INIT and deactivates
	/// the panel. It does nothing when no type has been bound yet.
	/// </summary>
	public void Hide_Popup()
	{
		if (popup_type != POPUP_TYPE.INIT)
		{
			Util.Move_Panel(popup_obj[(int)popup_type], false, false);
			message_state = Message_State.INIT;
			Set_UiPopupActive(popup_type, false);
		}
	}

	private void Set_UiPopupActive(POPUP_TYPE _state, bool _isActive)
	{
		popup_obj[(int)_state].SetActive(_isActive);
	}

	/// <summary>
	/// Binds child widgets of the panel for _type. Rebinding is skipped when the type is unchanged.
	/// When switching types, the old panel is hidden first, which also resets message_state to
	/// INIT.
	/// </summary>
	private void Init_TypePopup(POPUP_TYPE _type)
	{
		if (popup_type == _type)
		{
			return;
		}
		if (popup_type != POPUP_TYPE.INIT)
		{
			Hide_Popup();
		}
		popup_type = _type;
		// Every type has the sub text and the three buttons with their labels, so these lookups
		// run for all types.
		popup_text_sub = ObjectTools.FindChild(popup_obj[(int)_type], "00_popup_text_sub").GetComponent<UILabel>();
		button_ok = ObjectTools.FindChild(popup_obj[(int)_type], "10_popup_ok_btn").GetComponent<UIButton>();
		button_yes = ObjectTools.FindChild(popup_obj[(int)_type], "11_popup_yes_btn").GetComponent<UIButton>();
		button_no = ObjectTools.FindChild(popup_obj[(int)_type], "12_popup_no_btn").GetComponent<UIButton>();
		ok_label = ObjectTools.FindChild(popup_obj[(int)_type], "popup_ok_Label").GetComponent<UILabel>();
		yes_label = ObjectTools.FindChild(popup_obj[(int)_type], "popup_yes_Label").GetComponent<UILabel>();
		no_label = ObjectTools.FindChild(popup_obj[(int)_type], "popup_no_Label").GetComponent<UILabel>();
		switch (_type)
		{
		case POPUP_TYPE.MESSAGE:
			popup_box1 = ObjectTools.FindChild(popup_obj[(int)_type], "00_popup_popup").GetComponent<UISprite>();
			popup_box2 = ObjectTools.FindChild(popup_obj[(int)_type], "00_popup_popup01").GetComponent<UISprite>();
			break;
		case POPUP_TYPE.SHOP_BUY:
		case POPUP_TYPE.SHOP_UPGRADE:
			popup_label_explain = ObjectTools.FindChild(popup_obj[(int)_type], "00_popup_text_explain").GetComponent<UILabel>();
			popup_title_sprite = ObjectTools.FindChild(popup_obj[(int)_type], "00_popup_title").GetComponent<UISprite>();
			popup_item_sprite = ObjectTools.FindChild(popup_obj[(int)_type], "05_popup_item_img").GetComponent<UISprite>();
			popup_lock_sprite = ObjectTools.FindChild(popup_obj[(int)_type], "20_popup_lock").GetComponent<UISprite>();
			popup_effect_font = ObjectTools.FindChild(popup_obj[(int)_type], "05_popup_effect_img").GetComponent<UISprite>();
			popup_pay_sprite = ObjectTools.FindChild(popup_obj[(int)_type], "20_popup_pay_img").GetComponent<UISprite>();
			popup_price_label = ObjectTools.FindChild(popup_obj[(int)_type], "20_popup_price_value").GetComponent<UILabel>();
			popup_price_text_label = ObjectTools.FindChild(popup_obj[(int)_type], "20_popup_item_text").GetComponent<UILabel>();
			popup_lv_label = ObjectTools.FindChild(popup_obj[(int)_type], "06_popup_lv_value").GetComponent<UILabel>();
			popup_hp_value_label = ObjectTools.FindChild(popup_obj[(int)_type], "20_popup_hp_value").GetComponent<UILabel>();
			popup_mark_text_label = ObjectTools.FindChild(popup_obj[(int)_type], "10_popup_mark_text").GetComponent<UILabel>();
			popup_hp_obj = ObjectTools.FindChild(popup_obj[(int)_type], "21_popup_hp");
			popup_lv_obj = ObjectTools.FindChild(popup_obj[(int)_type], "22_popup_lv");
			popup_mark_obj = ObjectTools.FindChild(popup_obj[(int)_type], "23_popup_mark");
			popup_lv_sprite = ObjectTools.FindChild(popup_obj[(int)_type], "06_popup_lv_img").GetComponent<UISprite>();
			// Only the upgrade panel has the progress gauge, the next-level preview and the sub
			// lines. These fields stay unbound until an upgrade popup is shown once.
			if (_type == POPUP_TYPE.SHOP_UPGRADE)
			{
				popup_process_bar = ObjectTools.FindChild(popup_obj[(int)_type], "06_popup_prograssbar").GetComponent<UISlider>();
				popup_lock_text_sprite = ObjectTools.FindChild(popup_obj[(int)_type], "06_popup_prograssbar_img").GetComponent<UISprite>();
				popup_lv_label_next = ObjectTools.FindChild(popup_obj[(int)_type], "06_popup_lv_value_next").GetComponent<UILabel>();
				popup_item_sprite_next = ObjectTools.FindChild(popup_obj[(int)_type], "05_popup_item_img_next").GetComponent<UISprite>();
				popup_hp_obj_next = ObjectTools.FindChild(popup_obj[(int)_type], "21_popup_hp_next");
				popup_hp_value_label_next = ObjectTools.FindChild(popup_obj[(int)_type], "20_popup_hp_value_next").GetComponent<UILabel>();
				popup_sub_label = ObjectTools.FindChild(popup_obj[(int)_type], "06_popup_sub").GetComponent<UILabel>();
				popup_sub_label_next = ObjectTools.FindChild(popup_obj[(int)_type], "06_popup_sub_next").GetComponent<UILabel>();
			}
			popup_itemname_label = ObjectTools.FindChild(popup_obj[(int)_type], "05_popup_item_name").GetComponent<UILabel>();
			break;
		case POPUP_TYPE.PAY_ITEM:
			popup_label_explain = ObjectTools.FindChild(popup_obj[(int)_type], "00_popup_text_explain").GetComponent<UILabel>();
			popup_title_sprite = ObjectTools.FindChild(popup_obj[(int)_type], "00_popup_title").GetComponent<UISprite>();
			popup_item_sprite = ObjectTools.FindChild(popup_obj[(int)_type], "05_popup_item_img").GetComponent<UISprite>();
			popup_mark_value_label = ObjectTools.FindChild(popup_obj[(int)_type], "10_popup_mark_value").GetComponent<UILabel>();
			popup_mark_obj = ObjectTools.FindChild(popup_obj[(int)_type], "23_popup_mark");
			popup_pay_sprite = ObjectTools.FindChild(popup_obj[(int)_type], "20_popup_pay_img").GetComponent<UISprite>();
			popup_price_label = ObjectTools.FindChild(popup_obj[(int)_type], "20_popup_price_value").GetComponent<UILabel>();
			popup_price_text_label = ObjectTools.FindChild(popup_obj[(int)_type], "20_popup_item_text").GetComponent<UILabel>();
			break;
		}
	}

	/// <summary>
	/// Main entry for showing a popup. It maps the state to a panel type, activates and binds that
	/// panel, fills it, then slides it in.
	/// </summary>
	public void Set_Popup(Message_State _state)
	{
		// When an exit request arrives while a confirmation is open, the confirmation is first
		// declined, so its listener gets (CONFORM_MESSAGE, false, 0) before the state is replaced.
		if (popup_type != POPUP_TYPE.INIT && message_state == Message_State.CONFORM_MESSAGE && _state == Message_State.GAME_EXIT)
		{
			Set_No();
		}
		message_state = _state;
		POPUP_TYPE type = POPUP_TYPE.MESSAGE;
		// Example: ITEM_UP_PROCESS falls in the second group and uses the SHOP_UPGRADE panel. Any
		// state not listed uses the MESSAGE panel.
		switch (_state)
		{
		case Message_State.CHR_BUY_ASK:
		case Message_State.CHR_BUY_SUCCESS:
		case Message_State.ITEM_BUY_ASK:
		case Message_State.ITEM_BUY_SUCCESS:
		case Message_State.PET_BUY_ASK:
		case Message_State.PET_BUY_SUCCESS:
			type = POPUP_TYPE.SHOP_BUY;
			break;
		case Message_State.CHR_UP_ASK:
		case Message_State.CHR_UP_PROCESS:
		case Message_State.CHR_UP_SUCCESS:
		case Message_State.ITEM_UP_ASK:
		case Message_State.ITEM_UP_PROCESS:
		case Message_State.ITEM_UP_SUCCESS:
		case Message_State.PET_UP_ASK:
		case Message_State.PET_UP_PROCESS:
		case Message_State.PET_UP_SUCCESS:
			type = POPUP_TYPE.SHOP_UPGRADE;
			break;
		case Message_State.PAY_BUY_ASK:
		case Message_State.PAY_BUY_SUCCESS:
			type = POPUP_TYPE.PAY_ITEM;
			break;
		default:
			type = POPUP_TYPE.MESSAGE;
			break;
		}
		// The panel is activated before Init_TypePopup. When the type changes, Init_TypePopup
		// hides only the previous panel, so the new one stays active.
		Set_UiPopupActive(type, true);
		Init_TypePopup(type);
		Set_PopupType(_state);
		// PROCESS states slide in without the punch effect. All other states get it.
		if (_state == Message_State.CHR_UP_PROCESS || _state == Message_State.ITEM_UP_PROCESS || _state == Message_State.PET_UP_PROCESS)
		{
			Show_PopupPunch(false);
		}
		else
		{
			Show_PopupPunch(true);
			// Only SUCCESS states notify listeners here, with tag 0. The ASK and PROCESS cases
			// listed do nothing.
			switch (_state)
			{
			case Message_State.CHR_UP_ASK:
			case Message_State.CHR_UP_PROCESS:
			case Message_State.ITEM_BUY_ASK:
				break;
			case Message_State.CHR_BUY_SUCCESS:
			case Message_State.CHR_UP_SUCCESS:
			case Message_State.ITEM_BUY_SUCCESS:
			case Message_State.ITEM_UP_SUCCESS:
			case Message_State.PAY_BUY_SUCCESS:
			case Message_State.PET_BUY_SUCCESS:
			case Message_State.PET_UP_SUCCESS:
				if (this.successEvent != null)
				{
					this.successEvent(_state, true, 0);
				}
				break;
			}
		}
	}

	/// <summary>
	/// Slides the bound panel in; _ispunch selects the punch variant in Util.Move_Panel.
	/// </summary>
	private void Show_PopupPunch(bool _ispunch)
	{
		if (popup_type != POPUP_TYPE.INIT)
		{
			Util.Move_Panel(popup_obj[(int)popup_type], true, _ispunch);
		}
	}

	/// <summary>
	/// The text must be stored before Set_Popup, because Set_PopupType reads m_other_Message while
	/// filling the panel.
	/// </summary>
	public void Set_PopupText(Message_State _state, string _str)
	{
		m_other_Message = _str;
		Set_Popup(_state);
	}

	/// <summary>
	/// Shows a popup for the state and then refreshes the one-tap purchase label. With flag left
	/// true by the switch, the state goes straight to Set_Popup.
	/// </summary>
	public void Check_PopupType(Message_State _state)
	{
		bool flag = true;
		PAY_TYPE pAY_TYPE = PAY_TYPE.COIN;
		int num = 0;
		switch (_state)
		{
		default:
			flag = true;
			break;
		case Message_State.CHR_BUY_ASK:
		case Message_State.CHR_UP_ASK:
		case Message_State.ITEM_BUY_ASK:
		case Message_State.ITEM_UP_ASK:
		case Message_State.PAY_BUY_ASK:
		case Message_State.PET_BUY_ASK:
		case Message_State.PET_UP_ASK:
			break;
		}
		if (flag)
		{
			Set_Popup(_state);
		}
		else if (pAY_TYPE == PAY_TYPE.COIN)
		{
			Set_Popup(Message_State.GOTO_COIN);
			successEvent(_state, false, 0);
		}
		else
		{
			Set_Popup(Message_State.GOTO_DRAGONBALL);
		}
		// The label is searched by name after Set_Popup has activated the panel, because
		// GameObject.Find returns only active objects. BaseGame.price is placed between the fixed
		// prefix and the closing parenthesis.
		if (GameObject.Find("popup_money_Label") != null)
		{
			GameObject.Find("popup_money_Label").GetComponent<UILabel>().text = "一键满级(￥" + BaseGame.price + ")";
		}
	}

	/// <summary>
	/// Fills the bound panel for a state. Shop-type panels first derive item data from the selected
	/// buyinfo entry, while MESSAGE panels resize for long or short text.
	/// </summary>
	private void Set_PopupType(Message_State _state)
	{
		// Needed again because Init_TypePopup may have called Hide_Popup, which resets
		// message_state to INIT.
		message_state = _state;
		if (popup_type != POPUP_TYPE.MESSAGE)
		{
			// Ids are grouped by hundreds per category. For example, buy_item 602 of type CHR
			// gives index 602 - 600 = 2, and the level and HP are then read for character 2.
			m_item_number = (int)BaseGame.buyinfo[BaseGame.buy_select].buy_item;
			if (BaseGame.buyinfo[BaseGame.buy_select].buy_item_type == SHOP_TYPE.CHR)
			{
				m_item_index = m_item_number - 600;
				m_item_level = Util_Game.Get_Chrlevel(m_item_index);
				m_item_value = Util_Game.Get_ChrHp(m_item_index, m_item_level);
			}
			else if (BaseGame.buyinfo[BaseGame.buy_select].buy_item_type == SHOP_TYPE.CHR_ITEM)
			{
				m_item_index = m_item_number - 500;
				m_item_level = Util_Game.Get_ChrItemlevel(BaseGame.sel_chr, m_item_index);
				m_item_value = Util_Game.Get_ItemUseTime(m_item_number, m_item_level);
			}
			else if (BaseGame.buyinfo[BaseGame.buy_select].buy_item_type == SHOP_TYPE.CHR_SKILL)
			{
				m_item_index = m_item_number - 400;
				m_item_level = Util_Game.Get_ChrSkillCount(BaseGame.sel_chr, m_item_index);
				m_item_value = Util_Game.Get_SkillUseTime(m_item_number, m_item_level);
			}
			else if (BaseGame.buyinfo[BaseGame.buy_select].buy_item_type == SHOP_TYPE.GAME_PAY)
			{
				m_item_index = (int)BaseGame.buyinfo[BaseGame.buy_select].buy_item;
				m_item_value = BaseGame.buyinfo[BaseGame.buy_select].buy_count;
			}
			else if (BaseGame.buyinfo[BaseGame.buy_select].buy_item_type == SHOP_TYPE.PET_BODY)
			{
				m_item_index = m_item_number - 700;
				m_item_level = Util_Game.Get_PetLevel(m_item_index);
				m_item_value = Util_Game.Get_PetFeverTime(m_item_number);
			}
		}
		else if (_state == Message_State.NET_BLOCKID || _state == Message_State.NET_ILLEGALDATA || _state == Message_State.NET_DUNGEON_EXCEED)
		{
			button_ok.transform.localPosition = new Vector3(0f, -80f, 1f);
			popup_box1.transform.localScale = new Vector3(700f, 260f, 1f);
			popup_box2.transform.localScale = new Vector3(682f, 240f, 1f);
			popup_text_sub.lineWidth = 655;
		}
		else
		{
			button_ok.transform.localPosition = new Vector3(0f, -59f, 1f);
			popup_box1.transform.localScale = new Vector3(416f, 198f, 1f);
			popup_box2.transform.localScale = new Vector3(395f, 175f, 1f);
			popup_text_sub.lineWidth = 320;
		}
		switch (_state)
		{
		case Message_State.CHR_BUY_ASK:
		case Message_State.ITEM_BUY_ASK:
		case Message_State.PET_BUY_ASK:
			popup_lock_sprite.spriteName = "main_icon_lock";
			// The lock icon is hidden for CHR_ITEM and CHR_SKILL entries at any level, and shown
			// for the other categories.
			if (BaseGame.buyinfo[BaseGame.buy_select].buy_item_type == SHOP_TYPE.CHR_SKILL && m_item_level > 0)
			{
				popup_lock_sprite.alpha = 0f;
			}
			else if (BaseGame.buyinfo[BaseGame.buy_select].buy_item_type == SHOP_TYPE.CHR_ITEM || BaseGame.buyinfo[BaseGame.buy_select].buy_item_type == SHOP_TYPE.CHR_SKILL)
			{
				popup_lock_sprite.alpha = 0f;
			}
			else
			{
				popup_lock_sprite.alpha = 1f;
			}
			// BASIC must run before the parts that read labels it sets, and Set_HpView picks
			// either the HP or the mark part for the category.
			Set_PopupParts(POPUP_PARTS.BASIC, true);
			Set_PopupParts(POPUP_PARTS.TEXT_SUB, false);
			Set_HpView();
			Set_PopupParts(POPUP_PARTS.EFFECT, false);
			Set_PopupParts(POPUP_PARTS.LV, true);
			Set_PopupParts(POPUP_PARTS.PRICE, true);
			Set_ButtonType(POPUPBTN_TYPE.YES_NO);
			break;
		case Message_State.CHR_BUY_SUCCESS:
		case Message_State.ITEM_BUY_SUCCESS:
		case Message_State.PET_BUY_SUCCESS:
			popup_lock_sprite.spriteName = "main_icon_lock_open";
			Set_HpView();
			Set_PopupParts(POPUP_PARTS.TEXT_SUB, true);
			Set_PopupParts(POPUP_PARTS.EFFECT, true);
			Set_PopupParts(POPUP_PARTS.LV, true);
			Set_PopupParts(POPUP_PARTS.PRICE, false);
			Set_ButtonType(POPUPBTN_TYPE.OK);
			break;
		case Message_State.CHR_UP_ASK:
		case Message_State.ITEM_UP_ASK:
		case Message_State.PET_UP_ASK:
			popup_lock_sprite.alpha = 0f;
			Set_PopupParts(POPUP_PARTS.BASIC, true);
			Set_PopupParts(POPUP_PARTS.TEXT_SUB, false);
			Set_HpView();
			Set_PopupParts(POPUP_PARTS.EFFECT, false);
			Set_PopupParts(POPUP_PARTS.GAUGE, false);
			Set_PopupParts(POPUP_PARTS.LV, true);
			Set_PopupParts(POPUP_PARTS.PRICE, true);
			Set_ButtonType(POPUPBTN_TYPE.YES_NO);
			break;
		case Message_State.CHR_UP_PROCESS:
		case Message_State.ITEM_UP_PROCESS:
		case Message_State.PET_UP_PROCESS:
			// Characters show the training caption, while items and pets show the in-progress
			// caption.
			popup_lock_text_sprite.alpha = 1f;
			if (message_state == Message_State.CHR_UP_PROCESS)
			{
				popup_lock_text_sprite.spriteName = "shop_font_training";
			}
			else
			{
				popup_lock_text_sprite.spriteName = "shop_font_inprogress";
			}
			// Activating the gauge resets the slider to 0, and Update then fills it.
			Set_PopupParts(POPUP_PARTS.GAUGE, true);
			// With every button disabled, the player cannot dismiss the popup while the gauge
			// runs.
			Set_ButtonType(POPUPBTN_TYPE.NONE);
			break;
		case Message_State.CHR_UP_SUCCESS:
		case Message_State.ITEM_UP_SUCCESS:
		case Message_State.PET_UP_SUCCESS:
			Set_PopupParts(POPUP_PARTS.TEXT_SUB, true);
			Set_HpView();
			Set_PopupParts(POPUP_PARTS.EFFECT, true);
			Set_PopupParts(POPUP_PARTS.LV, true);
			Set_PopupParts(POPUP_PARTS.GAUGE, false);
			Set_PopupParts(POPUP_PARTS.PRICE, false);
			OkEvent();
			break;
		case Message_State.PAY_BUY_ASK:
			Set_PopupParts(POPUP_PARTS.BASIC, true);
			Set_PopupParts(POPUP_PARTS.TEXT_SUB, false);
			Set_PopupParts(POPUP_PARTS.MARK, false);
			Set_PopupParts(POPUP_PARTS.PRICE, true);
			Set_ButtonType(POPUPBTN_TYPE.YES_NO);
			break;
		case Message_State.PAY_BUY_SUCCESS:
			// Coin purchases refresh the item block and hide the mark. Other pay types keep what
			// the ask state showed.
			if (BaseGame.buyinfo[BaseGame.buy_select].buy_pay == PAY_TYPE.COIN)
			{
				Set_PopupParts(POPUP_PARTS.BASIC, true);
				Set_PopupParts(POPUP_PARTS.MARK, false);
			}
			Set_PopupParts(POPUP_PARTS.TEXT_SUB, true);
			Set_PopupParts(POPUP_PARTS.PRICE, false);
			Set_ButtonType(POPUPBTN_TYPE.OK);
			// Sends "Init_Top" to the panel named "10_menu_top" after a paid purchase completes.
			Util.SendMessage_UiPanel("10_menu_top", "Init_Top");
			break;
		default:
			// Confirmation-style messages get yes/no buttons, and every other message gets a
			// single OK.
			switch (_state)
			{
			case Message_State.CONFORM_MESSAGE:
			case Message_State.GOTO_DRAGONBALL:
			case Message_State.GOTO_COIN:
			case Message_State.GOTO_TUTORIAL:
			case Message_State.GAME_EXIT:
			case Message_State.GAME_LOGOUT:
			case Message_State.GAME_WITHDRAW:
				Set_ButtonType(POPUPBTN_TYPE.YES_NO);
				break;
			default:
				Set_ButtonType(POPUPBTN_TYPE.OK);
				break;
			}
			if (_state == Message_State.ONLY_MESSAGE || _state == Message_State.CONFORM_MESSAGE || _state == Message_State.EVENT_MESSAGE || _state == Message_State.NET_SESSIONFAIL)
			{
				popup_text_sub.text = m_other_Message;
			}
			else if (_state == Message_State.NET_DUNGEON_EXCEED)
			{
				// The localized template is filled with the server's dungeon_maxcnt.
				popup_text_sub.text = string.Format(Text_Game.Get_text(TestType.Common, "NET_DUNGEON_EXCEED", 0), Data_NetWork.Instance.dungeon_maxcnt);
			}
			else
			{
				// The text entry is chosen by the integer value of the current state.
				popup_text_sub.text = Text_Game.Get_text(TestType.Common, "POPUP_BUYLOCK", (int)message_state);
			}
			break;
		}
	}

	/// <summary>
	/// Characters show an HP row and every other category shows a mark row. Each call turns one on
	/// and the other off.
	/// </summary>
	private void Set_HpView()
	{
		if (BaseGame.buyinfo[BaseGame.buy_select].buy_item_type == SHOP_TYPE.CHR)
		{
			Set_PopupParts(POPUP_PARTS.HP, true);
			Set_PopupParts(POPUP_PARTS.MARK, false);
		}
		else
		{
			Set_PopupParts(POPUP_PARTS.HP, false);
			Set_PopupParts(POPUP_PARTS.MARK, true);
		}
	}

	/// <summary>
	/// Per-frame animation driven only by message_state. It does nothing in INIT or ask states.
	/// </summary>
	private void Update()
	{
		switch (message_state)
		{
		case Message_State.CHR_BUY_SUCCESS:
		case Message_State.CHR_UP_SUCCESS:
		case Message_State.ITEM_UP_SUCCESS:
		case Message_State.PET_BUY_SUCCESS:
		case Message_State.PET_UP_SUCCESS:
			// The effect sprite spins at 100 degrees per second of game time, one full turn every
			// 3.6 s.
			popup_effect_font.transform.localRotation = Quaternion.Euler(0f, 0f, Time.time * 100f);
			break;
		case Message_State.CHR_UP_PROCESS:
		case Message_State.ITEM_UP_PROCESS:
		case Message_State.PET_UP_PROCESS:
			// Adding deltaTime to a value that starts at 0 fills the bar in about one second.
			popup_process_bar.sliderValue += Time.deltaTime;
			if (popup_process_bar.sliderValue >= 1f)
			{
				popup_process_bar.sliderValue = 1f;
				// Calling Set_Popup moves message_state to a SUCCESS state, so this branch fires
				// only once per upgrade.
				if (message_state == Message_State.CHR_UP_PROCESS)
				{
					Set_Popup(Message_State.CHR_UP_SUCCESS);
				}
				else if (message_state == Message_State.PET_UP_PROCESS)
				{
					Set_Popup(Message_State.PET_UP_SUCCESS);
				}
				else
				{
					Set_Popup(Message_State.ITEM_UP_SUCCESS);
				}
			}
			break;
		}
	}

	/// <summary>
	/// Shows, hides or fills one part of the bound panel. alpha is 1 or 0 and is used for parts
	/// that only fade.
	/// </summary>
	private void Set_PopupParts(POPUP_PARTS _parts, bool _isActive)
	{
		int alpha = (_isActive ? 1 : 0);
		switch (_parts)
		{
		case POPUP_PARTS.BASIC:
		{
			// The title sprite is chosen by ask state. Other states keep the previous title.
			int itemId = (int)BaseGame.buyinfo[BaseGame.buy_select].buy_item;
			if (message_state == Message_State.CHR_BUY_ASK)
			{
				popup_title_sprite.spriteName = "main_font_chabuy";
			}
			else if (message_state == Message_State.CHR_UP_ASK)
			{
				popup_title_sprite.spriteName = "main_font_chaupgrade";
			}
			else if (message_state == Message_State.ITEM_BUY_ASK)
			{
				popup_title_sprite.spriteName = "main_font_equipbuy";
			}
			else if (message_state == Message_State.ITEM_UP_ASK)
			{
				popup_title_sprite.spriteName = "main_font_equipupgrade";
			}
			else if (message_state == Message_State.PET_BUY_ASK)
			{
				popup_title_sprite.spriteName = "main_font_summonbuy";
			}
			else if (message_state == Message_State.PET_UP_ASK)
			{
				popup_title_sprite.spriteName = "main_font_summonup";
			}
			else if (message_state == Message_State.PAY_BUY_ASK)
			{
				popup_title_sprite.spriteName = Util_Game.Get_TitleItemName(itemId);
			}
			// Pay items show the count in the mark label and the name as the explanation. Shop
			// items show the name in its own label and the description text.
			if (popup_type == POPUP_TYPE.PAY_ITEM)
			{
				popup_mark_value_label.text = $"{m_item_value}";
				popup_label_explain.text = Util_Game.Get_ItemName(itemId);
			}
			else
			{
				popup_itemname_label.text = Util_Game.Get_ItemName(itemId);
				popup_label_explain.text = Text_Game.Get_ItemDecoExplain(itemId);
			}
			popup_item_sprite.spriteName = Util_Game.Get_ItemSpriteName(itemId, m_item_level);
			popup_item_sprite.MakePixelPerfect();
			// The next-level preview sprite is bound only on the upgrade panel. This condition
			// skips buy-ask states and skill or pay entries.
			if (BaseGame.buyinfo[BaseGame.buy_select].buy_item_type != SHOP_TYPE.CHR_SKILL && BaseGame.buyinfo[BaseGame.buy_select].buy_item_type != SHOP_TYPE.GAME_PAY && message_state != Message_State.PET_BUY_ASK && message_state != Message_State.CHR_BUY_ASK && message_state != Message_State.ITEM_BUY_ASK)
			{
				popup_item_sprite_next.spriteName = Util_Game.Get_ItemSpriteName(itemId, m_item_level + 1);
				popup_item_sprite_next.MakePixelPerfect();
			}
			popup_title_sprite.MakePixelPerfect();
			break;
		}
		case POPUP_PARTS.HP:
			if (_isActive)
			{
				Util.Ngui_ChildAlpha(popup_hp_obj, true);
				// The next-level HP preview adds a flat 5. For example, 120 is shown as 125.
				popup_hp_value_label.text = $"{m_item_value}";
				if (BaseGame.buyinfo[BaseGame.buy_select].buy_item_type != SHOP_TYPE.CHR_SKILL && BaseGame.buyinfo[BaseGame.buy_select].buy_item_type != SHOP_TYPE.GAME_PAY && message_state != Message_State.PET_BUY_ASK && message_state != Message_State.CHR_BUY_ASK && message_state != Message_State.ITEM_BUY_ASK)
				{
					print(BaseGame.buyinfo[BaseGame.buy_select].buy_item_type);
					Util.Ngui_ChildAlpha(popup_hp_obj_next, true);
					popup_hp_value_label_next.text = $"{m_item_value + 5f}";
				}
			}
			else
			{
				Util.Ngui_ChildAlpha(popup_hp_obj, false);
				if (BaseGame.buyinfo[BaseGame.buy_select].buy_item_type != SHOP_TYPE.CHR_SKILL && message_state != Message_State.PET_BUY_ASK && message_state != Message_State.CHR_BUY_ASK && message_state != Message_State.ITEM_BUY_ASK)
				{
					Util.Ngui_ChildAlpha(popup_hp_obj_next, false);
				}
			}
			break;
		case POPUP_PARTS.MARK:
			if (_isActive)
			{
				Util.Ngui_ChildAlpha(popup_mark_obj, true);
				popup_mark_text_label.text = Text_Game.Get_ChrMark(m_item_number);
			}
			else
			{
				Util.Ngui_ChildAlpha(popup_mark_obj, false);
			}
			break;
		case POPUP_PARTS.LV:
			if (_isActive)
			{
				Util.Ngui_ChildAlpha(popup_lv_obj, true);
				// A level of -1 is displayed as 0.
				popup_lv_label.text = $"{m_item_level}";
				if (popup_lv_label.text == "-1")
				{
					popup_lv_label.text = "0";
				}
				// Next-level and sub lines are filled only for upgrades, not for buy-ask states or
				// skill and pay entries.
				if (BaseGame.buyinfo[BaseGame.buy_select].buy_item_type != SHOP_TYPE.CHR_SKILL && BaseGame.buyinfo[BaseGame.buy_select].buy_item_type != SHOP_TYPE.GAME_PAY && message_state != Message_State.PET_BUY_ASK && message_state != Message_State.CHR_BUY_ASK && message_state != Message_State.ITEM_BUY_ASK)
				{
					SetSub();
				}
				// Skill entries hide the level icon unless the state is a character or pet buy
				// ask.
				if (BaseGame.buyinfo[BaseGame.buy_select].buy_item_type == SHOP_TYPE.CHR_SKILL && message_state != Message_State.PET_BUY_ASK && message_state != Message_State.CHR_BUY_ASK)
				{
					popup_lv_sprite.alpha = 0f;
				}
			}
			else
			{
				Util.Ngui_ChildAlpha(popup_lv_obj, false);
			}
			break;
		case POPUP_PARTS.EFFECT:
			popup_effect_font.alpha = alpha;
			break;
		case POPUP_PARTS.PRICE:
			popup_pay_sprite.alpha = alpha;
			popup_price_text_label.alpha = alpha;
			popup_price_label.alpha = alpha;
			if (_isActive)
			{
				// The pay icon is found from the PAY_TYPE integer value. The caption differs for
				// character upgrades, item or pet upgrades, and everything else.
				popup_pay_sprite.spriteName = Util_Game.Get_ItemSpriteName((int)BaseGame.buyinfo[BaseGame.buy_select].buy_pay);
				if (message_state == Message_State.CHR_UP_ASK)
				{
					popup_price_text_label.text = Text_Game.Get_text(TestType.Common, "POPUP_10", 0);
				}
				else if (message_state == Message_State.ITEM_UP_ASK || message_state == Message_State.PET_UP_ASK)
				{
					popup_price_text_label.text = Text_Game.Get_text(TestType.Common, "POPUP_11", 0);
				}
				else
				{
					popup_price_text_label.text = Text_Game.Get_text(TestType.Common, "POPUP_09", 0);
				}
				popup_price_label.text = $"{BaseGame.buyinfo[BaseGame.buy_select].buy_price}";
			}
			break;
		// The gauge object and its caption sprite are shown or hidden together. The slider is
		// zeroed only when shown.
		case POPUP_PARTS.GAUGE:
			if (_isActive)
			{
				popup_process_bar.sliderValue = 0f;
			}
			Util.Ngui_ChildAlpha(popup_process_bar.gameObject, _isActive);
			popup_lock_text_sprite.alpha = alpha;
			break;
		// Text is replaced only for the four success states listed. Other states keep the text
		// already on the label.
		case POPUP_PARTS.TEXT_SUB:
			popup_text_sub.alpha = alpha;
			if (_isActive)
			{
				if (message_state == Message_State.CHR_UP_SUCCESS)
				{
					popup_text_sub.text = Text_Game.Get_text(TestType.Common, "POPUP_07", 0);
				}
				else if (message_state == Message_State.ITEM_UP_SUCCESS)
				{
					popup_text_sub.text = Text_Game.Get_text(TestType.Common, "POPUP_08", 0);
				}
				else if (message_state == Message_State.CHR_BUY_SUCCESS || message_state == Message_State.ITEM_BUY_SUCCESS)
				{
					popup_text_sub.text = Text_Game.Get_text(TestType.Common, "POPUP_BUY_FINISH", 0);
				}
			}
			break;
		}
	}

	/// <summary>
	/// Sets the yes-label text for the panel type first, then enables one button layout. OK shows
	/// only the OK button; YES_NO shows yes, no and the money button; NONE disables all of them.
	/// </summary>
	private void Set_ButtonType(POPUPBTN_TYPE _btntype)
	{
		switch (popup_type)
		{
		case POPUP_TYPE.MESSAGE:
			if (message_state == Message_State.GOTO_DRAGONBALL || message_state == Message_State.GOTO_COIN || message_state == Message_State.GOTO_TUTORIAL)
			{
				yes_label.text = Text_Game.Get_text(TestType.Common, "POPUP_13", 0);
			}
			else
			{
				yes_label.text = Text_Game.Get_text(TestType.Common, "POPUP_BTN_OK", 0);
			}
			break;
		case POPUP_TYPE.SHOP_BUY:
			// On the buy panel, CHR_ITEM entries and non-ask states use the training caption.
			// Other buy asks use the buy caption.
			if (message_state == Message_State.CHR_BUY_ASK || message_state == Message_State.ITEM_BUY_ASK || message_state == Message_State.PET_BUY_ASK)
			{
				if (BaseGame.buyinfo[BaseGame.buy_select].buy_item_type == SHOP_TYPE.CHR_ITEM)
				{
					yes_label.text = Text_Game.Get_text(TestType.Common, "TEXT_TRANING", 0);
				}
				else
				{
					yes_label.text = Text_Game.Get_text(TestType.Common, "TEXT_BUY", 0);
				}
			}
			else
			{
				yes_label.text = Text_Game.Get_text(TestType.Common, "TEXT_TRANING", 0);
			}
			break;
		case POPUP_TYPE.SHOP_UPGRADE:
			if (message_state == Message_State.ITEM_UP_ASK || message_state == Message_State.PET_UP_ASK)
			{
				yes_label.text = Text_Game.Get_text(TestType.Common, "TEXT_UPGRADE", 0);
			}
			else
			{
				yes_label.text = Text_Game.Get_text(TestType.Common, "TEXT_TRANING", 0);
			}
			break;
		case POPUP_TYPE.PAY_ITEM:
			yes_label.text = Text_Game.Get_text(TestType.Common, "TEXT_BUY", 0);
			break;
		}
		switch (_btntype)
		{
		case POPUPBTN_TYPE.OK:
			button_ok.isEnabled = true;
			button_yes.isEnabled = false;
			button_no.isEnabled = false;
			button_money.isEnabled = false;
			ok_label.alpha = 1f;
			yes_label.alpha = 0f;
			no_label.alpha = 0f;
			popup_money_Label.alpha = 0f;
			break;
		case POPUPBTN_TYPE.YES_NO:
			button_ok.isEnabled = false;
			button_yes.isEnabled = true;
			button_no.isEnabled = true;
			button_money.isEnabled = true;
			ok_label.alpha = 0f;
			yes_label.alpha = 1f;
			no_label.alpha = 1f;
			popup_money_Label.alpha = 1f;
			break;
		case POPUPBTN_TYPE.NONE:
			button_ok.isEnabled = false;
			button_yes.isEnabled = false;
			button_no.isEnabled = false;
			button_money.isEnabled = false;
			ok_label.alpha = 0f;
			yes_label.alpha = 0f;
			no_label.alpha = 0f;
			popup_money_Label.alpha = 0f;
			break;
		}
	}

	/// <summary>
	/// On OK, an EVENT_MESSAGE reports success with tag 0 before the panel hides. OkEvent is raised
	/// after Hide_Popup, so listeners see the state already reset to INIT.
	/// </summary>
	private void Set_Ok()
	{
		if (message_state == Message_State.EVENT_MESSAGE)
		{
			successEvent(message_state, true, 0);
		}
		Hide_Popup();
		if (this.OkEvent != null)
		{
			this.OkEvent();
		}
	}

	/// <summary>
	/// On Yes, shop and pay popups first check that Util_Game.Load_Pay accepts the selected pay
	/// type and price. MESSAGE popups skip that check.
	/// </summary>
	private void Set_Yes()
	{
		bool flag = true;
		PAY_TYPE buy_pay = BaseGame.buyinfo[BaseGame.buy_select].buy_pay;
		int buy_price = BaseGame.buyinfo[BaseGame.buy_select].buy_price;
		if (popup_type != POPUP_TYPE.MESSAGE && !Util_Game.Load_Pay(buy_pay, buy_price))
		{
			flag = false;
			// When the check fails and the yes label holds this literal, the coin shop opens. The
			// insufficient-funds branches below still run.
			if (yes_label.text == "切换")
			{
				Util.SendMessage_UiPanel("24_shop_coin", "Show_Coin");
			}
		}
		if (flag)
		{
			bo = true;
			// GOTO_COIN opens the coin shop and hides the popup, and GAME_EXIT quits the
			// application.
			switch (message_state)
			{
			case Message_State.GOTO_COIN:
				Util.SendMessage_UiPanel("24_shop_coin", "Show_Coin");
				Hide_Popup();
				break;
			case Message_State.GAME_EXIT:
				Util.Set_ApplicationQuit();
				break;
			}
			switch (message_state)
			{
			// Character and pet buys report with tag 1 and close. The other states in the next
			// group report with tag 1 but leave the popup open for the listener to change.
			case Message_State.CHR_BUY_ASK:
			case Message_State.PET_BUY_ASK:
				successEvent(message_state, true, 1);
				Hide_Popup();
				break;
			case Message_State.CHR_UP_ASK:
			case Message_State.ITEM_BUY_ASK:
			case Message_State.ITEM_UP_ASK:
			case Message_State.PAY_BUY_ASK:
			case Message_State.PET_UP_ASK:
			case Message_State.GOTO_TUTORIAL:
			case Message_State.GAME_LOGOUT:
			case Message_State.GAME_WITHDRAW:
			case Message_State.CONFORM_MESSAGE:
				if (this.successEvent != null)
				{
					this.successEvent(message_state, true, 1);
				}
				break;
			}
		}
		else if (buy_pay == PAY_TYPE.COIN)
		{
			UIMessage.instance.OpenMessage_Time("铜钱不足，请到商店购买");
		}
		else
		{
			Set_Popup(Message_State.GOTO_DRAGONBALL);
		}
	}

	/// <summary>
	/// Starts a one-tap purchase. The result callback is subscribed before GamePay, and it removes
	/// itself when it runs. BaseGame.buy values 0, 1 and 2 map to pay codes 8, 9 and 10; other
	/// values start no payment.
	/// </summary>
	private void Set_money()
	{
		QQMainPanel.PayEventMessage += QQMainPanel_PayEventMessage;
		switch (BaseGame.buy)
		{
		case 0:
			QQMainPanel.Instance.GamePay(8);//角色一键满级12
			break;
		case 1:
		{
			int num = (int)BaseGame.buyinfo[BaseGame.buy_select].buy_item;
			// Equipment ids 500 to 503 each log their own analytics event before payment.
			if (num >= 500 && num <= 503)
			{
				switch (num)
				{
				case 500:
					DCEvent.onEvent("装备一键满级（面具）");
					break;
				case 501:
					DCEvent.onEvent("装备一键满级（尾巴）");
					break;
				case 502:
					DCEvent.onEvent("装备一键满级（手套）");
					break;
				case 503:
					DCEvent.onEvent("装备一键满级（鞋子）");
					break;
				}
			}
			QQMainPanel.Instance.GamePay(9);//装备一键满级8
			break;
		}
		case 2:
			QQMainPanel.Instance.GamePay(10);//召唤兽一键满级12
			break;
		}
	}

	/// <summary>
	/// Payment result. On success it reports the payment with an id string equal to the code passed
	/// to GamePay, sends the purchase message in a coroutine, applies the same exit and coin-shop
	/// handling as Set_Yes, reports tag 20 and hides.
	/// </summary>
	private void QQMainPanel_PayEventMessage(bool _success)
	{
		if (_success)
		{
			switch (BaseGame.buy)
			{
			case 0:
				DCVirtualCurrency.paymentSuccess(Globle.NowTime().ToString(), "8", 12.0, "CNY", "电信爱游戏支付SDK");
				StartCoroutine(QQMainPanel.Instance.sendBuySuccessMessage(QQMainPanel.Instance.payType, 8, "12", "12元升级角色一键满级"));
				break;
			case 1:
				DCVirtualCurrency.paymentSuccess(Globle.NowTime().ToString(), "9", 8.0, "CNY", "电信爱游戏支付SDK");
				StartCoroutine(QQMainPanel.Instance.sendBuySuccessMessage(QQMainPanel.Instance.payType, 9, "8", "8元升级装备一键满级"));
				break;
			case 2:
				DCVirtualCurrency.paymentSuccess(Globle.NowTime().ToString(), "10", 12.0, "CNY", "电信爱游戏支付SDK");
				StartCoroutine(QQMainPanel.Instance.sendBuySuccessMessage(QQMainPanel.Instance.payType, 10, "12", "12元升级召唤兽一键满级"));
				break;
			}
			switch (message_state)
			{
			case Message_State.GOTO_COIN:
				Util.SendMessage_UiPanel("24_shop_coin", "Show_Coin");
				break;
			case Message_State.GAME_EXIT:
				Util.Set_ApplicationQuit();
				break;
			}
			switch (message_state)
			{
			case Message_State.CHR_BUY_ASK:
			case Message_State.CHR_UP_ASK:
			case Message_State.ITEM_BUY_ASK:
			case Message_State.ITEM_UP_ASK:
			case Message_State.PAY_BUY_ASK:
			case Message_State.PET_BUY_ASK:
			case Message_State.PET_UP_ASK:
			case Message_State.GOTO_TUTORIAL:
			case Message_State.GAME_LOGOUT:
			case Message_State.GAME_WITHDRAW:
			case Message_State.CONFORM_MESSAGE:
				successEvent(message_state, true, 20);
				break;
			}
			Hide_Popup();
		}
		// Unsubscribes on both success and failure, so each Set_money call receives at most one
		// result.
		QQMainPanel.PayEventMessage -= QQMainPanel_PayEventMessage;
	}

	/// <summary>
	/// Declining reports (state, false, 0) for ask states and confirmations, then always hides the
	/// panel.
	/// </summary>
	private void Set_No()
	{
		switch (message_state)
		{
		case Message_State.CHR_BUY_ASK:
		case Message_State.CHR_UP_ASK:
		case Message_State.ITEM_BUY_ASK:
		case Message_State.ITEM_UP_ASK:
		case Message_State.PAY_BUY_ASK:
		case Message_State.PET_BUY_ASK:
		case Message_State.PET_UP_ASK:
		case Message_State.CONFORM_MESSAGE:
			if (this.successEvent != null)
			{
				this.successEvent(message_state, false, 0);
			}
			break;
		}
		Hide_Popup();
	}

	/// <summary>
	/// Fills the current and next-level lines of the upgrade panel, using the item id range to
	/// choose the category.
	/// </summary>
	private void SetSub()
	{
		int itemId = (int)BaseGame.buyinfo[BaseGame.buy_select].buy_item;
		if (itemId >= 500 && itemId <= 503)
		{
			// The [ffff00]...[-] markers are NGUI color tags. For example, item 501 at level 4
			// shows its use time at level 4 here and at level 5 on the next line.
			popup_sub_label.text = $"[ffff00]{Text_Game.Get_ItemSub(itemId)} +{Util_Game.Get_ItemUseTime(itemId, m_item_level)}{Text_Game.Get_AblityUnit(itemId)}[-]";
			// Equipment and characters stop at level 20, where the next line repeats the current
			// level.
			if (m_item_level < 20)
			{
				popup_lv_label_next.text = $"{m_item_level + 1}";
				popup_sub_label_next.text = $"[ffff00]{Text_Game.Get_ItemSub(itemId)} +{Util_Game.Get_ItemUseTime(itemId, m_item_level + 1)}{Text_Game.Get_AblityUnit(itemId)}[-]";
			}
			else
			{
				popup_lv_label_next.text = $"{m_item_level}";
				popup_sub_label_next.text = $"[ffff00]{Text_Game.Get_ItemSub(itemId)} +{Util_Game.Get_ItemUseTime(itemId, m_item_level)}{Text_Game.Get_AblityUnit(itemId)}[-]";
			}
			switch (itemId)
			{
			case 500:
				DCEvent.onEvent("装备升级（面具）");
				break;
			case 501:
				DCEvent.onEvent("装备升级（尾巴）");
				break;
			case 502:
				DCEvent.onEvent("装备升级（手套）");
				break;
			case 503:
				DCEvent.onEvent("装备升级（鞋子）");
				break;
			}
		}
		else if (itemId >= 600 && itemId <= 604)
		{
			popup_sub_label.text = string.Empty;
			if (m_item_level < 20)
			{
				popup_lv_label_next.text = $"{m_item_level + 1}";
				popup_sub_label_next.text = string.Empty;
			}
			else
			{
				popup_lv_label_next.text = $"{m_item_level}";
				popup_sub_label_next.text = string.Empty;
			}
		}
		else if (itemId >= 700 && itemId <= 706)
		{
			// The pet template is formatted with the ability at the current and next level. Pets
			// stop at level 10.
			string pet_Sub = Text_Game.Get_PetSub(itemId - 700, m_item_level);
			popup_sub_label.text = string.Format(pet_Sub, Util_Game.Get_Ability((int)BaseGame.buyinfo[BaseGame.buy_select].buy_item, m_item_level));
			if (m_item_level < 10)
			{
				popup_lv_label_next.text = $"{m_item_level + 1}";
				popup_sub_label_next.text = string.Format(pet_Sub, Util_Game.Get_Ability((int)BaseGame.buyinfo[BaseGame.buy_select].buy_item, m_item_level + 1));
			}
			else
			{
				popup_lv_label_next.text = $"{m_item_level}";
				popup_sub_label_next.text = string.Format(pet_Sub, Util_Game.Get_Ability((int)BaseGame.buyinfo[BaseGame.buy_select].buy_item, m_item_level));
			}
		}
		// Below level 1 the current-level line is left empty, even after a category branch has
		// filled it.
		if (m_item_level < 1)
		{
			popup_sub_label.text = string.Empty;
		}
	}
}
