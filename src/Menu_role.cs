/*
 * Character menu listing five roles, each with HP, level, price and a buy or upgrade button, plus
 * a support contact label. Every purchase flows through the shared BaseGame.buyinfo[0] slot.
 * OpenSet fills it and either opens a menu_popup question or, for roles priced in yuan, starts a
 * QQMainPanel payment. Results come back through menu_popup.successEvent into Success_BuyItem,
 * through a network callback, or through QQMainPanel.PayEventMessage, and each path raises the
 * role's level, saves and redraws its row. Popup subscriptions are made in OnEnable and removed in
 * Exit_OnClick.
 */
using UnityEngine;
using System.Collections.Generic;
public class Menu_role : MonoBehaviour {
    public GameObject Exit;
    public UILabel mPhoneNum;
    /// <summary>
    /// 角色
    /// </summary>
    public GameObject[] Roles;

    /// <summary>
    /// The role currently targeted by a buy or upgrade. It is set by Btn_OnClick and by
    /// Set_Chr(int), and read by every result handler.
    /// </summary>
    int m_select_index;
    private static Dictionary<string, int> dl;
	void Start () {
        UIEventListener.Get(Exit).onClick = Exit_OnClick;
        // Marks the role last chosen in BaseGame.sel_chr before the rows are drawn.
        SelectChr(BaseGame.sel_chr);
        foreach(GameObject go in Roles)
        {
            //Event Trigger 注册
            UIEventListener.Get(go).onClick = Go_OnClick;
        }

        // Set_Chr(GameObject,int) also overwrites buyinfo[0] for each row, so after this loop the
        // slot describes the last role; OpenSet rebuilds it before any purchase.
        for(int i = 0; i < Roles.Length;i++)
        {
            Set_Chr(Roles[i],i);
            UIEventListener.Get(Roles[i].transform.FindChild("Button").gameObject).onClick = Btn_OnClick;
        }
        setPhoneFont();
	}
    /// <summary>
    /// 客服信息。
    /// </summary>
    private void setPhoneFont()
    {
        mPhoneNum.text = "客服电话      4000000000" + "\n" + "客服 Q Q      100000000";
    }
    /// <summary>
    /// Runs when the popup's OK is pressed: OpenSet prepares the next purchase for the same role,
    /// and at level 20 it returns false so the popup is hidden.
    /// </summary>
    void instance_OkEvent()
    {
        bool check = OpenSet();
        if (!check)
        {
            menu_popup.instance.Hide_Popup();
        }
    }
    void OnEnable()
    {
        // These subscriptions pair with the unsubscribes in Exit_OnClick.
        iTween.PunchScale(gameObject, iTween.Hash("amount", new Vector3(0.5f, 0.5f, 0), "time", 0.2f));
        menu_popup.instance.successEvent += Success_BuyItem;
        menu_popup.instance.OkEvent += instance_OkEvent;
    }
    /// <summary>
    /// 阿萌、功夫大师、呆头收费购买事件
    /// </summary>
    /// <param name="_success"></param>
    private void QQMainPanel_PayEventMessage(bool _success)
    {
        // On success the role is owned at level 1 and its row is redrawn. The switch reports the
        // payment for indexes 2 to 4, whose ids and amounts match the GamePay codes used in
        // OpenSet.
        if (_success)
        {
            Util_Game.Set_ChrLevel(m_select_index, 1);
            Set_Chr(Roles[m_select_index], m_select_index);
            switch (m_select_index)
            {
                case 2:
                    DCVirtualCurrency.paymentSuccess(Globle.NowTime().ToString(),"16",6,"CNY" ,"电信爱游戏支付SDK");
                    StartCoroutine(QQMainPanel.Instance.sendBuySuccessMessage(QQMainPanel.Instance.payType, 16, "6","6元购买阿萌"));
                    break;
                case 3:
                    DCVirtualCurrency.paymentSuccess(Globle.NowTime().ToString(), "17", 12, "CNY", "电信爱游戏支付SDK");
                    StartCoroutine(QQMainPanel.Instance.sendBuySuccessMessage(QQMainPanel.Instance.payType, 17, "12", "12元购买功夫大师"));
                    break;
                case 4:
                    DCVirtualCurrency.paymentSuccess(Globle.NowTime().ToString(), "15", 4, "CNY", "电信爱游戏支付SDK");
                    StartCoroutine(QQMainPanel.Instance.sendBuySuccessMessage(QQMainPanel.Instance.payType, 15, "4", "4元购买呆头"));
                    break;
            }

        }
        // Removed whether or not the payment succeeded, so each payment started in OpenSet adds
        // one handler and its result removes it.
        QQMainPanel.PayEventMessage -= QQMainPanel_PayEventMessage;
    }
    /// <summary>
    /// 点击角色购买/升级按钮
    /// </summary>
    /// <param name="go"></param>
    private void Btn_OnClick(GameObject go)
    {
        // Buttons are children of rows named Role_0 to Role_4; any other parent name leaves
        // m_select_index unchanged.
        switch (go.transform.parent.name)
        {
            case "Role_0":
                m_select_index = 0;
                break;
            case "Role_1":
                m_select_index = 1;
                break;
            case "Role_2":
                m_select_index = 2;
                break;
            case "Role_3":
                m_select_index = 3;
                break;
            case "Role_4":
                m_select_index = 4;
                break;
        }
        OpenSet();
    }
    /// <summary>
    /// 购物MessageBox打开并设置
    /// </summary>
    private bool OpenSet()
    {
        // Resets the shared purchase slot and the global buy flags each time, since Set_Chr and
        // earlier purchases leave other values there.
        BaseGame.buy = 0;
        BaseGame.buy_select = 0;
        BaseGame.buyinfo[BaseGame.buy_select].buy_count = 1;
        BaseGame.buyinfo[BaseGame.buy_select].buy_item_type = SHOP_TYPE.CHR_BODY;
        BaseGame.buyinfo[BaseGame.buy_select].buy_dc_percent = 0;
        BaseGame.buyinfo[BaseGame.buy_select].buy_immediately = false;
        BaseGame.buyinfo[BaseGame.buy_select].buy_pay = PAY_TYPE.COIN;
        // Role items are numbered from 600, so role 3 becomes item 603.
        BaseGame.buyinfo[BaseGame.buy_select].buy_item = (SHOP_ITEM)(600 + m_select_index);//格斗者。
        int Level = Util_Game.Get_Chrlevel(m_select_index);
        // Level 20 is the cap: no popup opens and false is returned, which instance_OkEvent uses
        // to hide the popup.
        if (Level == 20) 
        {
            return false;
        }
        //购买
        if (Level > 0)
        {
            BaseGame.price = 12;
            // The upgrade cost depends on the current level. The popup then asks for confirmation
            // with CHR_UP_ASK, which Success_BuyItem answers.
            BaseGame.buyinfo[BaseGame.buy_select].buy_price = Util_Game.Get_Upgrade_ItemPrice((int)BaseGame.buyinfo[BaseGame.buy_select].buy_item, Level);
            menu_popup.instance.Check_PopupType(Message_State.CHR_UP_ASK);
            switch (m_select_index)
            {
                case 0:
                    DCEvent.onEvent("角色升级（阿彪）");
                    DCItem.buy("13", "角色升级（阿彪）", 1, 0, "支付", "关卡1");
                    break;
                case 1:
                    DCEvent.onEvent("角色购买（博卡）");
                    DCItem.buy("14", "角色升级（博卡）", 1, 0, "支付", "关卡1");
                    break;
                case 2:
                    DCEvent.onEvent("角色购买（呆头）");
                    DCItem.buy("15", "角色升级（呆头）", 1, 0, "支付", "关卡1");
                    break;
                case 3:
                    DCEvent.onEvent("角色购买（阿萌）");
                    DCItem.buy("16", "角色升级（阿萌）", 1, 0, "支付", "关卡1");
                    break;
                case 4:
                    DCEvent.onEvent("角色购买（功夫大师）");
                    DCItem.buy("17", "角色升级（功夫大师）", 1, 0, "支付", "关卡1");
                    break;
            }
        }
        else
        {
            // Unowned roles: index 1 is bought with in-game currency through a CHR_BUY_ASK popup,
            // and indexes 2 to 4 go to a paid GamePay with the handler subscribed first. Index 0
            // matches no case, so nothing opens.
            switch (m_select_index)
            {
                case 1:
                    BaseGame.buyinfo[BaseGame.buy_select].buy_price = Util_Game.Get_ItemPrice((int)BaseGame.buyinfo[BaseGame.buy_select].buy_item);
                    menu_popup.instance.Check_PopupType(Message_State.CHR_BUY_ASK);
                    DCEvent.onEvent("角色购买（博卡）");
                    DCItem.buy("9", "角色购买（博卡）", 1, 0, "支付", "关卡1");
                    break;
                //呆头 
                case 2:
                    QQMainPanel.PayEventMessage += QQMainPanel_PayEventMessage;
                    //(16,阿萌,6，6元购买阿萌)（17，功夫大师，12，12元购买功夫大师）（15，呆头，4，4元购买呆头）
                    QQMainPanel.Instance.GamePay(16);
                    DCEvent.onEvent("角色购买（呆头）");
                    DCItem.buy("10", "角色购买（呆头）", 1, 0, "支付", "关卡1");
                    break;
                //阿萌 
                case 3:
                    QQMainPanel.PayEventMessage += QQMainPanel_PayEventMessage;
                    QQMainPanel.Instance.GamePay(17);
                    DCEvent.onEvent("角色购买（阿萌）");
                    DCItem.buy("11", "角色购买（阿萌）", 1, 0, "支付", "关卡1");
                    break;
                //功夫大师
                case 4:
                    QQMainPanel.PayEventMessage += QQMainPanel_PayEventMessage;
                    QQMainPanel.Instance.GamePay(15);
                    DCEvent.onEvent("角色购买（功夫大师）");
                    DCItem.buy("12", "角色购买（功夫大师）", 1, 0, "支付", "关卡1");
                    break;
            }
        
        }
        return true;
    }


