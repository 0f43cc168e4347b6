/*
 * Runs the player character of a side-scrolling runner as a state machine. Change_ChrState sets
 * the animation, scroll speed (BaseGame.gamespeed), parenting and side effects for each state.
 * FixedUpdate reads the jump flag set by the Action_Jump_* handlers, advances states from the game
 * state and from finished one-shot animations, then moves the body along the road by raycast.
 * LateUpdate ticks the magnet, skill, pet bonus, timed shield and energy timers. Collisions come
 * through the bone animation's trigger delegate, which deals damage or collects pickups. Much
 * state is shared through static BaseGame fields, and Init_Chr with _isSetUi true must run before
 * play, since it fills the transforms, warning sprites and skill arrays used here.
 */
using UnityEngine;
using System.Collections.Generic;
using SmoothMoves;
using System;

public class chr_script : MonoBehaviour {
	/*------------------------------------------------------------------
	*  BaseCode
	*    캐릭터 제작 Script
	*  
	* 
	*/

	FEVER_TYPE m_fevertype;
	/// <summary>
	/// Picks which banner Set_Fever shows when a fever starts; outside the tutorial Set_Fever sets
	/// it back to NOMAL after use, so it must be set before entering FEVER_START.
	/// </summary>
	FEVER_TYPE Fever_Effect { get { return m_fevertype; } set { m_fevertype = value; } }

	// 캐릭터 기본 동작
	JUMP_STATE m_jumpstate;

	public CHR_STATE m_state;
	public CHR_STATE Chr_State { get { return m_state; } set { m_state = value; } }


	// Transform
	Transform myTransform;
	// 캐릭터 부모 오브젝트
	Transform Chr_Parent;
	// 펫 부모 오브젝트
	Transform Pet_Parent;

	// 캐릭터 타격 파워 상태
	bool m_isPower;

	bool m_isjumpPress;

	/// <summary>
	/// Jump stay added on each fixed step while running or attacking with the jump button up;
	/// recomputed on every entry to RUN.
	/// </summary>
	float m_jumpstay_plus = 0.1f;


	// 캐릭터 위치
	Vector3 start_pos = Vector3.zero;
	public Vector3 Get_Position () {
		// Caches the transform lazily so this works even before Init_Chr has assigned myTransform.
		if (myTransform == null) {
			myTransform = transform;
		}
		return myTransform.position;
	}




	// power setting
	public bool Chr_Power { get { return m_isPower; } set { m_isPower = value; } }

	// no damage setting
	public bool Chr_Invincible { get { return m_isInvincible; } set { m_isInvincible = value; } }

	// Skill All에서 캐릭터가 공격하지 않는 오브젝트 처리
	public bool Get_PowerFull () {
		// Stronger check than Get_Power: a plain punch or kick (Chr_Power) does not count, so
		// canon bombs and pedal balls hurt unless invincible or an attack skill is running.
		if (Chr_Invincible || m_isAutoAttack) {
			return true;
		}
		return false;
	}

	// Skill All에서 캐릭터가 공격하지 않는 오브젝트 처리(1단계 기능으로 처리가 안되는 것들)
	public bool Get_Power () {
		// True during a punch or kick as well as when invincible or auto-attacking; most damage
		// objects are ignored while this holds.
		if (Chr_Power || Chr_Invincible || m_isAutoAttack) {
			return true;
		}
		return false;
	}








	// 진행속도
	public float m_gamespeed = 0.25f;
	/// <summary>
	/// Base scroll speed; callers scale it (0.7 punch, 0.6 crash, 1.5 fever ride, 2 warp) before
	/// writing BaseGame.gamespeed. In ENDLESS mode only the total score band matters, e.g. score
	/// 12000 gives 0.25 * 1.18 = 0.295. Otherwise speed level 2 gives 0.25 * 1.05 = 0.2625, plus
	/// 0.0001 per character speed item level, then times 0.8 on the back layer. The setter changes
	/// only the base value.
	/// </summary>
	public float Chr_Speed
	{
		get {
			float _gamespeed = 0f;
			if (BaseGame.game_type == GAME_TYPE.ENDLESS) {
				if (Util_Game.Get_TotalScore() < 3000) {
					_gamespeed = m_gamespeed * 1.08f;
				} else if (Util_Game.Get_TotalScore() < 10000) {
					_gamespeed = m_gamespeed * 1.12f;
				} else if (Util_Game.Get_TotalScore() < 15000) {
					_gamespeed = m_gamespeed * 1.18f;
				} else if (Util_Game.Get_TotalScore() < 20000) {
					_gamespeed = m_gamespeed * 1.18f;
				} else if (Util_Game.Get_TotalScore() < 30000) {
					_gamespeed = m_gamespeed * 1.30f;
				} else if (Util_Game.Get_TotalScore() < 50000) {
					_gamespeed = m_gamespeed * 1.30f;
				} else if (Util_Game.Get_TotalScore() < 80000) {
					_gamespeed = m_gamespeed * 1.50f;
				} else {
					_gamespeed = m_gamespeed * 1.50f;
				}
				return _gamespeed;
			}

			_gamespeed = 0;
			int _chr_speedlv = Util_Game.Get_ChrItemlevel (BaseGame.sel_chr, 3);

			if (BaseGame.gamespeed_level < 5) {
				_gamespeed = m_gamespeed * (1f + BaseGame.gamespeed_level * 0.025f);
			} else {
				_gamespeed = m_gamespeed * 1.15f;
			}
			_gamespeed += _chr_speedlv * 0.0001f;
	
			if (!BaseGame.forwordlayer) {
				_gamespeed *= 0.8f;
			}

			return _gamespeed;
        } 
		set { m_gamespeed = value; }
	}

	/// <summary>
	/// Seconds of fever accumulated toward the next pet bonus tick; Set_Fever resets it.
	/// </summary>
	float pet_value_count;
	/// <summary>
	/// Seconds accumulated toward BOKA's next health regeneration.
	/// </summary>
	float hp_plus_Delay;

	// swap 상태 부유상태
	public bool m_isfly;

	/// <summary>
	/// Backing field for Chr_Invincible.
	/// </summary>
	public bool m_isInvincible;

	/// <summary>
	/// Only JUNSU gets a multi-jump allowance; with max 2, the first jump makes the count 1,
	/// release arms READY because 1 &lt; 2, and a second air jump makes it 2, after which release
	/// no longer arms it. Others have max 0, so release never arms one.
	/// </summary>
	void Init_MultyJump () {
		m_multyjumpcnt = 0;
		m_multyjumpMax = 0;
		this.Set_MultyJumpState (JUMP_MULTYSTATE.INIT);

		if (BaseGame.sel_chr == (int)CHR_TYPE.JUNSU) {
			m_multyjumpMax = 2;
		}
	}

	void Plus_MultyJumpCnt (int _cnt) {
		m_multyjumpcnt += _cnt;
	}

	void Set_MultyJumpState (JUMP_MULTYSTATE _state) {
		m_multyjumpstate = _state;
	}

