/*
 * Runs the game flow for one run as a scene singleton. When a run starts it resets scores,
 * counters, missions and bought menu items. Each frame while playing it drains the fever gauge,
 * adds distance, and every ninth frame refreshes the score text and mission labels. Game events
 * enter through Set_GameScore, Get_Coin, Get_Orb and Plus_Count; these add to the shared
 * BaseGame.game_count array, mirror some totals through Util_Game and refresh any matching
 * mission. Fever fills from hits in Plus_Fever and runs out in Update_FeverTime. Init_Game must
 * run before the counting methods, because it allocates game_count and the mission slots.
 */
using UnityEngine;
using System;

using Text = Text_Game;
/*************************************************
 * 游戏流程管理 
 ************************************************/
public class Game_Mgmt : MonoBehaviour
{
    /// <summary>
    /// Frame counter that sets Update's cadence. It rises by one per playing frame and resets to 0
    /// once past 8, so the distance step runs at values 1, 5 and 9, and the score and mission
    /// refresh runs every ninth frame.
    /// </summary>
    private int m_reviewCnt;
    /// <summary>
    /// Combo gauge component. Init_Game looks it up by the object name "00_combo_gauge" when it is
    /// still unset.
    /// </summary>
    public game_combo m_gamecombo;
    /// <summary>
    /// Level data for the current stage, loaded in Init_Game only for GAME_TYPE.GAME.
    /// Update_DistanceScore compares score_distance against its Distance.
    /// </summary>
    public LevelData ld;

	#region 单件实例
	private static Game_Mgmt _instance = null;
	/// <summary>
	/// Lazy singleton accessor. The first read searches the scene for an existing Game_Mgmt; if
	/// none is found, it creates a GameObject named "Game_Mgmt" with the component added, so the
	/// getter does not return null.
	/// </summary>
	public static Game_Mgmt instance
    {
		get
		{
			if(_instance == null)
			{
                _instance = UnityEngine.Object.FindObjectOfType(typeof(Game_Mgmt)) as Game_Mgmt;
                if (_instance == null)
                    _instance = new GameObject("Game_Mgmt").AddComponent<Game_Mgmt>();

			}
			return _instance;
		}
	}
	#endregion
    #region 私有函数
    /// <summary>
    /// Does nothing while paused; otherwise it works only in the GAME state or during the tutorial.
    /// </summary>
    private void Update()
    {
        if (BaseGame.isPause)
            return;

        if (BaseGame.game_state == GAME_STATE.GAME || BaseGame.isTutorial)
        {           
            // Fever drains every playing frame, while the distance and mission work below runs
            // only on some frames.
            Update_FeverTime();
            m_reviewCnt++;
            if (m_reviewCnt % 4 == 1)
            {
                Update_DistanceScore();
            }

            // After the ninth frame the counter resets, and the score text and the distance,
            // distance-limit and score missions are refreshed together.
            if (m_reviewCnt > 8)
            {
                BaseGame.gameui.Update_GameScore();
                m_reviewCnt = 0;
                Update_Mission_Other(MISSION_TYPE.S_DISTANCE);
                Update_Mission_Other(MISSION_TYPE.S_DISTANCE_LIMITE);
                Update_Mission_Other(MISSION_TYPE.S_SCORE);
            }
        }
    }
    private void Update_DistanceScore()
    {
        //消耗距离算分
        if (BaseGame.game_count != null && BaseGame.gamespeed > 0f)
        {
            // Distance uses only the delta time of the frame this runs in. With gamespeed 1 and a
            // 0.02 s frame it adds 2.6. The same amount goes to the run counter, the single-game
            // data and the distance-limit counter.
            float distance = BaseGame.gamespeed * Time.deltaTime * 130f;
            Plus_Count(MCOUNT_TYPE.DISTANCE, distance);
            Util_Game.Plus_SCount(SGAME_DATA.DISTANCE, distance);

            Plus_Count(MCOUNT_TYPE.DISTANCE_LIMITE, distance);
        }

        //判断 关卡是否提前结束
        if (BaseGame.game_type == GAME_TYPE.GAME 
            && Application.loadedLevelName != Scene_Type.Game_Tutorial.ToString()
            && BaseGame.score_distance > ld.Distance)
        {
            print(ld.Distance);
            print("level up");
            // Ends the run as cleared once score_distance passes the level's Distance. This only
            // happens in GAME mode outside the tutorial scene, which is where ld is loaded.
            BaseGame.gamecontrol.Change_GameState(GAME_STATE.GAME_CLEAR);
        }
    }
    #endregion