    /// <summary>
    /// 判断是否购买成功
    /// </summary>
    private void Success_BuyItem(Message_State _state, bool _success,int index)
    {
        // A cancelled or failed popup changes nothing and skips the save below.
        if (!_success)
        {
            return;
        }
        switch (_state)
        {
            case Message_State.CHR_BUY_ASK:
                // Charges the item price by adding its negative to the coin count, then grants
                // level 1.
                GameParms.Plus_Coin(-Util_Game.Get_ItemPrice((int)BaseGame.buyinfo[BaseGame.buy_select].buy_item));
                Util_Game.Set_ChrLevel(m_select_index, 1);
                break;
            case Message_State.CHR_UP_ASK:
                int Level = Util_Game.Get_Chrlevel(m_select_index);
                // An index of 20 from the popup means a jump straight to level 20 with
                // AddMission(7, 9). Any other index calls AddMission(7, 1) and sends a SHOP_BUY
                // request whose reply reaches Event_NetWork.
                if (index == 20)
                {
                    Util_Game.Set_ChrLevel(m_select_index, 20);
                    Network_Mgmt.Instance._nmrequest.AddMission(7, 9);
                    switch (m_select_index)
                    {
                        case 0:
                            DCEvent.onEvent("角色升级（阿彪）");
                            DCItem.buy("18", "角色一键满级（阿彪）", 1, 0, "支付", "关卡1");
                            break;
                        case 1:
                            DCEvent.onEvent("角色购买（博卡）");
                            DCItem.buy("19", "角色一键满级（博卡）", 1, 0, "支付", "关卡1");
                            break;
                        case 2:
                            DCEvent.onEvent("角色购买（呆头）");
                            DCItem.buy("20", "角色一键满级（呆头）", 1, 0, "支付", "关卡1");
                            break;
                        case 3:
                            DCEvent.onEvent("角色购买（阿萌）");
                            DCItem.buy("21", "角色一键满级（阿萌）", 1, 0, "支付", "关卡1");
                            break;
                        case 4:
                            DCEvent.onEvent("角色购买（功夫大师）");
                            DCItem.buy("22", "角色一键满级（功夫大师）", 1, 0, "支付", "关卡1");
                            break;
                    }
                }
                else
                {
                    Network_Mgmt.Instance._nmrequest.AddMission(7, 1);
                    Network_Mgmt.Instance.Request_Process(NetState.SHOP_BUY, Event_NetWork);
                }
                break;
            case Message_State.CHR_BUY_SUCCESS:
            case Message_State.CHR_UP_SUCCESS:
            case Message_State.ITEM_BUY_SUCCESS:
            case Message_State.ITEM_UP_SUCCESS:
                // Only character bodies need extra work: Set_Chr updates the slot and the saved
                // selection, and the new level is checked against pet unlocks.
                switch (BaseGame.buyinfo[BaseGame.buy_select].buy_item_type)
                {
                    case SHOP_TYPE.CHR_BODY:
                        Set_Chr(m_select_index);
                        int level = Util_Game.Get_Chrlevel(m_select_index);
                        Util_Game.Check_PetUnlock(PCOUNT_TYPE.CHR_LEVEL, level);
                        break;
                }
                Util.SendMessage_UiPanel("10_menu_top", "Init_Top");
                break;
        }
        // Reached for every successful state, including ones with no case above. Each success
        // therefore saves, redraws the role's row and refreshes the coin display, which saves once
        // more.
        SaveLoad.instance.Save_Data();
        Set_Chr(Roles[m_select_index], m_select_index);
        GameParms.Refresh_Coin_Dragonball();
    }