    // 캐릭터 초기화
	public void Init_Chr(bool _isSetUi) {
		// Resets the state for a new run. start_pos is captured on the first call and restored on
		// later calls; a start exactly at the origin counts as not yet captured.
		Init_MultyJump ();
		BaseGame.isjumpPress = false;

		BaseGame.forwordlayer = true;
		BaseGame.isRevival=false;
		Chr_Power = false;

        myTransform = transform;
        myTransform.localScale = Vector3.one;

		if (start_pos == Vector3.zero) {
			start_pos = new Vector3 (myTransform.position.x, myTransform.position.y, myTransform.position.z);
		} else {
			myTransform.position = start_pos;
		}

		if (_isSetUi) {
			// gauge 연출
			if (m_enurge_waring == null) {
				m_enurge_waring = new UISprite[3];
				m_enurge_waring [0] = GameObject.Find ("game_gauge_main_fx1").GetComponent<UISprite> ();
				m_enurge_waring [1] = GameObject.Find ("game_gauge_main_fx2").GetComponent<UISprite> ();
				m_enurge_waring [2] = GameObject.Find ("game_gauge_main_fx3").GetComponent<UISprite> ();

				// 충돌 이벤트
				hero_animation.RegisterColliderTriggerDelegate (this.Chr_CollderTriggerEvent);
			}

			if (Pet_Parent == null) {
				Chr_Parent = GameObject.Find ("Chr_Control").GetComponent<Transform> ();
				Pet_Parent = GameObject.Find ("pivot").GetComponent<Transform> ();
			}

			// 능력 초기화
			m_chrlevel = Util_Game.Get_Chrlevel (BaseGame.sel_chr);
			// Health maximum comes from the selected character and its level, and the run starts
			// at full health.
			m_energe_Max = Util_Game.Get_ChrHp(BaseGame.sel_chr, m_chrlevel);
			m_energe = m_energe_Max;
			BaseGame.gameui.Update_EnergeGauge (m_energe, m_energe_Max);

			Set_EnergyWaring (false);

			// 점프력
			Init_JumpStatyMax ();
			m_jumpstay = m_jumpstay_Max;
			BaseGame.gameui.Update_JumpStay (m_jumpstay, m_jumpstay_Max);

			// An owned damage item gives a permanent ITEM shield; NONE clears the item selection
			// flag as well.
			if(Util_Game.Check_SelItem ((int)GAME_ITEM.DAMAGA))
				this.Set_Shild (SHILD_TYPE.ITEM, 0);
			else
				this.Set_Shild (SHILD_TYPE.NONE, 0);
		}

		m_isDragonItem = false;
		// The dragon pet grants one revival, consumed in DIE_IDLE.
		if (BaseGame.sel_pet == PET_TYPE.DRAGONE) {
			m_isDragonItem = true;
		}

		// 플레이어 캐릭터 생명
		m_chr_life = 1;
		this.Set_ChrPosition (false);

		// BoxCollider 초기화------------------------------------------------------------
		if (BaseGame.sel_chr == (int)CHR_TYPE.ARYO) {
			magnet_collider.center = new Vector3 (0.56f + (m_chrlevel * 0.024f), 0.0f, 0.0f);
			magnet_collider.size = new Vector3 (2.0f + (m_chrlevel * 0.07f), 1.0f + (m_chrlevel * 0.1f), 0.5f);
			this.Set_Magnet (true);
		} else {
			magnet_collider.center = new Vector3 (0.56f, 0.33f, 0.0f);
			magnet_collider.size = new Vector3 (2.0f, 1.0f, 0.4f);
			this.Set_Magnet (false);
		}

		if (m_chrSkill == null) {
			// Allocated before Set_ActiveChrSkill(INIT) fills durations; INIT repeats the null
			// check.
			m_chrSkill = new bool[4];
			m_Time_ChrSkill = new float[4];
			m_TimeMax_ChrSkill = new float[4];
		}
		this.Set_ActiveChrSkill (CHR_SKILL.INIT, false);

		// 펫 추가
		gamepet.Set_Pet (BaseGame.sel_pet);
		int _pet_level = Util_Game.Get_PetLevel ((int)BaseGame.sel_pet);
        // Ability id is the pet type plus 700. The value is used as a percent for HAK and TIGER
        // ticks and for dragon revival, and as shield seconds for CROCODILE.
        m_petvalue = Util_Game.Get_Ability((int)BaseGame.sel_pet + 700, _pet_level);

		// 캐릭터 아이탬
		Util_Chr.Set_ChrItem (hero_animation);

		this.Change_ChrState (CHR_STATE.READY_IDLE);	
		// Plays idle even when Change_ChrState returned early because the game is paused or ended.
		hero_animation.Play (Get_AniName (CHR_STATE.READY_IDLE));
		daymission = Game_Mgmt.instance;
	}
	
	// 캐릭터스킬의 활성여부
	public bool Get_chrSkill (int _index) {
		// Index must be 0 to 3, and the array exists only after Init_Chr.
		return m_chrSkill [_index];
	}