    #region 公共函数
    /// <summary>
    /// 初始化 游戏管理
    /// </summary>
    public void Init_Game(bool _isSetmission)
    {
        // First-time setup, skipped while chrscript is already set. It finds the character,
        // allocates game_count sized by MCOUNT_TYPE.MAX and, in GAME mode, the mission slots.
        if (BaseGame.chrscript == null)
        {
            BaseGame.chrscript = GameObject.Find("Chr").GetComponent<chr_script>();
            BaseGame.game_count = new float[(int)MCOUNT_TYPE.MAX];
            if (BaseGame.game_type == GAME_TYPE.GAME)
            {
                BaseGame.mission = new Missions[(int)GameData.MAX_USEMISSION];
                for (int i = 0; i < BaseGame.mission.Length; i++)
                {
                    BaseGame.mission[i].init();
                    if (Application.loadedLevelName != Scene_Type.Game_Tutorial.ToString())
                    {
                        // Outside the tutorial each slot finds its UI by a name prefixed with the
                        // slot index. For example, slot 1 uses "13_mission_text_title",
                        // "14_mission_text_sub" and "15_mission_mark". Set_mission and
                        // Check_Mission later write to these.
                        BaseGame.mission[i].title = GameObject.Find(string.Format("{0}3_mission_text_title", i)).GetComponent<UILabel>();
                        BaseGame.mission[i].label = GameObject.Find(string.Format("{0}4_mission_text_sub", i)).GetComponent<UILabel>();
                        BaseGame.mission[i].mark = GameObject.Find(string.Format("{0}5_mission_mark", i)).GetComponent<UISprite>();
                    }
                }
            }
            

        }

        if (BaseGame.game_type == GAME_TYPE.GAME)
        {
            // Reloaded on every call in GAME mode, so a restart on another stage picks up that
            // stage's Distance.
            ld = Util.GetLevesData(BaseGame.game_stage);
        }
        BaseGame.sel_pet = (PET_TYPE)(SaveLoad.instance.Get_Data().selectpet);

        // Speed level, scores and the free-revival count are reset on every call, including
        // restarts where the one-time setup above is skipped.
        BaseGame.gamespeed_level = 0;

        BaseGame.score = 0;
        BaseGame.score_total = 0;
        BaseGame.score_distance = 0;
        BaseGame.score_npc = 0;
        BaseGame.score_combo = 0;
        BaseGame.cntFreeRevival = 0;

        if (Application.loadedLevelName != Scene_Type.Game_Tutorial.ToString())
        {           
            // The use-item table is cleared first, so the Plus_GameUseItem calls below start from
            // it.
            Util_Game.Init_GameUseItem();
            if (BaseGame.game_type == GAME_TYPE.GAME)
            {
                Set_MissionData(_isSetmission);
                Set_mission(BaseGame.mission);
            }
            for (int i = 0; i < (int)SHOP_ITEM.MENU_SELECT_MAX; i++)
            {
                // Each menu item the player owns is used for this run. Its select flag is set in
                // memory and in the save data, and one use is added at index i plus
                // ITEM_USE.SPIKER_RING.
                if (Data_NetWork.Instance.menuitem_buy[i] > 0)
                {
                    // LASTFEVER and CONTINUE keep their owned count when a run starts; every other
                    // owned item loses one here.
                    if (i == (int)GAME_ITEM.LASTFEVER || i == (int)GAME_ITEM.CONTINUE)
                    {
                        print("绝处逢生4 至死不渝3" + i);
                    }
                    else
                    {
                        Data_NetWork.Instance.menuitem_buy[i]--;
                    }

                    Util_Game.Set_SelItem(i, true);
                    SaveLoad.instance.Get_Data().menuitem_select[i] = 1;
                    Util_Game.Plus_GameUseItem(i + (int)ITEM_USE.SPIKER_RING, 1);
                }
                else
                {
                    // Items with no stock are deselected in both places, so a previous run's
                    // selection does not carry over.
                    Util_Game.Set_SelItem(i, false);
                    SaveLoad.instance.Get_Data().menuitem_select[i] = 0;
                }
            }
            //初始化道具
            SaveLoad.instance.Get_Data().menuitem_buy = Data_NetWork.Instance.menuitem_buy;
            // The saved menuitem_buy now refers to Data_NetWork's array, so the counts reduced
            // above are what gets saved.
            SaveLoad.instance.Save_Data();

            //初始化
            effect_sprite.Instance.Set_Effect(EFFECT_BLOCK.WALL_NOR, Vector3.zero, false);
            effect_sprite.Instance.Init_FixedEffect();
            // Clears the counters and single-game data; this only happens outside the tutorial.
            Init_GameData();
        }

        // The combo gauge is looked up once but reinitialised on every call.
        if (m_gamecombo == null)
        {
            m_gamecombo = GameObject.Find("00_combo_gauge").GetComponent<game_combo>();
        }
        m_gamecombo.Init_Combo();

        BaseGame.chrscript.Init_Chr(true);
        // Fever is reset after the character is initialised. Set_FeverTime(false, false) also sets
        // fever_cntMax from the selected pet, and Set_GameScore divides that value when filling
        // the gauge.
        Init_FeverTime();
        Set_FeverTime(false, false);
        BaseGame.gameui.Update_GameScore();
        BaseGame.gameui.Update_GaugeFever();
    }
    /// <summary>
    /// 设置 游戏 计数
    /// </summary>
    public void Set_Count(MCOUNT_TYPE _type, float _value)
    {
        // Overwrites one counter; game_count must already be allocated by Init_Game.
        BaseGame.game_count[(int)_type] = _value;
    }
    /// <summary>
    /// 初始化 游戏 计数器
    /// </summary>
    public void Init_GameData()
    {
        // Zeroes every MCOUNT_TYPE counter and every single-game data slot, then clears the global
        // mission state.
        for (int i = 0; i < (int)MCOUNT_TYPE.MAX; i++)
        {
            Set_Count((MCOUNT_TYPE)i, 0);
        }
        for (int i = 0; i < (int)GameData.MAX_SINGLEGAME_DATA; i++)
        {
            BaseGame.game_sdata[i] = 0;
        }

        Globle.ClearMission();
    }
    /// <summary>
    /// 增加 游戏 计数
    /// </summary>
    public void Plus_Count(MCOUNT_TYPE _type, float _value)
    {
        // Adds to the run counter. For most types it then mirrors the amount into the world counts
        // and refreshes the matching mission.
        BaseGame.game_count[(int)_type] += _value;

        // Types without a case, such as DISTANCE, DISTANCE_LIMITE and ORB, only change the
        // counter.
        switch (_type)
        {
            case MCOUNT_TYPE.FEVER:
                // World counts take an int, so fractions are dropped: adding 1.7 passes 1.
                Util_Game.Plus_WCount(WCOUNT_TYPE.FEVER, (int)_value);
                Update_Mission_Other(MISSION_TYPE.S_FEVER);
                break;
            case MCOUNT_TYPE.WALL:
                Util_Game.Plus_WCount(WCOUNT_TYPE.WALL, (int)_value);
                Update_Mission_Other(MISSION_TYPE.S_WALL);
                break;
            case MCOUNT_TYPE.TRAP:
                Util_Game.Plus_WCount(WCOUNT_TYPE.TRAP, (int)_value);
                Update_Mission_Other(MISSION_TYPE.S_TRAP);
                break;
            case MCOUNT_TYPE.NPC:
                Util_Game.Plus_WCount(WCOUNT_TYPE.NPC, (int)_value);
                Update_Mission_Other(MISSION_TYPE.S_NPC);
                break;
            // Coins refresh no mission here; Get_Coin calls Update_Mission_Other for S_COIN
            // itself.
            case MCOUNT_TYPE.COIN:
                Util_Game.Plus_WCount(WCOUNT_TYPE.COIN, (int)_value);
                break;
            case MCOUNT_TYPE.COLORCOIN:
                Update_Mission_Other(MISSION_TYPE.S_COLORCOIN);
                break;
            case MCOUNT_TYPE.JUMP:
                Update_Mission_Other(MISSION_TYPE.S_JUMP);
                break;
            case MCOUNT_TYPE.WARP:
                Update_Mission_Other(MISSION_TYPE.S_WARP);
                break;
            case MCOUNT_TYPE.LUCKBAG:
                Update_Mission_Other(MISSION_TYPE.S_LUCKBAG);
                Util_Game.Plus_WCount(WCOUNT_TYPE.LUCKBAG, (int)_value);
                break;
            case MCOUNT_TYPE.JUMPSTAY:
                Update_Mission_Other(MISSION_TYPE.S_JUMPSTAY);
                break;
            case MCOUNT_TYPE.FOOD:
                Update_Mission_Other(MISSION_TYPE.S_FOOD);
                break;
            case MCOUNT_TYPE.MAGNET:
                Update_Mission_Other(MISSION_TYPE.S_MAGNET);
                break;
        }
    }
    /// <summary>
    /// 初始化 关卡 任务
    /// </summary>
    private void Set_MissionRandom(int _index)
    {
        // Picks a random mission type and a goal for it, then stores them in the given slot.
        // Integer Random.Range excludes its upper bound, so S_MISSING itself is never picked.
        int count = 0;
        MISSION_TYPE m_type = (MISSION_TYPE)UnityEngine.Random.Range((int)MISSION_TYPE.S_COMBO, (int)MISSION_TYPE.S_MISSING);

        // For the second slot, a time-limit roll becomes an empty mission. A type equal to slot
        // 0's is rerolled through Util.Except_Random with slot 0's type passed as the exception.
        if (_index == 1)
        {
            if (m_type == MISSION_TYPE.S_TIME_LIMITE)
                m_type = MISSION_TYPE.S_NULL;
            else
            {
                if (BaseGame.mission[0].type == m_type)
                {
                    m_type = (MISSION_TYPE)Util.Except_Random((int)MISSION_TYPE.S_COMBO, (int)MISSION_TYPE.S_MISSING, (int)BaseGame.mission[0].type);
                }
            }
        }

        switch (m_type)
        {
            case MISSION_TYPE.S_NULL:
                count = 0;
                break;
            case MISSION_TYPE.S_COMBO:
                // Goals are random multiples: 15, 20 or 25 here.
                count = UnityEngine.Random.Range(3, 6) * 5;
                break;
            case MISSION_TYPE.S_DISTANCE:
                // 4000 to 7600 in steps of 400.
                count = UnityEngine.Random.Range(10, 20) * 400;
                break;
            case MISSION_TYPE.S_SCORE:
                // 1000 to 2900 in steps of 100.
                count = UnityEngine.Random.Range(10, 30) * 100;
                break;
            case MISSION_TYPE.S_TIME_LIMITE:
                // 90 to 270 in steps of 30.
                count = UnityEngine.Random.Range(3, 10) * 30;
                break;
            case MISSION_TYPE.S_WALL:
            case MISSION_TYPE.S_NPC:
            case MISSION_TYPE.S_FEVER:
            case MISSION_TYPE.S_TRAP:
            case MISSION_TYPE.S_COIN:
                // 30 to 90 in steps of 10. Any type with no case keeps goal 0.
                count = UnityEngine.Random.Range(3, 10) * 10;
                break;
        }
        BaseGame.mission[_index].Set_Data(m_type, count, SHOP_ITEM.NULL, 0);
    }
    private void Set_MissionData(bool isSetmission)
    {
        int stage = BaseGame.game_stage;
        // Each stage row of the mission table holds eight values: type, goal, shop item and a
        // number for slot 0, then the same four for slot 1.
        int[][] mData = Util_Game.Get_MissionData();

        if (isSetmission)
        {
            BaseGame.mission[0].Set_Data((MISSION_TYPE)mData[stage][0], mData[stage][1], (SHOP_ITEM)mData[stage][2], mData[stage][3]);
            BaseGame.mission[1].Set_Data((MISSION_TYPE)mData[stage][4], mData[stage][5], (SHOP_ITEM)mData[stage][6], mData[stage][7]);
        }
        else
        { 
            // When missions are not requested, both slots are emptied, and Set_mission then hides
            // them.
            BaseGame.mission[0].Set_Data(MISSION_TYPE.S_NULL, 0, SHOP_ITEM.NULL, 0);
            BaseGame.mission[1].Set_Data(MISSION_TYPE.S_NULL, 0, SHOP_ITEM.NULL, 0);
        }
    }
    public bool Check_Set_Mission(MISSION_TYPE _mission)
    {
        // Returns false before the mission slots exist; only slots 0 and 1 are compared.
        if (BaseGame.mission == null)
            return false;

        if ((BaseGame.mission[0].type == _mission) || (BaseGame.mission[1].type == _mission))
        {
            return true;
        }
        return false;
    }
    public int Index_Mission(MISSION_TYPE mission)
    {
        // Gives the first slot whose type matches, or -1 when none does.
        int result = -1;

        for (int i = 0; i < (int)GameData.MAX_USEMISSION; i++)
        {
            if (BaseGame.mission[i].type == mission)
            {
                result = i;
                break;
            }
        }
        return result;
    }

