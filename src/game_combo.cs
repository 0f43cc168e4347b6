/*
 * Counts consecutive combos in story and endless modes and shows them on a sliding panel with a
 * countdown gauge. Plus_Combo increments the count and refills the timer. Update_Combo drains the
 * timer each frame and calls Init_Combo to reset the count once it runs out.
 */
using UnityEngine;

public class game_combo : MonoBehaviour {
	private Animation		m_animation;		//콤보 갯수로 콤보 추가시
	public	UISlider		m_combo_gauge;
	public	UILabel			m_combo_Label;
	public	game_pet		gp = null;

	// Update is called once per frame
	void Update () {
		Update_Combo();
	}

	/// <summary>
	/// 콤보 숨기기
	/// </summary>
	public void Hide_Combo() {
		if (m_animation != null) {
			m_animation.Stop();
		}

		Util.Move_Panel(this.gameObject, 600f, 0.2f);
	}

	/// <summary>
	/// 콤보 +1
	/// </summary>
	public void Plus_Combo() {
		// Other game types ignore combos entirely.
		if (BaseGame.game_type == GAME_TYPE.STORY || BaseGame.game_type == GAME_TYPE.ENDLESS) {
			if (m_animation != null) {
				m_animation.Play();
			}
			Util_Game.Plus_SCount(SGAME_DATA.COMBO, 1.0f);
			BaseGame.combo_time = BaseGame.combo_timeMax;

			//콤보 라벨 갱신
			Update_ComboLabel();
			
			//아이템 셋팅
			if (BaseGame.game_count[(int)MCOUNT_TYPE.COMBO] < Util_Game.Get_SCount(SGAME_DATA.COMBO)) {
				Game_Mgmt.instance.Set_Count(MCOUNT_TYPE.COMBO, Util_Game.Get_SCount(SGAME_DATA.COMBO));
			}
	
			Game_Mgmt.instance.Update_Mission_Other(MISSION_TYPE.S_COMBO);
			
			Util.Move_Panel(this.gameObject, 300f, 0.5f);
		}
	}

	/// <summary>
	/// 리셋
	/// </summary>
	public void Init_Combo() {
		if (m_animation	== null) {
			m_animation = GetComponent<Animation>();
		}
		Util.Move_Panel(this.gameObject, 600f, 0.2f);
		Util_Game.Set_SCount(SGAME_DATA.COMBO, 0f);
		BaseGame.combo_time = 0.0f;
		BaseGame.combo_timeMax = 5.0f;
		
		Update_ComboLabel();
	}

	/// <summary>
	/// 콤보 라벨 갱신
	/// </summary>
	void Update_ComboLabel() {
		if (m_combo_Label == null) {
			m_combo_Label = GameObject.Find("00_combo_count").GetComponent<UILabel>();
		}
		m_combo_Label.text = string.Format("{0}", Util_Game.Get_SCount(SGAME_DATA.COMBO));
	}

	/// <summary>
	/// 콤보 계산
	/// </summary>
	void Update_Combo() {
		if (BaseGame.isPause) {
			return;
		}
		if (m_combo_gauge == null) {
			m_combo_gauge = GetComponent<UISlider>();
		}
		
		//pet 상태를 가져오자...
		if (gp == null) {
			return;	
		}

		//콤보 종료
		if (BaseGame.combo_time > 0 && !gp.m_isRewardFever) {
			BaseGame.combo_time += -Time.deltaTime;
			if (BaseGame.combo_time <= 0f) {
				Init_Combo();
			}
			m_combo_gauge.sliderValue = BaseGame.combo_time / BaseGame.combo_timeMax;
		}		
	}
}