    /// <summary>
    /// 监听网络返回的状态。
    /// </summary>
    /// <param name="_state"></param>
    /// <param name="_process"></param>
    private void Event_NetWork(NetState _state, NetProcess _process)
    {
        switch (_state)
        {
            case NetState.SHOP_BUY:
                if (_process == NetProcess.Success)
                {
                    int Level = Util_Game.Get_Chrlevel(m_select_index);
                    // Level 1 or below counts as a first purchase and anything higher as an
                    // upgrade when choosing which popup follows.
                    if (Level <= 1)
                    {
                        menu_popup.instance.Set_Popup(Message_State.CHR_BUY_SUCCESS);
                    }
                    else
                    {
                        menu_popup.instance.Set_Popup(Message_State.CHR_UP_PROCESS);
                    }
                }
                break;
        }
    }
    /// <summary>
    /// 设置一个角色。
    /// </summary>
    /// <param name="_index"></param>
    private void Set_Chr(int _index)
    {
        int Level = Util_Game.Get_Chrlevel(_index);

        BaseGame.buy_select = 0;
        BaseGame.buyinfo[BaseGame.buy_select].buy_count = 1;
        BaseGame.buyinfo[BaseGame.buy_select].buy_item = (SHOP_ITEM)(600 + _index);
        BaseGame.buyinfo[BaseGame.buy_select].buy_item_type = SHOP_TYPE.CHR_BODY;
        BaseGame.buyinfo[BaseGame.buy_select].buy_dc_percent = 0;
        BaseGame.buyinfo[BaseGame.buy_select].buy_immediately = false;

        //购买
        if (Level > 0)
        {
            // An owned role is set up for a coin upgrade and also becomes the selected role, both
            // in BaseGame.sel_chr and in save data written on the next Save_Data.
            BaseGame.buyinfo[BaseGame.buy_select].buy_pay = PAY_TYPE.COIN;
            BaseGame.buyinfo[BaseGame.buy_select].buy_price = Util_Game.Get_Upgrade_ItemPrice((int)BaseGame.buyinfo[BaseGame.buy_select].buy_item, Level);
            BaseGame.sel_chr = _index;
            SaveLoad.instance.Get_Data().selectchr = _index;
        }
        else
        {
            // An unowned role is priced in Dragonball at its base item price.
            BaseGame.buyinfo[BaseGame.buy_select].buy_pay = PAY_TYPE.DRAGONBALL;
            BaseGame.buyinfo[BaseGame.buy_select].buy_price = Util_Game.Get_ItemPrice((int)BaseGame.buyinfo[BaseGame.buy_select].buy_item);
        }

        m_select_index = _index;
    }
    /// <summary>
    /// 设置角色UI
    /// </summary>
    /// <param name="go"></param>
    /// <param name="_index"></param>
    private void Set_Chr(GameObject go, int _index)
    {
        int Level = Util_Game.Get_Chrlevel(_index);
        go.transform.FindChild("BloodValue").GetComponent<UILabel>().text = string.Format("{0}",Util_Game.Get_ChrHp(_index,Level));

        if (Level == 0)
        {
            go.transform.FindChild("LV").gameObject.SetActive(false);
        }
        else
        {
            go.transform.FindChild("LV").gameObject.SetActive(true);
            go.transform.FindChild("LV/LV").GetComponent<UILabel>().text = string.Format("{0}", Level);
        }

        // Writes into the shared buyinfo[0] only to get the price for the label; OpenSet
        // overwrites it before any purchase.
        BaseGame.buy_select = 0;
        BaseGame.buyinfo[BaseGame.buy_select].buy_item = (SHOP_ITEM)(600 + _index);
        //购买
        if (Level > 0)
        {
            BaseGame.buyinfo[BaseGame.buy_select].buy_pay = PAY_TYPE.COIN;
            BaseGame.buyinfo[BaseGame.buy_select].buy_price = Util_Game.Get_Upgrade_ItemPrice((int)BaseGame.buyinfo[BaseGame.buy_select].buy_item, Level);
            go.transform.FindChild("20_main_pet_lock_chain").gameObject.SetActive(false);
            go.transform.FindChild("Button/btn_font_ready").GetComponent<UILabel>().text = "升级";
        }
        else
        {
            BaseGame.buyinfo[BaseGame.buy_select].buy_pay = PAY_TYPE.DRAGONBALL;
            BaseGame.buyinfo[BaseGame.buy_select].buy_price = Util_Game.Get_ItemPrice((int)BaseGame.buyinfo[BaseGame.buy_select].buy_item);
            go.transform.FindChild("Button/btn_font_ready").GetComponent<UILabel>().text = "购买";
        }

        //增加:---------------------------满级开放相关--------------------------------------
        if (Level == 20)
        {
            // Checked after the buy/upgrade branch so that the max-level text replaces 升级.
            go.transform.FindChild("Button/btn_font_ready").GetComponent<UILabel>().text = "等级已满";
        }

        go.transform.FindChild("Coin").GetComponent<UILabel>().text = BaseGame.buyinfo[BaseGame.buy_select].buy_price.ToString();
        // Unowned roles above index 1 are sold for money, so their price gets a 元 suffix and the
        // coin icon is hidden. For example, role 4 at level 0 shows its item price followed by 元.
        if (_index > 1 && Level <1)
        {
            go.transform.FindChild("Coin").GetComponent<UILabel>().text = BaseGame.buyinfo[BaseGame.buy_select].buy_price.ToString()+"元";
            go.transform.FindChild("CoinPic").gameObject.SetActive(false);
        }
        else
        {
            go.transform.FindChild("CoinPic").gameObject.SetActive(true);
        }
        
    }
    /// <summary>
    /// 选择角色
    /// </summary>
    /// <param name="index"></param>
    private void SelectChr(int index)
    {
        // Shows the Go marker only on the chosen row; an index outside the array hides it on every
        // row.
        for(int i = 0 ; i < Roles.Length ; i++)
        {
            if (index == i)
            {
                Roles[i].transform.FindChild("Go").gameObject.SetActive(true);
            }
            else
            {
                Roles[i].transform.FindChild("Go").gameObject.SetActive(false);
            }
        }
    }
    private void Go_OnClick(GameObject go)
    {
        // Row names carry the index after the underscore, so Role_3 gives 3. Only roles already
        // owned, with a level above 0, can be selected.
        if (Util_Game.Get_Chrlevel(int.Parse(go.name.Split('_')[1])) > 0)
        {
            SelectChr(int.Parse(go.name.Split('_')[1]));
            BaseGame.sel_chr = int.Parse(go.name.Split('_')[1]);
        }
    }
    private void Exit_OnClick(GameObject go)
    {
        // Saves the selection and drops the popup subscriptions made in OnEnable before returning
        // the main menu to VIEW_ITEM.
        SaveLoad.instance.Get_Data().selectchr = BaseGame.sel_chr;
        SaveLoad.instance.Save_Data();
        menu_popup.instance.successEvent -= Success_BuyItem;
        menu_popup.instance.OkEvent -= instance_OkEvent;
        menu_main.Instance.Change_State(Main_State.VIEW_ITEM);
        gameObject.SetActive(false);
    }
}