    private void Set_mission_pos(Missions[] _mission)
    {
        // Counts the non-empty slots and lays out the UI rows vertically. With two missions, slot
        // 0 sits at y 11 and slot 1 at -11. With one or none, y stays 0 for every slot, which
        // centres a lone mission in slot 0.
        int setCnt = 0;
        Vector3 pos;
        float y_pos = 0;

        for (int i = 0; i < (int)GameData.MAX_USEMISSION; i++)
        {
            if (BaseGame.mission[i].type != MISSION_TYPE.S_NULL)
                setCnt++;
        }

        for (int i = 0; i < (int)GameData.MAX_USEMISSION; i++)
        {
            if (setCnt == 1 && i == 0)
                y_pos = 0;
            else if (setCnt == 2)
            {
                if (i == 0)
                    y_pos = 11;
                else
                    y_pos = -11;
            }

            pos = BaseGame.mission[i].title.gameObject.transform.localPosition;
            BaseGame.mission[i].title.gameObject.transform.localPosition = new Vector3(pos.x, y_pos, pos.z);

            pos = BaseGame.mission[i].label.gameObject.transform.localPosition;
            BaseGame.mission[i].label.gameObject.transform.localPosition = new Vector3(pos.x, y_pos, pos.z);

            pos = BaseGame.mission[i].mark.gameObject.transform.localPosition;
            BaseGame.mission[i].mark.gameObject.transform.localPosition = new Vector3(pos.x, y_pos, pos.z);
        }
    }
    private void Set_mission(Missions[] _mission)
    {
        // Empty slots are made fully transparent. Filled slots are shown, set to PLAY and have
        // their result mark hidden until Check_Mission enables it.
        Set_mission_pos(_mission);
        for (int i = 0; i < (int)GameData.MAX_USEMISSION; i++)
        {
            if (BaseGame.mission[i].type == MISSION_TYPE.S_NULL)
            {
                BaseGame.mission[i].title.alpha = 0f;
                BaseGame.mission[i].label.alpha = 0f;
                BaseGame.mission[i].mark.alpha = 0f;

                continue;
            }
            else
            {
                BaseGame.mission[i].title.alpha = 1;
                BaseGame.mission[i].label.alpha = 1;
                BaseGame.mission[i].mark.alpha = 1;

                Set_MissionState(i, MISSION_STATE.PLAY);
                BaseGame.mission[i].mark.enabled = false;

                BaseGame.mission[i].title.text = Text_Game.Get_MissionTitle(BaseGame.mission[i].type);
                // Limit missions start their label with the goal as the current value, since they
                // show what remains; all others start at 0 of the goal.
                if (BaseGame.mission[i].type == MISSION_TYPE.S_TIME_LIMITE || BaseGame.mission[i].type == MISSION_TYPE.S_DISTANCE_LIMITE)
                {
                    BaseGame.mission[i].label.text = Util_Game.Get_MissionSub(BaseGame.mission[i].type, BaseGame.mission[i].type_goal, BaseGame.mission[i].type_goal);
                }
                else
                {
                    BaseGame.mission[i].label.text = Util_Game.Get_MissionSub(BaseGame.mission[i].type, 0, BaseGame.mission[i].type_goal);
                }
            }
        }
    }
    public void Update_Mission_Other(MISSION_TYPE _type)
    {
        // Only a mission that is set and still in PLAY is updated.
        if (Check_Set_Mission(_type))
        {
            int index = Index_Mission(_type);
            if (BaseGame.mission[index].state == MISSION_STATE.PLAY)
            {
                // Computes the remaining amount and the progress clamped to the goal. With goal
                // 4000 and counter 4100, remaining is -100 and becomes 0, progress shows 4000, and
                // Check_Mission(false) settles the states.
                float labelconut = BaseGame.mission[index].type_goal - BaseGame.game_count[Util.Index_Mission(_type)];
                float resultcut = BaseGame.game_count[Util.Index_Mission(_type)];
                if (resultcut > BaseGame.mission[index].type_goal)
                    resultcut = BaseGame.mission[index].type_goal;
                if (labelconut <= 0)
                {
                    labelconut = 0;
                    Check_Mission(false);
                }

                // The distance-limit label shows what remains; every other label shows progress.
                if (_type == MISSION_TYPE.S_DISTANCE_LIMITE)
                    BaseGame.mission[index].label.text = Util_Game.Get_MissionSub(BaseGame.mission[index].type, labelconut, BaseGame.mission[index].type_goal);
                else
                    BaseGame.mission[index].label.text = Util_Game.Get_MissionSub(BaseGame.mission[index].type, resultcut, BaseGame.mission[index].type_goal);
            }
        }
    }
    public void Check_Mission(bool _isgameend)
    {
        // With a time-limit or distance-limit mission set, every slot still in PLAY is decided at
        // once, even when _isgameend is false.
        if (Check_Set_Mission(MISSION_TYPE.S_TIME_LIMITE) || Check_Set_Mission(MISSION_TYPE.S_DISTANCE_LIMITE))
        {
            for (int i = 0; i < (int)GameData.MAX_USEMISSION; i++)
            {
                if (BaseGame.mission[i].state == MISSION_STATE.PLAY)
                {
                    // If both limit types are set, the distance-limit slot is treated as the
                    // limit. An absent time-limit mission gives -1, which matches no slot.
                    int index = Index_Mission(MISSION_TYPE.S_TIME_LIMITE);
                    if (Check_Set_Mission(MISSION_TYPE.S_DISTANCE_LIMITE))
                        index = Index_Mission(MISSION_TYPE.S_DISTANCE_LIMITE);

                    if (i == index)
                    {
                        // The limit slot succeeds while its counter is still below the goal and
                        // fails once the counter reaches it. The other slot succeeds only if its
                        // goal is reached.
                        if (BaseGame.mission[i].type_goal > BaseGame.game_count[Util.Index_Mission(BaseGame.mission[i].type)])
                            Set_MissionState(i, MISSION_STATE.SUCCESS);
                        else
                            Set_MissionState(i, MISSION_STATE.FAIL);
                    }
                    else
                    {
                        if (BaseGame.mission[i].type_goal <= BaseGame.game_count[Util.Index_Mission(BaseGame.mission[i].type)])
                            Set_MissionState(i, MISSION_STATE.SUCCESS);
                        else
                            Set_MissionState(i, MISSION_STATE.FAIL);
                    }
                }
            }
        }
        else
        {
            // Without a limit mission, a reached goal succeeds at any time, but an unreached goal
            // fails only at game end.
            for (int i = 0; i < (int)GameData.MAX_USEMISSION; i++)
            {
                if (BaseGame.mission[i].type != MISSION_TYPE.S_NULL && BaseGame.mission[i].state == MISSION_STATE.PLAY)
                {
                    if (BaseGame.mission[i].type_goal <= BaseGame.game_count[Util.Index_Mission(BaseGame.mission[i].type)])
                        Set_MissionState(i, MISSION_STATE.SUCCESS);
                    else
                    {
                        if (_isgameend)
                            Set_MissionState(i, MISSION_STATE.FAIL);
                    }
                }
            }
        }

        // Every decided slot gets its mark shown: a check sprite for success and a cross for
        // failure, each with its own tint.
        for (int i = 0; i < (int)GameData.MAX_USEMISSION; i++)
        {
            if (BaseGame.mission[i].state == MISSION_STATE.SUCCESS || BaseGame.mission[i].state == MISSION_STATE.FAIL)
            {
                BaseGame.mission[i].mark.enabled = true;
                if (BaseGame.mission[i].state == MISSION_STATE.SUCCESS)
                {
                    BaseGame.mission[i].mark.spriteName = "com_icon_check";
                    BaseGame.mission[i].mark.color = Util.Get_Color(26, 215, 232);
                }
                else
                {
                    BaseGame.mission[i].mark.spriteName = "com_icon_cross";
                    BaseGame.mission[i].mark.color = Util.Get_Color(92, 96, 61);
                }
            }
        }
    }
    private void Set_MissionState(int _index, MISSION_STATE _state)
    {
        BaseGame.mission[_index].state = _state;
    }
    public bool Check_MissionResult()
    {
        // Counts successes. If any slot is empty, one success is enough; otherwise more than one
        // is needed.
        int resultcount = 0;
        for (int i = 0; i < (int)GameData.MAX_USEMISSION; i++)
        {
            if (BaseGame.mission[i].state == MISSION_STATE.SUCCESS)
                resultcount++;
        }
        if (Check_Set_Mission(MISSION_TYPE.S_NULL))
        {
            if (resultcount > 0)
                return true;
        }
        else
        {
            if (resultcount > 1)
                return true;
        }
        return false;
    }
    /// <summary>
    /// 일시정지
    /// </summary>
    public void Set_Pause()
    {
        //게임이 진행중일때만 ...
        if (BaseGame.game_state == GAME_STATE.GAME && BaseGame.isPause == false)
        {
            //일시정지 UI 열기...
            Util.SendMessage_UiPanel("01_game_pause", "Set_Pause");
        }
    }
    
