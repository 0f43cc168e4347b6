/*
 * Drives the in-game HUD: score and distance labels, energy, jump, fever and skill gauges, item
 * icons, mission star thresholds, meteor warning sprites and the runner that marks a ranked player
 * being overtaken. Init_GameUi chooses visible gauges and objects from BaseGame.game_stage and
 * game_type, then sets up skills, items and the meteor warning. Other game code then pushes values
 * in through the Update_* methods. Several widgets are looked up by scene object name on first use
 * and then cached, so those names must exist in the loaded scene. Update recomputes the
 * reward-fever and mission-distance sliders every frame from shared BaseGame state.
 */
using UnityEngine;

public class game_ui : MonoBehaviour {
    
    /// <summary>
    /// These unassigned widgets are found with GameObject.Find on first use and cached afterwards.
    /// </summary>
    UILabel m_scoreLabel;
    UILabel m_distanceLabel;
    UISlider m_fever_gauge;
    public UISlider m_reward_fever_gauge;
	public UISlider m_mission_distance_gauge;
	public GameObject m_reward_fever_gauge_fire;
	public GameObject m_reward_fever_gauge_fire_thumb;
    UISlider m_mochong_gauge;
    UISlider m_energe_gauge;
    UISlider m_jump_gauge;
    /// <summary>
    /// Built once in Init_UiGameSkill, one child slider per skill button at the same index.
    /// </summary>
    UISlider[] m_gaugeskill;
    public UISlider m_mission_gauge;
    public UISprite[] m_meteowaring;
    public UISprite[] m_gameitem;
    public UISprite[] m_game_star;
    public UIButton[] m_gameskill;

    public GameObject m_missionObj;
    public GameObject m_starObj;

    [HideInInspector]
    public int m_current_star;
    TweenAlpha[] m_meteotween;
    /// <summary>
    /// Score needed for one, two and three stars; element 2 is the score that fills the mission
    /// gauge.
    /// </summary>
    float[] m_start3_value = new float[3];
    float curvalue;

    /// <summary>
    /// How many entries of allrank_info have already been passed, counting backward from the last
    /// entry.
    /// </summary>
    public int Overtakefriend_num;

    void OnDestroy() {
        if (m_gaugeskill != null) {
            for (int i = 0; i < m_gaugeskill.Length; i++) {
                m_gaugeskill[i] = null;
            }
        }
        m_gaugeskill = null;

        if (m_meteotween != null) {
            for (int i = 0; i < m_meteotween.Length; i++) {
                m_meteotween[i] = null;
            }
        }
        m_meteotween = null;
    }
    
    public void Show_GameUi() {
        Util.Move_Panel(this.gameObject, true, false);
    }

    public void Hide_GameUi() {
        Util.Move_Panel(this.gameObject, false, false);
    }

    public void Init_GameUi() {
		// Stage 9999 shows the reward gauge in place of the mission gauge.
		if(BaseGame.game_stage==9999)
		{
			this.gameObject.transform.FindChild ("40_reward_gauge").gameObject.SetActive(true);
			this.gameObject.transform.FindChild ("41_mission_gauge").gameObject.SetActive(false);
		}
		else
		{
			this.gameObject.transform.FindChild ("41_mission_gauge").gameObject.SetActive(true);
			this.gameObject.transform.FindChild ("40_reward_gauge").gameObject.SetActive(false);
		}
        //超越朋友排名
        Overtakefriend_num = 0;
        print(Data_NetWork.Instance.allrank_info.Count +"  "+Overtakefriend_num);
        if (m_scoreLabel == null) {
            m_scoreLabel = GameObject.Find("04_score_label").GetComponent<UILabel>();
        }


		if (BaseGame.game_type == GAME_TYPE.DUNGEON) {
			// Dungeon mode hides the score label through alpha instead of deactivating it, and
			// Update_GameScore also skips dungeon mode.
			m_scoreLabel.alpha = 0;
			m_missionObj.SetActive(false);
			m_starObj.SetActive(false);
		} else if (BaseGame.game_type == GAME_TYPE.ENDLESS)
		{
			m_scoreLabel.alpha = 1;
			m_missionObj.SetActive(false);
			m_starObj.SetActive(false);
		} else {
			m_scoreLabel.alpha = 1;
			m_missionObj.SetActive(true);
			m_starObj.SetActive(true);
            // Init_SartGauge returns at once unless game_type is STAGE.
            Init_SartGauge();
		}
        Init_UiGameSkill();
        Init_UiGameItem();
        Set_MeteoWaring(METEO_LEVEL.YELLOW, false);
    }

