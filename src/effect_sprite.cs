/*
 * Plays sprite animations for persistent effects held in Effect_Fixed, and for one-shot hit, item,
 * skill and trap bursts drawn from a pool of prefab instances built on first use. Other code
 * reaches the component through Instance, which finds it in the scene on first use. Set_Effect
 * offsets the requested position by effect type and depth, hands a pool slot to View_Effect, and
 * advances a round-robin index. The completion callback then moves the slot back to
 * Board_Control.endPosition. A persistent effect counts as active exactly while its renderer is
 * enabled, which is what Get_FixedEffect reports.
 */
using UnityEngine;
using System.Collections.Generic;

public class effect_sprite : MonoBehaviour {
	//고정 효과 갯수(방패, 마그넷)
	public GameObject 		Effect_Prefabs;
	/// <summary>
	/// Indexed by the int value of FIXED_EFFEC.
	/// </summary>
	public tk2dSpriteAnimator[] Effect_Fixed;
	
	//게임 이펙트 변수(인스턴스)
	private int				gameeffect_index;
	private int				gameeffect_Maxindex;
	private List<tk2dSpriteAnimator>	gameeffectEmptyList = null;

	/// <summary>
	/// Cached after the first FindObjectOfType; it stays null if no instance exists in the scene.
	/// </summary>
	private static effect_sprite _instance;
	public static effect_sprite Instance {
		get {
	
			if (_instance == null) {
				_instance = GameObject.FindObjectOfType(typeof(effect_sprite)) as effect_sprite;
			}
			
			return _instance;
		}
	}
	
	public void Init_FixedEffect() {
		// Covers indices 1 to 5 and switches each off. The FLY effect is tinted cyan for MUNA and
		// white otherwise.
		for (int i=1;i<6;i++) {
			Set_FixedEffect((FIXED_EFFEC)i, false);
			if (i == (int)FIXED_EFFEC.FLY) {
				if (BaseGame.sel_chr == (int)CHR_TYPE.MUNA) {
					Effect_Fixed[i].Sprite.color = Color.cyan;
				}
				else {
					Effect_Fixed[i].Sprite.color = Color.white;
				}
			}
		}
	}
	
	/// <summary>
	/// 고정 이펙트 설정(지속형)
	/// </summary>
	/// <param name="_effect">이펙트 형태</param>
	/// <param name="_isActive">뷰 여부</param>
	public void Set_FixedEffect(FIXED_EFFEC _effect, bool _isActive) {
		switch (_effect) {
		case FIXED_EFFEC.SKILL_HAND1:
			// SKILL_HAND2 has no case of its own: while SKILL_HAND1 is active, iTween moves it
			// ping-pong along local x, and it stops together with SKILL_HAND1.
			if (_isActive) {
				Effect_Fixed[(int)_effect].Play();				//이펙트			
				iTween.MoveTo(Effect_Fixed[(int)FIXED_EFFEC.SKILL_HAND2].gameObject, iTween.Hash("x", 0.27f, "time", 0.26f, "isLocal", true, "easeType", iTween.EaseType.easeInOutQuad, "looptype", "pingPong"));
			}	
			else {
				Effect_Fixed[(int)_effect].Stop();
				iTween.Stop(Effect_Fixed[(int)FIXED_EFFEC.SKILL_HAND2].gameObject);
			}
			Effect_Fixed[(int)_effect].renderer.enabled = _isActive;
			Effect_Fixed[(int)FIXED_EFFEC.SKILL_HAND2].renderer.enabled = _isActive;
			break;
		case FIXED_EFFEC.FEVER:
		case FIXED_EFFEC.MAGNET:
		case FIXED_EFFEC.SHIELD:
		case FIXED_EFFEC.FLY:
		if (_isActive) {
				Effect_Fixed[(int)_effect].Play();				//이펙트
			}
			else {
				Effect_Fixed[(int)_effect].Stop();
			}
			Effect_Fixed[(int)_effect].renderer.enabled = _isActive;
			break;
		}
	}

	/// <summary>
	/// 이펙트 상태 체크(지속형)
	/// </summary>
	public bool Get_FixedEffect(FIXED_EFFEC _effect) {
		return Effect_Fixed[(int)_effect].renderer.enabled;
	}

	/// <summary>
	/// 이펙트 인스턴스 생성
	/// </summary>
	private void Instantiate_Effect(int _index) {
		// Add appends, so _index must equal the current list count for the lookup below to reach
		// the new instance.
		GameObject temp = Instantiate(Effect_Prefabs) as GameObject;
		gameeffectEmptyList.Add(temp.GetComponent<tk2dSpriteAnimator>());
		gameeffectEmptyList[_index].transform.parent = this.gameObject.transform;
	}