    /// <summary>
    /// 콤보 초기화
    /// </summary>
    public void Init_Combo()
    {
        m_gamecombo.Init_Combo();
    }
    /// <summary>
    /// 콤보 1추가
    /// </summary>
    public void Plus_Combo()
    {
        // Combos count only in the GAME state; calls made in any other state do nothing.
        if (BaseGame.game_state == GAME_STATE.GAME)
        {
            m_gamecombo.Plus_Combo();
        }
    }
    #region fever
    /// <summary>
    /// 페버 초기화
    /// </summary>

    public void Init_FeverTime()
    {
        // Resets fever_active_cnt, which Set_GameScore uses to slow the gauge gain after each
        // finished fever.
        BaseGame.fever_active_cnt = 0;
        BaseGame.fever_cnt = 0;
        BaseGame.isfever = false;
    }
    /// <summary>
    /// 피버타임 설정
    /// </summary>
    public void Set_FeverTime(bool _isSet, bool _isskill)
    {
        // For a skill-triggered fever, the length comes from the character's skill level.
        // Otherwise it comes from the selected pet's fever time entry.
        if (_isskill == true)
        {
            //스킬의 지속시간 추가 >> 수치 조정
            int level = Util_Game.Get_ChrSkilllevel(BaseGame.sel_chr, 1);
            int id = (int)(ITEM_ADD.SKILL_TIME_1);
            BaseGame.fever_cntMax = Util_Game.Get_SkillUseTime(id, level);
        }
        else
        {
            BaseGame.fever_cntMax = Util_Game.Get_PetFeverTime((int)(BaseGame.sel_pet) + 700);
        }

        if (_isSet)
        {
            BaseGame.fever_cnt = BaseGame.fever_cntMax;
            BaseGame.chrscript.Change_ChrState(CHR_STATE.FEVER_START);
        }
        else
        {
            BaseGame.fever_cnt = 0;
            // isfever still holds the previous state here because it is assigned only at the end,
            // so the end state fires only if a fever was running.
            if (BaseGame.isfever)
            {
                BaseGame.chrscript.Change_ChrState(CHR_STATE.FIVER_END);
            }
        }

        BaseGame.isfever = _isSet;
        BaseGame.gameui.Update_GaugeFever();
    }
    /// <summary>
    /// 피버타임 값 수정
    /// </summary>
    public void Set_FeverValue(float _value)
    {
        // Sets the gauge directly with no clamping or state change, then redraws the gauge.
        BaseGame.fever_cnt = _value;
        BaseGame.gameui.Update_GaugeFever();
    }
    /// <summary>
    /// 피버 타임 업데이트
    /// </summary>
    public void Update_FeverTime()
    {
        //피버중일때 ...
        if (BaseGame.isfever)
        {
            // Clamps before draining, so an overfilled gauge lasts at most fever_cntMax seconds of
            // frame time.
            if (BaseGame.fever_cnt > BaseGame.fever_cntMax)
                BaseGame.fever_cnt = BaseGame.fever_cntMax;

            BaseGame.fever_cnt -= Time.deltaTime;

            // When the gauge drops below zero, the fever ends and the finished-fever count rises.
            // The count is capped at 9, so the gain divisor in Set_GameScore never exceeds 10.
            if (BaseGame.fever_cnt < 0)
            {
                Set_FeverTime(false, false);

                BaseGame.fever_active_cnt++;
                if (BaseGame.fever_active_cnt > 9)
                    BaseGame.fever_active_cnt = 9;
            }
            BaseGame.gameui.Update_GaugeFever();
        }
    }
    #endregion
    /// <summary>
    /// 게임 스코어 설정
    /// </summary>
    /// <param name="_crashname"></param>
    public void Set_GameScore(string _crashname)
    {
        // Fever gain defaults to 1 for names without a case, and also for "meteo", which adds 500
        // combo score.
        float fever_val = 1;
        switch (_crashname)
        {
            // A wall hit gains a third of fever_cntMax in the tutorial and a tenth elsewhere. It
            // also counts the wall, adds a combo and adds that combo's score.
            case "wall":
                if (Application.loadedLevelName == Scene_Type.Game_Tutorial.ToString())
                    fever_val = BaseGame.fever_cntMax / 3f;
                else
                    fever_val = BaseGame.fever_cntMax / 10f;
                Plus_Count(MCOUNT_TYPE.WALL, 1);
                Plus_Combo();
                BaseGame.score_combo += instance.Get_ComboScore();
                break;
            case "ball":
                fever_val = BaseGame.fever_cntMax / 5;
                Plus_Count(MCOUNT_TYPE.TRAP, 1);
                break;
            case "bomb_01":
                fever_val = BaseGame.fever_cntMax / 5;
                break;
            case "npc_body":
                fever_val = BaseGame.fever_cntMax / 5;
                Plus_Count(MCOUNT_TYPE.NPC, 1);
                // NPC score is 80 when the MAGNET counter is exactly 1 and 40 otherwise, times the
                // pet and character factor.
                BaseGame.score_npc += (int)((BaseGame.game_count[(int)MCOUNT_TYPE.MAGNET] == 1 ? 80 : 40) * Set_PetScore());
                break;
            case "meteo":
                BaseGame.score_combo += 500;
                break;
        }
        float fever_cnt = 1f;

        // Gauge gain happens only outside fever and is divided by the finished-fever count plus
        // one. With fever_cntMax 10, a wall gives 1, or 1/3 after two fevers, doubled to 2/3 with
        // the FEVERSPPED item.
        if (BaseGame.isfever == false)
        {
            if (BaseGame.fever_active_cnt > 0)
                fever_cnt = fever_val / (BaseGame.fever_active_cnt + 1);
            else
                fever_cnt = fever_val;

            if (Util_Game.Check_SelItem((int)ITEM_USE.FEVERSPPED))
                Plus_Fever(fever_cnt * 2);
            else
                Plus_Fever(fever_cnt);
        }
        // The font and score effects play at the character for every name, including names with no
        // case.
        BaseGame.effectfont.Set_FontEffect(true, BaseGame.chrscript.Get_Position(), true);
        BaseGame.effectfont.Set_ScoreEffect(BaseGame.chrscript.Get_Position(), instance.Get_ComboScore(), true);
    }
    /// <summary>
    ///  페버게이지 1씩 채우기
    /// </summary>
    /// <param name="_value"></param>
    public void Plus_Fever(float _value)
    {
        BaseGame.fever_cnt += _value;
        // In the tutorial, a full gauge advances the tutorial instead of starting fever and is not
        // clamped. Elsewhere the gauge is clamped to the max and fever starts with the pet's
        // length, since _isskill is false.
        if (BaseGame.fever_cnt >= BaseGame.fever_cntMax)
        {
            if (Application.loadedLevelName == Scene_Type.Game_Tutorial.ToString())
            {
                GameObject.Find("Tutorial_Control").GetComponent<Tutorial_Control>().Change_TutorialState(TUTORIAL_STATE.TUTORIAL_21);
            }
            else
            {
                BaseGame.fever_cnt = BaseGame.fever_cntMax;
                Set_FeverTime(true, false);
            }
        }
        BaseGame.gameui.Update_GaugeFever();
    }
    /// <summary>
    /// 컴보스코어 계산
    /// </summary>
    /// <returns></returns>
    public int Get_ComboScore()
    {
        // The base score grows by 5 per combo. With combo count 3 it is 10 + 4 × 5 = 30, doubled
        // to 60 for RIA. A combo item level of 2 then adds 20%, giving 72.
        int score = (int)((10 + (Util_Game.Get_SCount(SGAME_DATA.COMBO) + 1) * 5) * Set_PetScore());

        int iLevelNetItem = Util_Game.Get_ChrItemlevel(BaseGame.sel_chr, (int)ITEM_ADD.COMBO_1);
        if (iLevelNetItem > 0)
        {
            score += (int)(score * (0.1f * iLevelNetItem));
        }

        return score;
    }
    private float Set_PetScore()
    {
        // The multiplier is 2 for RIA and 1 otherwise. During fever with the turtle pet, the pet's
        // ability value at its level replaces it and is doubled again for RIA.
        float score = 1;
        if (BaseGame.sel_chr == (int)CHR_TYPE.RIA)
        {
            score = 2;
        }

        if (BaseGame.isfever && (BaseGame.sel_pet == PET_TYPE.TURTLE))
        {
            int petlevel = Util_Game.Get_PetLevel((int)BaseGame.sel_pet);
            score = Util_Game.Get_Ability((int)(BaseGame.sel_pet) + 700, petlevel);

            if (BaseGame.sel_chr == (int)CHR_TYPE.RIA)
                score *= 2;
        }
        return score;
    }
    /// <summary>
    /// 코인 획득
    /// </summary>
    public void Get_Coin(int _count)
    {
        Util_Game.Plus_SCount(SGAME_DATA.COIN, _count);
        // A pickup worth more than 3 also counts as one colour coin. Either way the coin amount is
        // added and the coin mission refreshed.
        if (_count > 3)
        {
            Plus_Count(MCOUNT_TYPE.COLORCOIN, 1f);
            Update_Mission_Other(MISSION_TYPE.S_COLORCOIN);
            Plus_Count(MCOUNT_TYPE.COIN, _count);
            Update_Mission_Other(MISSION_TYPE.S_COIN);
        }
        else
        {
            Plus_Count(MCOUNT_TYPE.COIN, _count);
            Update_Mission_Other(MISSION_TYPE.S_COIN);
        }
    }
    #region Orb
    /// <summary>
    /// 오브 획득
    /// </summary>
    /// <param name="_count"></param>
    public void Get_Orb(int _count)
    {
        // Orbs go to the run counter and the single-game data; Plus_Count has no mission hook for
        // them.
        Plus_Count(MCOUNT_TYPE.ORB, _count);
        Util_Game.Plus_SCount(SGAME_DATA.ORB, _count);
    }
    #endregion
    
    /// <summary>
    /// 게임 보상 feverTime
    /// </summary>
    public void Fever_Reward(int time)
    {
        // Sets the gauge length from the argument and fills the gauge. Skill and pet tables are
        // not consulted because Set_FeverTime is not called, and isfever is not assigned here.
        BaseGame.fever_cntMax = time;
        BaseGame.fever_cnt = BaseGame.fever_cntMax;
        BaseGame.chrscript.Change_ChrState(CHR_STATE.FEVER_START);
        BaseGame.gameui.Update_GaugeFever();
    }    
    /// <summary>
    /// 게임 스타트 feverTime
    /// </summary>
    public void Fever_StartGame(int time)
    {
        // Same steps as Fever_Reward, used for the fever at the start of a run.
        BaseGame.fever_cntMax = time;
        BaseGame.fever_cnt = BaseGame.fever_cntMax;
        BaseGame.chrscript.Change_ChrState(CHR_STATE.FEVER_START);
        BaseGame.gameui.Update_GaugeFever();
    }
    #endregion
}
