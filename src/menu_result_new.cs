/*
 * Drives the end-of-run results panel through a chain of result states. Init_Result starts the
 * chain: collected coin and orb counts are checked, then mission counters are updated and a
 * play-finish request is sent to the server. Its callback, Event_NetWork, moves the chain on to
 * the view, where labels are filled and the panel is shown. In endless mode the view step then
 * leads to a score count-up, which Update advances on a timer. Set_Result_MainMenu saves and
 * closes the panel, then either returns to the menu scene or opens a turntable, depending on the
 * total score.
 */
using UnityEngine;
using System.Collections;

public class menu_result_new : MonoBehaviour {

    public GameObject item_obj;
    public UILabel m_gameScore;
    /// <summary>
    /// Current step of the result sequence; Update only animates while this is one of the count-up
    /// states.
    /// </summary>
    public RESLUTNEW_STATE m_state;

    private bool m_isNextStage;
    /// <summary>
    /// Seconds between count-up steps, set by Set_DelayTime; m_updateDelay accumulates frame time
    /// toward it.
    /// </summary>
    private float m_updateDelayMax;
    private float m_updateDelay;
    /// <summary>
    /// Value shown so far during the count-up; m_updateGap is added to it on each step.
    /// </summary>
    private int m_updateScore;
    private int m_updateGap;

    /// <summary>
    /// Number of menu item types used this run, filled by Check_UseItem before Check_OtherData
    /// reports it.
    /// </summary>
    private int m_useitem_savecount;
    private bool m_CheckRank;

    public GameObject Rote;
    public UISprite m_gameMark;

    public UILabel UIPassScoreLabel;
    public UILabel UIDistanceLabel;
    public UILabel UIMoneyLabel;
    public UILabel UIRewardMoneyLabel;

    public GameObject turntable;
    /// <summary>
    /// Score thresholds read by Set_Result_MainMenu: index 0 gates the turntable and indices 1 and
    /// 2 pick its number.
    /// </summary>
    int[] turntable_score = new int[] { 10000, 20000, 50000 };

    public void Show_Result()
    {
        Util.Move_Panel(this.gameObject,true,false);
    }

    void Mark()
    {
        TweenAlpha tweenAlpha = m_gameMark.gameObject.GetComponent<TweenAlpha>();
        TweenScale tweenScale = m_gameMark.gameObject.GetComponent<TweenScale>();
        TweenRotation tweenRotation = m_gameMark.gameObject.GetComponent<TweenRotation>();

        // Resetting before enabling makes all three mark tweens replay from their start values
        // each time Mark runs.
        tweenAlpha.Reset();
        tweenScale.Reset();
        tweenRotation.Reset();

        tweenAlpha.enabled = true;
        tweenScale.enabled = true;
        tweenRotation.enabled = true;
    }
    void FixedUpdate()
    {
        // Turns the Rote object about the world z axis at roughly 100 degrees per second of game
        // time.
        float speed = Time.deltaTime * 100;
        Rote.transform.Rotate(Vector3.forward * speed, Space.World);
    }

    void Hide_Result()
    {
        Util.Move_Panel(this.gameObject, false, false);
        // Only the main game scene also tells the UI controller that this panel is inactive.
        if (Application.loadedLevelName == Scene_Type.Game_Main.ToString())
        {
            BaseGame.uigamecontrol.Set_UiActive(this.gameObject.name, false);
        }
    }

    void Init_Result()
    {
        // Entry point: the chain runs synchronously through Change_State until it reaches a server
        // request or the illegal-data popup.
        BaseGame.isPlay = true;

        Change_State(RESLUTNEW_STATE.CHECK_RESULTDATA);
    }

