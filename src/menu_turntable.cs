/*
 * Runs an eight-slot prize wheel. Init fills each slot's sprite, amount and weight from a text
 * table. PayTurntable either spins at once or starts a payment whose callback spins. RollReward
 * picks a slot by weight and starts the spin, and OnClickSlotMachine grants that slot's prize when
 * the wheel stops. The field index is the tier (0 free, 1 and 2 paid); HideTurntable raises it and
 * reopens the wheel while BaseGame.TurntableNum is above 1. The AllBtn purchase grants all eight
 * prizes through the same callback, and the callback unsubscribes itself after every result.
 */
using UnityEngine;
using System.Collections;
//动画转盘
public class menu_turntable : MonoBehaviour
{
    public GameObject turntable;
    public float x;
    public UILabel[] reward_num;
    public UISprite[] reward_sprite;
    int index;
    int reward_index;
    public BoxCollider btn_collider;
    public BoxCollider btn_exit;
    public GameObject turntable_ps;
    public GameObject turntable_star;
    public TweenAlpha turntable_black;
    public UILabel min_score;
    public UILabel paymoney;
    public UILabel mPhoneNum;
    public float turntime;
    GameObject AllBtn;
    //八个奖品形成的角度
    float[] rewardAngle = new float[] { 157.5f, 112.5f, 67.5f, 22.5f, -22.5f, 292.5f, 247.5f, 202.5f };
    /// <summary>
    /// Percent weights kept as text; Init fills them and GetCount parses them.
    /// </summary>
    string[] probability = new string[8];
    string[] reward_score = new string[] { "10000", "20000", "50000" };
    string[] pay_label=new string[]{"获得一次免费抽奖机会","获得一次2元抽奖机会","获得一次4元抽奖机会"};
    string[] turntable_rewardID = new string[8];
    /// <summary>
    /// Set to 24 before the all-prizes payment; the payment callback checks it to decide whether to
    /// grant every slot.
    /// </summary>
    int payindex = 24;

    // Use this for initialization
    void Start()
    {
        AllBtn = transform.FindChild("AllBtn").gameObject;
        UIEventListener.Get(transform.FindChild("AllBtn").gameObject).onClick = AllBtn_OnClick;
        setPhoneFont();
    }

    //设置电话字体
    void setPhoneFont()
    {
        mPhoneNum.text = "客服电话       4000000000\n客服 Q Q      800000000";
    }

    void AllBtn_OnClick(GameObject go)
    {
        payindex = 24;
        // The handler is added just before the payment starts, and the callback removes it after
        // any result, success or failure.
        QQMainPanel.PayEventMessage += new QQMainPanel.PayEvent(QQMainPanel_PayEventMessage);
        QQMainPanel.Instance.GamePay(22);
        DCEvent.onEvent("全部领取奖品");
        DCItem.buy("55", "全部领取奖品", 1, 0, "支付", "关卡1");

    }


    public void ShowTurntable(int num)
    {
        if(AllBtn==null)
        {
            AllBtn = transform.FindChild("AllBtn").gameObject;
        }
        AllBtn.SetActive(false);
        // index picks one of the three score thresholds and the matching payment label.
        min_score.text = reward_score[index];
        // Outside stage 9999 the threshold text is replaced by a fixed label that means a
        // three-star clear.
        if (BaseGame.game_stage != 9999)
        {
            min_score.text = "三星通关";
        }
        else
        {
            AllBtn.SetActive(false);
        }
        paymoney.text = pay_label[index];
        btn_collider.active = true;
        Init();
        Util.Move_Panel(this.gameObject, true, true);
    }


