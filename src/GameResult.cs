/*
 * Drives the end-of-run results panel. On Start it credits the run's coins, fills the money,
 * distance and best-score labels, starts the score count-up, adds this run's item counts to the
 * shared mission totals, and launches a coroutine that awards up to three stars with half-second
 * pauses. That coroutine updates the saved stage score and star count, may draw a random privilege
 * index, and then shows the result button. Confirming sends a PLAY_FINISH request, and on success
 * the panel hides, the better star count is saved, and either the turntable opens or the game
 * returns to the menu.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameResult : MonoBehaviour
{
    public GameObject m_gameMark;                   //new mark

    public UILabel UIMOneyCount;
    public UILabel UIDistanceCount;
    public UILabel UIPresentScore;
    public UILabel UIHistoryScore;

    public int _score = 0;

    public GameObject[] Stars;
    public GameObject[] Mission;
    public GameObject turntable;
    public GameObject BtnResult;

    /// <summary>
    /// Stars earned this run, from 0 to 3. SetStar sets it and Event_NetWork reads it again.
    /// </summary>
    private int starNumber;
    /// <summary>
    /// Star count stored for the stage before this run changed it. Event_NetWork uses it so the
    /// turntable opens only when three stars are earned on a stage that had fewer saved.
    /// </summary>
    private int savedStar;

    void Start()
    {
        Show_DisAndScore();
        Show_Result();
    }
    #region new mark

    void SetMission()
    {
    }

    /// <summary>
    /// Replays the new-record effect by resetting the alpha, scale and rotation tweens on
    /// m_gameMark and enabling them. All three components must be present, because GetComponent
    /// returns null for a missing one.
    /// </summary>
    private void Mark()
    {
        TweenAlpha tweenAlpha = m_gameMark.gameObject.GetComponent<TweenAlpha>();
        TweenScale tweenScale = m_gameMark.gameObject.GetComponent<TweenScale>();
        TweenRotation tweenRotation = m_gameMark.gameObject.GetComponent<TweenRotation>();
        tweenAlpha.Reset();
        tweenScale.Reset();
        tweenRotation.Reset();
        tweenAlpha.enabled = true;
        tweenScale.enabled = true;
        tweenRotation.enabled = true;
        Debug.Log("转起来！");
    }
    #endregion
    void Show_Result()
    {
        Util.Move_Panel(this.gameObject, true, false);
    }
    void Show_DisAndScore()
    {
        BaseGame.isPlay = true;
        GameParms.Plus_Coin((int)Util_Game.Get_SCount(SGAME_DATA.COIN));
        UIMOneyCount.text = string.Format("{0}", (int)Util_Game.Get_SCount(SGAME_DATA.COIN));

        // Groups digits and always shows at least one digit, e.g. 1234567 becomes "1,234,567" and
        // 0 becomes "0".
        UIDistanceCount.text = string.Format("{0:###,###,##0}", BaseGame.score_distance);

        // The count-up target is BaseGame.score as it stands here.
        CountScore();
        // In endless mode the distance score is recomputed from the distance count times
        // score_distance_value, and the total is added to the history. This happens after the
        // distance label above has already been written.
        if (BaseGame.game_type == GAME_TYPE.ENDLESS)
        {
            BaseGame.score_distance = Util_Game.Get_SCount(SGAME_DATA.DISTANCE) * BaseGame.score_distance_value;
            BaseGame.score_total = Util_Game.Get_TotalScore();
            SaveLoad.instance.Get_Data().history_data.add_val(BaseGame.score_total);
        }
        // Each mission slot receives the ITEM_COUNT value named on its line. Distance is scaled by
        // score_distance_value and SCORE takes BaseGame.score directly. The totals keep growing
        // across runs until Globle.ClearMission zeroes them.
        Globle.MissionCount[(int)MISSION_COUNT.GET_FISH] += BaseGame.game_count[(int)ITEM_COUNT.COIN_COUNT];
        Globle.MissionCount[(int)MISSION_COUNT.GET_COIN] += BaseGame.game_count[(int)ITEM_COUNT.COIN_COUNT_LONGBALL];
        Globle.MissionCount[(int)MISSION_COUNT.GET_BALL] += BaseGame.game_count[(int)ITEM_COUNT.BALL_COUNT];
        Globle.MissionCount[(int)MISSION_COUNT.GET_BONE] += BaseGame.game_count[(int)ITEM_COUNT.BONE_COUNT];
        Globle.MissionCount[(int)MISSION_COUNT.GET_HEART] += BaseGame.game_count[(int)ITEM_COUNT.HEART_COUNT];
        Globle.MissionCount[(int)MISSION_COUNT.GET_MAGNET] += BaseGame.game_count[(int)ITEM_COUNT.MAGNET_COUNT];
        Globle.MissionCount[(int)MISSION_COUNT.GET_STAR] += BaseGame.game_count[(int)ITEM_COUNT.STAR_COUNT];
        Globle.MissionCount[(int)MISSION_COUNT.GET_VITALITY] += BaseGame.game_count[(int)ITEM_COUNT.ONTRIP_COUNT];
        Globle.MissionCount[(int)MISSION_COUNT.DISTANCE] += BaseGame.game_count[(int)ITEM_COUNT.DISTANCE_COUNT] * BaseGame.score_distance_value;
        Globle.MissionCount[(int)MISSION_COUNT.SCORE] += BaseGame.score;
        Globle.MissionCount[(int)MISSION_COUNT.USE_ITEM] += BaseGame.game_count[(int)ITEM_COUNT.CHARACTER_SKILL_COUNT];

        
        int actualDis = (Data_NetWork.Instance.dungeon_maxcnt - Data_NetWork.Instance.dungeon_cnt);

        // The casts to int drop any fractional part of the counts.
        BaseGame.result_coin = (int)Util_Game.Get_SCount(SGAME_DATA.COIN);
        BaseGame.result_orb = (int)Util_Game.Get_SCount(SGAME_DATA.ORB);

        UIHistoryScore.text = string.Format("{0}", SaveLoad.instance.Get_Data().history_data.get_max());
        Debug.Log(SaveLoad.instance.Get_Data().history_data.get_max());

        
        // The record mark plays when this run's score equals the history maximum, so an exact tie
        // with an earlier best also triggers it.
        if (BaseGame.score == SaveLoad.instance.Get_Data().history_data.get_max())
        {
            Mark();
        }

        // Runs as a coroutine so each earned star can pause 0.5 s for its pop-in.
        StartCoroutine(SetStar());
    }

    /// <summary>
    /// Fills the mission labels from the stage's level data and then checks three conditions in
    /// order. Each condition that is met lights its star slot and waits 0.5 s, so three stars take
    /// 1.5 s before the button appears.
    /// </summary>
    IEnumerator SetStar()
    {
        Mission[0].transform.FindChild("value").GetComponent<UILabel>().text = Util.GetLevesData(BaseGame.game_stage).Distance.ToString();
        Mission[1].transform.FindChild("value").GetComponent<UILabel>().text = Util.GetLevesData(BaseGame.game_stage).Score.ToString();
        Mission[2].transform.FindChild("value").GetComponent<UILabel>().text = Util.GetLevesData(BaseGame.game_stage).TypeNumber.ToString();
        // Describe must contain a '*' and a non-empty part after it. The text before the '*' goes
        // to the sprite label and the last character of the second part goes to value2, e.g.
        // "abc*xy5" gives "abc" and "5".
        Mission[2].transform.FindChild("sprite").GetComponent<UILabel>().text = Util.GetLevesData(BaseGame.game_stage).Describe.Split('*')[0];
        string describe = Util.GetLevesData(BaseGame.game_stage).Describe.Split('*')[1];
        Mission[2].transform.FindChild("value2").GetComponent<UILabel>().text = describe.Substring(describe.Length - 1, 1);
        starNumber = 0;
        // The comparison is strict, so a distance exactly equal to the target earns no star.
        if (Util.GetLevesData(BaseGame.game_stage).Distance < BaseGame.score_distance)
        {
            starNumber++;
            Stars[0].transform.FindChild("Star").GetComponent<UISprite>().spriteName = "star";
            Mission[0].transform.FindChild("Star").gameObject.SetActive(true);
            Stars[0].transform.FindChild("StarShow").GetComponent<UISprite>().enabled = true;
            Stars[0].transform.FindChild("StarShow").GetComponent<TweenScale>().Play(true);
            yield return new WaitForSeconds(0.5F);
        }
        else
        {
            Stars[0].transform.FindChild("Star").GetComponent<UISprite>().spriteName = "result_icon_starempty";
            Mission[0].transform.FindChild("Star").gameObject.SetActive(false);
        }
        // Star slot 1 follows mission index 1, and slot 2 follows mission index 0.
        if (BaseGame.mission[1].state == MISSION_STATE.SUCCESS)
        {
            starNumber++;
            Stars[1].transform.FindChild("Star").GetComponent<UISprite>().spriteName = "star";
            Mission[1].transform.FindChild("Star").gameObject.SetActive(true);
            Stars[1].transform.FindChild("StarShow").GetComponent<UISprite>().enabled = true;
            Stars[1].transform.FindChild("StarShow").GetComponent<TweenScale>().Play(true);
            yield return new WaitForSeconds(0.5F);
        }
        else
        {
            Stars[1].transform.FindChild("Star").GetComponent<UISprite>().spriteName = "result_icon_starempty";
            Mission[1].transform.FindChild("Star").gameObject.SetActive(false);
        }
        if (BaseGame.mission[0].state == MISSION_STATE.SUCCESS)
        {
            starNumber++;
            Stars[2].transform.FindChild("Star").GetComponent<UISprite>().spriteName = "star";
            Mission[2].transform.FindChild("Star").gameObject.SetActive(true);
            Stars[2].transform.FindChild("StarShow").GetComponent<UISprite>().enabled = true;
            Stars[2].transform.FindChild("StarShow").GetComponent<TweenScale>().Play(true);
            yield return new WaitForSeconds(0.5F);
        }
        else
        {
            Stars[2].transform.FindChild("Star").GetComponent<UISprite>().spriteName = "result_icon_starempty";
            Mission[2].transform.FindChild("Star").gameObject.SetActive(false);
        }
        // The stage's best score is replaced only when beaten.
        if (SaveLoad.instance.Get_Data().stage_data[BaseGame.game_stage].score < BaseGame.score)
            SaveLoad.instance.Get_Data().stage_data[BaseGame.game_stage].score = BaseGame.score;
        // Read before any star update below, so it holds the pre-run value.
        savedStar = SaveLoad.instance.Get_Data().stage_data[BaseGame.game_stage].star;
        // For a stage with saved stars, the count is raised only if improved. A zero-star run
        // draws an index: Random.Range(0, 100) yields 0 to 99, so 0–29 gives 0 (30%), 30–64 gives
        // 1 (35%) and 65–99 gives 2 (35%).
        if (SaveLoad.instance.Get_Data().stage_data[BaseGame.game_stage].star > 0)
        {
            if (SaveLoad.instance.Get_Data().stage_data[BaseGame.game_stage].star < starNumber)
            {
                SaveLoad.instance.Get_Data().stage_data[BaseGame.game_stage].star = starNumber;
            }
            if (starNumber == 0)
            {
                int rateIndex = UnityEngine.Random.Range(0, 100);
                if (rateIndex < 30)
                {
                    BaseGame.PrivilegeIndex = 0;
                }
                else if (rateIndex < 65)
                {
                    BaseGame.PrivilegeIndex = 1;
                }
                else
                {
                    BaseGame.PrivilegeIndex = 2;
                }
            }
        }
        else
        {
            // For a stage without saved stars, the draw happens only when the distance falls short
            // of the target. starNumber is then reset to 0, discarding any mission stars counted
            // above. An exactly equal distance gets neither a star nor a draw.
            if (Util.GetLevesData(BaseGame.game_stage).Distance > BaseGame.score_distance)
            {
                starNumber = 0;
                int rateIndex = UnityEngine.Random.Range(0, 100);
                if (rateIndex < 30)
                {
                    BaseGame.PrivilegeIndex = 0;
                }
                else if (rateIndex < 65)
                {
                    BaseGame.PrivilegeIndex = 1;
                }
                else
                {
                    BaseGame.PrivilegeIndex = 2;
                }
	        }
        }
        // Shown only after every pause, so the confirm button cannot appear before the stars
        // finish.
        BtnResult.SetActive(true);
    }

    /// <summary>
    /// Tweens a value from 0 to BaseGame.score over one second, with iTween calling
    /// changeMotionBlur by name on each step. It is skipped when the score does not exceed _score,
    /// e.g. a score of 0.
    /// </summary>
    void CountScore()
    {
        if (_score < BaseGame.score)
        {
            iTween.ValueTo(this.gameObject, iTween.Hash("from", 0, "to", BaseGame.score, "time", 1.0f, "onupdate", "changeMotionBlur"));
        }
    }
    /// <summary>
    /// iTween update callback. The label uses grouped digits, and the looping sound stops once the
    /// target is reached, which never happens here if CountScore skipped the tween.
    /// </summary>
    void changeMotionBlur(int score)
    {
        _score = score;
        UIPresentScore.text = string.Format("{0:###,###,###,##0}", _score);
        if (_score >= BaseGame.score)
        {
            BaseGame.sound.Stop_Loop();
            Debug.Log("声音停止");
        }
    }

    /// <summary>
    /// Slides the panel out, and in the Game_Main scene also marks it inactive in the UI
    /// controller.
    /// </summary>
    void Hide_Result()
    {
        Util.Move_Panel(this.gameObject, false, false);
        if (Application.loadedLevelName == Scene_Type.Game_Main.ToString())
        {
            BaseGame.uigamecontrol.Set_UiActive(this.gameObject.name, false);
        }
    }

    /// <summary>
    /// Sends PLAY_FINISH, and Event_NetWork handles the reply.
    /// </summary>
    void Set_Result_MainMenu()
    {
        Network_Mgmt.Instance.Request_Process(NetState.PLAY_FINISH, Event_NetWork);
    }

    void Event_NetWork(NetState _state, NetProcess _process)
    {
        switch (_state)
        {
            case NetState.PLAY_FINISH:
                // Only a successful reply is acted on, so on failure the panel stays up and
                // nothing is saved.
                if (_process == NetProcess.Success)
                {
                    Hide_Result();
                    // Three stars earned on a stage saved with fewer opens a one-spin turntable
                    // instead of changing to the menu state.
                    if (starNumber == 3 && savedStar < 3)
                    {
                        BaseGame.TurntableNum = 1;
                        turntable.SetActive(true);
                        turntable.GetComponent<menu_turntable>().ShowTurntable(BaseGame.TurntableNum);
                        if (SaveLoad.instance.Get_Data().stage_data[BaseGame.game_stage].star < starNumber)
                        {
                            SaveLoad.instance.Get_Data().stage_data[BaseGame.game_stage].star = starNumber;
                        }
                    }
                    else
                    {
                        if (SaveLoad.instance.Get_Data().stage_data[BaseGame.game_stage].star < starNumber)
                        {
                            SaveLoad.instance.Get_Data().stage_data[BaseGame.game_stage].star = starNumber;
                        }
                        BaseGame.gamecontrol.Change_GameState(GAME_STATE.MENU_SCENE);
                    }
                    // Saves after the star count has been updated in either branch.
                    SaveLoad.instance.Save_Data();
                }
                break;
            case NetState.TotalRank:

                break;            
        }
    }
}