    void Init_ResultData()
    {
        if (BaseGame.game_type == GAME_TYPE.ENDLESS)
        {
            // Distance count times the per-unit value; the total is added to history here, before
            // Set_ViewData reads the best score back.
            BaseGame.score_distance = Util_Game.Get_SCount(SGAME_DATA.DISTANCE) * BaseGame.score_distance_value;
            BaseGame.score_total = Util_Game.Get_TotalScore();
            SaveLoad.instance.Get_Data().history_data.add_val(BaseGame.score_total);
        }

        // Adds this run's pickups, distance, score and skill uses onto the running mission
        // counters, so a second call would count them twice.
        Globle.MissionCount[(int)MISSION_COUNT.GET_FISH] += BaseGame.game_count[(int)ITEM_COUNT.COIN_COUNT];
        Globle.MissionCount[(int)MISSION_COUNT.GET_COIN] += BaseGame.game_count[(int)ITEM_COUNT.COIN_COUNT_LONGBALL];
        Globle.MissionCount[(int)MISSION_COUNT.GET_BALL] += BaseGame.game_count[(int)ITEM_COUNT.BALL_COUNT];
        Globle.MissionCount[(int)MISSION_COUNT.GET_BONE] += BaseGame.game_count[(int)ITEM_COUNT.BONE_COUNT];
        Globle.MissionCount[(int)MISSION_COUNT.GET_HEART] += BaseGame.game_count[(int)ITEM_COUNT.HEART_COUNT];
        Globle.MissionCount[(int)MISSION_COUNT.GET_MAGNET] += BaseGame.game_count[(int)ITEM_COUNT.MAGNET_COUNT];
        Globle.MissionCount[(int)MISSION_COUNT.GET_STAR] += BaseGame.game_count[(int)ITEM_COUNT.STAR_COUNT];
        Globle.MissionCount[(int)MISSION_COUNT.GET_VITALITY] += BaseGame.game_count[(int)ITEM_COUNT.ONTRIP_COUNT];
        Globle.MissionCount[(int)MISSION_COUNT.DISTANCE] += BaseGame.game_count[(int)ITEM_COUNT.DISTANCE_COUNT]*BaseGame.score_distance_value;
        Globle.MissionCount[(int)MISSION_COUNT.SCORE] += BaseGame.score_total;
        Globle.MissionCount[(int)MISSION_COUNT.USE_ITEM] += BaseGame.game_count[(int)ITEM_COUNT.CHARACTER_SKILL_COUNT];

        // Cleared here so SERVER_RANK moves straight to RESULT_VIEW unless this flag is set again.
        m_CheckRank = false;

#region STAGE_COMPLETE

        int temp = Data_NetWork.Instance.dungeon_maxcnt - Data_NetWork.Instance.dungeon_cnt;

        m_isNextStage = false;
        //import item value set
        BaseGame.result_coin = (int)Util_Game.Get_SCount(SGAME_DATA.COIN);
        BaseGame.result_orb = (int)Util_Game.Get_SCount(SGAME_DATA.ORB);

#endregion
    }

    void Set_ViewData()
    {
        Network_Mgmt.Instance._nmrequest.AddMission((int)MISSION_COUNT.Time_Difference, 1);

        Set_ResultScore(0);

        // Labels show coins this run, the board's reward coins, the best score in history, and
        // distance.
        UIMoneyLabel.text = string.Format("{0}", (int)Util_Game.Get_SCount(SGAME_DATA.COIN));
        UIRewardMoneyLabel.text = BaseGame.boardcontrol.m_rewardcoin.ToString();
        UIPassScoreLabel.text = string.Format("{0}", SaveLoad.instance.Get_Data().history_data.get_max());

        // The trailing 0 keeps zero visible as "0"; 1234567 is shown as "1,234,567".
        UIDistanceLabel.text = string.Format("{0:###,###,##0}", BaseGame.score_distance);

        // The run's coins are credited to the player and also reported to both coin missions.
        GameParms.Plus_Coin((int)Util_Game.Get_SCount(SGAME_DATA.COIN));
        Network_Mgmt.Instance._nmrequest.AddMission((int)MISSION_COUNT.Play_acquire_coin, (int)Util_Game.Get_SCount(SGAME_DATA.COIN));
        Network_Mgmt.Instance._nmrequest.AddMission((int)MISSION_COUNT.Play_acquire_coin2, (int)Util_Game.Get_SCount(SGAME_DATA.COIN));

        // When this run's score equals the stored best, the mark animation plays to flag a record.
        if (BaseGame.score == SaveLoad.instance.Get_Data().history_data.get_max())
        {
            Mark();
        }
    }

