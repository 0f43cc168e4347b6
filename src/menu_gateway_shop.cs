/*
 * Runs the shop gateway panel, which lists item slots with owned count, price, name and
 * description and turns taps into purchases. Coin-priced slots go through Set_BuyItem, which
 * writes the pending purchase into BaseGame.buyinfo[0], and Set_BuyItem_Btn, which moves the
 * shared BaseGame.gateway_state to LOCAL_BUY. Change_State then checks and spends coins, adds the
 * item, saves and redraws the slots. Slots 4 and 6 instead start a payment through QQMainPanel and
 * finish in OnPayEventMessage, which reads the index field to know which slot was paid for. The
 * NET_BUY state sends a shop request whose result arrives in Event_NetWork.
 */
using UnityEngine;

public class menu_gateway_shop : MonoBehaviour
{
    /// <summary>
    /// One slot object per item; slot i shows item SHOP_ITEM.DEFAULT + i, and its children are
    /// found by the names count, price, name, info and isbuy.
    /// </summary>
    public GameObject[] m_stage_item;

    /// <summary>
    /// Active while a payment is pending, hidden when its result arrives.
    /// </summary>
    public GameObject go;

    /// <summary>
    /// Slot of the pending payment, set by Set_BuyItem_05 or Set_BuyItem_07 before the payment
    /// starts and read in OnPayEventMessage.
    /// </summary>
    int index =4;

    public void Show_StageRank()
    {
        // The gateway panel is asked to show itself before this panel fills its slots.
        Util.SendMessage_UiPanel("55_game_gateway", "Show_GateWay");

        Init_StageInfo();

        BaseGame.gateway_type = GATEWAY_TYPE.SHOP;

        // Slides in from x = -700 to x = -211; Reset restarts the tween with the new ends.
        TweenPosition _twposition = gameObject.GetComponent<TweenPosition>();
        _twposition.enabled = true;
        _twposition.from = new Vector3(-700, 30f, -2);
        _twposition.to = new Vector3(-211f, 30f, -2);
        _twposition.Reset();
    }

    public void Hide_StageRank()
    {
        // Outside endless mode the main menu is told to hide its person view; endless mode is
        // cleared afterwards in every case.
        if (!BaseGame.isEndless)
        {
            Util.SendMessage_UiPanel("12_menu_main", "HidePerson");
        }

        BaseGame.isEndless = false;

        TweenPosition _twposition = gameObject.GetComponent<TweenPosition>();

        _twposition.enabled = true;

        _twposition.from = new Vector3(-211f, 30f, -7);
        _twposition.to = new Vector3(-700, 30f, -7);

        _twposition.Reset();

        if (Application.loadedLevelName == Scene_Type.Menu_Main.ToString())
        {
            BaseGame.uicontrol.Set_UiActive(gameObject.name, false);
        }
    }

    void Init_StageInfo()
    {
        // BaseGame.sel_item and menuitem_buy are indexed by slot, so they need at least as many
        // entries as m_stage_item.
        for (int i = 0; i < m_stage_item.Length; i++)
        {
            BaseGame.sel_item[i] = SaveLoad.instance.Get_Data().menuitem_select[i];

            UILabel _sel = ObjectTools.FindChild(m_stage_item[i], "count", true).GetComponent<UILabel>();
            // The owned count shows as a number, blank at 0, and as an ellipsis above 9; 3 shows
            // "3" and 12 shows "…".
            if( Data_NetWork.Instance.menuitem_buy[i] > 0)
            {
                _sel.text = string.Format("{0}", Data_NetWork.Instance.menuitem_buy[i]);
            }
            else
            {
                _sel.text = string.Empty;
            }

            if(Data_NetWork.Instance.menuitem_buy[i] > 9)
            {
                _sel.text = "…";
            }

            UILabel _btnname = ObjectTools.FindChild(m_stage_item[i], "price", true).GetComponent<UILabel>();
            _btnname.text = string.Format("{0}", Util_Game.Get_ItemPrice((int)SHOP_ITEM.DEFAULT + i ));

            UILabel _name = ObjectTools.FindChild(m_stage_item[i], "name", true).GetComponent<UILabel>();
            _name.text = Util_Game.Get_ItemName((int)SHOP_ITEM.DEFAULT + i);

            UILabel _info = ObjectTools.FindChild(m_stage_item[i], "info", true).GetComponent<UILabel>();
            _info.text = Text_Game.Get_ItemSub((int)SHOP_ITEM.DEFAULT + i);

            // The isbuy marker is active only when at least one is owned.
            UISprite _isbuySelObj = ObjectTools.FindChild(m_stage_item[i], "isbuy", true).GetComponent<UISprite>();
            if (Data_NetWork.Instance.menuitem_buy[i] > 0)
            {
                _isbuySelObj.active = true;
            }
            else
            {
                _isbuySelObj.active = false;
            }
        }

        Change_State(GATEWAY_STATE.INIT);
    }

    void Set_BuyItem_01()
    {
        Set_BuyItem(0);
        BaseGame.sound.Play_OneShot(Re_Sound.EFF_BUTTON);
    }

    void Set_BuyItem_02()
    {
        Set_BuyItem(1);
        BaseGame.sound.Play_OneShot(Re_Sound.EFF_BUTTON);
    }

    void Set_BuyItem_03()
    {
        Set_BuyItem(2);
        BaseGame.sound.Play_OneShot(Re_Sound.EFF_BUTTON);
    }

    void Set_BuyItem_04()
    {
        Set_BuyItem(3);
        BaseGame.sound.Play_OneShot(Re_Sound.EFF_BUTTON);
    }