	// 캐릭터 상태에 따른 변화
	public void Change_ChrState (CHR_STATE _state) {
		// While paused or ended every transition is dropped, including death from Change_Energe.
		if (BaseGame.isPause || BaseGame.isGameEnd) {
			return;
		}

		// Once a jump warp starts, only its second half is accepted, so landing or running cannot
		// cut the warp animation short.
		if (m_state == CHR_STATE.JUMP_WARP1) {
			if (_state != CHR_STATE.JUMP_WARP2) {
				return;
			}
		}
			
		m_state = _state;
		// DIE_IDLE keeps the last pose of the die clip instead of starting a new clip.
		if (_state != CHR_STATE.DIE_IDLE)
			hero_animation.Play (Get_AniName (_state));

		switch (_state) {
		case CHR_STATE.IDLE:
			break;
		case CHR_STATE.READY_IDLE:
			this.Set_Fever (false);
			// Stops scrolling and puts the body back under the character parent with the layer
			// scale.
			BaseGame.gamespeed = 0;

			myTransform.parent = Chr_Parent;
			myTransform.localRotation = Quaternion.Euler (Vector3.zero);
			myTransform.localScale = Util_Game.Get_ChrScale (BaseGame.forwordlayer, m_chrSkill [(int)CHR_SKILL.BIG]);
			break;
		case CHR_STATE.READY:
			BaseGame.gamespeed = 0;
			camera_script.instance.Change_State (CAMERA_STATE.ZOOM_OUT);
			break;

		case CHR_STATE.PUNCH1:
		case CHR_STATE.PUNCH2:
		case CHR_STATE.KICK:
			Chr_Power = true;
			// Attacks slow scrolling to 70% and cost 0.2 energy in the main game, unless item 1 is
			// selected or BIG is active.
			BaseGame.gamespeed = Chr_Speed * 0.7f;

			if (Application.loadedLevelName == Scene_Type.Game_Main.ToString() && BaseGame.game_state == GAME_STATE.GAME) {
				if(!Util_Game.Check_SelItem(1) && !m_chrSkill[(int)CHR_SKILL.BIG]) {
					this.Change_Energe(-0.2f);
				}
			}

			break;

		case CHR_STATE.SKILL_WIDEPUNCH:
			Set_ActiveChrSkill (CHR_SKILL.NEAR_ATTACK, true);
			break;

			// 달리기
		case CHR_STATE.RUN:
			// A pending item 6 starts a fever on the first RUN entry; clearing the selection keeps
			// later RUN entries from triggering it again.
			if (Util_Game.Check_SelItem (6)) {
				Game_Mgmt.instance.Fever_StartGame (15);
				Util_Game.Set_SelItem (6, false);
			}


			Check_SpeedUp ();

			BaseGame.effectfont.Set_ChrEffect (CHR_EFFECT.NULL);

			Chr_Power = false;
			BaseGame.gamespeed = Chr_Speed;

			// jumpstay 회복량 지속능력지만 저 레벨만 반영 고정하여 표현 처리
			int _jumpSet = Util_Game.Get_ChrItemlevel (BaseGame.sel_chr, 1);
			// e.g. item level 10 gives 0.11 per step, and MUNA at level 4 scales that by 1.4 to
			// 0.154.
			m_jumpstay_plus = 0.1f + (0.001f * _jumpSet);
			if( BaseGame.sel_chr == (int)CHR_TYPE.MUNA)
				m_jumpstay_plus *= (1.2f + m_chrlevel * 0.05f);

			// Entering RUN sets the jump phase to INIT, which is what ends the airborne branch of
			// Process_ChrMove.
			this.Set_JumpathData (JUMP_STATE.INIT);

			Init_MultyJump ();
			break;

			// 죽음
		case CHR_STATE.DIE:
			gamepet.m_isRewardFever = false;
			// With a dragon charge or continue item, death only stops scrolling and DIE_IDLE
			// spends the charge. A last-fever item is spent at once: life becomes -1 and the
			// character goes straight into a full fever. Otherwise a normal death shakes the
			// camera.
			if (BaseGame.sel_pet == PET_TYPE.DRAGONE && m_isDragonItem) {
				BaseGame.gamespeed = 0f;
			} else if (Util_Game.Check_SelItem ((int)GAME_ITEM.CONTINUE)) {
				BaseGame.gamespeed = 0f;
			} else if (Util_Game.Check_SelItem ((int)GAME_ITEM.LASTFEVER)) {
				BaseGame.gamespeed = 0f;
				m_chr_life = -1;
				this.Fever_Effect = FEVER_TYPE.LAST_FEVER;
				// This nested call leaves m_state at FEVER_START, so the finished die animation
				// never leads to DIE_IDLE on this path.
				this.Change_ChrState (CHR_STATE.FEVER_START);
				Game_Mgmt.instance.Set_FeverValue (BaseGame.fever_cntMax);
				Util_Game.Set_SelItem ((int)GAME_ITEM.LASTFEVER, false);

				BaseGame.gameui.Init_UiGameItem();
                Data_NetWork.Instance.menuitem_buy[(int)GAME_ITEM.LASTFEVER]--;
            } else {
				BaseGame.effectfont.Set_ChrEffect (CHR_EFFECT.INIT);
				BaseGame.gamespeed = 0f;
				Chr_Power = false;
				this.Set_JumpathData (JUMP_STATE.INIT);

				camera_script.instance.Set_Shake (CAMERA_STATE.SHAKE_BIG);
			}

			// Every death branch clears all skills and their colliders.
			this.Set_ActiveChrSkill (CHR_SKILL.INIT, false);

			break;
		case CHR_STATE.DIE_IDLE:
			// Reached when the die animation ends. Revival is tried in order: dragon charge,
			// continue item, then the revival offer (or a tutorial reset) when none was used yet;
			// once BaseGame.isRevival is set the magnet is turned off before the same GAME_REVIVAL
			// state.
			gamepet.m_isRewardFever = false;

			if (BaseGame.sel_pet == PET_TYPE.DRAGONE && m_isDragonItem) {
				this.Fever_Effect = FEVER_TYPE.DRAGON_FEVER;
                // The dragon restores m_petvalue percent of health through a fever revival.
                this.Set_Revival(m_petvalue * 0.01f);

                m_isDragonItem = false;
			} else if (Util_Game.Check_SelItem ((int)GAME_ITEM.CONTINUE)) {
				this.Fever_Effect = FEVER_TYPE.CONTINUE_FEVER;
				this.Set_Revival (0.5f);
				Util_Game.Set_SelItem ((int)GAME_ITEM.CONTINUE, false);

                BaseGame.gameui.Init_UiGameItem ();
                Data_NetWork.Instance.menuitem_buy[(int)GAME_ITEM.CONTINUE]--;
            } else if(!BaseGame.isRevival) {
				if (Application.loadedLevelName == Scene_Type.Game_Tutorial.ToString ()) {
					BaseGame.tutorialcontrol.DeathReset ();
				} else {
					BaseGame.gamecontrol.Change_GameState (GAME_STATE.GAME_REVIVAL);
				}
			} else {
				this.Set_Magnet (false);
				BaseGame.gamecontrol.Change_GameState (GAME_STATE.GAME_REVIVAL);
			}

			break;

		case CHR_STATE.JUMP_UP:
			// Counts the jump, gives upward force, uses one multi-jump and marks it ACTION so a
			// held button cannot jump again until release.
			if (Game_Mgmt.instance != null) {
				Game_Mgmt.instance.Plus_Count (MCOUNT_TYPE.JUMP, 1);
			}

			BaseGame.sound.Play_MultySound (Re_Sound.EFF_JUMP);

			Chr_Power = false;
			this.Set_JumpathData (JUMP_STATE.UP);
			Plus_MultyJumpCnt (1);
			Set_MultyJumpState (JUMP_MULTYSTATE.ACTION);

            if (BaseGame.sel_chr == (int)CHR_TYPE.JUNSU)
            {
                effect_sprite.Instance.Set_Effect(EFFECT_BLOCK.SPECIAL_JUMP, myTransform.position, true);
            }

			break;
		case CHR_STATE.JUMP_LAND:
			Chr_Power = false;
			this.Set_JumpathData (JUMP_STATE.DOWN);
			break;
		case CHR_STATE.CRASH:
			Chr_Power = false;
			// A crash slows scrolling to 60%; in the air it also switches to falling.
			BaseGame.gamespeed = Chr_Speed * 0.6f;
			if (m_jumpstate != JUMP_STATE.INIT) {
				this.Set_JumpathData (JUMP_STATE.DOWN);			
			}

			camera_script.instance.Set_Shake(CAMERA_STATE.SHAKE_SMALL);

			break;

		case CHR_STATE.FEVER_START:
			// Fever start hands off to FEVER_MOVE when its animation ends (Check_AnimationState).
			this.Set_Fever (true);
            	
			gamepet.Change_State (PET_STATE.APPEAR);

			Game_Mgmt.instance.Plus_Count (MCOUNT_TYPE.FEVER, 1);
			break;

			//움직이기
		case CHR_STATE.FEVER_MOVE:
			Check_SpeedUp ();

			// The parent check makes the ride setup run once per fever, since FEVER_WARP2
			// re-enters FEVER_MOVE while already on the pet. The attack collider shape depends on
			// the pet.
			if (this.myTransform.parent != Pet_Parent) {
				this.power_collider.enabled = true;
				if (BaseGame.sel_pet == PET_TYPE.HAK) {
					this.power_collider.center = new Vector3 (0.3f, -0.22f, 0.0f);
					this.power_collider.size = new Vector3 (0.3f, 0.9f, 0.4f);
				} else if (BaseGame.sel_pet == PET_TYPE.TIGER) {
					this.power_collider.center = new Vector3 (0.26f, -0.22f, 0.0f);
					this.power_collider.size = new Vector3 (0.18f, 0.9f, 0.4f);
				} else {
					this.power_collider.center = new Vector3 (0.28f, -0.33f, 0.0f);
					this.power_collider.size = new Vector3 (0.13f, 0.9f, 0.4f);
				}

				BaseGame.gamespeed = Chr_Speed * 1.5f;

				gamepet.Change_State (PET_STATE.MOVE);

				myTransform.parent = Pet_Parent;
				myTransform.localPosition = new Vector3 (0, 0.2f, 0);

				// Stops any running BIG scale tween so the forced scale is not overwritten.
				iTween.Stop (this.gameObject);
				myTransform.localScale = Util_Game.Get_ChrScale (true, m_chrSkill[(int)CHR_SKILL.BIG]);

				effect_sprite.Instance.Set_FixedEffect (FIXED_EFFEC.FEVER, true);
			}

			break;
			// 페버 해제
		case CHR_STATE.FIVER_END:
			// Ends the fever, sends the helper of the current layer, restores collider, speed,
			// parent and scale, then either repositions after a last-fever revival or grants a
			// timed shield (m_petvalue seconds for CROCODILE, else 3).
			this.Set_Fever (false);

			if (BaseGame.forwordlayer) {
				if (helpCloud) {
					helpCloud.HelpKungfuBird ();
				}
			} else {
				if (helpCloudBack) {
					helpCloudBack.HelpKungfuBird ();
				}
			}

			this.power_collider.enabled = false;
			this.power_collider.center = new Vector3 (0.4f, 0.2f, 0.0f);

			BaseGame.gamespeed = Chr_Speed;

			myTransform.parent = Chr_Parent;
			myTransform.localRotation = Quaternion.Euler (Vector3.zero);

			iTween.Stop (this.gameObject);
			myTransform.localScale = Util_Game.Get_ChrScale (BaseGame.forwordlayer, m_chrSkill[(int)CHR_SKILL.BIG]);


			if (m_chr_life < 0) {
				this.Set_ChrPosition (true);
			} else {
				if (BaseGame.sel_pet == PET_TYPE.CROCODILE) {
					this.Set_Shild (SHILD_TYPE.TIME, m_petvalue);
				} else {
					this.Set_Shild (SHILD_TYPE.TIME, 3);
				}
			}

			gamepet.Change_State (PET_STATE.INACTIVE);

			Init_MultyJump ();
			// Leaves the pet by jumping, with the multi-jump allowance reset first; it also
			// refills 20% of jump stay below.
			this.Change_ChrState (CHR_STATE.JUMP_UP);

			effect_sprite.Instance.Set_FixedEffect (FIXED_EFFEC.FEVER, false);

			this.Change_JumpStay (this.Get_JumpStayMax() * 0.2f);
			break;
			// Animation
		case CHR_STATE.FEVER_WARP1:
			break;
		case CHR_STATE.FEVER_WARP2:
			// A fever warp swaps the front and back layers and scrolls at double speed.
			BaseGame.forwordlayer = BaseGame.forwordlayer ? false : true;
			BaseGame.gamespeed = Chr_Speed * 2;
			gamepet.Change_State (PET_STATE.WARP);

			if (Game_Mgmt.instance != null) {
				Game_Mgmt.instance.Plus_Count (MCOUNT_TYPE.WARP, 1);
			}
			break;
		case CHR_STATE.JUMP_WARP1:
			Chr_Power = false;
			effect_sprite.Instance.Set_Effect (EFFECT_BLOCK.SKILL_WARP, myTransform.position, true);

			BaseGame.sound.Play_MultySound (Re_Sound.EFF_WARF);
			break;
		case CHR_STATE.JUMP_WARP2:
			Chr_Power = false;
			effect_sprite.Instance.Set_Effect (EFFECT_BLOCK.SKILL_WARP, myTransform.position, true);
			// Swaps layers, replaces the body, zooms the camera to match the layer, rescales, and
			// gives a 0.7 second shield.
			BaseGame.forwordlayer = BaseGame.forwordlayer ? false : true;

			// 캐릭터 위치
			if (m_chr_life < 0) {
				this.Set_ChrPosition (true);
			} else {
				this.Set_ChrPosition (false);
			}

			if (BaseGame.forwordlayer) {
				camera_script.instance.Change_State (CAMERA_STATE.ZOOM_OUT);
			} else {
				camera_script.instance.Change_State (CAMERA_STATE.ZOOM_IN);
			}

			myTransform.localScale = Util_Game.Get_ChrScale (BaseGame.forwordlayer, m_chrSkill [(int)CHR_SKILL.BIG]);

			if (Game_Mgmt.instance != null) {
				Game_Mgmt.instance.Plus_Count (MCOUNT_TYPE.WARP, 1);
			}

			this.Set_Shild (SHILD_TYPE.TIME, 0.7f);

			break;
		}
	}


