/*
 * Drives the in-game overlay effects: floating score numbers, a praise or miss word sprite, a
 * speed-up banner and three character effect objects. Local_Start registers the component in
 * BaseGame and drops cached UI references. Init_Effect then looks the scene objects up by name and
 * hides everything, so it must run before any Set_ method. Score and word popups turn a world
 * position into screen space with main_camera, map it back into the UI with gui_camera, and fade
 * out by tween. Character effects keep one tracked effect visible through m_saveEffect and
 * m_isActiveEffect.
 */
using UnityEngine;
using System.Collections.Generic;

public class effect_font : MonoBehaviour {
	//이펙트용 변수
	private bool			m_isActiveEffect = false;
	private CHR_EFFECT		m_saveEffect;
	/// <summary>
	/// Indexed by the int value of CHR_EFFECT and filled in Init_Effect from three scene objects in
	/// a fixed order.
	/// </summary>
	private List<GameObject> m_effect;

	//스코어
	private int				effect_index;
	private int				effect_Maxindex;
	private List<UILabel>	scoreList = null;

	//스피드업
	private UISprite		speed_sprite = null;

	//Font 텍스트
	private EFFECT_FONT		m_fonttype;
	private UISprite		font_text_sprite = null;

	//이펙트 카메라
	public	Camera			main_camera = null;
	public	Camera			gui_camera = null;


	/// <summary>
	/// Clearing scoreList makes the next Init_Effect look up both the labels and the speed sprite
	/// again; m_effect is kept.
	/// </summary>
	public void Local_Start() {
		BaseGame.effectfont = this.GetComponent<effect_font>();

		//스코어 라벨
		if (scoreList != null) {
			scoreList.Clear();
			scoreList = null;
		}

		//폰트 애니메이션
		if (font_text_sprite != null) {
			font_text_sprite = null;
		}
	}

	public void Init_Effect() {
		//스코어 이펙트(최대 3개 까지)
		effect_index = 0;
		effect_Maxindex = 3;

		if (scoreList == null) {
			scoreList = new List<UILabel>();
			for (int i=0;i<effect_Maxindex;i++) {
				scoreList.Add(GameObject.Find(string.Format("0{0}_font_score", i)).GetComponent<UILabel>());
			}
			
			//스피드 갱신
			speed_sprite = GameObject.Find("20_speed_text").GetComponent<UISprite>();
		}

		//폰트 이펙트
		if (font_text_sprite == null) {
			font_text_sprite = GameObject.Find("10_font_text").GetComponent<UISprite>();
		}

		//주인공 이펙트
		if (m_effect == null) {
			m_effect = new List<GameObject>();
			string[] ch_name = {"cloud_line", "kwangguan_attack", "cloud_line2"};	
		
			for (int i=0;i<ch_name.Length;i++) {
				m_effect.Add(GameObject.Find(ch_name[i]));
			}
		}

		// Resets every popup to hidden. The word call also sets m_fonttype to INIT, so the next
		// word shown always reapplies its sprite name.
		Set_SpeedEffect(false);
		Set_FontEffect(true, Vector3.zero, false);
		Set_ScoreEffect(Vector3.zero, 0, false);
		Set_ChrEffect(CHR_EFFECT.INIT);
	}

	/// <summary>
	/// 스코어 이펙트
	/// </summary>
	/// <param name="_isview">뷰 작동</param>
	public void Set_ScoreEffect(Vector3 _pos, int _score, bool _isview) {
		//점수 이펙트
		if (_isview) {
			// Labels are reused in turn: with three labels, successive calls use 0, 1, 2, 0, so a
			// fourth popup restarts the first label's tweens.
			scoreList[effect_index].text = string.Format("+{0}", _score);

			//이펙트 3d위치를 가지고 카메라에 뷰포트를 계산
			Vector3 myPos = main_camera.WorldToScreenPoint(_pos);
			myPos.x += 100f;
			myPos.y += 50f;
			myPos.z = -0.1f;
			Vector3 calcPos = gui_camera.ScreenToWorldPoint(myPos);
			calcPos.z = 0f;
			scoreList[effect_index].transform.position = calcPos;

			//포지션 애니메이션
			calcPos.y += 5.0f;
			TweenPosition.Begin(scoreList[effect_index].gameObject, 0.5f, calcPos);
			//이팩트
			scoreList[effect_index].alpha = 1.0f;
			TweenAlpha.Begin(scoreList[effect_index].gameObject, 1f, 0f);

			//인덱스 증가
			effect_index++;
			if (effect_index > effect_Maxindex - 1) {
				effect_index = 0;
			}
		}
		else {
			for(int i=0;i<scoreList.Count;i++) {
				scoreList[i].alpha = 0f;
				scoreList[i].transform.position = Vector3.zero;
			}
		}
	}

