/*
 * Shows a purchasable gift bag panel and applies its rewards. SetGifBag parses the bag type and,
 * for the staged Restrictions bag, reads the saved GifBag counter, then fills five goods slots and
 * the text. Get_OnClick subscribes QQMainPanel_PayEventMessage to the static PayEventMessage event
 * and starts payment. That handler grants items, coins and Joom, advances the stage, reports the
 * purchase and saves, then unsubscribes itself whether the payment succeeded or failed. The
 * coin-priced Privilege variant grants its rewards immediately, without any payment callback.
 */
using UnityEngine;

public class menu_GifBag : MonoBehaviour
{
    public GameObject[] goods;                  //道具
    public GameObject Get;                      //购买按钮
    public UISprite spriteName;                 //貔貅图片
    public GameObject exit;                     //退出
    public UILabel uiText;                      //文本

    public UILabel mPhoneNum;                   //电信客服电话和QQ

    public UISprite LBSprite;                   //铜钱和龙珠
    public BagType bagType;
    public GameObject RestrictionsBagBtn;
    public NMRequest _nmrequest = new NMRequest();
    void Start()
    {
        // Plays a short scale punch once, when the component first starts, as the panel's opening
        // effect.
        iTween.PunchScale(gameObject, iTween.Hash("amount", new Vector3(0.5f, 0.5f, 0.0f), "time", 0.2f));

        // Assigning onClick replaces any delegate already set on these button objects.
        UIEventListener.Get(Get).onClick = this.Get_OnClick;  
        UIEventListener.Get(exit).onClick = this.exit_OnClick;

        setPhoneFont();
    }

    /// <summary>
    /// 填充电话和QQ号
    /// </summary>
    private void setPhoneFont()
    {
        mPhoneNum.text = "客服电话      4000000000\n客服 Q Q      100000000";
    }