    /// <summary>
    /// Raises the speed level when the distance count reaches (level + 1) * 50, e.g. 50 from level
    /// 0 and 150 from level 2, up to level 5, and starts meteors if their controller is idle.
    /// Called only on entering RUN or FEVER_MOVE, so at most one level is gained per transition.
    /// </summary>
    void Check_SpeedUp() {
		if (Application.loadedLevelName == Scene_Type.Game_Main.ToString ()) {
			if (BaseGame.gamespeed_level < 5) {
				if (BaseGame.game_count [(int)MCOUNT_TYPE.DISTANCE] >= (BaseGame.gamespeed_level + 1) * 50) {
					BaseGame.gamespeed_level += 1;
					BaseGame.effectfont.Set_SpeedEffect (true);
					if (BaseGame.gamespeed_level > 0) {
						if (BaseGame.meteocontrol.Get_State () == METEOCNT_STATE.INIT) {
							BaseGame.meteocontrol.Start_Meteo ();
						}
					}
				}
			}
		}
    }

    // fever 상태
    void Set_Fever(bool _isActive) {
		// Invincibility follows the fever flag, but stays on while BIG is active.
		BaseGame.isfever = _isActive;
		m_isfly = _isActive;
		this.pet_value_count = 0;

		if (!m_chrSkill [(int)CHR_SKILL.BIG]) {
			this.Chr_Invincible = _isActive;
		} else {
			this.Chr_Invincible = true;
		}

		if (BaseGame.bgcontrol != null) {
			BaseGame.bgcontrol.Set_SkyColor (BaseGame.bgcontrol.Get_SkyIndex (), true);
		}

		if (_isActive) {
			if (Application.loadedLevelName != Scene_Type.Game_Tutorial.ToString()) {
				switch (this.Fever_Effect) {
				case FEVER_TYPE.NOMAL:
					if (gamepet.m_isRewardFever) {
						BaseGame.menuready.Set_Ready (READY_STATE.REWARD_START);
					} else {
						BaseGame.menuready.Set_Ready (READY_STATE.FEVER_START);
					}
					break;
				case FEVER_TYPE.LAST_FEVER:
					BaseGame.menuready.Set_Ready (READY_STATE.LASTFEVER_START);
					break;
				case FEVER_TYPE.CONTINUE_FEVER:
					BaseGame.menuready.Set_Ready (READY_STATE.CONTINUE_START);
					break;
				case FEVER_TYPE.DRAGON_FEVER:
					BaseGame.menuready.Set_Ready (READY_STATE.DRAGON_START);
					break;
				case FEVER_TYPE.SELECT_FEVER:
					BaseGame.menuready.Set_Ready (READY_STATE.SELECT_START);
					break;
				default:
					break;
				}

				Fever_Effect = FEVER_TYPE.NOMAL;
			}
		}
	}

	SHILD_TYPE m_shild;
	float m_Time_shild;
	public void Set_Shild (SHILD_TYPE _type, float _time) {
		// A permanent ITEM shield cannot be replaced by a TIME shield, though NONE or ITEM still
		// apply. The damage item selection flag mirrors whether any shield is up, so the item UI
		// shows it; the collision handler drops any shield on the first damaging hit.
		if (this.m_shild == SHILD_TYPE.ITEM && _type == SHILD_TYPE.TIME) {
			return;
		}

		m_shild = _type;
		switch (this.m_shild) {
		case SHILD_TYPE.NONE:
			m_Time_shild = 0;
			Util_Game.Set_SelItem ((int)GAME_ITEM.DAMAGA, false);
			BaseGame.gameui.Init_UiGameItem ();
			effect_sprite.Instance.Set_FixedEffect (FIXED_EFFEC.SHIELD, false);
			break;

		case SHILD_TYPE.TIME:
			Util_Game.Set_SelItem ((int)GAME_ITEM.DAMAGA, true);
			BaseGame.gameui.Init_UiGameItem ();

			m_Time_shild = _time;
			effect_sprite.Instance.Set_FixedEffect (FIXED_EFFEC.SHIELD, true);
			break;

		case SHILD_TYPE.ITEM:
			m_Time_shild = 0;
			Util_Game.Set_SelItem ((int)GAME_ITEM.DAMAGA, true);
			BaseGame.gameui.Init_UiGameItem ();

			effect_sprite.Instance.Set_FixedEffect (FIXED_EFFEC.SHIELD, true);
			break;
		}
	}

	void Update_TimeShild () {
		// Counts a TIME shield down in LateUpdate and removes it at zero.
		if (m_shild == SHILD_TYPE.TIME) {
			m_Time_shild -= Time.deltaTime;
			if (m_Time_shild <= 0) {
				m_Time_shild = 0;
				this.Set_Shild (SHILD_TYPE.NONE, 0);
			}
		}
	}






    // 캐릭터 위치 초기화
    void Set_ChrPosition(bool _islastitem) {
        // Front layer uses the captured start x and z at height -0.1, one unit nearer in z after a
        // last-fever revival. The back layer keeps the current x and uses fixed height 0.35 with z
        // 4.0 or 4.98.
        if (BaseGame.forwordlayer)
        {
			if (_islastitem) {
				myTransform.position = new Vector3 (start_pos.x, -0.1f, start_pos.z-1);
			} else {
				myTransform.position = new Vector3 (start_pos.x, -0.1f, start_pos.z);
			}
        }
        else
        {
			if (_islastitem) {
				myTransform.position = new Vector3 (myTransform.position.x, 0.35f, 4.0f);
			} else {
				myTransform.position = new Vector3 (myTransform.position.x, 0.35f, 4.98f);
			}
        }
    }

    void Check_ChrState(){
		// Moves from ready idle to ready to run as the game state advances, one step per fixed
		// update.
		switch (m_state) {
		case CHR_STATE.READY_IDLE:	// 시작 ready
			if (BaseGame.game_state == GAME_STATE.GAME_READY) {
				Change_ChrState (CHR_STATE.READY);
			}
			break;
		case CHR_STATE.READY:	// 시작 ready
			if (BaseGame.game_state == GAME_STATE.GAME) {
				Change_ChrState (CHR_STATE.RUN);
			}
			break;
		}
    }

    // animation 체크
    public void Check_AnimationState () {
		// Only one-shot states are watched. When their clip stops, warps advance to their next
		// half, fever start and fever warp lead to the pet ride, death leads to DIE_IDLE, and
		// anything else lands if falling or runs.
		bool _checkAni = false;

		switch (m_state) {
		case CHR_STATE.IDLE:
			break;
		case CHR_STATE.READY:
			break;
		case CHR_STATE.PUNCH1:
		case CHR_STATE.PUNCH2:
		case CHR_STATE.KICK:
		case CHR_STATE.FEVER_START:
		case CHR_STATE.FEVER_WARP1:
		case CHR_STATE.FEVER_WARP2:
		case CHR_STATE.JUMP_WARP1:
		case CHR_STATE.JUMP_WARP2:
		case CHR_STATE.CRASH:
		case CHR_STATE.DIE:
			_checkAni = true;
			break;
		case CHR_STATE.JUMP_UP:
			break;
		case CHR_STATE.JUMP_LAND:
			break;
		case CHR_STATE.SKILL_WIDEPUNCH:
			break;
		}

		if( _checkAni ) {
			string _aniPath = Get_AniName (m_state);
			if (!hero_animation.IsPlaying (_aniPath)) {
				if (m_state == CHR_STATE.JUMP_WARP1) {
					this.Change_ChrState (CHR_STATE.JUMP_WARP2);
				} else if (m_state == CHR_STATE.FEVER_WARP1) {
					this.Change_ChrState (CHR_STATE.FEVER_WARP2);
				} else if (m_state == CHR_STATE.FEVER_WARP2) {
					this.Change_ChrState (CHR_STATE.FEVER_MOVE);
				} else if (m_state == CHR_STATE.FEVER_START) {
					this.Change_ChrState (CHR_STATE.FEVER_MOVE);
				} else if (m_state == CHR_STATE.DIE) {
					this.Change_ChrState (CHR_STATE.DIE_IDLE);
				} else if (m_jumpstate == JUMP_STATE.DOWN || m_jumpstate == JUMP_STATE.SLOW_DOWN) {
					this.Change_ChrState (CHR_STATE.JUMP_LAND);
				} else {
					this.Change_ChrState (CHR_STATE.RUN);
				}
            }
		}
    }

	/// <summary>
	/// Indexed by the integer value of CHR_STATE, so entries must stay in enum order.
	/// </summary>
	string[] ani_name = new string[]{
		"idle_A1",
		"idle_A1",
		"ready_A1",
		"run_A1",
		"punch_A1",
		"punch_A2",
		"kick_A1",
		"jump_warp_A1",
		"ready_A1",
		"jump_normal_A1",
		"jump_warp_A1",
		"jump_warp_A2",
		"jump_normal_A1",
		"jump_land_A1",
		"jump_warp_A1",
		"jump_warp_A2",
		"damage_A1",
		"die_A1",
		"skill_punch_A1"
	};
	string Get_AniName(CHR_STATE _type) {
		// Builds "c" + two-digit character id + "_" + clip, e.g. character 3 gives prefix "c03_".
		// Warp and fever-start clips always come from character 00.
		if (_type == CHR_STATE.JUMP_WARP1
			|| _type == CHR_STATE.JUMP_WARP2
			|| _type == CHR_STATE.FEVER_WARP1
			|| _type == CHR_STATE.FEVER_WARP2
			|| _type == CHR_STATE.FEVER_START) {
			return "c" + (0).ToString ("00") + "_" + ani_name [(int)_type];
		} else {
			return "c" + (BaseGame.sel_chr).ToString ("00") + "_" + ani_name [(int)_type];
		}
	}