    public void Init_UiGameItem() {
        if (Application.loadedLevelName == Scene_Type.Game_Tutorial.ToString())
            return;
        int p_count = 0;
        for (int i = 0; i < m_gameitem.Length; i++) {
            Set_GameItem(i);
            // Only selected items take a slot, and p_count packs them left to right with no gaps;
            // e.g. if only items 0 and 2 are selected they sit at x = -230 and x = -200.
            if (Util_Game.Check_SelItem(i)) {
                Set_GameItemPos(i, p_count);       //게임시작하면서 도구가 위치하는 자리
                p_count++;
            }
        }
    }

    void Set_GameItemPos(int _index, int _count) {
        m_gameitem[_index].transform.localPosition = new Vector3(-230 + _count * 30, 190, 0);
    }
    
    void Set_GameItem(int _index) {
        // The selection value is used directly as alpha, so 0 hides the icon. Its TweenAlpha is
        // disabled then so the tween does not change that alpha.
        m_gameitem[_index].alpha = BaseGame.sel_item[_index];
        if (BaseGame.sel_item[_index] == 0) {
            m_gameitem[_index].GetComponent<TweenAlpha>().enabled = false;
        } else {
            m_gameitem[_index].GetComponent<TweenAlpha>().enabled = true;
        }
    }

    public void Init_UiGameSkill() {
        if (m_gaugeskill == null) {
            m_gaugeskill = new UISlider[m_gameskill.Length];
            for (int i = 0; i < m_gameskill.Length; i++) {
                m_gaugeskill[i] = m_gameskill[i].gameObject.GetComponentInChildren<UISlider>();
            }
        }
        for (int i = 0; i < m_gameskill.Length; i++) {
            // A skill starts usable only if the selected character has a count left for it and
            // Get_GameUseItem(400 + i) returns 0.
            if (Data_NetWork.Instance.chr_data[BaseGame.sel_chr].skill_count[i] > 0 && Util_Game.Get_GameUseItem(400+i) == 0)
            {
                Set_GameSkill(i, true);
			} else 
            {
                Set_GameSkill(i, false);				
			}
        }
    }

    public void Set_GameSkill(int _index, bool _isActive) {
        UISprite[] sprites = m_gameskill[_index].gameObject.GetComponentsInChildren<UISprite>();
        if (_isActive) {
            m_gameskill[_index].isEnabled = true;
            // An active skill starts with a full gauge (1 / 1).
            Update_GaugeSkill(_index, 1, 1);
        } else {
            m_gameskill[_index].isEnabled = false;
        }

        for (int i = 0; i < sprites.Length; i++) {
            if (_isActive) {
                sprites[i].alpha = 1;
            } else {
                sprites[i].alpha = 0;
            }
        }
    }

    public void Update_GaugeSkill(int _index, float _current, float _max) {
        if (m_gaugeskill == null)
            return;
        // Fill is the plain ratio; e.g. 3 of 4 gives 0.75.
        m_gaugeskill[_index].sliderValue = _current / _max;
    }

    public void Update_GaugeFever() {
        if (m_fever_gauge == null) {
            m_fever_gauge = GameObject.Find("03_fever_gauge").GetComponent<UISlider>();
        }
        m_fever_gauge.sliderValue = BaseGame.fever_cnt / BaseGame.fever_cntMax;
        
        // 보상피버 없는 튜토리얼인 경우 건너뛰기
        if (Application.loadedLevelName == Scene_Type.Game_Tutorial.ToString()) {
            return;
        }

        // fever reward
        if (BaseGame.gamepet.m_isRewardSliderUpdate) {
			m_reward_fever_gauge_fire_thumb.SetActive(true);
			m_reward_fever_gauge.sliderValue = BaseGame.fever_cnt / BaseGame.fever_cntMax;
		}
    }

