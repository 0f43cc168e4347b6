/*
 * Drives the pet panel of the main menu. It shows six pets with their level, lock state, ability
 * text and price, and sends a tap on a pet's button to unlocking or upgrading the selected pet.
 * Set_Pet draws one pet and also rewrites the shared purchase slot BaseGame.buyinfo[0], so the pet
 * drawn last is the one a purchase refers to. Purchases go through the menu popup, whose success
 * and OK events this panel subscribes to while enabled, or through a QQMainPanel payment, whose
 * one-shot result handler sets the pet to level 1 and redraws it.
 */
using UnityEngine;

public class menu_pet : MonoBehaviour
{
    /// <summary>
    /// Per-pet roots, indexed 0..5 like Pets, searched by name for the level bar, lock, description
    /// and equip sprites.
    /// </summary>
    public GameObject []pet_object;
  	public Transform select_box1;

    public UILabel mPhoneNum;
	
    /// <summary>
    /// Index 0..5 of the pet that purchases and upgrades act on. It is loaded from save data in
    /// InIt_Pet and set by RefreshUI and the Set_BuyPet_0x handlers.
    /// </summary>
    private int			m_select_pet = 0;
    /// <summary>
    /// Per-pet button rows. Each must have children named price, priceSprite, Button and
    /// Button/btn_font_ready, which are looked up with FindChild on every draw.
    /// </summary>
    public GameObject[] Pets;

	void Start ()
    {
		Show_Pet ();
        setPhoneFont();
	}
    private void setPhoneFont()
    {
        mPhoneNum.text = "客服电话      4000000000\n客服 Q Q      100000000";

    }
	
    /// <summary>
    /// Confirming the popup reruns the purchase flow for the current pet. Set_BuyPet does not use
    /// its GameObject argument, so null is enough.
    /// </summary>
    private void instance_OkEvent()
    {
        Set_BuyPet(null);
    }

    /// <summary>
    /// Subscribes on every enable. Exit_Attend removes both handlers before disabling. Because +=
    /// adds a delegate again each time, that pairing keeps each purchase callback from running more
    /// than once.
    /// </summary>
    private void OnEnable()
    {
		menu_popup.instance.successEvent += Success_BuyItem;

		menu_popup.instance.OkEvent += instance_OkEvent;
		
        // Punches the panel's scale on x and y over 0.2 seconds as the opening effect.
        iTween.PunchScale(gameObject, iTween.Hash("amount", new Vector3(0.5f, 0.5f, 0.0f), "time", 0.2f));
    }

    // 显示
    public void Show_Pet()
	{
		// Draws all pets and slides the panel in, then updates the shared bars. Outside the main,
		// character and pet menu states both the top and bottom bars are shown; otherwise only the
		// bottom bar is reinitialised.
		InIt_Pet();
        Util.Move_Panel(gameObject, true, false);
        if (BaseGame.regame_state != GAME_STATE.MENU_MAIN && BaseGame.regame_state != GAME_STATE.MENU_CHR && BaseGame.regame_state != GAME_STATE.MENU_PET)
        {
            Util.SendMessage_UiPanel("10_menu_top", "Show_Top");
            Util.SendMessage_UiPanel("11_menu_bottom", "Show_Bottom");
        }
		else
		{
            Util.SendMessage_UiPanel("11_menu_bottom", "Init_Bottom");
        }
    }

    /// <summary>
    /// Unsubscribes from the popup events first so no purchase callback reaches a disabled panel.
    /// It then hands the main menu back to the item view and deactivates.
    /// </summary>
    private void Exit_Attend()
    {
		menu_popup.instance.successEvent-=Success_BuyItem;
		
		menu_popup.instance.OkEvent -= instance_OkEvent;
		
        menu_main.Instance.Change_State(Main_State.VIEW_ITEM);
        gameObject.SetActive(false);
    }

