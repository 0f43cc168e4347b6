/*
 * Keeps the player's coin and Joom counts as static read, write and add helpers over the user info
 * held by SaveLoad.instance, and starts a paid coin purchase through QQMainPanel. Changes stay in
 * memory until Refresh_Coin_Dragonball saves them and redraws the top menu, which Menu_role calls
 * after each purchase.
 */
using UnityEngine;


public class GameParms
{

    /// <summary>
    /// 获得人物点数
    /// </summary>
    /// <returns></returns>
    public static int GetCoin()
    {
        return SaveLoad.instance.Get_UserInfo().Coin;
    }
    /// <summary>
    ///设置人物点数
    /// </summary>
    /// <param name="_coin"></param>
    public static void SetCoin(int _coin)
    {
        SaveLoad.instance.Get_UserInfo().Coin = _coin;
    }
    /// <summary>
    /// 计算人物点数
    /// </summary>
    /// <param name="_plus"></param>
    public static void Plus_Coin(int _plus)
    {
        // Plain int addition with no bounds check, so a negative _plus subtracts, as Menu_role
        // does when it charges a price.
        int coin = GetCoin() + _plus;
        SetCoin(coin);
    }

    /// <summary>
    /// 付费购买金币
    /// </summary>
    public static void PlusShow()
    {
        // The handler is subscribed before GamePay so the result is heard, and it unsubscribes
        // itself once the result arrives, whether the payment succeeded or not.
        QQMainPanel.PayEventMessage += QQMainPanel_PayEventMessage;
        QQMainPanel.Instance.GamePay(11);
    }

    private static void QQMainPanel_PayEventMessage(bool _success)
    {
        if (_success)
        {
            GameParms.Plus_Coin(550000);
            Network_Mgmt.Instance._nmrequest.AddMission(18, 550000);
        }
        QQMainPanel.PayEventMessage -= QQMainPanel_PayEventMessage;
    }

    /// <summary>
    /// 获得记忆龙珠
    /// </summary>
    /// <returns></returns>
    public static int GetJoom()
    {
        return SaveLoad.instance.Get_UserInfo().Joom;
    }
    /// <summary>
    /// 设置记忆龙珠
    /// </summary>
    /// <param name="joom"></param>
    public static void SetJoom(int joom)
    {
        SaveLoad.instance.Get_UserInfo().Joom = joom;
    }

    /// <summary>
    /// 计算记忆龙珠
    /// </summary>
    /// <param name="joom"></param>
    public static void Plus_Joom(int joom)
    {
        int Joom = GetJoom() + joom;
        SetJoom(Joom);
    }

    /// <summary>
    /// 刷新金币和龙珠
    /// </summary>
    public static void Refresh_Coin_Dragonball()
    {
        Util.SendMessage_UiPanel("10_menu_top", "Init_Top");
        SaveLoad.instance.Save_Data();
    }
}