    /// <summary>
    /// Exiting only hides the panel; it does not unsubscribe a pending payment handler.
    /// </summary>
    private void exit_OnClick(GameObject go)
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Receives the payment result through PayEventMessage. For Restrictions, the current GifBag
    /// value picks which stage's rewards are granted, and the value is then incremented so the next
    /// SetGifBag shows the following stage. Clodhopper and Privilege grant the same fixed bundle
    /// every time, with no counter.
    /// </summary>
    void QQMainPanel_PayEventMessage(bool _success)
    {
        if (_success)
        {
            switch (bagType)
            {
                case BagType.Restrictions:
                    switch (SaveLoad.instance.Get_Data().GifBag)
                    {
                        //新手礼包1  限时
                        case 1:
                            // Stage 1 also moves the saved endTime back by 900 before the rewards
                            // are granted.
                            SaveLoad.instance.Get_Data().endTime = SaveLoad.instance.Get_Data().endTime - 900;
                            LBSprite.spriteName = "wgank1";
                            SaveLoad.instance.Get_Data().strSpriteName = "wgank1";
                            // This save runs before the rewards are added; the Save_Data after the
                            // switch persists the rewards and the incremented counter.
                            SaveLoad.instance.Save_Data();
                            //道具加1
                            Util_Game.Plus_GetItem(515, 1);//防护罩
                            Util_Game.Plus_GetItem(510, 1);//轻功
                            Util_Game.Plus_GetItem(512, 1);//无敌
                            GameParms.Plus_Joom(3);
                            //铜钱加200
                            GameParms.Plus_Coin(200);
                            // Example: GifBag 1 becomes 2 here, so the SetGifBag call below
                            // redraws the panel with the stage 2 layout before the panel is
                            // hidden.
                            SaveLoad.instance.Get_Data().GifBag++;
                            Network_Mgmt.Instance._nmrequest.AddMission(18, 200);
                            //重新加载 ，显示感恩礼包
                            SetGifBag(BagType.Restrictions.ToString());
                            iTween.PunchScale(gameObject, iTween.Hash("amount", new Vector3(0.5f, 0.5f, 0.0f), "time", 0.2f));
                            //计费点
                            DCVirtualCurrency.paymentSuccess(Globle.NowTime().ToString(), "11", 1, "CNY", "电信爱游戏支付SDK");

                            StartCoroutine(QQMainPanel.Instance.sendBuySuccessMessage(QQMainPanel.Instance.payType, 11, "1", "防护罩*1，轻功强化*1，无敌秘术*1，体力*3，铜钱200（限购一次）"));

                            //关闭当前界面
                            gameObject.SetActive(false);
                            break;
                        case 2:
                            LBSprite.spriteName = "wgank2";
                            SaveLoad.instance.Get_Data().strSpriteName = "wgank2";
                            SaveLoad.instance.Save_Data();
                            //感恩大礼包
                            //激活炮神
                            if (Util_Game.Get_Chrlevel(1) <= 0)
                            {
                                Util_Game.Set_ChrLevel(1, 1);
                            }
                            //道具加1
                            Util_Game.Plus_GetItem(514, 1);
                            Util_Game.Plus_GetItem(510, 1);
                            Util_Game.Plus_GetItem(512, 1);
                            //铜钱加10000
                            GameParms.Plus_Coin(10000);
                            SaveLoad.instance.Get_Data().GifBag++;
                            Network_Mgmt.Instance._nmrequest.AddMission(18, 10000);

                            SetGifBag(BagType.Restrictions.ToString());

                            iTween.PunchScale(gameObject, iTween.Hash("amount", new Vector3(0.5f, 0.5f, 0.0f), "time", 0.2f));
                            DCVirtualCurrency.paymentSuccess(Globle.NowTime().ToString(), "12", 2, "CNY", "电信爱游戏支付SDK");

                            StartCoroutine(QQMainPanel.Instance.sendBuySuccessMessage(QQMainPanel.Instance.payType, 12, "2", "博卡*1，绝处逢生*1，轻功强化*1，无敌秘术*1，铜钱10000（限购一次）"));

                            //关闭当前界面
                            gameObject.SetActive(false);
                            break;
                        case 3:
                            //感恩礼包3 //激活“鳄神”
                            if (Util_Game.Get_PetLevel(4) <= 0)
                            {
                                Util_Game.Set_PetLevel(4, 1);
                            }
                            //道具
                            Util_Game.Plus_GetItem(514, 1);
                            Util_Game.Plus_GetItem(510, 1);
                            Util_Game.Plus_GetItem(512, 1);
                            //铜钱加50000
                            GameParms.Plus_Coin(50000);
                            // GifBag becomes 4, a value that neither SetGifBag nor Get_OnClick
                            // handles, so the stage chain ends here; the bag button is hidden and
                            // isHideXGLB is saved as true.
                            SaveLoad.instance.Get_Data().GifBag++;

                            //计费点
                            DCVirtualCurrency.paymentSuccess(Globle.NowTime().ToString(), "13", 8, "CNY", "电信爱游戏支付SDK");

                            StartCoroutine(QQMainPanel.Instance.sendBuySuccessMessage(QQMainPanel.Instance.payType, 13, "8", "鳄神*1，绝处逢生*1，轻功强化*1，无敌秘术*1，铜钱50000（限购一次）"));

                            Network_Mgmt.Instance._nmrequest.AddMission(18, 50000);
                            //删除感恩礼包按钮
                            RestrictionsBagBtn.SetActive(false);

                            //关闭当前界面
                            gameObject.SetActive(false);

                            SaveLoad.instance.Get_Data().isHideXGLB = true;    
                            SaveLoad.instance.Save_Data();

                            break;
                        default:
                            break;
                    }
                    break;
                // Clodhopper and Privilege grant identical rewards and report the same billing
                // point 14.
                case BagType.Clodhopper:
                    //超值礼包
                    Util_Game.Plus_GetItem(514, 8);
                    Util_Game.Plus_GetItem(512, 8);
                    Util_Game.Plus_GetItem(513, 8);
                    GameParms.Plus_Joom(20);
                    GameParms.Plus_Coin(100000);                //铜钱加100000

                    //计费点
                    DCVirtualCurrency.paymentSuccess(Globle.NowTime().ToString(), "14", 19, "CNY", "电信爱游戏支付SDK");//超值

                    StartCoroutine(QQMainPanel.Instance.sendBuySuccessMessage(QQMainPanel.Instance.payType, 14, "19", "绝处逢生*8，无敌秘术*8，致死不渝*8，体力*20，铜钱100000"));

                    Network_Mgmt.Instance._nmrequest.AddMission(18, 100000);
                    gameObject.SetActive(false);

                    break;
                case BagType.Privilege:
                    //超值礼包
                    Util_Game.Plus_GetItem(514, 8);
                    Util_Game.Plus_GetItem(512, 8);
                    Util_Game.Plus_GetItem(513, 8);
                    GameParms.Plus_Joom(20);
                    GameParms.Plus_Coin(100000);                //铜钱加100000

                    //计费点
                    DCVirtualCurrency.paymentSuccess(Globle.NowTime().ToString(), "14", 19, "CNY", "电信爱游戏支付SDK");//超值

                    StartCoroutine(QQMainPanel.Instance.sendBuySuccessMessage(QQMainPanel.Instance.payType, 14, "19", "绝处逢生*8，无敌秘术*8，致死不渝*8，体力*20，铜钱100000"));

                    Network_Mgmt.Instance._nmrequest.AddMission(18, 100000);
                    gameObject.SetActive(false);
                    break;
                default:
                    break;
            }


            // Runs after every successful payment, whichever branch ran, persisting the granted
            // items and counters before the display is refreshed through Refresh_Coin_Dragonball.
            SaveLoad.instance.Save_Data();
            GameParms.Refresh_Coin_Dragonball();
        }

        // Unsubscribing on every result, success or failure, means a failed payment does not leave
        // the handler attached; the next paid click subscribes it again, so one click is paired
        // with one callback.
        QQMainPanel.PayEventMessage -= QQMainPanel_PayEventMessage;

    }

