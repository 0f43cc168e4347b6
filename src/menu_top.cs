/*
 * Keeps the top bar's coin and stamina display current. Show_Top fills the labels and starts
 * polling. FixedUpdate counts physics steps and calls Update_Paddle whenever the count passes
 * m_ViewTimeCount. The calls reset that limit to 20 after Init_Top, 50 while stamina regenerates
 * and 1000 once stamina reaches UpperLimit. Hide_Top stops polling and clears the panel's active
 * flag for whichever of the two scenes is loaded.
 */
using UnityEngine;

public class menu_top : MonoBehaviour
{

    //判定狀態
    bool m_Active = false;
    //倒數計時
    int m_ViewCount = 0;
    /// <summary>
    /// Seconds needed to regenerate one stamina unit (5 × 60 = 300).
    /// </summary>
    public static long fixedTime = 5 * 60;
    int m_ViewTimeCount = 5;

    UILabel m_coin;
    public UISprite[] m_Joomuck;
    public UILabel m_joomuck_plus;                      // 要筋斗頭
    public UILabel mTimeLabel;
    public GameObject setting;
    public GameObject ClodhopperBagBtn;

    long time;

    void Awake()
    {
        for (int i=0;i<m_Joomuck.Length;i++)
        {
            m_Joomuck[i].GetComponent<TweenPosition>().Play(false);
            m_Joomuck[i].GetComponent<TweenScale>().Play(false);
        }
    }

    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(this.gameObject.transform.FindChild("Setting").gameObject).onClick = Setting_OnClick;
        UIEventListener.Get(ClodhopperBagBtn).onClick = ClodhopperBagBtn_OnClick;
    }

    void ClodhopperBagBtn_OnClick(GameObject go)
    {
        Util.SendMessage_UiPanel("02_GifBag", "SetGifBag", BagType.Clodhopper.ToString());
    }

    void Setting_OnClick(GameObject go)
    {
        setting.SetActive(true);
    }

    public void Show_Top()
    {
        Init_Top();
        Util.Move_Panel(this.gameObject, true, false);
    }

    void Hide_Top()
    {
        Util.Move_Panel(this.gameObject, false, false);
        m_Active = false;
        if (Application.loadedLevelName == Scene_Type.Game_Main.ToString())
        {
            BaseGame.uigamecontrol.Set_UiActive(this.gameObject.name, false);
        }
        else if (Application.loadedLevelName == Scene_Type.Menu_Main.ToString())
        {
            BaseGame.uicontrol.Set_UiActive(this.gameObject.name, false);
        }

    }

    void Init_Top()
    {
        m_Active = true;
        m_ViewTimeCount = 20;
        if (m_coin == null)
        {
            // Found by name once and then cached, so the object must exist in the scene when
            // Init_Top first runs.
            m_coin = GameObject.Find("01_top_coin_num").GetComponent<UILabel>();
        }

        m_coin.text = string.Format("{0}", GameParms.GetCoin());
        Update_Paddle();
    }

    void Shop_Coin()
    {
        Util.SendMessage_UiPanel("24_shop_coin", "Show_Coin");
    }
    void Shop_Joomuck()
    {
        Util.SendMessage_UiPanel("23_shop_joomuck", "Show_Joomuck");
    }

    void FixedUpdate()
    {
        if (m_Active == true)
        {
            m_ViewCount++;
            if (m_ViewCount > m_ViewTimeCount)
            {
                m_ViewCount = 0;
                Update_Paddle();
            }
        }
    }

    public void Update_Paddle()
    {
        int joom = Util_Game.Get_Joomuck();
        int differ_joom = joom - SaveLoad.instance.Get_Data().UpperLimit;

        // At or above the cap, polling slows down and the countdown label is cleared. A total
        // above the cap is wrapped in NGUI green colour markup.
        if (differ_joom >= 0)
        {
            m_ViewTimeCount = 1000;

            if (Util_Game.Get_Joomuck() > SaveLoad.instance.Get_Data().UpperLimit)
            {
                m_joomuck_plus.text = string.Format("{0}/{1}", "[33ff00]" + Util_Game.Get_Joomuck() + "[-]", SaveLoad.instance.Get_Data().UpperLimit);
                mTimeLabel.text = string.Empty;
            }
            else
            {
                m_joomuck_plus.text = string.Format("{0}/{1}", Util_Game.Get_Joomuck(), SaveLoad.instance.Get_Data().UpperLimit);
                mTimeLabel.text = string.Empty;
            }
            return;
        }
        else
        {
            Time();
            m_ViewTimeCount = 50;
        }

    }

    /// <summary>
    /// Derives stamina from the gap to endTime, the moment stamina is full, using division that
    /// truncates toward zero. Example with UpperLimit 5 and now 650 s before endTime: −650 / 300
    /// gives −2, so stamina is 4 − 2 = 2, and the label gets −(−650 % 300) = 50 s to the next unit.
    /// </summary>
    void Time()
    {
        // For gaps of 300 to 599 s before endTime the quotient is −1. If stamina already equals
        // UpperLimit − 1, it is kept there instead of the UpperLimit − 2 the general formula
        // gives.
        if ((int)((Globle.NowTime() - SaveLoad.instance.Get_Data().endTime) / fixedTime) == -1 && Util_Game.Get_Joomuck() == SaveLoad.instance.Get_Data().UpperLimit - 1)
        {
            GameParms.SetJoom(SaveLoad.instance.Get_Data().UpperLimit - 1);

        }
        else if (Globle.NowTime() >= SaveLoad.instance.Get_Data().endTime)
        {
            GameParms.SetJoom(SaveLoad.instance.Get_Data().UpperLimit);
        }
        else
        {
            GameParms.SetJoom((SaveLoad.instance.Get_Data().UpperLimit - 1) + (int)((Globle.NowTime() - SaveLoad.instance.Get_Data().endTime) / fixedTime));
        }
        m_joomuck_plus.text = string.Format("{0}/{1}", Util_Game.Get_Joomuck(), SaveLoad.instance.Get_Data().UpperLimit);
        mTimeLabel.text = Util.Convert_TimeText(-(int)((Globle.NowTime() - SaveLoad.instance.Get_Data().endTime) % fixedTime));
    }
}