    private void InIt_Pet()
    {
		// The selection comes from save data. It must be 0..5 because it indexes Pets and
		// pet_object directly.
		m_select_pet = SaveLoad.instance.Get_Data().selectpet;
		// Six pets are assumed, so Pets and pet_object need at least six entries.
		for (int i=0; i<6; ++i)
        {
            Set_Pet(i, true, Pets[i].transform.FindChild("price").GetComponent<UILabel>(), Pets[i].transform.FindChild("Button/btn_font_ready").GetComponent<UILabel>());
			// Every pet's button goes to the same Set_BuyPet, which acts on m_select_pet rather
			// than on the tapped button.
			UIEventListener.Get(Pets[i].transform.FindChild("Button").gameObject).onClick = Set_BuyPet;
        }
		// Drawing the selected pet last leaves BaseGame.buyinfo[0] describing it, because each
		// Set_Pet call overwrites that slot. Example: with saved selection 2, pets 0..5 are drawn
		// and then pet 2 again, so the slot holds item 702.
		Set_Pet(m_select_pet, true, Pets[m_select_pet].transform.FindChild("price").GetComponent<UILabel>(), Pets [m_select_pet].transform.FindChild("Button/btn_font_ready").GetComponent<UILabel>());
    }

    /// <summary>
    /// Selects pet 0, draws it with selection effects and plays its sound. These are the same steps
    /// as the matching case in RefreshUI.
    /// </summary>
    private void Set_BuyPet_00()
    {
        m_select_pet = 0;
        Set_Pet(0, true, Pets[0].transform.FindChild("price").GetComponent<UILabel>(), Pets[0].transform.FindChild("Button/btn_font_ready").GetComponent<UILabel>());
        BaseGame.sound.Play_OneShot(Re_Sound.EFF_BUTTON);
    }

    private void Set_BuyPet_01()
    {
        m_select_pet = 1;
        Set_Pet(1, true, Pets[1].transform.FindChild("price").GetComponent<UILabel>(), Pets[1].transform.FindChild("Button/btn_font_ready").GetComponent<UILabel>());
        BaseGame.sound.Play_OneShot(Re_Sound.EFF_HAK);
    }

    private void Set_BuyPet_02()
    {
        m_select_pet = 2;
        Set_Pet(2, true, Pets[2].transform.FindChild("price").GetComponent<UILabel>(), Pets[2].transform.FindChild("Button/btn_font_ready").GetComponent<UILabel>());
        BaseGame.sound.Play_OneShot(Re_Sound.EFF_JARA);
    }

    private void Set_BuyPet_03()
    {
        m_select_pet = 3;
        Set_Pet(3, true, Pets[3].transform.FindChild("price").GetComponent<UILabel>(), Pets[3].transform.FindChild("Button/btn_font_ready").GetComponent<UILabel>());
        BaseGame.sound.Play_OneShot(Re_Sound.EFF_TIGER);
    }

    private void Set_BuyPet_04()
    {
        m_select_pet = 4;
        Set_Pet(4, true, Pets[4].transform.FindChild("price").GetComponent<UILabel>(), Pets[4].transform.FindChild("Button/btn_font_ready").GetComponent<UILabel>());
        BaseGame.sound.Play_OneShot(Re_Sound.EFF_AGER);
    }

    private void Set_BuyPet_05()
    {
        m_select_pet = 5;
        Set_Pet(5, true, Pets[5].transform.FindChild("price").GetComponent<UILabel>(), Pets[5].transform.FindChild("Button/btn_font_ready").GetComponent<UILabel>());
        BaseGame.sound.Play_OneShot(Re_Sound.EFF_DRAGON);
    }
    private void Set_BuyPet_06()
    {
    }

    private void Set_BuyPet_07()
    {
    }
    private void Set_PetSound(int _index)
    {
        BaseGame.sound.Play_OneShot(Re_Sound.EFF_BUTTON);
        BaseGame.sound.Play_OneShot(Re_Sound.EFF_HAK);
        BaseGame.sound.Play_OneShot(Re_Sound.EFF_JARA);
        BaseGame.sound.Play_OneShot(Re_Sound.EFF_TIGER);
        BaseGame.sound.Play_OneShot(Re_Sound.EFF_AGER);
        BaseGame.sound.Play_OneShot(Re_Sound.EFF_DRAGON);
    }