    // 점프 기능 입력
    void Set_JumpathData(JUMP_STATE _jumpstate) {
		// Sets the starting vertical force and the per-step gravity for a jump phase. JUNSU's
		// later air jumps get 0.001 more force per level, and the back layer scales both values to
		// 40%. The fly effect shows only while gliding (SLOW_DOWN).
		switch (_jumpstate) {
		case JUMP_STATE.UP:
			if (BaseGame.sel_chr == (int)CHR_TYPE.JUNSU) {
				if (m_multyjumpcnt == 0) {
					m_jumpforce = 0.075f;
				} else {
					m_jumpforce = 0.075f + m_chrlevel * 0.001f;
				}
			} else {
				m_jumpforce = 0.075f;
			}

			if (!BaseGame.forwordlayer) {
				m_jumpforce = m_jumpforce * 0.4f;
			}
			break;
		case JUMP_STATE.INIT:
		case JUMP_STATE.DOWN:
		case JUMP_STATE.SLOW_DOWN:
			m_jumpforce = 0;
			break;
		default:
			break;
		}

		if (_jumpstate == JUMP_STATE.SLOW_DOWN) {
			if (!effect_sprite.Instance.Get_FixedEffect (FIXED_EFFEC.FLY)) {
				effect_sprite.Instance.Set_FixedEffect (FIXED_EFFEC.FLY, true);
			}
		} else {
			if (effect_sprite.Instance.Get_FixedEffect (FIXED_EFFEC.FLY)) {
				effect_sprite.Instance.Set_FixedEffect (FIXED_EFFEC.FLY, false);
			}
		}

		// Front-layer example: force 0.075 with gravity -0.006 per fixed step turns negative on
		// step 13 (0.075 - 13 * 0.006 = -0.003), which is when Process_ChrMove switches to
		// landing.
		m_gravity = this.Get_JumpathSpeed(_jumpstate);
		m_jumpstate = _jumpstate;
	}

	float Get_JumpathSpeed(JUMP_STATE _jumpstate) {
		float _speed = 0;
		switch (_jumpstate) {
		case JUMP_STATE.INIT:
			_speed = 0;
			break;
		case JUMP_STATE.UP:
			_speed = -0.006f;
			break;
		case JUMP_STATE.DOWN:
			_speed = -0.003f;
			break;
		case JUMP_STATE.SLOW_DOWN:
			_speed = -0.0001f;
			break;			
		default:
			break;
		}

		if (!BaseGame.forwordlayer) {
			_speed = _speed * 0.4f;
		}

		return _speed;
	}

	float m_jumpforce; 
	float m_gravity;

    // Bone Moving!!
    float m_roadposy;
    RaycastHit m_hit;
    /// <summary>
    /// Casts down onto Road_Layer within the body-dependent length and aims the body at 95% of that
    /// length above the hit. On the ground it snaps to the road, or drifts down when no road is
    /// found and switches to landing unless attacking or dying. In the air it adds gravity to the
    /// force and moves by it; rising turns to landing when the force goes negative, and falling
    /// stops once road is within reach.
    /// </summary>
    void Process_ChrMove() {
        if (myTransform == null) {
            return;
        }

		if (m_state == CHR_STATE.DIE_IDLE) {
			return;
		}      

		float _moveY = 0;
		bool  _checkmove = false;

		// 파워 조건에 따른 몸집체크
		float _cpmod = Util_Chr.Get_ChrPlusMove();

        //checkfloor
        int _checklayer = 1 << LayerMask.NameToLayer("Road_Layer");
        if (Physics.Raycast(myTransform.position, Vector3.down, out m_hit, _cpmod, _checklayer))
        {
			_checkmove = true;
			m_roadposy = m_hit.point.y + (_cpmod * 0.95f);
        }

        //calc
        if (m_jumpstate == JUMP_STATE.INIT)
        {
			if (_checkmove) {
				if( m_roadposy != myTransform.position.y ) {
					myTransform.position = new Vector3 (myTransform.position.x, m_roadposy, myTransform.position.z);
				}
			} else {
				if (m_state == CHR_STATE.DIE) {
					// The death fall is 30 times faster than the ordinary drift off a ledge.
					_moveY = -0.03f;
				} else {
					_moveY = -0.001f;
				}

				myTransform.Translate (new Vector3 (0, _moveY, 0));

				if (m_state != CHR_STATE.JUMP_LAND) {
					if (m_state != CHR_STATE.INIT) {
						if (m_state != CHR_STATE.DIE) {
							if (m_state != CHR_STATE.PUNCH1 && m_state != CHR_STATE.PUNCH2 && m_state != CHR_STATE.KICK) {
								this.Change_ChrState (CHR_STATE.JUMP_LAND);
							}
						}
					}
				}
			}
        }
        else
        {
            m_jumpforce += m_gravity;
            _moveY = m_jumpforce;

            switch (m_jumpstate)
            {
             case JUMP_STATE.UP:
                if (m_jumpforce < 0)
                {
                    if (m_state != CHR_STATE.PUNCH1 && m_state != CHR_STATE.PUNCH2 && m_state != CHR_STATE.KICK && m_state != CHR_STATE.DIE)
                    {
                        this.Change_ChrState(CHR_STATE.JUMP_LAND);
                    }
                    else
                    {
                        // An attack or death in mid-rise keeps its state and only switches the
                        // jump to falling.
                        this.Set_JumpathData(JUMP_STATE.DOWN);
                    }
                }
                break;

            case JUMP_STATE.DOWN:
            case JUMP_STATE.SLOW_DOWN:
                if (_checkmove)
                {
                    // Landing before the game starts or during a mission pose returns to READY
                    // instead of RUN.
                    if (BaseGame.game_state == GAME_STATE.GAME_READY || BaseGame.game_state == GAME_STATE.GAME_MISSION)
                    {
                        if (m_state != CHR_STATE.READY)
                        {
                            this.Change_ChrState(CHR_STATE.READY);
                        }
                    }
                    else
                    {
                        if (m_state != CHR_STATE.PUNCH1 && m_state != CHR_STATE.PUNCH2 && m_state != CHR_STATE.KICK && m_state != CHR_STATE.DIE)
                            this.Change_ChrState(CHR_STATE.RUN);
                    }

                    _moveY = 0;
                }
                break;
            }

            if (_moveY != 0) {
				myTransform.Translate (new Vector3 (0, _moveY, 0));
			}
        }
	}



	void LateUpdate() {
		// Timers advance only in the GAME state or in the tutorial scene.
		if (BaseGame.isPause || BaseGame.isGameEnd) {
			return;
		}

		if (BaseGame.game_state == GAME_STATE.GAME || Application.loadedLevelName == Scene_Type.Game_Tutorial.ToString ()) {

			// 자석 먹었을 때 변화
			this.Update_Magnet ();

			// 캐릭터 스킬 시간으로 인한 표현에 대한 추가 처리가 필요할 경우 사용
			this.Update_ChrSkill ();

			// 펫 능력치 추가 연산
			this.Update_PetAttribute ();

			// time shild
			this.Update_TimeShild ();

			this.Update_EnergyChange();
		}
	}

	void FixedUpdate () {
		// Order per step: jump input, game-state transitions, finished animations, then movement.
		// Movement is skipped while flying during fever, when the body rides the pet.
		if (BaseGame.isPause || BaseGame.isGameEnd) {
			return;
		}

		// 점블 높이 변화
		this.Update_Jump ();

        // 캐릭터 상태변화
        this.Check_ChrState();

		// 캐릭터 상태에 따라 종료딜레이의 시간 및 다른상태 애니가 플레이 중인 경우 시작 조건
		this.Check_AnimationState ();

		// 같은 상태에서 진행이 다른 경우
		if (!m_isfly) {
			// 캐릭터 이동
			this.Process_ChrMove ();
		}
	}