	public void Set_FontEffect(bool _isgood, Vector3 _pos, bool _isview) {
		// With the quality option off, showing is skipped but hiding still runs.
		if (!SaveLoad.instance.Get_Data().option[(int)OPTION_STATE.QUALITY] && _isview) {
			return;
		}
		
		//폰트 타입 변경
		EFFECT_FONT _type;
		// Random.Range with int bounds excludes the upper bound, so good picks enum value 0 or 1
		// and bad picks 2 or 3.
		if (_isgood) {
			_type = (EFFECT_FONT)UnityEngine.Random.Range(0, 2);
		}
		else {
			_type = (EFFECT_FONT)UnityEngine.Random.Range(2, 4);
		}
		
		if (_isview) {
			// The sprite name is reassigned only when the chosen type differs from the last one
			// shown.
			if (m_fonttype != _type) {
				Set_FontEffect(_type);
				m_fonttype = _type;
			}
			
			//이펙트 3d위치를 가지고 카메라에 뷰포트를 계산
			Vector3 myPos = main_camera.WorldToScreenPoint(_pos);
			myPos.x += 50.0f;
			myPos.y += 50.0f;
			myPos.z = -0.1f;
			Vector3 calcPos = gui_camera.ScreenToWorldPoint(myPos);
			calcPos.z = 0f;
			
			//스케일 애니메이션
			font_text_sprite.transform.localScale = new Vector3(90f, 80f, 1f);
			TweenScale.Begin(font_text_sprite.gameObject, 0.3f, new Vector3(120f, 100f, 1f));

			//이팩트
			font_text_sprite.alpha = 1.0f;
			TweenAlpha.Begin(font_text_sprite.gameObject, 0.3f, 0f);
			
			font_text_sprite.transform.position = calcPos;
		}
		else {
			m_fonttype = EFFECT_FONT.INIT;
			font_text_sprite.alpha = 0f;
			font_text_sprite.transform.position = Vector3.zero;
		}
	}
	private void Set_FontEffect(EFFECT_FONT _type) {
		//폰트 변경
		switch(_type) {
		case EFFECT_FONT.GOOD1:
			font_text_sprite.spriteName = "fx_font_aja";
			break;
		case EFFECT_FONT.GOOD2:
			font_text_sprite.spriteName = "fx_font_yap";
			break;
		case EFFECT_FONT.BAD1:
			font_text_sprite.spriteName = "fx_font_kek";
			break;
		case EFFECT_FONT.BAD2:
			font_text_sprite.spriteName = "fx_font_wuk";
			break;
		}
	}
	
	/// <summary>
	/// 스피드 업데이트 이펙트
	/// </summary>
	/// <param name="_isview">뷰 작동</param>
	public void Set_SpeedEffect(bool _isview) {
		if (_isview) {
			speed_sprite.alpha = 1f;
			TweenAlpha.Begin(speed_sprite.gameObject, 1.5f, 0f);
			// Shown places the banner at y 100 and fades it over 1.5 s; hidden parks it at y 500
			// with zero alpha.
			speed_sprite.transform.localPosition = new Vector3(0, 100, 0);
		}
		else {
			speed_sprite.alpha = 0f;
			speed_sprite.transform.localPosition = new Vector3(0, 500, 0);
		}
	}

	/// <summary>
	/// 캐릭터 효과
	/// </summary>
	/// <param name="_effect">나타내고 싶은 효과</param>
	/// <param name="_isActive">활성화 여부</param>
	public void Set_ChrEachEffect(CHR_EFFECT _effect, bool _isActive) {
		//캐릭터용
		if (m_effect != null) {
			// Toggles one object directly without updating m_saveEffect or m_isActiveEffect, so
			// Set_ChrEffect does not track it.
			m_effect[(int)_effect].SetActive(_isActive);
		}
	}

	/// <summary>
	/// Needs Init_Effect to have filled m_effect before any call.
	/// </summary>
	public void Set_ChrEffect(CHR_EFFECT _effect) {
		switch(_effect) {
		case CHR_EFFECT.INIT:
			for(int i=0;i<m_effect.Count; i++) {
				m_effect[i].SetActive(false);
			}
			m_isActiveEffect = false;
			break;
		case CHR_EFFECT.NULL:
			// Hides the remembered effect only if one is marked active.
			if (m_isActiveEffect && (int)m_saveEffect > -1) {
				m_effect[(int)m_saveEffect].SetActive(false);
			}
			m_isActiveEffect = false;
			return;
		default:
			// Example: with 1 active, a call with 2 hides index 1 and shows index 2; a second call
			// with 2 toggles nothing.
			if (_effect != m_saveEffect || !m_isActiveEffect) {
				if (m_isActiveEffect && (int)m_saveEffect > -1) {
					m_effect[(int)m_saveEffect].SetActive(false);
				}
				m_effect[(int)_effect].SetActive(true);
			}
			m_saveEffect = _effect;
			m_isActiveEffect = true;
			break;
		}
	}
}