    void Update() {
        // 보상피버 없는 튜토리얼인 경우 건너뛰기
        if (Application.loadedLevelName == Scene_Type.Game_Tutorial.ToString()) {
            return;
        }
		// 보상피버 슬라이더 및 게이지 업데이트
		if (BaseGame.gamepet.m_isRewardSliderUpdate == false && BaseGame.game_type == GAME_TYPE.ENDLESS) {
			
			// 보상 피버가 아닐때 오른쪽 불꽃 없애기
			m_reward_fever_gauge_fire_thumb.SetActive (false);
			// 보상피버 게이지 그만큼 올라가서 불꽃 타는 수정
			if (m_reward_fever_gauge.sliderValue > 0.99f) {
					// Turning the fire object off and on in the same frame fires OnDisable and
					// OnEnable on its components, and this repeats every frame while the gauge
					// stays above 0.99.
					m_reward_fever_gauge_fire.SetActive (false);
					m_reward_fever_gauge_fire.SetActive (true);
			} else {
				//not count point 추가 값 처리 
				m_reward_fever_gauge.sliderValue = (BaseGame.score_distance-BaseGame.currentRewardDistance) / (BaseGame.MaxRewardDistance-BaseGame.currentRewardDistance) ;
			}
				
		}

		if(BaseGame.game_type == GAME_TYPE.STAGE)
		{
			// Stage progress is distance travelled over the level's target distance.
			m_mission_distance_gauge.sliderValue = BaseGame.score_distance / Game_Mgmt.instance.ld.Distance;
		}
	}

    public void Update_GameScore() {
        if (BaseGame.game_type == GAME_TYPE.DUNGEON)
            return;

        // Distance is the counted distance units times the per-unit value. Score is that distance
        // truncated to int plus the combo and NPC parts, written back into the SCORE counter.
        BaseGame.score_distance = BaseGame.game_count[(int)MCOUNT_TYPE.DISTANCE] * BaseGame.score_distance_value;
        BaseGame.score = (int)BaseGame.score_distance + BaseGame.score_combo + BaseGame.score_npc;
        BaseGame.game_count[(int)MCOUNT_TYPE.SCORE] = BaseGame.score;
        if (m_scoreLabel == null) {
            m_scoreLabel = GameObject.Find("04_score_label").GetComponent<UILabel>();
        }
        if (m_distanceLabel == null) {
            m_distanceLabel = GameObject.Find("05_distance_label").GetComponent<UILabel>();
        }
        // Digits are grouped in thousands, e.g. 1234567 becomes "1,234,567".
        m_scoreLabel.text = string.Format("{0:###,###,###}", BaseGame.score);
        m_distanceLabel.text = string.Format("{0:###,###,###}", BaseGame.score_distance) + "米";

        // The overtake check runs on every score update; the star gauge is skipped in endless
        // mode.
        UpdateOvertakeFriend();
        if (BaseGame.game_type != GAME_TYPE.ENDLESS) {
            Update_StarGauge();
        }
    }

    public void Update_EnergeGauge(float _current, float _max) {
        if (m_energe_gauge == null) {
            m_energe_gauge = GameObject.Find("01_hp_gauge").GetComponent<UISlider>();            
        }
        m_energe_gauge.sliderValue = _current / _max;
    }

    public void Update_JumpStay(float _current, float _max) {
        if (m_jump_gauge == null) {
            m_jump_gauge = GameObject.Find("02_jump_gauge").GetComponent<UISlider>();
        }
        m_jump_gauge.sliderValue = _current / _max;
    }