	void Update_Jump () {
		// Holding jump jumps from RUN, wide punch, tutorial-allowed states or an armed multi-jump.
		// While falling, holding glides and drains 1 jump stay per step, so a full 120 lasts 120
		// steps, and falls when empty. Releasing forces a fall and arms the next multi-jump; on
		// the ground jump stay regenerates instead.
		if (BaseGame.isfever)
			return;

		// 점프버튼 입력시
		if (BaseGame.isjumpPress) {
			if (m_state == CHR_STATE.RUN
				|| m_state == CHR_STATE.SKILL_WIDEPUNCH
				|| (Util.Check_TutorialAction(CHR_STATE.JUMP_UP) 
					&& (m_state == CHR_STATE.RUN || m_state == CHR_STATE.READY))
				|| (m_multyjumpstate == JUMP_MULTYSTATE.READY && m_state != CHR_STATE.DIE && m_state != CHR_STATE.DIE_IDLE)) {
				this.Change_ChrState (CHR_STATE.JUMP_UP);
			} else if (m_state == CHR_STATE.JUMP_LAND) {
				if (m_jumpstate != JUMP_STATE.SLOW_DOWN) {
					// jump_stay가 0이상이면 SLOW_DOWN 아닐경우 바로 낙하
					if (m_jumpstay > 0) {
						this.Set_JumpathData (JUMP_STATE.SLOW_DOWN);
					}
				} else {
					if (m_jumpstay > 0) {
						this.Change_JumpStay (-1f);

						if (Game_Mgmt.instance != null) {
							Game_Mgmt.instance.Plus_Count (MCOUNT_TYPE.JUMPSTAY, Time.deltaTime);
						}
					} else {
						this.Set_JumpathData (JUMP_STATE.DOWN);
					}
				}
			}
		} else {
			// 점프버튼 해제시
			if (m_state == CHR_STATE.JUMP_LAND || m_state == CHR_STATE.JUMP_UP) {
				if (m_state == CHR_STATE.JUMP_LAND) {
					if (m_jumpstate != JUMP_STATE.DOWN) {
						this.Set_JumpathData (JUMP_STATE.DOWN);
					}
				}

				if (m_multyjumpcnt < m_multyjumpMax) {
					if(m_multyjumpstate != JUMP_MULTYSTATE.READY)
						Set_MultyJumpState (JUMP_MULTYSTATE.READY);
				}
			} else if (m_state == CHR_STATE.RUN
				|| m_state == CHR_STATE.PUNCH1
				|| m_state == CHR_STATE.PUNCH2
				|| m_state == CHR_STATE.KICK) {
				if (m_jumpstay < m_jumpstay_Max) {
					this.Change_JumpStay (m_jumpstay_plus);
				}
			}
		}
	}

    public void Action_Punch()
    {
		if (BaseGame.isTutorial) {
			if (Util.Check_TutorialAction (CHR_STATE.PUNCH1)) {
				this.Change_ChrState (CHR_STATE.PUNCH1);
			}
		} else {
			if (m_state != CHR_STATE.DIE && m_state != CHR_STATE.DIE_IDLE) {
				if (!BaseGame.isfever) {
					// Picks PUNCH1, PUNCH2 or KICK at random, relying on those three enum values
					// being consecutive, since Range(0, 3) returns 0 to 2.
					this.Change_ChrState (CHR_STATE.PUNCH1 + UnityEngine.Random.Range (0, 3));
				}
			}
		}
    }

    public void Action_Jump_Up()
    {
		if (BaseGame.isTutorial) {
			if (Util.Check_TutorialAction (CHR_STATE.JUMP_UP)) {
				if (m_state == CHR_STATE.JUMP_LAND
				    || m_state == CHR_STATE.RUN
				    || m_state == CHR_STATE.READY
				    || m_state == CHR_STATE.FEVER_MOVE) {
					BaseGame.isjumpPress = true;
				}
			}
		} else {
			if (m_state == CHR_STATE.RUN
			    || m_state == CHR_STATE.JUMP_LAND
			    || m_state == CHR_STATE.SKILL_WIDEPUNCH
			    || m_state == CHR_STATE.FEVER_MOVE
			    || m_multyjumpstate == JUMP_MULTYSTATE.READY) {
				BaseGame.isjumpPress = true;
			}		
		}
    }
    public void Action_Jump_Down()
    {
		BaseGame.isjumpPress = false;
    }

	public void Action_Skill_1() {
		// The four skill buttons pass index 0 to 3 to Util_Chr.
		Util_Chr.Action_Skill (0);
    }

    public void Action_Skill_2() {
		Util_Chr.Action_Skill (1);
    }

    public void Action_Skill_3() {
		Util_Chr.Action_Skill (2);
    }

    public void Action_Skill_4() {
		Util_Chr.Action_Skill (3);
    }


	public void Mochong_Skill_1() {
		print("skill1");
	}




	// 캐릭터 스킬 시간으로 인한 표현에 대한 추가 처리가 필요할 경우 사용
	bool[] m_chrSkill;
	float[] m_Time_ChrSkill;
	float[] m_TimeMax_ChrSkill;

	// 캐릭터능력 지속시간 설정
	public void Set_ActiveChrSkill (CHR_SKILL _skill, bool _isActive) {
		// Stores the active flag and refreshes the skill UI on deactivation. INIT resets all four
		// skills to inactive with full durations from Get_SkillUseTime(400 + index, level) and
		// disables both attack colliders. Each skill sets its own effect, collider or timer.
		int _index = (int)_skill + 400;

		// 캐릭터 스킬 사용시간 조정
		if (_skill != CHR_SKILL.INIT) {
			m_chrSkill [(int)_skill] = _isActive;
			if (!_isActive) {
				BaseGame.gameui.Init_UiGameSkill();
			}
		}

		switch (_skill) {
		case CHR_SKILL.INIT:
			// 캐릭터 스킬 사용 여부 초기화
			if (m_chrSkill == null) {
				m_chrSkill = new bool[4];
				m_Time_ChrSkill = new float[4];
				m_TimeMax_ChrSkill = new float[4];
			}

			// 캐릭터 스킬 사용여부 Init
			int _lv;
			for (int i = 0; i < 4; i++) {
				_lv = Util_Game.Get_ChrSkilllevel (BaseGame.sel_chr, i);
				_index = i + 400;

				m_chrSkill [i] = false;
				m_TimeMax_ChrSkill [i] = Util_Game.Get_SkillUseTime(_index, _lv);
				m_Time_ChrSkill [i] = m_TimeMax_ChrSkill [i];
			}	

			m_isAutoAttack = false;
			// collider 초기화
			this.power_collider.enabled = false;
			this.break_collider.enabled = false;

			// effect reset
			BaseGame.effectfont.Set_ChrEachEffect(CHR_EFFECT.KWANG_ATTACK, false);
			effect_sprite.Instance.Set_FixedEffect(FIXED_EFFEC.SKILL_HAND1, false);

			break;
		case CHR_SKILL.NEAR_ATTACK:
			if (_isActive) {
				this.power_collider.center = new Vector3 (0.4f, 0.2f, 0.0f);
				this.power_collider.size = new Vector3 (0.4f, 0.6f, 0.4f);
				m_Time_ChrSkill [(int)_skill] = m_TimeMax_ChrSkill [(int)_skill];

				BaseGame.effectfont.Set_ChrEachEffect (CHR_EFFECT.KWANG_ATTACK, true);
			} else {
				BaseGame.effectfont.Set_ChrEachEffect(CHR_EFFECT.KWANG_ATTACK, false);
			}
			this.power_collider.enabled = _isActive;
			// Auto-attack stays on while either attack skill is active, so ending one does not
			// cancel the other.
			this.m_isAutoAttack = m_chrSkill [(int)CHR_SKILL.NEAR_ATTACK] || m_chrSkill [(int)CHR_SKILL.FAR_ATTACK];

			break;
		case CHR_SKILL.CALL:
			if (_isActive) {
				Game_Mgmt.instance.Set_FeverTime (true, true);
				// The CALL skill's duration is the fever length rather than its table value.
				m_TimeMax_ChrSkill [(int)_skill] = BaseGame.fever_cntMax;
				m_Time_ChrSkill [(int)_skill] = m_TimeMax_ChrSkill [(int)_skill];
			}

			break;
		case CHR_SKILL.FAR_ATTACK:
			if (_isActive) {
				// 스킬 지속시간 세팅
				m_Time_ChrSkill [(int)_skill] = m_TimeMax_ChrSkill [(int)_skill];
				effect_sprite.Instance.Set_FixedEffect (FIXED_EFFEC.SKILL_HAND1, true);
			} else {
				effect_sprite.Instance.Set_FixedEffect(FIXED_EFFEC.SKILL_HAND1, false);
			}
			this.m_isAutoAttack = m_chrSkill [(int)CHR_SKILL.NEAR_ATTACK] || m_chrSkill [(int)CHR_SKILL.FAR_ATTACK];
			this.break_collider.enabled = _isActive;
			break;
		case CHR_SKILL.BIG:
			if (_isActive) {
				this.Chr_Invincible = true;
				m_Time_ChrSkill [(int)_skill] = m_TimeMax_ChrSkill [(int)_skill];
			} else {
				// Invincibility is kept while a fever is running, because Set_Fever granted it.
				if (!BaseGame.isfever) {
					this.Chr_Invincible = false;
				}
			}

			if (BaseGame.isfever) {
				iTween.ScaleTo(this.gameObject, iTween.Hash("scale", Util_Game.Get_ChrScale(true, _isActive), "time", 1, "easeType", iTween.EaseType.spring));
			} else {
				iTween.ScaleTo(this.gameObject, iTween.Hash("scale", Util_Game.Get_ChrScale(BaseGame.forwordlayer, _isActive), "time", 1, "easeType", iTween.EaseType.spring));
			}

			break;
		}
    }