    void Set_BuyItem_05()
    {
        // Payment code 30 is requested for slot 4, and the handler is added for this one result.
        go.SetActive(true);
        index = 4;
        QQMainPanel.PayEventMessage += OnPayEventMessage;
        QQMainPanel.Instance.GamePay(30);
    }
    void Set_BuyItem_06()
    {
        Set_BuyItem(5);
        BaseGame.sound.Play_OneShot(Re_Sound.EFF_BUTTON);
    }

    void Set_BuyItem_07()
    {
        go.SetActive(true);
        index = 6;
        QQMainPanel.PayEventMessage += OnPayEventMessage;
        QQMainPanel.Instance.GamePay(29);
    }

    /// <summary>
    /// Whether or not the payment succeeded, the handler removes itself and hides go, so each
    /// payment request gets one result handled.
    /// </summary>
    void OnPayEventMessage(bool _success)
    {
        if (_success)
        {

            if (index == 4)
            {
                // On success the item is recorded through Set_BuyItem with the slot saved in
                // index, then the payment is reported and the success message is sent in a
                // coroutine.
                Set_BuyItem(4);
                DCVirtualCurrency.paymentSuccess(Globle.NowTime().ToString(), "30", 2.0, "CNY", "电信爱游戏支付SDK");
                StartCoroutine(QQMainPanel.Instance.sendBuySuccessMessage(QQMainPanel.Instance.payType, 30, "2", "2元购买绝处逢生"));
            }
            if (index == 6)
            {
                Set_BuyItem(6);
                DCVirtualCurrency.paymentSuccess(Globle.NowTime().ToString(), "29", 2.0, "CNY", "电信爱游戏支付SDK");
                StartCoroutine(QQMainPanel.Instance.sendBuySuccessMessage(QQMainPanel.Instance.payType, 29, "2", "2元购买开局冲刺"));
            }
            
            BaseGame.sound.Play_OneShot(Re_Sound.EFF_BUTTON);
        }
        QQMainPanel.PayEventMessage -= OnPayEventMessage;
        go.SetActive(false);
    }

    //아이템 구입
    void Set_BuyItem(int _index)
    {
        // Always fills entry 0 of buyinfo: one coin purchase of SHOP_ITEM.DEFAULT + _index at its
        // catalogue price with no discount; _index 3 fills it for DEFAULT + 3.
        BaseGame.buy_select = 0;
        BaseGame.buyinfo[BaseGame.buy_select].buy_dc_percent = 0;
        BaseGame.buyinfo[BaseGame.buy_select].buy_pay = PAY_TYPE.COIN;
        BaseGame.buyinfo[BaseGame.buy_select].buy_item = SHOP_ITEM.DEFAULT + _index;
        BaseGame.buyinfo[BaseGame.buy_select].buy_item_type = SHOP_TYPE.DISPOSABLE_ITEM;
        BaseGame.buyinfo[BaseGame.buy_select].buy_count = 1;
        BaseGame.buyinfo[BaseGame.buy_select].buy_price = Util_Game.Get_ItemPrice((int)BaseGame.buyinfo[BaseGame.buy_select].buy_item);
        BaseGame.buyinfo[BaseGame.buy_select].buy_immediately = false;

        Set_BuyItem_Btn();
    }

    void Set_BuyItem_Btn()
    {
        // Acts only from INIT, so taps in any other state are ignored; LOCAL_BUY completes at once
        // and returns to INIT.
        if( BaseGame.gateway_state == GATEWAY_STATE.INIT )
        {
            BaseGame.buy_select = 0;
            Change_State(GATEWAY_STATE.LOCAL_BUY);

            BaseGame.sound.Play_MultySound(Re_Sound.EFF_BUTTON);
        }
	}

    public void Set_StageNow()
    {
        Show_StageRank();
	}

    /// <summary>
    /// The state is stored globally before acting on it; the NET_BUY_COMPLETE and LOCAL_BUY
    /// branches call back into Change_State to end at INIT.
    /// </summary>
    public void Change_State(GATEWAY_STATE _state)
    {
        BaseGame.gateway_state = _state;

        switch (_state)
        {
            case GATEWAY_STATE.INIT:
                break;

            case GATEWAY_STATE.NET_BUY:
                Network_Mgmt.Instance.Request_Process(NetState.SHOP_BUY, Event_NetWork);
                break;

            case GATEWAY_STATE.NET_BUY_COMPLETE:
                SaveLoad.instance.Save_Data();
                Util.SendMessage_UiPanel("10_menu_top", "Init_Top");
                Change_State(GATEWAY_STATE.INIT);
                break;

            case GATEWAY_STATE.LOCAL_BUY:
                // When coins cover buyinfo[0].buy_price, the price is taken, one item is added,
                // data is saved and the slots are redrawn; otherwise a message is shown. Either
                // way the state returns to INIT.
                if (GameParms.GetCoin() >= BaseGame.buyinfo[BaseGame.buy_select].buy_price)
                {
                    GameParms.Plus_Coin(-BaseGame.buyinfo[BaseGame.buy_select].buy_price);
                    Util_Game.Plus_GetItem((int)BaseGame.buyinfo[BaseGame.buy_select].buy_item, 1);
                    SaveLoad.instance.Save_Data();

                    GameParms.Refresh_Coin_Dragonball();
                    Init_StageInfo();
                }
                else
                {
                    UIMessage.instance.OpenMessage_Time("铜钱不足，请到商店购买");
                }
                Change_State(GATEWAY_STATE.INIT);
                break;
        }
    }

    /// <summary>
    /// Callback for the NET_BUY request: success moves to NET_BUY_COMPLETE, which saves and
    /// refreshes the top bar; anything else returns to INIT.
    /// </summary>
    void Event_NetWork(NetState _state, NetProcess _process)
    {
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
}
