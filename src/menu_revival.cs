/*
 * Runs the revival offer shown when a run ends. Init_Revival first decides whether a free invite
 * revival may be offered, then Show_Revival prices the offer by how many revivals this game has
 * used and starts a countdown that FixedUpdate advances. Change_State is the hub every path goes
 * through: ACTIVE_ITEM revives the character and resumes play, while INACTIVE_ITEM hides the panel
 * and moves the game to its result screen. The first revival costs 10000 in-game coins; later ones
 * go through QQMainPanel payment, whose result comes back through QQMainPanel_PayEventMessage. The
 * Start flag pauses the countdown while a purchase or message box is pending.
 */
using UnityEngine;
using System;

//-------------------------------------------//
// 부활 관리  menu_revival
//	-Show 출력
//	-Hide 숨기기 
//	-Init 초기화 
//-------------------------------------------//

public class menu_revival : MonoBehaviour
{
    /**********************************
    * 멤버변수                         *
    ***********************************/
    public UISlider uislider;

    /// <summary>
    /// Offer chosen by Set_RevivalView: INVATE when a free invite revival is on offer, otherwise
    /// NONE.
    /// </summary>
    private FREEITEM_TYPE m_free_type;
    /// <summary>
    /// Last state passed to Change_State; Popup_EndEvent reads it to decide what a confirmed popup
    /// leads to.
    /// </summary>
    private REVIVAL_STATE m_state;
    //////////////////////////////////////////////////////
    public  GameObject coinSprite;
    public UILabel price;
    private int index;
    /// <summary>
    /// True while the current offer is priced in coins, which happens only at revival count 1;
    /// Show_Revival also reads the value left from the previous showing.
    /// </summary>
    private bool isCoin=false;
    /// <summary>
    /// Lets FixedUpdate run the countdown; it is cleared while a purchase or message box is open
    /// and set again when that ends.
    /// </summary>
    private bool Start = false;
    /// <summary>
    /// nowTime and startTime hold whole seconds since the Unix epoch, computed as ticks divided by
    /// 10,000,000.
    /// </summary>
    private long nowTime;
    public long startTime = 1419447910;
    /// <summary>
    /// Countdown budget, reset to 200 on each show and after a declined or failed purchase; the
    /// slider fill is derived from it.
    /// </summary>
    private float fixedTime = 200;
    /// <summary>
    /// Makes the timeout request INACTIVE_ITEM just once.
    /// </summary>
    bool bo = true;
    //////////////////////////////////////////////////////
    /**********************************
    * 유저 함수                         *
    ***********************************/
    #region USER FUNCTION
    
    public void Show_Revival()
    {
        fixedTime = 200;
        // The count is left unchanged only when the previous offer was coin-priced, the DRAGONE
        // pet is selected and Util_Game.Check_SelItem(4) holds, so that combination repeats the
        // same price tier; otherwise each show moves up one tier.
        if ((!isCoin) || BaseGame.sel_pet != PET_TYPE.DRAGONE || !Util_Game.Check_SelItem(4))
        {
            BaseGame.RevivalCount++;
        }
        Util.Move_Panel(this.gameObject, true, true);
        index = UnityEngine.Random.Range(0, 10);
        // Price tier by revival count: 1 costs 10000 coins, 2 and 3 show 4 and 8 yuan, and 4 or
        // more, or 0, show 16 yuan.
        switch (BaseGame.RevivalCount)
        {
            case 1:
                isCoin = true;
                coinSprite.SetActive(true);
                price.text = "10000";
                break;
            case 2:
                isCoin = false;
                coinSprite.SetActive(false);
                price.text = "4元";
                break;
            case 3:
                isCoin = false;
                coinSprite.SetActive(false);
                price.text = "8元";
                break;
            default:
                isCoin = false;
                coinSprite.SetActive(false);
                price.text = "16元";
                break;
        }
        // Start of the countdown in whole seconds; TimeStart measures elapsed time against it.
        startTime = (System.DateTime.Now.Ticks - System.DateTime.Parse("1970-01-01").Ticks) / 10000000;
        Start = true;
    }