    public void Init_SartGauge() {
        if (BaseGame.game_type != GAME_TYPE.STAGE)
            return;
        m_start3_value[0] = Util_Game.Get_StarScore(BaseGame.game_stage, 1);
        m_start3_value[1] = Util_Game.Get_StarScore(BaseGame.game_stage, 2);
        m_start3_value[2] = Util_Game.Get_StarScore(BaseGame.game_stage, 3);

        // Star markers sit along a 190-unit gauge in proportion to their thresholds. E.g. with
        // 1000, 2000 and 4000 the first two stars go to x = 47.5 and 95; the third star's position
        // is left as set in the scene.
        m_game_star[0].transform.localPosition = new Vector3((190) * (m_start3_value[0] / m_start3_value[2]), 0, 0);
        m_game_star[1].transform.localPosition = new Vector3((190) * (m_start3_value[1] / m_start3_value[2]), 0, 0);

        for (int i = 0; i < 3; i++) {
            Set_Gauge_Star(i, false);
        }
        
        m_mission_gauge.sliderValue = 0;
        m_current_star = 0;
    }

    void Set_Gauge_Star(int _index, bool _active) {
        m_game_star[_index].spriteName = _active ? "game_gauge_staron" : "game_gauge_star";
        m_game_star[_index].MakePixelPerfect();
        if(_active) {
            iTween.PunchScale(m_game_star[_index].gameObject, iTween.Hash("amount", new Vector3(50, 50, 0), "time", 0.5f));
        }
    }

    public void Update_StarGauge() {
        // The gauge is full when score reaches the three-star threshold.
        m_mission_gauge.sliderValue = BaseGame.score / m_start3_value[2];
        
        // At most one star is lit per call, so a score that jumps past two thresholds lights the
        // second star on a later call. Check_MissionResult runs after each newly lit star.
        if (m_current_star < 3 && m_start3_value[m_current_star] <= BaseGame.score) {
            Set_Gauge_Star(m_current_star, true);
            ++m_current_star;

            Game_Mgmt.instance.Check_MissionResult();
        }
    }
    public void Set_MeteoWaring(METEO_LEVEL _level, bool _isAction) {
        if (m_meteotween == null) {
            // The tweens are cached once, at the same indexes as m_meteowaring.
            m_meteotween = new TweenAlpha[m_meteowaring.Length];
            for (int i = 0; i < m_meteowaring.Length; i++) {
                m_meteotween[i] = m_meteowaring[i].GetComponent<TweenAlpha>();
            }
        }

        if (_isAction) {
            // Only the first warning sprite is recoloured: white for YELLOW and magenta for any
            // other level.
            m_meteowaring[0].color = _level == METEO_LEVEL.YELLOW ? Color.white : Color.magenta;
        }

        for (int i = 0; i < m_meteowaring.Length; i++) {
            m_meteotween[i].enabled = _isAction;
            m_meteowaring[i].alpha = _isAction ? 1 : 0;
        }
    }

    public void UpdateOvertakeFriend()
    {
        //超越超过自己的用户
        if(Overtakefriend_num<Data_NetWork.Instance.allrank_info.Count   && BaseGame.score>=Data_NetWork.Instance.allrank_info[Data_NetWork.Instance.allrank_info.Count-Overtakefriend_num-1].point-200)
        {
            over_chr_script over_chr = GameObject.Find("OverPlayer").GetComponent<over_chr_script>();
            // Entries with 1000 points or fewer are passed without showing the runner.
            if(Data_NetWork.Instance.allrank_info[Data_NetWork.Instance.allrank_info.Count-Overtakefriend_num-1].point>1000)
            {
                // A new runner starts only after the previous one has drifted left past x = -1.8;
                // otherwise the entry is passed silently.
                if(over_chr.gameObject.transform.localPosition.x < -1.8f)
                {
                    over_chr.SetStart(Data_NetWork.Instance.allrank_info[Data_NetWork.Instance.allrank_info.Count-Overtakefriend_num-1].nickname,Data_NetWork.Instance.allrank_info[Data_NetWork.Instance.allrank_info.Count-Overtakefriend_num-1].chid);
                }
            }
            // Incremented whether or not the runner was shown, so each entry is checked once.
            Overtakefriend_num++;            
        }
    }
}