    IEnumerator waitformark()
    {
        yield return new WaitForSeconds(2f);
            Mark();
    }
    void Set_Result_MainMenu()
    {
        SaveLoad.instance.Save_Data();
        Hide_Result();
        BaseGame.sound.Stop_Loop();
        // Example: 15000 gives turntable 1, while 30000 or 60000 gives turntable 2; below 10000
        // the game returns to the menu scene.
        if (BaseGame.score_total < turntable_score[0])
        {
            BaseGame.gamecontrol.Change_GameState(GAME_STATE.MENU_SCENE);
        }
        else
        {
            BaseGame.TurntableNum = 1;
            if (BaseGame.score_total > turntable_score[1])
            {
                BaseGame.TurntableNum = 2;
            }
            if (BaseGame.score_total > turntable_score[2])
            {
                BaseGame.TurntableNum = 2;
            }
            turntable.SetActive(true);
            // The panel is already hidden, so the turntable is shown in its place.
            turntable.GetComponent<menu_turntable>().ShowTurntable(BaseGame.TurntableNum);
        }
    }

    void Check_OtherData()
    {
        Util_Game.Plus_WCount(WCOUNT_TYPE.PLAY_GAME, 1);

        Check_UseItem();

        Util_Game.Plus_WCount(WCOUNT_TYPE.ITEM_USE, m_useitem_savecount);
    }

    void Check_UseItem()
    {
        int cnt = 0;
        m_useitem_savecount = 0;
        // Each item type counts once, whether it was bought over the network, selected in saved
        // data, or both.
        for (int i = 0; i < (int)MITEM.MAX_TYPE; i++)
        {
            if (Data_NetWork.Instance.menuitem_buy[i]>0 || SaveLoad.instance.Get_Data().menuitem_select[i] > 0)
            { cnt++; }
        }
        m_useitem_savecount = cnt;
    }

    /// <summary>
    /// Compares the entry at _index with the one after it, so _index + 1 must be inside game_sdata;
    /// returns true when they differ by at most 100 either way.
    /// </summary>
    bool Check_Sdata(SGAME_DATA _index)
    {
        float _sum1 = BaseGame.game_sdata[(int)_index];
        float _sum2 = BaseGame.game_sdata[((int)_index) + 1];
        // Values are swapped so the larger is first; for example, 180 and 250 give a difference of
        // 70, which passes.
        if (BaseGame.game_sdata[(int)_index] < BaseGame.game_sdata[((int)_index) + 1]) 
        {
            _sum1 = BaseGame.game_sdata[((int)_index) + 1];
            _sum2 = BaseGame.game_sdata[(int)_index];
        }

        float _retsum = _sum1 - _sum2;
        if (_retsum <= 100f)
            return true;
        else
            return false;
    }