    private void Hide_Revival()
    {
        Util.Move_Panel(this.gameObject, false, true);
        if (Application.loadedLevelName == Scene_Type.Game_Main.ToString())
        {
            BaseGame.uigamecontrol.Set_UiActive(this.gameObject.name, false);
        }
    }

    private void Init_Revival()
    {
        Change_State(REVIVAL_STATE.INIT_DATA);
    }
    void FixedUpdate() {
     
        if (Start == true)
        {    
            TimeStart();
        }
    }
    void TimeStart()
    {
        // Fires once the elapsed whole seconds reach fixedTime. Because fixedTime also drops by
        // one on every fixed step, the end depends on the number of steps as well as on the clock.
        // Example: after 50 steps inside the first second, fixedTime is 150 and the slider shows 1
        // - 150/200 = 0.25.
        nowTime = (System.DateTime.Now.Ticks - System.DateTime.Parse("1970-01-01").Ticks) / 10000000;     
        if ((nowTime - startTime) >= fixedTime)
        {
            if(bo == true)
            {
                Change_State(REVIVAL_STATE.INACTIVE_ITEM);
                bo = false;
            }        
        }else
        {
            fixedTime--;
            uislider.sliderValue = 1- fixedTime/200;
        }
          
    }

    private void Set_RevivalView()
    {
        // Without login data, the invite limit defaults to 1 and invites count as enabled; with
        // it, the limit is the last number in INV_INFO.
        int cnt_maxcnt = 1; // 초대 최대수
        bool d_pnable = true;
        if (Data_NetWork.Instance.logindata != null)
        {

            string content = Data_NetWork.Instance.logindata.INV_INFO;
            int[] temp_array = Util.Get_Split(content);
            cnt_maxcnt = temp_array[(temp_array.Length - 1)];
            d_pnable = Data_NetWork.Instance.logindata.PNABLE;
        }


        if (d_pnable)
        {
            // A free invite offer needs the invite count to be under the limit and BaseGame's
            // day-max error flag to be clear.
            if (Data_NetWork.Instance.invate_cnt < cnt_maxcnt && !BaseGame.kakao_daymaxerror)
            {
                m_free_type = FREEITEM_TYPE.INVATE;
            }
            else
            {
                m_free_type = FREEITEM_TYPE.NONE;
            }

            if (m_free_type != FREEITEM_TYPE.NONE)
            {
                // Range(0, 1000) on ints yields 0 to 999, half of which are even, so an eligible
                // invite offer is dropped one time in two.
                int ranNum = UnityEngine.Random.Range(0, 1000);
                if ((ranNum % 2) == 0)
                {
                    m_free_type = FREEITEM_TYPE.NONE;
                }
            }
        }
        else
        {
            m_free_type = FREEITEM_TYPE.NONE;
        }

    }
 
