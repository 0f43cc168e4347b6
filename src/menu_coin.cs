/*
 * Coin shop panel. Each Set_CoinBuy_0N stores its pack number in index, subscribes to
 * QQMainPanel.PayEventMessage and starts payment for pack N+1. When the result arrives, a success
 * credits coins and mission progress by the stored index, records the payment and sends a success
 * message. The handler unsubscribes itself on every result, so each purchase gets one callback.
 * Because index is shared, the result is applied to whichever pack was started last.
 */
using UnityEngine;
using System;

public class menu_coin : MonoBehaviour {
	
    static Action<bool> dm;

    public void Show_Coin()
    {
        Util.Move_Panel(gameObject, true, true);
    }

    void Hide_Coin()
    {
        BaseGame.sound.Play_OneShot(Re_Sound.EFF_BUTTON);
        Util.Move_Panel(gameObject, false, true);
        // Tells the UI controller of whichever scene is loaded that this panel is now inactive.
        if (Application.loadedLevelName == Scene_Type.Game_Main.ToString())
        {
            BaseGame.uigamecontrol.Set_UiActive(gameObject.name, false);
        }
        else if (Application.loadedLevelName == Scene_Type.Menu_Main.ToString())
        {
            BaseGame.uicontrol.Set_UiActive(gameObject.name, false);
        }
        menu_main.Instance.Change_State(Main_State.VIEW_ITEM);
    }

	void Set_CoinBuy_00()
	{
        index = 0;
        QQMainPanel.PayEventMessage += QQMainPanel_PayEventMessage; //支付截获
		QQMainPanel.Instance.GamePay(1);
		DCEvent.onEvent("30000铜钱");
		DCItem.buy("1","30000铜钱",1,0,"支付","关卡1");
	}
	
	void Set_CoinBuy_01()
	{
        index = 1;
        QQMainPanel.PayEventMessage += QQMainPanel_PayEventMessage; //支付截获
		QQMainPanel.Instance.GamePay(2);
		DCEvent.onEvent("80000铜钱");
		DCItem.buy("2","80000铜钱",1,0,"支付","关卡1");
	}
	void Set_CoinBuy_02()
	{
        index = 2;
        QQMainPanel.PayEventMessage += QQMainPanel_PayEventMessage; //支付截获
		QQMainPanel.Instance.GamePay(3);
		DCEvent.onEvent("150000铜钱");
		DCItem.buy("3","150000铜钱",1,0,"支付","关卡1");
	}
	void Set_CoinBuy_03()
	{
        index = 3;
        // For this pay type pack 3 is refused with a message, and it returns before subscribing,
        // so no handler is left attached.
        if (QQMainPanel.Instance.payType == PayType.LoveGame)
        {
            UIMessage.instance.OpenMessage(string.Empty, "该功能暂未开放支付！", (bool bo) => { });
            return;
        }
        QQMainPanel.PayEventMessage += QQMainPanel_PayEventMessage; //支付截获
		QQMainPanel.Instance.GamePay(4);

		DCEvent.onEvent("400000铜钱");
        DCItem.buy("4", "400000铜钱", 1, 0, "支付", "关卡1");
	}


    void QQMainPanel_PayEventMessage(bool _success)
    {
        if (_success)
        {
            // The granted coins and mission 18 progress come from index; index 1 credits 150000
            // coins and adds 150000 to mission 18.
            switch (index)
            {
                case 0:
                    GameParms.Plus_Coin(60000);
                    Network_Mgmt.Instance._nmrequest.AddMission(18, 60000);
                    DCVirtualCurrency.paymentSuccess(Globle.NowTime().ToString(), "1", 6, "CNY", "电信爱游戏支付SDK");
                    // The success message is sent as a coroutine on this component, so it stops if
                    // the panel object is destroyed.
                    StartCoroutine(QQMainPanel.Instance.sendBuySuccessMessage(QQMainPanel.Instance.payType, 1, "6","6元购买60000铜钱"));
                    break;
                case 1:
                    GameParms.Plus_Coin(150000);
                    Network_Mgmt.Instance._nmrequest.AddMission(18, 150000);
                    DCVirtualCurrency.paymentSuccess(Globle.NowTime().ToString(), "2", 12, "CNY", "电信爱游戏支付SDK");
                    StartCoroutine(QQMainPanel.Instance.sendBuySuccessMessage(QQMainPanel.Instance.payType, 2, "12", "12元购买120000铜钱送30000铜钱"));
                    break;
                case 2:
                    GameParms.Plus_Coin(250000);
                    Network_Mgmt.Instance._nmrequest.AddMission(18, 250000);
                    DCVirtualCurrency.paymentSuccess(Globle.NowTime().ToString(), "3", 18, "CNY", "电信爱游戏支付SDK");
                    StartCoroutine(QQMainPanel.Instance.sendBuySuccessMessage(QQMainPanel.Instance.payType, 3, "18", "18元购买180000铜钱送70000铜钱"));
                    break;
                case 3:
                    GameParms.Plus_Coin(550000);
                    Network_Mgmt.Instance._nmrequest.AddMission(18, 550000);
                    DCVirtualCurrency.paymentSuccess(Globle.NowTime().ToString(), "4", 30, "CNY", "电信爱游戏支付SDK");
                    StartCoroutine(QQMainPanel.Instance.sendBuySuccessMessage(QQMainPanel.Instance.payType, 4, "30", "30元购买300000铜钱送250000铜钱"));
                    break;
            }
            // Mission 31 gains 1 for every successful purchase, whatever the pack.
            Network_Mgmt.Instance._nmrequest.AddMission(31, 1);
            GameParms.Refresh_Coin_Dragonball();   
        }
        // Unsubscribed on both success and failure so the next purchase starts with a single
        // handler.
        QQMainPanel.PayEventMessage -= QQMainPanel_PayEventMessage; //支付截获
    }



    /// <summary>
    /// Pack number set by the Set_CoinBuy methods and read when the payment result arrives.
    /// </summary>
    int index = 0;
}