    /// <summary>
    /// Sets the state and runs its action at once; several cases call back into this method, so one
    /// call can pass through several states.
    /// </summary>
    public void Change_State(RESLUTNEW_STATE _state)
    {
        m_state = _state;
        switch (m_state)
        {
            case RESLUTNEW_STATE.INIT:
                {
                    if (BaseGame.game_type == GAME_TYPE.ENDLESS)
                        Change_State(RESLUTNEW_STATE.RESULT_SCORE);
                }
                break;
            case RESLUTNEW_STATE.CHECK_RESULTDATA:
                {
                    bool _check = true;
                    // Data passes only if both counters agree with game_count and each stays
                    // within 100 of its paired sdata entry; otherwise the illegal-data popup is
                    // shown and the chain stops.
                    if (Util_Game.Get_SCount(SGAME_DATA.COIN) == BaseGame.game_count[(int)GCOUNT_TYPE.MONEY]
                        && Util_Game.Get_SCount(SGAME_DATA.ORB) == BaseGame.game_count[(int)GCOUNT_TYPE.DRAGONBALL])
                    {
                        if (Check_Sdata(SGAME_DATA.COIN) && Check_Sdata(SGAME_DATA.ORB))
                            _check = true;
                        else
                            _check = false;
                    }
                    else
                    {
                        _check = false;
                    }


                    if (_check)
                        Change_State(RESLUTNEW_STATE.SET_RESULTDATA);
                    else
                        menu_popup.instance.Set_Popup(Message_State.NET_ILLEGALDATA);
                }
                break;
            case RESLUTNEW_STATE.SET_RESULTDATA:
                {
                    Init_ResultData();

                        // The chain waits here until Event_NetWork reports success; a failed
                        // request leaves the state at SET_RESULTDATA.
                        Network_Mgmt.Instance.Request_Process(NetState.PLAY_FINISH, Event_NetWork);
                }
                break;
            case RESLUTNEW_STATE.SERVER_FINISH_COMPLETE:
                {
                    Change_State(RESLUTNEW_STATE.SERVER_RANK);
                }
                break;
            case RESLUTNEW_STATE.SERVER_RANK:
                if (m_CheckRank)
                {
                    Network_Mgmt.Instance.Request_Process(NetState.TotalRank, Event_NetWork);
                }
                else
                    Change_State(RESLUTNEW_STATE.RESULT_VIEW);
                break;
            case RESLUTNEW_STATE.SERVER_RANKDATA:
                Util_Game.Create_FrData();
                Change_State(RESLUTNEW_STATE.RESULT_VIEW);
                break;
            case RESLUTNEW_STATE.RESULT_VIEW:
                {
                    Set_ViewData();
                    Show_Result();

                    Check_OtherData();

                     // After the view is built, endless mode goes through INIT into RESULT_SCORE
                     // to start the count-up.
                     if (BaseGame.game_type == GAME_TYPE.ENDLESS)
                        Change_State(RESLUTNEW_STATE.INIT);
                }
                break;
            case RESLUTNEW_STATE.RESULT_SCORE:
                {
                    // The count-up takes about 25 steps, 5 below 1000, and 1 below 50. Example:
                    // 800 gives a gap of 160, so five 0.1 s steps. Example: 10000 gives 400, about
                    // 2.5 s.
                    int _temp = 25;
                    m_updateScore = 0;
                    if (BaseGame.score_total < 50)
                    {
                        _temp = 1;
                    }
                    else if (BaseGame.score_total < 1000)
                    {
                        _temp = 5;
                    }
                    // Integer division means the last step can overshoot, and Update clamps it.
                    // For 1001, 25 steps reach 1000 and the 26th is clamped to 1001. A total of 0
                    // gives a gap of 0 and ends on the first step.
                    m_updateGap = BaseGame.score_total / _temp;

                    Set_ResultScore(m_updateScore);
                    Set_DelayTime(0.1f);
                    // The ticking loop plays only for totals above 50; Update stops it when the
                    // target is reached, if it is still playing.
                    if (BaseGame.score_total > 50)
                    {
                        BaseGame.sound.Play_Loop(Re_Sound.EFF_NUMBER);
                    }
                }
                break;
        }
    }

    void Set_DelayTime(float _max)
    {
        m_updateDelay = 0f;
        m_updateDelayMax = _max;
    }

    void Set_ResultScore(int _score)
    {
        m_gameScore.text = string.Format("{0:###,###,###,##0}", _score);
    }

    void Update()
    {
        if (m_state != RESLUTNEW_STATE.RESULT_SCORE && m_state != RESLUTNEW_STATE.RESULT_STAR
            && m_state != RESLUTNEW_STATE.RESULT_MARK && m_state != RESLUTNEW_STATE.RESULT_MARK_SOUND)
            return;

        m_updateDelay += Time.deltaTime;

        // The timer resets to zero rather than keeping the overshoot, so at most one step runs per
        // frame.
        if (m_updateDelay >= m_updateDelayMax)
        {
            m_updateDelay = 0f;
        }
        else return;

        switch (m_state)
        {
            case RESLUTNEW_STATE.RESULT_SCORE:
                m_updateScore += m_updateGap;

                // Once the total is reached, the value stays clamped there on every later tick.
                if (m_updateScore >= BaseGame.score_total)
                {
                    m_updateScore = BaseGame.score_total;
                    if (BaseGame.sound.Play_LoopPlaying(Re_Sound.EFF_NUMBER))
                        BaseGame.sound.Stop_Loop();
                }
                Set_ResultScore(m_updateScore);

                break;
        }
    }

    /// <summary>
    /// Callback for requests sent from Change_State; only successful results move the chain
    /// forward.
    /// </summary>
    void Event_NetWork(NetState _state, NetProcess _process)
    {
        switch (_state)
        {
            case NetState.PLAY_FINISH:
                if (_process == NetProcess.Success)
                    Change_State(RESLUTNEW_STATE.SERVER_FINISH_COMPLETE);
                break;
            case NetState.TotalRank:
                if (_process == NetProcess.Success)
                    Change_State(RESLUTNEW_STATE.SERVER_RANKDATA);
                break;
        }
    }
}