    void HideTurntable()
    {
        turntable_star.SetActive(false);
        turntable_black.gameObject.SetActive(false);
        BaseGame.sound.Play_OneShot(Re_Sound.EFF_BUTTON);
        Util.Move_Panel(this.gameObject, false, true);

        // With spins left, a total score of 50000 or more moves index up by two, otherwise by one.
        // In both cases the wheel reopens with the count lowered. With no spins left, the game
        // returns to the menu scene.
        if (BaseGame.TurntableNum > 1)
        {
            if (BaseGame.score_total >= 50000)//大于50000
            {
                index += 2;
                BaseGame.TurntableNum--;
                ShowTurntable(BaseGame.TurntableNum);
            }
            else
            {
                index++;
                BaseGame.TurntableNum--;
                ShowTurntable(BaseGame.TurntableNum);
            }
        }
        else
        {
            BaseGame.gamecontrol.Change_GameState(GAME_STATE.MENU_SCENE);
        }
        
    }

    //支付
    void PayTurntable()
    {
        // Tier 0 spins straight away; tiers 1 and 2 spin only from the payment callback after a
        // successful payment.
        if (index == 0)
        {
            RollReward();
        }
        else if (index == 1)
        {
            QQMainPanel.PayEventMessage += new QQMainPanel.PayEvent(QQMainPanel_PayEventMessage);
            QQMainPanel.Instance.GamePay(27);
        }

        else if (index == 2)
        {
            QQMainPanel.PayEventMessage += new QQMainPanel.PayEvent(QQMainPanel_PayEventMessage);
            QQMainPanel.Instance.GamePay(28);
        }
    }
    void RollReward()
    {
        // The slot is chosen before the spin starts, so the final angle is known in advance.
        reward_index = GetCount();

        x = rewardAngle[reward_index];

        // The spin and exit buttons are disabled so no second spin or exit can start mid-spin;
        // OnClickSlotMachine turns exit back on when the spin ends.
        btn_collider.active = false;
        btn_exit.active = false;
        turntable_ps.SetActive(true);
        turntable_star.SetActive(false);
        turntable_black.gameObject.SetActive(true);
        turntable_black.Reset();
        turntable_black.Play(true);

        StartCoroutine(OnClickSlotMachine());
    }

    IEnumerator OnClickSlotMachine()
    {
        DCEvent.onEvent("开始抽奖");
        DCItem.buy("54", "开始抽奖", 1, 0, "支付", "关卡1");
        // The spin ends at 4320 + x degrees, which faces the same way as x, so the chosen slot
        // lands under the pointer whatever the starting angle.
        int defaultRot = 360 * 12;
        StartCoroutine(StartRun(turntable, turntable.transform.localEulerAngles.z, defaultRot + x - turntable.transform.localEulerAngles.z, turntime));
        // Waits the same turntime the spin uses, so the prize is granted as the wheel stops. The
        // amount comes from the label text that Init filled.
        yield return new WaitForSeconds(turntime);
        turntable_ps.SetActive(false);
        turntable_star.SetActive(true);
        btn_exit.active = true;

        Util_Game.Plus_GetItem(int.Parse(turntable_rewardID[reward_index]), int.Parse(reward_num[reward_index].text));
        SaveLoad.instance.Save_Data();
        UIMessage.instance.OpenMessage_Time("获得" + Util_Game.Get_ItemName(int.Parse(turntable_rewardID[reward_index])) + "  " + reward_num[reward_index].text);
        if (BaseGame.game_stage != 9999)
        {
            AllBtn.SetActive(true);
        }

    }

    IEnumerator StartRun(GameObject obj, float startAngles, float dstAngles, float runTime)
    {
        // Eases the z angle from startAngles by dstAngles, which is a distance rather than an end
        // angle, over runTime seconds measured in real time.
        Interpolate.Function ease = Interpolate.Ease(Interpolate.EaseType.EaseOutQuad);

        Quaternion rotation = Quaternion.identity;

        float startTime = Time.realtimeSinceStartup;
        float elapsedTime = 0;

        // elapsedTime is updated after the loop check, so the last pass evaluates the ease at a
        // time just past runTime.
        while (elapsedTime <= runTime)
        {
            elapsedTime = Time.realtimeSinceStartup - startTime;
            float curValue = ease(startAngles, dstAngles, elapsedTime, runTime);
            rotation.eulerAngles = new Vector3(0, 0, curValue);
            obj.transform.rotation = rotation;
            yield return new WaitForSeconds(.01f);
        }

        yield return null;
    }