    public void Change_State(REVIVAL_STATE _state)
    {
        m_state = _state;

        switch (_state)
        {
            // Entry point from Init_Revival: the free offer is decided first, then Show_Revival
            // prices the offer and starts the countdown.
            case REVIVAL_STATE.INIT_DATA:
                Set_RevivalView();
                Show_Revival();
                break;

            case REVIVAL_STATE.POPUP_ITEMERROR:
            case REVIVAL_STATE.POPUP_ITEMFREE:

                // The error text takes priority. Otherwise, invite offers show the reward for the
                // player's invite rank when INVRIDX is above -1, or a generic invite text if not;
                // all other offers get a third text.
                string temp_text = string.Empty;
                if (m_state == REVIVAL_STATE.POPUP_ITEMERROR)
                {
                    temp_text = Text_Game.Get_text(TestType.Common, "TEXT_043");
                }
                else if (m_free_type == FREEITEM_TYPE.INVATE)
                {
                    if (Data_NetWork.Instance.frinvdata.INVRIDX > -1)
                    {

                        int invRank = Data_NetWork.Instance.frinvdata.INVRIDX;
                        int[] reward = Util.Get_Split(Data_NetWork.Instance.logindata.INV_ITINFO);
                        temp_text = string.Format(Text_Game.Get_text(TestType.Common, "TEXT_044"), Util_Game.Get_InvateItemSub(reward, invRank));
                    }
                    else
                    {
                        temp_text = string.Format(Text_Game.Get_text(TestType.Common, "TEXT_045"));
                    }
                }
                else
                {
                    temp_text = string.Format(Text_Game.Get_text(TestType.Common, "TEXT_046"));
                }

                // Popup_EndEvent unsubscribes itself on its first call, so each popup delivers one
                // callback.
                menu_popup.instance.successEvent += Popup_EndEvent;
                menu_popup.instance.Set_PopupText(Message_State.EVENT_MESSAGE, temp_text);
                break;

            // POPUP_CHECK goes straight on to SERVER_SEND; POPUP_CONFIRM has no case here, so it
            // only records m_state for Popup_EndEvent to read.
            case REVIVAL_STATE.POPUP_CHECK:
                Change_State(REVIVAL_STATE.SERVER_SEND);

                break;

            case REVIVAL_STATE.SERVER_SEND:

                if (m_free_type == FREEITEM_TYPE.INVATE)
                {
                    Network_Mgmt.Instance.param[0] = Data_NetWork.Instance.selectedUserId;

                }
                else
                {
                    Network_Mgmt.Instance.param[0] = Data_NetWork.Instance.selectedUserId;
                }
                break;

            // Both server outcomes end in a popup, and confirming either one grants a free revival
            // in Popup_EndEvent.
            case REVIVAL_STATE.SERVER_ERROR:
                Change_State(REVIVAL_STATE.POPUP_ITEMERROR);
                break;

            case REVIVAL_STATE.SERVER_COMPLETE:
                Change_State(REVIVAL_STATE.POPUP_ITEMFREE);
                break;

            case REVIVAL_STATE.ACTIVE_ITEM:                
                // 부활 가능하므로 정상적으로 처리          
                Hide_Revival();
                // Revives the character with 1f, returns the game to the GAME state, sets
                // BaseGame.isRevival and counts the revival.
                BaseGame.chrscript.Set_Revival(1f);
                BaseGame.gamecontrol.Change_GameState(GAME_STATE.GAME);
                BaseGame.isRevival = true;
                BaseGame.sound.Play_MultySound(Re_Sound.EFF_REVIVAL);
                Util_Game.Plus_WCount(WCOUNT_TYPE.REVIVAL, 1);
                break;

            case REVIVAL_STATE.INACTIVE_ITEM:
                // 부활 불가능 으로 이물로 빠짐
                Hide_Revival();
                // Declining or timing out hides the panel and sends the game to GAME_RESULT.
                BaseGame.gamecontrol.Change_GameState(GAME_STATE.GAME_RESULT);
                break;
        }
    }

    private void Set_FreeItem()
    {
        if (m_free_type != FREEITEM_TYPE.NONE)
        {
            Change_State(REVIVAL_STATE.POPUP_CONFIRM);
        }
    }

    private void Set_RevivalBtn()
    {
        // Pausing first keeps the countdown from expiring while the player decides or pays.
        Start = false;
        if (isCoin)
        {
            // With fewer than 10000 coins, a message box offers a paid revival instead. Either
            // answer restarts a full 200 countdown; Yes pauses it again and requests pay id 23,
            // the id the pay handler reports for revival count 1.
            if (GameParms.GetCoin() < 10000)
            {
                UIMessage.instance.OpenMessage_Yes_No("2元复活", "确定",
                                                      "你的铜钱不足！",
                                                      (bool go) =>
                                                      {
                                                          fixedTime = 200;
                                                          Start = true;
                                                          if (go)
                                                          {
                                                              Start = false;
                                                              QQMainPanel.PayEventMessage += QQMainPanel_PayEventMessage;
                                                              QQMainPanel.Instance.GamePay(23);
                                                          }
                                                      }
                                                     );                    
            }
            else
            {
                // With enough coins, spends them, records item 599 and mission slot 25, revives at
                // once and logs analytics.
                GameParms.Plus_Coin(-10000);
                Util_Game.Plus_GameUseItem(599, 1);
                Globle.MissionCount[25] ++;
                Change_State(REVIVAL_STATE.ACTIVE_ITEM);
                DCEvent.onEvent("复活1");
                DCItem.buy("56", "复活1", 1, 0, "支付", "关卡1");
            }
        }
        else
        {
            QQMainPanel.PayEventMessage += QQMainPanel_PayEventMessage;
            // The pay id is 22 plus the count, fixed at 26 from count 5 on. Example: count 3 gives
            // pay id 25 and analytics item "58".
            if (BaseGame.RevivalCount >= 5)
            {
                Start = false;
                QQMainPanel.Instance.GamePay(26);
                DCEvent.onEvent("复活5");
                DCItem.buy("60", "复活5", 1, 0, "支付", "关卡1");
            }
            else
            {
                Start = false;
                
                QQMainPanel.Instance.GamePay(22 + BaseGame.RevivalCount);
                DCEvent.onEvent("复活" + BaseGame.RevivalCount);
                DCItem.buy((55+ BaseGame.RevivalCount).ToString(), "复活" + BaseGame.RevivalCount, 1, 0, "支付", "关卡1");
            }
        }
    }