    /// <summary>
    /// 购买功能
    /// </summary>
    /// <param name="go"></param>
    private void Get_OnClick(GameObject go)
    {
        // The paid branches subscribe before calling GamePay, so the handler is already attached
        // whenever the result arrives.
        switch (bagType)
        {
            case BagType.Restrictions:
                QQMainPanel.PayEventMessage += QQMainPanel_PayEventMessage;
                // The payment id is 10 plus the stage: GifBag 1 pays id 11, 2 pays 12 and 3 pays
                // 13, matching the billing point ids reported in the handler.
                QQMainPanel.Instance.GamePay(10 + SaveLoad.instance.Get_Data().GifBag);

                // These analytics calls run when payment starts, before the result is known.
                switch (SaveLoad.instance.Get_Data().GifBag)
                {
                    case 1:
                        //限时礼包计费点
                        DCEvent.onEvent("新手礼包购买");
                        DCItem.buy("49", "新手礼包购买", 1, 0, "支付", "关卡1");
                        break;
                    case 2:
                        //感恩礼包1
                        DCEvent.onEvent("感恩礼包1");
                        DCItem.buy("50", "感恩礼包1", 1, 0, "支付", "关卡1");
                        break;
                    case 3:
                        //感恩礼包2
                        DCEvent.onEvent("感恩礼包2");
                        DCItem.buy("51", "感恩礼包2", 1, 0, "支付", "关卡1");
                        break;
                    default:
                        break;
                }
                break;
            case BagType.Clodhopper:
                QQMainPanel.PayEventMessage += QQMainPanel_PayEventMessage;
                QQMainPanel.Instance.GamePay(14);//换支付接口
                //超值礼包计费点
                DCEvent.onEvent("超值礼包1");
                DCItem.buy("53", "超值礼包", 1, 0, "支付", "关卡1");
                break;
            case BagType.Privilege:
                // PrivilegeIndex selects the paid variant 1 or the coin-priced variant 2; any
                // other value does nothing.
                switch (BaseGame.PrivilegeIndex)
                {
                    case 1:
                        QQMainPanel.PayEventMessage += QQMainPanel_PayEventMessage;
                        QQMainPanel.Instance.GamePay(14);//换支付接口
                        //超值礼包计费点
                        DCEvent.onEvent("超值礼包1");
                        DCItem.buy("52", "超值礼包1", 1, 0, "支付", "关卡1");
                        break;
                    // Variant 2 has no payment callback: the items are added and 800 coins
                    // deducted at once, the display is refreshed, and the panel closes.
                    case 2:
                        //免费新手礼包计费点
                        DCEvent.onEvent("免费新手礼包购买");
                        DCItem.buy("48", "免费新手礼包购买", 1, 0, "支付", "关卡1");

                        //道具加1
                        Util_Game.Plus_GetItem(515, 1);//防护罩
                        Util_Game.Plus_GetItem(510, 1);//轻功
                        Util_Game.Plus_GetItem(512, 1);//无敌
                        Util_Game.Plus_GetItem(513, 1);//致死
                                                       //铜钱减800
                        GameParms.Plus_Coin(-800);
                        GameParms.Refresh_Coin_Dragonball();
                        Network_Mgmt.Instance._nmrequest.AddMission(18, 200);
                        gameObject.SetActive(false);
                        break;

                }
                break;
            default:
                break;
        }
    }