	/// <summary>
	/// 选中效果更新
	/// </summary>
	/// <param name="_index">物品索引（0,~）</param>
	/// <param name="_isSetIndex">是否选中特效</param>
	/// <param name="fontReady">选中按钮提示信息</param>
    private void Set_Pet(int _index,bool _isSetIndex,UILabel price,UILabel fontReady)
    {
        // Draws pet _index and fills purchase slot 0 for it. The level from Util_Game.Get_PetLevel
        // picks the state. Below 0 the pet is locked: unlock price, lock icon, level bar hidden.
        // Above 0 it is owned: upgrade price, level shown, lock hidden, selection saved. Level 10
        // also shows the full-level label. Level 0 matches neither branch and keeps price 0.
        BaseGame.buy = 2;

		UILabel box_sub 	= ObjectTools.FindChild(pet_object[_index], "11_main_pet_sub_text", true).GetComponent<UILabel>();
        UILabel bar_text  	= ObjectTools.FindChild(pet_object[_index], "04_main_pet_lv_value", true).GetComponent<UILabel>();
        UISprite bar_sprite = ObjectTools.FindChild(pet_object[_index], "04_main_pet_lv_back", true).GetComponent<UISprite>();
        UISprite m_lock = ObjectTools.FindChild(pet_object[_index], "20_main_pet_lock", true).GetComponent<UISprite>();
        GameObject m_lock_Chain = ObjectTools.FindChild(pet_object[_index], "20_main_pet_lock_chain", true);
        int lv = Util_Game.Get_PetLevel(_index);
		// The shop item id is 700 plus the pet index; for example, pet 3 gives 703. The same id
		// feeds the price and ability lookups below.
		int index = 700 + _index;

        // Slot 0 is reset to a coin purchase of one pet item at price 0 before the level branch
        // fills in the real price.
        BaseGame.buy_select = 0;
        BaseGame.buyinfo[BaseGame.buy_select].buy_pay = PAY_TYPE.COIN;
        BaseGame.buyinfo[BaseGame.buy_select].buy_price = 0;
        BaseGame.buyinfo[BaseGame.buy_select].buy_count = 1;
        BaseGame.buyinfo[BaseGame.buy_select].buy_item = (SHOP_ITEM)index;
		BaseGame.buyinfo[BaseGame.buy_select].buy_item_type = SHOP_TYPE.PET_BODY;
        BaseGame.buyinfo[BaseGame.buy_select].buy_immediately = false;
        BaseGame.buyinfo[BaseGame.buy_select].buy_dc_percent = 0;
		
        if (lv < 0)
        {
			BaseGame.buyinfo[BaseGame.buy_select].buy_price = Util_Game.Get_ItemPrice((int)BaseGame.buyinfo[BaseGame.buy_select].buy_item);
            BaseGame.buyinfo[BaseGame.buy_select].buy_pay = PAY_TYPE.COIN;

            m_lock.spriteName = "main_icon_lock";

            bar_text.alpha = 0.0f;
            bar_sprite.alpha = 0.0f;
            // Only locked pets are flagged for immediate purchase.
            BaseGame.buyinfo[BaseGame.buy_select].buy_immediately = true;
            fontReady.text = "解锁";
        }
		else if (lv > 0)
        {
			BaseGame.buyinfo[BaseGame.buy_select].buy_price = Util_Game.Get_Upgrade_ItemPrice((int)BaseGame.buyinfo[BaseGame.buy_select].buy_item, lv);
            bar_text.alpha = 1.0f;
            bar_sprite.alpha = 1.0f;
            m_lock.alpha = 0.0f;
            bar_text.text = string.Format("{0}", lv);
            Util.Ngui_ChildAlpha(m_lock_Chain, false);
			fontReady.text = "升级";

            // Saves m_select_pet, not _index. During InIt_Pet's loop, every owned pet therefore
            // writes back the saved selection unchanged.
            SaveLoad.instance.Get_Data().selectpet = m_select_pet;
            SaveLoad.instance.Save_Data();
		}
        // A separate check after the upgrade branch. At level 10 it recomputes the same fields and
        // replaces the upgrade label with the full-level text.
        if (lv == 10)
        {
        	BaseGame.buyinfo[BaseGame.buy_select].buy_price = Util_Game.Get_Upgrade_ItemPrice((int)BaseGame.buyinfo[BaseGame.buy_select].buy_item, lv);
            bar_text.alpha = 1.0f;
            bar_sprite.alpha = 1.0f;
            m_lock.alpha = 0.0f;
            bar_text.text = string.Format("{0}", lv);
            Util.Ngui_ChildAlpha(m_lock_Chain, false);
            fontReady.text = "等级已满";
        }
        
        // The description template comes from Text_Game for this pet and level. It is filled with
        // the ability value for item 700+_index at that level.
        string m_boxsub  = Text_Game.Get_PetBoxSub(_index, lv);
        if (lv > -1)
        {
            box_sub.text  = string.Format(m_boxsub, Util_Game.Get_Ability((int)BaseGame.buyinfo[BaseGame.buy_select].buy_item, lv));
        }
        else
        {
            box_sub.text = string.Format(m_boxsub, Util_Game.Get_Ability((int)BaseGame.buyinfo[BaseGame.buy_select].buy_item, lv));
        }

        // Selection effects: only a pet above level 0 becomes BaseGame.sel_pet, but the price
        // label and equip markers are updated either way.
        if (_isSetIndex == true)
 		{
			string _str = Text_Game.Get_PetSelSub(_index, lv);
            if (lv > 0)
            {
                BaseGame.sel_pet = (PET_TYPE)_index;// 只在解锁了情况下才能出现在游戏特效
            }
			price.text = BaseGame.buyinfo[BaseGame.buy_select].buy_price.ToString();
            Init_SelectEquip();
        }
        // For locked pets 2..5 the coin icon is hidden and the price gets a yuan suffix; these are
        // the pets Set_BuyPet sends to a QQMainPanel payment. Locked pets 0 and 1 leave the icon
        // as it was, and owned pets always show it.
        if (lv < 0)
        {
            if (_index > 1)
            {
				Pets[_index].transform.FindChild("priceSprite").gameObject.SetActive(false);
				price.text = BaseGame.buyinfo[BaseGame.buy_select].buy_price.ToString () + "元";
            }
        }
        else
        {
			Pets[_index].transform.FindChild("priceSprite").gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Marks the pet equal to BaseGame.sel_pet as equipped and every other pet of the six as not
    /// equipped. If sel_pet is outside 0..5, all six show as not equipped.
    /// </summary>
    private void Init_SelectEquip()
    {
        for (int i = 0; i < 6; i++)
        {
            if ((int)BaseGame.sel_pet == i)
            {
                Set_SelectEquip(i, true);
            }
            else
            {
                Set_SelectEquip(i, false);
            }
        }
    }

    /// <summary>
    /// Equip state is shown by which of the two sprites is visible: equip2 when equipped, equip1
    /// otherwise.
    /// </summary>
    private void Set_SelectEquip(int _index, bool _isActive)
    {
        UISprite im_0 = ObjectTools.FindChild(pet_object[_index], "10_main_pet_equip1", true).GetComponent<UISprite>();
        UISprite im_1 = ObjectTools.FindChild(pet_object[_index], "10_main_pet_equip2", true).GetComponent<UISprite>();

        if (_isActive == true)
        {
            im_0.alpha = 0.0f;
            im_1.alpha = 1.0f;
        }
        else
        {
            im_0.alpha = 1.0f;
            im_1.alpha = 0.0f;
        }
    }

	// 购买动作
	private void Set_BuyPet(GameObject go)
	{
        // Tap handler for every pet button. Level 0 or below starts an unlock: pet 1 asks through
        // the popup and is paid in coins in Success_BuyItem, pets 2..5 start a QQMainPanel payment
        // with ids 18..21, and pet 0 does nothing. Level 10 only hides the popup, and any other
        // level asks for an upgrade. Each branch that acts also records an analytics event.
        BaseGame.price = 12;
		BaseGame.sound.Play_MultySound(Re_Sound.EFF_BUTTON);
		BaseGame.buy_select = 0;

		int lv = Util_Game.Get_PetLevel(m_select_pet);
		if(lv <= 0)
		{
			switch(m_select_pet)
			{
			case 1:
				menu_popup.instance.Check_PopupType(Message_State.PET_BUY_ASK);
                DCEvent.onEvent("召唤兽购买（仙鹤）");
                DCItem.buy("31", "召唤兽购买（仙鹤）", 1, 0L, "支付", "关卡1");
				break;
			case 2:
				// The handler is added right before each payment and removed in
				// QQMainPanel_PayEventMessage when the result arrives.
				QQMainPanel.PayEventMessage+=QQMainPanel_PayEventMessage;
				QQMainPanel.Instance.GamePay(18);
                DCEvent.onEvent("召唤兽购买（老鳖）");
                DCItem.buy("32", "召唤兽购买（老鳖）", 1, 0L, "支付", "关卡1");
				break;
			case 3:
				QQMainPanel.PayEventMessage+=QQMainPanel_PayEventMessage;
				QQMainPanel.Instance.GamePay(19);
                DCEvent.onEvent("召唤兽购买（虎王）");
                DCItem.buy("33", "召唤兽购买（虎王）", 1, 0L, "支付", "关卡1");
				break;
			case 4:
				QQMainPanel.PayEventMessage+=QQMainPanel_PayEventMessage;
				QQMainPanel.Instance.GamePay(20);
                DCEvent.onEvent("召唤兽购买（神鳄）");
                DCItem.buy("34", "召唤兽购买（神鳄）", 1, 0L, "支付", "关卡1");
				break;
			case 5:
				QQMainPanel.PayEventMessage+=QQMainPanel_PayEventMessage;
				QQMainPanel.Instance.GamePay(21);
                DCEvent.onEvent("召唤兽购买（苍龙）");
                DCItem.buy("35", "召唤兽购买（苍龙）", 1, 0L, "支付", "关卡1");
				break;
			}

		}
		else if (lv == 10) 
		{
			menu_popup.instance.Hide_Popup();
		}
		else 
		{
			menu_popup.instance.Check_PopupType(Message_State.PET_UP_ASK);
			switch(m_select_pet)
			{
			case 0:
				DCEvent.onEvent("召唤兽升级（筋斗云）");
				DCItem.buy("36", "召唤兽升级（筋斗云）", 1, 0L, "支付", "关卡1");
				break;
			case 1:
				DCEvent.onEvent("召唤兽升级（仙鹤）");
				DCItem.buy("37", "召唤兽升级（仙鹤）", 1, 0L, "支付", "关卡1");
				break;
			case 2:
				DCEvent.onEvent("召唤兽升级（老鳖）");
				DCItem.buy("38", "召唤兽升级（老鳖）", 1, 0L, "支付", "关卡1");
				break;
			case 3:
				DCEvent.onEvent("召唤兽升级（虎王）");
				DCItem.buy("39", "召唤兽升级（虎王）", 1, 0L, "支付", "关卡1");
				break;
			case 4:
				DCEvent.onEvent("召唤兽升级（神鳄）");
				DCItem.buy("40", "召唤兽升级（神鳄）", 1, 0L, "支付", "关卡1");
				break;
			case 5:
				DCEvent.onEvent("召唤兽升级（苍龙）");
				DCItem.buy("41", "召唤兽升级（苍龙）", 1, 0L, "支付", "关卡1");
				break;

			}
		}
	}

	/// <summary>
	/// Selects pet 0..5, draws it with selection effects and plays its sound. Any other index
	/// changes nothing.
	/// </summary>
	private void RefreshUI(int index)
	{
		switch(index)
		{
		case 0:
			m_select_pet = 0;
			Set_Pet(0,true, Pets[0].transform.FindChild("price").GetComponent<UILabel>(), Pets[0].transform.FindChild("Button/btn_font_ready").GetComponent<UILabel>());
			BaseGame.sound.Play_OneShot(Re_Sound.EFF_BUTTON);
			break;

		case 1:
			m_select_pet = 1;
			Set_Pet(1,true,Pets[1].transform.FindChild("price").GetComponent<UILabel>(), Pets[1].transform.FindChild("Button/btn_font_ready").GetComponent<UILabel>());
			BaseGame.sound.Play_OneShot(Re_Sound.EFF_HAK);
			break;
			
		case 2:
			m_select_pet = 2;
			Set_Pet(2,true, Pets[2].transform.FindChild("price").GetComponent<UILabel>(), Pets[2].transform.FindChild("Button/btn_font_ready").GetComponent<UILabel>());
			BaseGame.sound.Play_OneShot(Re_Sound.EFF_JARA);
			break;
			
		case 3:
			m_select_pet = 3;
			Set_Pet(3,true,Pets[3].transform.FindChild("price").GetComponent<UILabel>(), Pets[3].transform.FindChild("Button/btn_font_ready").GetComponent<UILabel>());
			BaseGame.sound.Play_OneShot(Re_Sound.EFF_TIGER);
			break;
			
		case 4:
			m_select_pet = 4;
			Set_Pet(4,true, Pets[4].transform.FindChild("price").GetComponent<UILabel>(), Pets[4].transform.FindChild("Button/btn_font_ready").GetComponent<UILabel>());
			BaseGame.sound.Play_OneShot(Re_Sound.EFF_AGER);
			break;
			
		case 5:
			m_select_pet = 5;
			Set_Pet(5,true,Pets[5].transform.FindChild("price").GetComponent<UILabel>(), Pets[5].transform.FindChild("Button/btn_font_ready").GetComponent<UILabel>());
			BaseGame.sound.Play_OneShot(Re_Sound.EFF_DRAGON);
			break;
		}
	}

	/// <summary>
	/// Payment result for pets 2..5. On success the selected pet becomes level 1 and is redrawn.
	/// The payment is then reported with that pet's amount: 2, 6, 12 or 18 CNY. The handler removes
	/// itself whether or not the payment succeeded.
	/// </summary>
	private void QQMainPanel_PayEventMessage(bool _success)
	{
		if(_success)
		{
			Util_Game.Set_PetLevel(m_select_pet, 1);
			RefreshUI(m_select_pet);
			switch(m_select_pet)
			{
			case 2:
				DCVirtualCurrency.paymentSuccess(Globle.NowTime().ToString(), "18", 2, "CNY", "电信爱游戏支付SDK");
				StartCoroutine(QQMainPanel.Instance.sendBuySuccessMessage(QQMainPanel.Instance.payType, 18, "2", "2元购买老鳖"));
				break;
			case 3:
				DCVirtualCurrency.paymentSuccess(Globle.NowTime().ToString(), "19", 6, "CNY", "电信爱游戏支付SDK");
				StartCoroutine(QQMainPanel.Instance.sendBuySuccessMessage(QQMainPanel.Instance.payType, 19, "6", "6元购买虎王"));
				break;
			case 4:
				DCVirtualCurrency.paymentSuccess(Globle.NowTime().ToString(), "20", 12, "CNY", "电信爱游戏支付SDK");
				StartCoroutine(QQMainPanel.Instance.sendBuySuccessMessage(QQMainPanel.Instance.payType, 20, "12", "12元购买鳄神"));
				break;
			case 5:
				DCVirtualCurrency.paymentSuccess(Globle.NowTime().ToString(), "21", 18, "CNY", "电信爱游戏支付SDK");
				StartCoroutine(QQMainPanel.Instance.sendBuySuccessMessage(QQMainPanel.Instance.payType, 21, "18", "18元购买苍龙"));
				break;
			}
		}
		QQMainPanel.PayEventMessage-=QQMainPanel_PayEventMessage;
	}

    /// <summary>
    /// Popup result handler. Index 20 sets the selected pet to level 10 before the success check,
    /// so it runs even when _success is false. After that, failures return early. Successes act on
    /// the popup state, then redraw the selected pet, reset BaseGame.level to 1 and refresh the
    /// coin display.
    /// </summary>
    private void Success_BuyItem(Message_State _state, bool _success, int index)
    {
       	if(index == 20)
       	{
       		BaseGame.level = 10;
       		Util_Game.Set_PetLevel(m_select_pet, 10);

			switch(m_select_pet)
			{
			case 0:
				DCEvent.onEvent("召唤兽一键满级（筋斗云）");
				DCItem.buy("42", "召唤兽一键满级（筋斗云）", 1, 0L, "支付", "关卡1");
				break;
			case 1:
				DCEvent.onEvent("召唤兽一键满级（仙鹤）");
				DCItem.buy("43", "召唤兽一键满级（仙鹤）", 1, 0L, "支付", "关卡1");
				break;
			case 2:
				DCEvent.onEvent("召唤兽一键满级（老鳖）");
				DCItem.buy("44", "召唤兽一键满级（老鳖）", 1, 0L, "支付", "关卡1");
				break;
			case 3:
				DCEvent.onEvent("召唤兽一键满级（虎王）");
				DCItem.buy("45", "召唤兽一键满级（虎王）", 1, 0L, "支付", "关卡1");
				break;
			case 4:
				DCEvent.onEvent("召唤兽一键满级（神鳄）");
				DCItem.buy("46", "召唤兽一键满级（神鳄）", 1, 0L, "支付", "关卡1");
				break;
			case 5:
				DCEvent.onEvent("召唤兽一键满级（苍龙）");
				DCItem.buy("47", "召唤兽一键满级（苍龙）", 1, 0L, "支付", "关卡1");
				break;
			
			}
       	}
        
        if (_success == false)
        {
            return;
        }

        switch (_state)
        {
            case Message_State.PET_BUY_ASK:
       
                    if (m_select_pet == 1)
                    {
						// The coin unlock applies only to pet 1: 15000 coins are taken and its
						// level is set to 1.
						GameParms.Plus_Coin(-15000);
                        Util_Game.Set_PetLevel(1, 1);
                    }

                break;

            case Message_State.PET_UP_ASK:
                  // An upgrade goes through a server SHOP_BUY request only below level 10. The
                  // result arrives in Event_NetWork.
                  int lv = Util_Game.Get_PetLevel(m_select_pet);
                  if(lv < 10)
                  	Network_Mgmt.Instance.Request_Process(NetState.SHOP_BUY, Event_NetWork);
				  

                break;

            // Both success states redraw the equip markers, the top status bar and the selected
            // pet.
            case Message_State.PET_BUY_SUCCESS:
                Init_SelectEquip();
                Util.SendMessage_UiPanel("10_menu_top", "Init_Top");//顶部状态栏        
                Set_Pet(m_select_pet, true, Pets[m_select_pet].transform.FindChild("price").GetComponent<UILabel>(), Pets[m_select_pet].transform.FindChild("Button/btn_font_ready").GetComponent<UILabel>());
                break;

            case Message_State.PET_UP_SUCCESS:
                Init_SelectEquip();
                Util.SendMessage_UiPanel("10_menu_top", "Init_Top");//顶部状态栏
                Set_Pet(m_select_pet, true, Pets[m_select_pet].transform.FindChild("price").GetComponent<UILabel>(), Pets[m_select_pet].transform.FindChild("Button/btn_font_ready").GetComponent<UILabel>());
                break;
            default:
                break;
        }

		RefreshUI(m_select_pet);

        BaseGame.level = 1;
        GameParms.Refresh_Coin_Dragonball();

    }

    /// <summary>
    /// Server reply for SHOP_BUY. On success, level 1 or below shows the purchase-success popup and
    /// a higher level shows the upgrade-progress popup. Failures show nothing.
    /// </summary>
    private void Event_NetWork(NetState _state, NetProcess _process)
    {
        switch (_state)
        {
            
            //购买物品
            case NetState.SHOP_BUY:
                if (_process == NetProcess.Success)
                {
                    int lv = Util_Game.Get_PetLevel(m_select_pet);
                    if(lv <= 1)
                    	menu_popup.instance.Set_Popup(Message_State.PET_BUY_SUCCESS);
                    else
                    	menu_popup.instance.Set_Popup(Message_State.PET_UP_PROCESS);
                }
                break;
        }
    }
}