    /// <summary>
    /// On success, records the use, reports the amount for the current count (1 gives 2, 2 gives 4,
    /// 3 gives 8, 4 or more gives 16) and revives. On failure, restarts a full countdown. It
    /// unsubscribes in both cases, so each request is handled once.
    /// </summary>
    void QQMainPanel_PayEventMessage(bool _success)
    {
        if (_success)
        {
            Start = true;
            Util_Game.Plus_GameUseItem(599, 1);
            Globle.MissionCount[25]++;
            if (BaseGame.RevivalCount == 1)
            {
                DCVirtualCurrency.paymentSuccess(Globle.NowTime().ToString(), "23", 2, "CNY", "电信爱游戏支付SDK");
                StartCoroutine(QQMainPanel.Instance.sendBuySuccessMessage(QQMainPanel.Instance.payType, 23, "2", "单局游戏第二次复活消耗2元"));
            }

            if (BaseGame.RevivalCount == 2)
            {
                DCVirtualCurrency.paymentSuccess(Globle.NowTime().ToString(), "24", 4, "CNY", "电信爱游戏支付SDK");
                StartCoroutine(QQMainPanel.Instance.sendBuySuccessMessage(QQMainPanel.Instance.payType, 24, "4", "单局游戏第三次复活消耗4元"));
            }

            if (BaseGame.RevivalCount == 3)
            {
                DCVirtualCurrency.paymentSuccess(Globle.NowTime().ToString(), "25", 8, "CNY", "电信爱游戏支付SDK");
                StartCoroutine(QQMainPanel.Instance.sendBuySuccessMessage(QQMainPanel.Instance.payType, 25, "8", "单句游戏第四次复活消耗8元"));
            }

            if (BaseGame.RevivalCount >= 4)
            {
                DCVirtualCurrency.paymentSuccess(Globle.NowTime().ToString(), "26", 16, "CNY", "电信爱游戏支付SDK");
                StartCoroutine(QQMainPanel.Instance.sendBuySuccessMessage(QQMainPanel.Instance.payType, 26, "16", "单句游戏第五次及以上复活消耗16元"));
            }

            Change_State(REVIVAL_STATE.ACTIVE_ITEM);
        }
        else
        {
            Start = true;
            fixedTime = 200;
        }

        QQMainPanel.PayEventMessage -= QQMainPanel_PayEventMessage;
    }

    private void Set_Exit()
    {
        Change_State(REVIVAL_STATE.INACTIVE_ITEM);
    }

    /// <summary>
    /// Unsubscribes before acting, so a state change that opens another popup can subscribe again;
    /// a cancelled popup does nothing.
    /// </summary>
    private void Popup_EndEvent(Message_State _state, bool _success, int index)
    {
        menu_popup.instance.successEvent -= Popup_EndEvent;

        if (_success)
        {
            switch (m_state)
            {
                case REVIVAL_STATE.POPUP_CONFIRM:
                    Change_State(REVIVAL_STATE.POPUP_CHECK);
                    break;

                case REVIVAL_STATE.POPUP_ITEMERROR:
                    BaseGame.cntFreeRevival++;
                    Change_State(REVIVAL_STATE.ACTIVE_ITEM);
                    break;

                case REVIVAL_STATE.POPUP_ITEMFREE:
                    BaseGame.cntFreeRevival++;
                    Change_State(REVIVAL_STATE.ACTIVE_ITEM);
                    break;
            }
        }
    }
    #endregion USER FUNCTION
}