    void Init()
    {
        // The table text is a comma list of triples: item ID, amount, weight. Stages below 100 use
        // a per-stage entry (stage + 1) instead of the tier entry. Example: "3,10,40,…" gives slot
        // 0 item 3, amount 10 and weight 40.
        string TurntableText=Text_Game.Get_text(TestType.Common, "TURNTABLE_REWARD"+index.ToString());
        if (BaseGame.game_stage < 100)
        {
           TurntableText= Text_Game.Get_text(TestType.Common, "TURNTABLE_LEVEL"+(BaseGame.game_stage+1));
        }
        string[] turntable_new=TurntableText.Split(',');
        int field = 0;
        // The text needs at least three fields per slot; field moves on by three each pass.
        for (int i = 0; i < reward_num.Length; i++)
        {
            reward_sprite[i].spriteName = Util_Game.Get_ItemSpriteName(int.Parse(turntable_new[field]));
            turntable_rewardID[i] = turntable_new[field];
            reward_num[i].text = turntable_new[field + 1];
            probability[i] = turntable_new[field + 2];
            field++;
            field++;
            field++;
        }
    }

    int GetCount()
    {
        // Subtracts each weight in turn and returns the first slot whose weight exceeds what is
        // left. Example with weights 40, 30, …: a = 55 is not below 40, a becomes 15, which is
        // below 30, so slot 1 wins. If a passes every weight, the last slot is returned.
        float a = Random.value * 100f;//产生0到100之间的随机数

        for (int i = 0; i < probability.Length; i++)
        {
            if (a < int.Parse(probability[i]))
            {
                return i;
            }

            a -= int.Parse(probability[i]);
        }
        return probability.Length - 1;
    }

    void QQMainPanel_PayEventMessage(bool _success)
    {
        if (_success)
        {
            // For tiers 1 and 2, success starts the spin and reports a payment of 2 or 4 units
            // respectively.
            if (index == 1)
            {
                BaseGame.sound.Play_OneShot(Re_Sound.EFF_BUTTON);
                RollReward();
                DCVirtualCurrency.paymentSuccess(Globle.NowTime().ToString(), "27", 2, "CNY", "电信爱游戏支付SDK");
                StartCoroutine(QQMainPanel.Instance.sendBuySuccessMessage(QQMainPanel.Instance.payType, 27, "2", "随机抽取转盘奖励"));
            }
            if (index == 2)
            {
                BaseGame.sound.Play_OneShot(Re_Sound.EFF_BUTTON);
                RollReward();
                DCVirtualCurrency.paymentSuccess(Globle.NowTime().ToString(), "28", 4, "CNY", "电信爱游戏支付SDK");
                StartCoroutine(QQMainPanel.Instance.sendBuySuccessMessage(QQMainPanel.Instance.payType, 28, "4", "随机抽取转盘奖励"));
            }
            // Grants every slot's item and amount, saves, and hides AllBtn.
            if (payindex == 24)
            {
                for (int i = 0; i < 8; i++)
                {
                    Util_Game.Plus_GetItem(int.Parse(turntable_rewardID[i]), int.Parse(reward_num[i].text));
                }
                SaveLoad.instance.Save_Data();
                AllBtn.SetActive(false);
                if (BaseGame.game_stage != 9999)
                {
                    UIMessage.instance.OpenMessage_Time("获得全部奖励！");

                    DCVirtualCurrency.paymentSuccess(Globle.NowTime().ToString(), "22", 3, "CNY", "电信爱游戏支付SDK");
                    StartCoroutine(
                            QQMainPanel.Instance.sendBuySuccessMessage(QQMainPanel.Instance.payType, 22, "3", "抽奖结束后3元领取全部奖励")
                        );
                }

            }
        }
        // Runs on every result, so a later payment adds a fresh subscription instead of firing
        // this handler twice.
        QQMainPanel.PayEventMessage -= new QQMainPanel.PayEvent(QQMainPanel_PayEventMessage);
    }
}