    void Update_ChrSkill() {
		// Counts active skills down and deactivates them when time goes below zero. Each active
		// attack collider alternates its local position between zero and 0.01 up on every
		// LateUpdate.
		for (int i = 0; i < 4; i++) {
			if (m_chrSkill [i]) {
				m_Time_ChrSkill [i] -= Time.deltaTime;
				if (m_Time_ChrSkill [i] < 0) {
					this.Set_ActiveChrSkill ((CHR_SKILL)i, false);
				} else {
					BaseGame.gameui.Update_GaugeSkill (i, m_Time_ChrSkill [i], m_TimeMax_ChrSkill [i]);
				}

				// 활성화 된 스킬 수행
				switch ((CHR_SKILL)i) {
				case CHR_SKILL.NEAR_ATTACK:
					if (power_collider.transform.localPosition != Vector3.zero) {
						power_collider.transform.localPosition = Vector3.zero;
					} else {
						power_collider.transform.localPosition = new Vector3 (0.0f, 0.01f, 0.0f);
					}
					break;
				case CHR_SKILL.FAR_ATTACK:
					if (break_collider.transform.localPosition != Vector3.zero) {
						break_collider.transform.localPosition = Vector3.zero;
					} else {
						break_collider.transform.localPosition = new Vector3 (0.0f, 0.01f, 0.0f);
					}
					break;
				}
			}
		}
    }






	float m_petvalue;

	void Update_PetAttribute() {
		// About every 0.95 s of fever, HAK restores m_petvalue percent of jump stay and TIGER
		// restores that percent of health, e.g. 5 with max health 200 heals 10.
		if (BaseGame.isfever) {
			this.pet_value_count += Time.deltaTime;
			if (this.pet_value_count >= 0.95f) {
				this.pet_value_count = 0;
				switch (BaseGame.sel_pet) {
				case PET_TYPE.HAK:
					this.Change_JumpStay(this.Get_JumpStayMax() * m_petvalue * 0.01f);
					break;
				case PET_TYPE.TIGER:
					this.Change_Energe (this.Get_EnergeMax() * m_petvalue * 0.01f);
					break;
				}
			}
		}
	}







	// 자석 상태
	bool m_ismagnet;
	float m_Time_magnet;

	void Update_Magnet () {
		if (m_ismagnet) {
			// Magnets expire after 10 s except for ARYO, whose magnet is permanent; the collider
			// is nudged each frame like the skill colliders.
			if (BaseGame.sel_chr != (int)CHR_TYPE.ARYO) {
				m_Time_magnet -= Time.deltaTime;
				// 만료기간 처리
				if (m_Time_magnet < 0) {
					this.Set_Magnet (false);
				}
			}

			if (magnet_collider.transform.localPosition != Vector3.zero) {
				magnet_collider.transform.localPosition = Vector3.zero;
			} else {
				magnet_collider.transform.localPosition = new Vector3 (0.0f, 0.01f, 0.0f);
			}
		}
	}

	public void Set_Magnet (bool _isActive) {
		m_ismagnet = _isActive;
		this.magnet_collider.enabled = _isActive;

		if (m_ismagnet) {
			// Each pickup resets the timer to 10 rather than adding to it.
			m_Time_magnet = 10;
			effect_sprite.Instance.Set_FixedEffect(FIXED_EFFEC.MAGNET, true);
		} else {
			m_Time_magnet = 0;
			effect_sprite.Instance.Set_FixedEffect(FIXED_EFFEC.MAGNET, false);
		}
	}





	// 잔여 에너지
	float m_jumpstay;
	float m_jumpstay_Max;
	public float Get_JumpStayMax () {
		return m_jumpstay_Max;
	}
	public float Get_JumpStay () {
		return m_jumpstay;
	}

	void Init_JumpStatyMax() {
		// Base 120, tripled for MUNA and doubled by item 0, so at most 720.
		m_jumpstay_Max = 120;

		if (BaseGame.sel_chr == (int)CHR_TYPE.MUNA) {
			m_jumpstay_Max = m_jumpstay_Max * 3.0f;
		}

		if (Util_Game.Check_SelItem (0)) {
			m_jumpstay_Max = m_jumpstay_Max * 2.0f;
		}
	}

	// jumpStay 사용하기
	public void Change_JumpStay (float _plus) {
		// Clamped to the range 0 to max, and the gauge is updated on every change.
		m_jumpstay += _plus;
		if (m_jumpstay > m_jumpstay_Max) {
			m_jumpstay = m_jumpstay_Max;
		} else if (m_jumpstay < 0) {
			m_jumpstay = 0;
		}

		BaseGame.gameui.Update_JumpStay (m_jumpstay, m_jumpstay_Max);
	}



	float m_energe;
	float m_energe_Max;
	bool m_isEnergyWaring;
	UISprite[] m_enurge_waring;

	void Set_EnergyWaring(bool _isActive) {
		// Needs the warning sprites from Init_Chr with _isSetUi; turning off also hides them.
		if (!_isActive) {
			for (int i = 0; i < m_enurge_waring.Length; i++) {
				m_enurge_waring [i].alpha = 0;
			}
		}
		m_isEnergyWaring = _isActive;
	}

	void Update_EnergyChange () {
		if (m_isEnergyWaring) {
			for (int i = 0; i < m_enurge_waring.Length; i++) {
				// Alpha pulses between -0.1 and 0.5.
				m_enurge_waring [i].alpha = 0.2f + Mathf.Sin (Time.time * 3.0f) * 0.3f;
			}
		}

		// BOKA regains level * 2% of max health every 7 s while between RUN and KICK in enum order
		// and below max, e.g. 10% at level 5.
		if (BaseGame.sel_chr == (int)CHR_TYPE.BOKA && (int)m_state >= (int)CHR_STATE.RUN && (int)m_state <= (int)CHR_STATE.KICK) {
			if (m_energe < m_energe_Max) {
					hp_plus_Delay += Time.deltaTime;
					if( hp_plus_Delay > 7.0f ) {
					hp_plus_Delay = 0;
					this.Change_Energe (this.Get_EnergeMax() * (m_chrlevel * 0.02f));
				}
			}
		}
	}

	public float Get_EnergeMax () {
		return m_energe_Max;
	}
	public float Get_Energe (float _value) {
		return m_energe;
	}

	public void Change_Energe (float _value) {
		// Clamps health; reaching zero triggers DIE, and the warning shows at or below 20% of max,
		// e.g. max 100 at 25 taking 10 drops to 15 and turns it on.
		m_energe += _value;
		if (m_energe > m_energe_Max) {
			m_energe = m_energe_Max;
		} else if (m_energe <= 0) {
			m_energe = 0;
			this.Change_ChrState (CHR_STATE.DIE);

			if (m_isEnergyWaring) {
				this.Set_EnergyWaring (false);
			}
		} else if (m_energe <= m_energe_Max*0.2f) {
			if (!m_isEnergyWaring) {
				this.Set_EnergyWaring (true);
			}
		} else if (m_energe > m_energe_Max*0.2f) {
			if (m_isEnergyWaring) {
				this.Set_EnergyWaring (false);
			}
		}

		BaseGame.gameui.Update_EnergeGauge (m_energe, m_energe_Max);
	}

	void Process_ChrCrash(string _tag) {
		// Damage depends on the tag, 20 by default; the game-end collider, and any hit in DUNGEON
		// mode, takes all health. The crash state follows only if the character survives, and the
		// combo always resets.
		float _value = 20;
		switch (_tag) {
		case "wall":
			_value = 25;
			break;
		case "ball":
			_value = 35;
			break;
		case "canon_bomb":
			_value = 40;
			break;
		case "npc_body":
			_value = 20;
			break;
		case "meteo":
			_value = 50;
			break;
		case "GameEnd_Collier":
			_value = m_energe_Max;
			break;
		default:
			break;
		}

		if (BaseGame.game_type == GAME_TYPE.DUNGEON) {
			_value = m_energe_Max;
		}

		this.Change_Energe(-_value);

		if (m_energe > 0) {
			this.Change_ChrState (CHR_STATE.CRASH);
		}

		Game_Mgmt.instance.Init_Combo ();
	}




	// 부활
	public void Set_Revival (float _percent) {
		// Health is added to what remains, so after a death at zero, 0.5 gives half health.
		// Fever_Effect is set before FEVER_START because Set_Fever reads it there, and jump stay
		// is refilled completely.
		if (_percent == 1) {
			this.Fever_Effect = FEVER_TYPE.SELECT_FEVER;
		}
		
		m_chr_life = 1;
		this.Change_ChrState (CHR_STATE.FEVER_START);
		this.Change_Energe (this.Get_EnergeMax () * _percent);
		BaseGame.gamespeed = Chr_Speed;
		Game_Mgmt.instance.Set_FeverValue (BaseGame.fever_cntMax*_percent);

		this.Change_JumpStay (this.Get_JumpStayMax ());
	}








