/*
 * Shows and hides the stamina purchase panel and handles paid stamina packs. Each Set_joomuckBuy_
 * method adds OnPayEventMessage to QQMainPanel.PayEventMessage, stores its pack number in index,
 * requests payment with its code and logs analytics events. OnPayEventMessage then grants the pack
 * named by index on success and removes itself in every case.
 */
using UnityEngine;

public class menu_joomuck : MonoBehaviour
{
    /// <summary>
    /// Pack chosen by the last buy call, 0 to 3; it is read when the payment result arrives, so it
    /// must be set before GamePay.
    /// </summary>
    int index = 0;
    public void Show_Joomuck()
    {
        Util.Move_Panel(gameObject, true, true);
    }

    void Hide_Joomuck()
    {
        BaseGame.sound.Play_OneShot(Re_Sound.EFF_BUTTON);
        Util.Move_Panel(gameObject, false, true);

        // Deactivation goes through the UI control of whichever scene is loaded; in other scenes
        // only the panel move happens.
        if (Application.loadedLevelName == Scene_Type.Game_Main.ToString())
        {
            BaseGame.uigamecontrol.Set_UiActive(gameObject.name, false);
        }
        else if (Application.loadedLevelName == Scene_Type.Menu_Main.ToString())
        {
            BaseGame.uicontrol.Set_UiActive(gameObject.name, false);
        }
    }

    void Set_joomuckBuy_00()
    {
        QQMainPanel.PayEventMessage += OnPayEventMessage;
        index = 0;
        QQMainPanel.Instance.GamePay(4);
        DCEvent.onEvent("5体力");
        DCItem.buy("5", "5体力", 1, 0, "支付", "关卡1");
    }

    void Set_joomuckBuy_01()
    {
        QQMainPanel.PayEventMessage += OnPayEventMessage;
        index = 1;
        QQMainPanel.Instance.GamePay(5);
        DCEvent.onEvent("20体力");
        DCItem.buy("6", "20体力", 1, 0, "支付", "关卡1");
    }

    void Set_joomuckBuy_02()
    {
        QQMainPanel.PayEventMessage += OnPayEventMessage;
        index = 2;
        QQMainPanel.Instance.GamePay(6);
        DCEvent.onEvent("50体力");
        DCItem.buy("7", "50体力", 1, 0, "支付", "关卡1");
    }

    void Set_joomuckBuy_03()
    {
        QQMainPanel.PayEventMessage += OnPayEventMessage;
        index = 3;
        QQMainPanel.Instance.GamePay(7);
        DCEvent.onEvent("80体力上限+2");
        DCItem.buy("8", "80体力上限+2", 1, 0, "支付", "关卡1");
    }

    void OnPayEventMessage(bool _success)
    {
        if (_success)
        {
            int _joom = GameParms.GetJoom();
            
            // Pack 0 gives 5 and also moves the saved endTime back by 1500; pack 1 gives 20, pack
            // 2 gives 50, and pack 3 gives 80 and raises UpperLimit by 2.
            switch(index)
            {
                case 0:
                    SaveLoad.instance.Get_Data().endTime = (SaveLoad.instance.Get_Data().endTime - 1500L);
                    GameParms.Plus_Joom(5);
                    DCVirtualCurrency.paymentSuccess(Globle.NowTime().ToString(), "4", 2.0, "CNY", "电信爱游戏支付SDK");
                    StartCoroutine(QQMainPanel.Instance.sendBuySuccessMessage(QQMainPanel.Instance.payType, 4, "2", "2元购买5体力"));
                    break;
                case 1:
                    GameParms.Plus_Joom(20);
                    DCVirtualCurrency.paymentSuccess(Globle.NowTime().ToString(), "5", 6.0, "CNY", "电信爱游戏支付SDK");
                    StartCoroutine(QQMainPanel.Instance.sendBuySuccessMessage(QQMainPanel.Instance.payType, 5, "6", "6元购买15体力送5体力"));
                    break;
                case 2:
                    GameParms.Plus_Joom(50);
                    DCVirtualCurrency.paymentSuccess(Globle.NowTime().ToString(), "6", 12.0, "CNY", "电信爱游戏支付SDK");
                    StartCoroutine(QQMainPanel.Instance.sendBuySuccessMessage(QQMainPanel.Instance.payType, 6, "12", "12元购买30体力送20体力"));
                    break;
                case 3:
                    GameParms.Plus_Joom(80);
                    SaveLoad.instance.Get_Data().UpperLimit += 2;
                    DCVirtualCurrency.paymentSuccess(Globle.NowTime().ToString(), "7", 18.0, "CNY", "电信爱游戏支付SDK");
                    StartCoroutine(QQMainPanel.Instance.sendBuySuccessMessage(QQMainPanel.Instance.payType, 7, "18", "18元购买45体力送35体力体力上限+2"));
                    break;
            }
            // Runs after the switch for any successful pack, followed by a counter refresh.
            Network_Mgmt.Instance._nmrequest.AddMission(32, 1);

            GameParms.Refresh_Coin_Dragonball();
        }
        // Removed even on failure, so one handler covers one payment result.
        QQMainPanel.PayEventMessage -= OnPayEventMessage;
    }

}