	/// <summary>
	/// 이펙트 작동 설정(배경 전용)
	/// </summary>
	public void Set_Effect(EFFECT_BLOCK _effecttype, Vector3 _pos, bool _isview) {
		// With the quality option off nothing runs, including the hide branch, and the pool is
		// never built.
		if (!SaveLoad.instance.Get_Data().option[(int)OPTION_STATE.QUALITY]) {
			return;
		}
		
		//인스턴스 처리
		if (gameeffectEmptyList == null) {
			gameeffectEmptyList = new List<tk2dSpriteAnimator>();
			gameeffect_index = 0;
			gameeffect_Maxindex = 13;
			gameeffectEmptyList.Clear();
			for (int i=0;i<gameeffect_Maxindex;i++) {
				Instantiate_Effect(i);
				gameeffectEmptyList[i].transform.localPosition = Board_Control.endPosition;	
			}
		}
		
		bool _isforward = true;
		// Positions with z above 3 count as the back layer: they get smaller offsets here and half
		// scale in View_Effect.
		if (_pos.z > 3) {
			_isforward = false;
		}
		if (_isview) {
			//이펙트
			switch (_effecttype) {
			//벽 파괴
			case EFFECT_BLOCK.WALL_NOR:
				// Example: a normal wall hit at (1, 0, 2) is forward, so it plays at (1, -0.3,
				// 1.9).
				_pos = new Vector3(_pos.x, _pos.y, _pos.z - 0.1f);
				if (_isforward) {
					_pos.y += -0.3f;
				}
				else {
					_pos.y += -0.1f;
				}
				View_Effect(gameeffect_index, _pos, _isforward, "normal_hit");
				break;
		
			case EFFECT_BLOCK.WALL_FEVER:
				if (_isforward) {
					_pos = new Vector3(_pos.x + 0.3f, _pos.y - 0.3f, _pos.z - 0.1f);
				}
				else {
					_pos = new Vector3(_pos.x + 0.1f, _pos.y - 0.1f, _pos.z - 0.1f);
				}
				View_Effect(gameeffect_index, _pos, _isforward, "fever_hit");
				break;
		
			case EFFECT_BLOCK.WALL_DUST:
				if (_isforward) {
					_pos = new Vector3(_pos.x + 0.2f, _pos.y - 0.5f, _pos.z + 0.01f);
				}
				else {
					_pos = new Vector3(_pos.x + 0.15f, _pos.y - 0.2f, _pos.z + 0.01f);
				}
				View_Effect(gameeffect_index, _pos, _isforward, "hit_dust");
				break;

			//아이템 획득
			case EFFECT_BLOCK.ITEM_NOR:
				_pos = new Vector3(_pos.x, _pos.y, _pos.z - 0.01f);	
				View_Effect(gameeffect_index, _pos, _isforward, "get_item");
				break;
					
			case EFFECT_BLOCK.ITEM_COIN:
				_pos = new Vector3(_pos.x, _pos.y, _pos.z - 0.01f);	
				View_Effect(gameeffect_index, _pos, _isforward, "get_coin");
				break;
					
			case EFFECT_BLOCK.ITEM_HP:
				_pos = new Vector3(_pos.x, _pos.y, _pos.z - 0.01f);	
				View_Effect(gameeffect_index, _pos, _isforward, "hp");
				break;
				
			case EFFECT_BLOCK.ITEM_JUMP:
				_pos = new Vector3(_pos.x, _pos.y, _pos.z - 0.01f);	
				View_Effect(gameeffect_index, _pos, _isforward, "item_jump");
				break;


			//스킬
			case EFFECT_BLOCK.SKILL_WARP:
				_pos = new Vector3(_pos.x, _pos.y, _pos.z - 0.01f);	
				View_Effect(gameeffect_index, _pos, _isforward, "warp");
				break;

			//함정
			case EFFECT_BLOCK.TRAP_BOOM:
				_pos = new Vector3(_pos.x, _pos.y - 0.2f, _pos.z - 0.01f);	
				View_Effect(gameeffect_index, _pos, _isforward, "bomb");
				break;

			case EFFECT_BLOCK.SPECIAL_JUMP:
				_pos = new Vector3(_pos.x, _pos.y, _pos.z + 0.01f);	
				View_Effect(gameeffect_index, _pos, _isforward, "special_jump");
				break;
			}

			//인덱스 증가
			gameeffect_index++;
			if (gameeffect_index > gameeffect_Maxindex - 1) {
				gameeffect_index = 0;
			}
		}
		else {
			// Hiding parks every slot without stopping its animation.
			for(int i=0;i<gameeffectEmptyList.Count; i++) {
				gameeffectEmptyList[i].transform.localPosition = Board_Control.endPosition;
			}
		}
	}

	/// <summary>
	/// 비주얼 효과
	/// </summary>
	private void View_Effect(int _index, Vector3 _pos, bool _isforward, string _playname) {
		gameeffectEmptyList[_index].transform.position = _pos;
		if (_isforward) {
			gameeffectEmptyList[_index].transform.localScale = Vector3.one;	
		}
		else {
			gameeffectEmptyList[_index].transform.localScale = new Vector3(0.5f, 0.5f, 1.0f);	
		}
		gameeffectEmptyList[_index].Play(_playname);
		// The callback clears itself, so each slot is parked once per play.
		gameeffectEmptyList[_index].AnimationCompleted = EffectAni_CompleteDelegate;
	}

	/// <summary>
	/// 이펙트 사라짐
	/// </summary>
	void EffectAni_CompleteDelegate(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clipId) {
		sprite.AnimationCompleted = null;
		sprite.transform.position = Board_Control.endPosition;
	}
}