	// 각종 변화 처리

	// power up
	bool m_isAutoAttack;

	// item sliver
	bool m_isDragonItem;

	// chr_skill 지속시간 기록용
	CHR_EFFECT m_autoAttackEffecf;


	void Chr_CollderTriggerEvent(ColliderTriggerEvent triggerEvent) {
		// Handles trigger enters only. Damage objects match by tag first, then by name. canon_bomb
		// and pedal balls need Get_PowerFull, other damage needs Get_Power, and the game-end
		// collider always hurts outside fever start and death. A hit that gets through removes a
		// shield, heals 2% under BIG, or crashes otherwise; BIG also heals 2% on hits it ignored.
		if (triggerEvent.triggerType == ColliderTriggerEvent.TRIGGER_TYPE.ENTER && !BaseGame.isPause && !BaseGame.isGameEnd) {
			// 캐릭터 피격 판정 체크되는 것 처리
			if (Util.Check_DamageObj(triggerEvent.otherCollider.tag) || Util.Check_DamageObj(triggerEvent.otherCollider.name)) {
				string _thisObj;
				bool _checkEnergy = false;

				if (Util.Check_DamageObj (triggerEvent.otherCollider.tag)) {
					_thisObj = triggerEvent.otherCollider.tag;
				} else {
					_thisObj = triggerEvent.otherCollider.name;
				}


				switch (_thisObj) {
				case "GameEnd_Collier":
					if (m_state != CHR_STATE.FEVER_START && m_state != CHR_STATE.DIE_IDLE && m_state != CHR_STATE.DIE) {
						this.Process_ChrCrash (_thisObj);
					}
					break;
				case "canon_bomb":
					if (!this.Get_PowerFull ()) {
						_checkEnergy = true;
					}
					break;
				case "ball":
					if (NGUITools.FindInParents<game_trap> (triggerEvent.otherCollider.gameObject).m_isPedal) {
						if (!this.Get_PowerFull ()) {
							_checkEnergy = true;
						}
					} else {
						if (!this.Get_Power ()) {
							_checkEnergy = true;
						}
					}
					break;
				default:
					if (!this.Get_Power ()) {
						_checkEnergy = true;
					}
					break;
				}

				// check
				if (_checkEnergy) {
					// item shield
					if (m_shild != SHILD_TYPE.NONE) {
						this.Set_Shild (SHILD_TYPE.NONE, 0);
					} else {
						if (m_chrSkill [(int)CHR_SKILL.BIG]) {
							// max의 2%씩 회복
							this.Change_Energe (this.Get_EnergeMax () * 0.02f);
						} else {
							this.Process_ChrCrash (_thisObj);

							BaseGame.effectfont.Set_FontEffect (false, myTransform.position, true);
						}
					}
				} else {
					if (m_chrSkill [(int)CHR_SKILL.BIG]) {
						// max의 2%씩 회복
						this.Change_Energe (this.Get_EnergeMax () * 0.02f);
					}
				}
			} else if (Util.Check_GetItemObj(triggerEvent.otherCollider.tag)) {		// 캐릭터 아이탬 습득부분 체크되는 것 처리
				BaseGame.sound.Play_MultySound (Re_Sound.EFF_COIN);

				// Coins: silver 2, gold 3, jewel 6, each diamond 5; an orb gives no coins but one
				// orb. Nothing is counted without a Game_Mgmt instance, and coins also go to the
				// reward board during a reward fever.
				game_item _temp = triggerEvent.otherCollider.gameObject.GetComponent<game_item> ();

				switch (_temp.Type) {
				case MAPITEM_TYPE.GAME_ITEM_SLIVER:
				case MAPITEM_TYPE.GAME_ITEM_GOLD:
				case MAPITEM_TYPE.GAME_ITEM_JEWEL:
				case MAPITEM_TYPE.GAME_ITEM_ORB:
				case MAPITEM_TYPE.GAME_ITEM_DIAMOND1:
				case MAPITEM_TYPE.GAME_ITEM_DIAMOND2:
				case MAPITEM_TYPE.GAME_ITEM_DIAMOND3:
					if (Game_Mgmt.instance != null) {
                        pluscoins = 0;
						if (_temp.Type == MAPITEM_TYPE.GAME_ITEM_SLIVER) {
							pluscoins = 2;
							Util_Game.Plus_WCount (WCOUNT_TYPE.SLIVER_COIN, 2);
						} else if (_temp.Type == MAPITEM_TYPE.GAME_ITEM_GOLD) {
							pluscoins = 3;
							Util_Game.Plus_WCount (WCOUNT_TYPE.GOLD_COIN, 3);
						} else if (_temp.Type == MAPITEM_TYPE.GAME_ITEM_JEWEL) {
							pluscoins = 6;
						} else if (_temp.Type == MAPITEM_TYPE.GAME_ITEM_ORB) {
							Game_Mgmt.instance.Get_Orb (1);
                        } else if (_temp.Type == MAPITEM_TYPE.GAME_ITEM_DIAMOND1) {
							pluscoins = 5;
						} else if (_temp.Type == MAPITEM_TYPE.GAME_ITEM_DIAMOND2) {
							pluscoins = 5;
						} else if (_temp.Type == MAPITEM_TYPE.GAME_ITEM_DIAMOND3) {
							pluscoins = 5;
						}
						
						Game_Mgmt.instance.Get_Coin (pluscoins);

                        if (Application.loadedLevelName != Scene_Type.Game_Tutorial.ToString())
                        {
                            if (BaseGame.gamepet.m_isRewardFever)
                            {
                                BaseGame.boardcontrol.m_rewardcoin += pluscoins;
                            }
                        }
					}
					break;
                case MAPITEM_TYPE.GAME_ITEM_FEATHER:
					BaseGame.menuready.Set_Ready (READY_STATE.LIGHT_START);
					// A feather adds 30% of the jump stay maximum.
					this.Change_JumpStay (this.Get_JumpStayMax () * 0.3f);
					Util_Game.Plus_WCount (WCOUNT_TYPE.FEATHER, 1);
					Globle.MissionCount [(int)MISSION_TYPE.COUNT_GET_FEATHER]++;
					break;
				case MAPITEM_TYPE.GAME_ITEM_MAGNET:
					BaseGame.menuready.Set_Ready (READY_STATE.ATTRACT_START);
					this.Set_Magnet (true);
					Util_Game.Plus_WCount (WCOUNT_TYPE.MAGNET, 1);
					Globle.MissionCount [(int)MISSION_TYPE.COUNT_GET_MAGNET]++;

					break;
				case MAPITEM_TYPE.GAME_ITEM_FOOD:
					BaseGame.menuready.Set_Ready (READY_STATE.LIFE_START);
					// Food heals a flat 40 regardless of maximum.
					this.Change_Energe (40);
					Util_Game.Plus_WCount (WCOUNT_TYPE.FOOD, 1);
					Globle.MissionCount [(int)MISSION_TYPE.COUNT_GET_FOOD]++;
					break;
				case MAPITEM_TYPE.GAME_ITEM_PROTECTIVE:
					BaseGame.menuready.Set_Ready (READY_STATE.BAR_START);
					// A 5 s timed shield, which Set_Shild ignores while the permanent item shield
					// is up.
					this.Set_Shild (SHILD_TYPE.TIME, 5);
					break;
				}
			}
		}
	}











	Game_Mgmt daymission;
	// score
	int pluscoins;
	int m_chr_life;

	// multy jump
	int m_multyjumpcnt;
	/// <summary>
	/// Extra jumps allowed before landing; set by Init_MultyJump.
	/// </summary>
	int m_multyjumpMax;
	JUMP_MULTYSTATE m_multyjumpstate;

	int m_chrlevel;

	/// <summary>
	/// Helpers triggered at fever end on the front and back layers respectively.
	/// </summary>
	public ComHelpCloud helpCloud;
	public ComHelpCloud helpCloudBack;

    static Dictionary<string, int> dj;
    static Dictionary<string, int> dk;

	/// <summary>
	/// The magnet area, enabled only while a magnet is active.
	/// </summary>
	public BoxCollider magnet_collider;
	/// <summary>
	/// Enabled only while the FAR_ATTACK skill is active.
	/// </summary>
	public BoxCollider break_collider;
	public game_pet gamepet;
	
	/// <summary>
	/// Plays the character clips named by Get_AniName and raises the collider trigger events
	/// handled above.
	/// </summary>
	public BoneAnimation hero_animation;
	/// <summary>
	/// Enabled by the NEAR_ATTACK skill and while riding the pet, with a shape that depends on the
	/// pet.
	/// </summary>
	public BoxCollider power_collider;
}