    public void SetGifBag(string m_BagType)
    {
        // Parsing ignores case, so "restrictions" also matches; an unknown name makes Enum.Parse
        // throw ArgumentException before bagType changes.
        bagType = (BagType)System.Enum.Parse(typeof(BagType), m_BagType, true);
        switch (bagType)
        {
            case BagType.Restrictions:
                // The layout follows the saved GifBag stage; a value outside 1 to 3 leaves the
                // slots and the text as they were.
                switch (SaveLoad.instance.Get_Data().GifBag)
                {
                    case 1:
                        //新手礼包
                        spriteName.spriteName = "newbag";
                        SetGoods("shop_icon_cloud", "防护罩\n+1", 0);
                        SetGoods("shop_icon_jump", "轻功强化\n+1", 1);
                        SetGoods("shop_icon_fever", "无敌秘术\n+1", 2);
                        SetGoods("quantou1", "拳头\n+3", 3);
                        SetGoods("shop_icon_coin01", "铜钱\n+200", 4);
                        uiText.text = "只需花费1元即可获得超值新手礼包\n（限购一次），内容";
                        break;
                    case 2:
                        //感恩礼包1
                        spriteName.spriteName = "gank1";
                        SetGoods("main_cht_02", "博卡\n激活", 0);
                        SetGoods("shop_icon_continue", "绝处逢生\n+1", 1);
                        SetGoods("shop_icon_jump", "轻功强化\n+1", 2);
                        SetGoods("shop_icon_fever", "无敌秘术\n+1", 3);
                        SetGoods("shop_icon_coin01", "铜钱\n+10000", 4);
                        uiText.text = "只需花费2元即可获得超值感恩礼包1\n（限购一次），内容";
                        break;
                    case 3:
                        //感恩礼包2
                        spriteName.spriteName = "gank2";
                        SetGoods("shop_icon_croc", "鳄神\n激活", 0);
                        SetGoods("shop_icon_continue", "绝处逢生\n+1", 1);
                        SetGoods("shop_icon_jump", "轻功强化\n+1", 2);
                        SetGoods("shop_icon_fever", "无敌秘术\n+1", 3);
                        SetGoods("shop_icon_coin01", "铜钱\n+50000", 4);
                        uiText.text = "只需花费8元即可获得超值感恩礼包2\n（限购一次），内容";
                        break;
                    default:
                        break;
                }
                break;
            case BagType.Clodhopper:
                spriteName.spriteName = "czlb"; //超值礼包
                SetGoods("shop_icon_continue", "绝处逢生\n+8", 0);
                SetGoods("shop_icon_fever", "无敌秘术\n+8", 1);
                SetGoods("shop_icon_cloud", "致死不渝\n+8", 2);
                SetGoods("quantou1", "拳头\n+20", 3);
                SetGoods("shop_icon_coin01", "铜钱\n+100000", 4);
                uiText.text = "只需花费19元即可获得超值礼包,内容";
                break;
            case BagType.Privilege:
                spriteName.spriteName = "czlb"; //超值礼包
                // Reads the same BaseGame.PrivilegeIndex that Get_OnClick reads, so what is shown
                // and what is bought match as long as the index does not change in between.
                switch (BaseGame.PrivilegeIndex)
                {
                    case 1:
                        SetGoods("shop_icon_continue", "绝处逢生\n+8", 0);
                        SetGoods("shop_icon_fever", "无敌秘术\n+8", 1);
                        SetGoods("shop_icon_cloud", "致死不渝\n+8", 2);
                        SetGoods("quantou1", "拳头\n+20", 3);
                        SetGoods("shop_icon_coin01", "铜钱\n+100000", 4);
                        uiText.text = "只需花费19元即可获得超值礼包\n，内容";
                        break;
                    case 2:
                        SetGoods("shop_icon_cloud", "防护罩\n+1", 0);
                        SetGoods("shop_icon_jump", "轻功强化\n+1", 1);
                        SetGoods("shop_icon_fever", "无敌秘术\n+1", 2);
                        SetGoods("shop_icon_cloud", "致死不渝\n+1", 3);
                        SetGoods("shop_icon_coin01", "铜钱\n+200", 4);
                        uiText.text = "只需花费1000铜钱即可获得特惠礼包\n，内容";
                        break;
                    default:
                        break;
                }

                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Writes an icon sprite name and a label text into goods[index] by looking up its two named
    /// children. Every layout fills indexes 0 to 4, so goods needs at least five entries, each with
    /// both children.
    /// </summary>
    void SetGoods(string stript, string number, int index)
    {
        goods[index].transform.FindChild("00_shop_coin_img1").GetComponent<UISprite>().spriteName = stript;
        goods[index].transform.FindChild("03_shop_coin_price").GetComponent<UILabel>().text = number;
    }
}
