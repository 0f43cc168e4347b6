/*
 * Runs a ball trap built from three bone animations: a trigger, a hanging ball and a break effect.
 * Create_Object caches the transform, registers the two collider callbacks once and resets the
 * trap to INIT. Move_Block scrolls the trap left and, past x -4, retires it through the garbage
 * control or Destroy. Stepping on the trigger ledge turns INIT into DROP and sets m_isPedal. When
 * the character touches the ball, its power decides between BREAK and a crash state.
 */
using UnityEngine;

public class game_trap : MonoBehaviour {
	//--------------------------------------------------------------------------
	
	public SmoothMoves.BoneAnimation[] tap_ani;  // 0  열쇠트리거 1: 볼  2: 볼깨짐 
	                    
	//--------------------------------------------------------------------------
	
	private TRAP_TYPE m_type;
	public TRAP_STATE m_state;
	
	private Collider m_collider;
	
	//--------------------------------------------------------------------------
	
    private Transform myTransform;
	
	//--------------------------------------------------------------------------
	//  
	
	public bool m_isPedal;
		
	//--------------------------------------------------------------------------
	// 속성
	//--------------------------------------------------------------------------
	
	public TRAP_STATE State { get { return this.m_state; }	}
	
	//--------------------------------------------------------------------------
	
	// 장애물의 상태를 변경한다.
	public void Change_State(TRAP_TYPE _type, TRAP_STATE _state)
	{
		m_state = 		_state;
		      
    	switch (_state) 
		{	
			case TRAP_STATE.INIT:
			{
				// In the tutorial scene, InitDrap registers the collider callbacks for a trap that
				// never went through Create_Object.
				if(Application.loadedLevelName == Scene_Type.Game_Tutorial.ToString())
				{
					InitDrap();
				}
				 
				// Clears the pedal flag and hides the break effect until BREAK shows it again.
				m_isPedal	=	false;
				 
				tap_ani[2].renderer.enabled = false;
				
				tap_ani[0].Play("trigger_idle");
				tap_ani[1].Play("balltrap_idle");
			}	
			break;
			
			case TRAP_STATE.DROP:
			{
				m_isPedal	=	true;
				tap_ani[0].Play("trigger_hit"); 
				tap_ani[1].Play("balltrap_drop");
				BaseGame.sound.Play_MultySound(Re_Sound.EFF_TRIGER);	// 사운드 효과 추가
				camera_script.instance.Set_Shake(CAMERA_STATE.SHAKE_SMALL); // 쉐이크 작게
			}
			break;
			
			case TRAP_STATE.BREAK:
			{
				BaseGame.sound.Play_MultySound(Re_Sound.EFF_BALL);		// 사운드 효과 추가
				tap_ani[1].Play("balltrap_end");
				tap_ani[2].Play("ball_end"); // damage
				
				// The break effect copies the ball's scale and is placed at the ball bone's world
				// position with z reduced by one, so it appears wherever the drop animation left
				// the ball.
				tap_ani[2].transform.localScale	=	tap_ani[1].transform.localScale;  // fix_pos, localPosition 이거 쓰려면 오브젝트 하나 더 만들어서 매번 움직여줘야해서...이게 기획이 쉽네..
				tap_ani[2].renderer.enabled 	= 	true;
				
				Vector3 ballPos	=	tap_ani[1].GetBoneTransform("ball").position; // 게임오브젝트에서  위치를 가져오는 방식.
				
				tap_ani[2].transform.position	=	new Vector3 (ballPos.x,ballPos.y,ballPos.z - 1);
				
				// Score is added only when the character has power.
				if(BaseGame.chrscript.Get_Power()){   // 캐릭터가 파워인지 확인해서 파워면 파워어텍
					Game_Mgmt.instance.Set_GameScore("ball");
				}
			}
			break;
			// DROP_CRASH only records the state; nothing is played.
			case TRAP_STATE.DROP_CRASH:
			{
			}
			break;
			
			case TRAP_STATE.INIT_CRASH:
			{
				tap_ani[1].Play("balltrap_damage");
				BaseGame.sound.Play_MultySound(Re_Sound.EFF_BALL);		// 사운드 효과 추가
			}
			break;
			
			// Resets the local offsets that the sub-position overload may have set, before the
			// object is released.
			case TRAP_STATE.INACTIVE:
			{
				tap_ani[0].Stop();
				tap_ani[1].Stop();
				tap_ani[2].Stop();
				
				tap_ani[0].transform.localPosition	=	Vector3.zero;
				tap_ani[1].transform.localPosition	=	Vector3.zero;
				
				Delete_Object();
			}
			break;
		}
	}
	
		  
	private void InitDrap(){ 
		
		if(myTransform == null)
		{	 
			myTransform =		transform;		
			tap_ani[0].RegisterColliderTriggerDelegate(Handle_CollderEvent); 
			tap_ani[1].RegisterColliderTriggerDelegate(Body_CollderEvent); 
		}
	}
	
	
	public void Delete_Object()
	{
		if(BaseGame.garbagecontrol != null)
		{ 
			BaseGame.garbagecontrol.Recive_GameObject(gameObject,myTransform.localScale);
		}else{
			Destroy(gameObject);
		}	
	}
	
	//--------------------------------------------------------------------------
	
	public void		Create_Object() {
		
		// The null check makes the callback registration happen once per object, however often
		// Create_Object is called.
		if(myTransform == null)
		{	
			myTransform =		transform; 			
			tap_ani[0].RegisterColliderTriggerDelegate(Handle_CollderEvent); 
			tap_ani[1].RegisterColliderTriggerDelegate(Body_CollderEvent); 
		}
		// Enters INIT with TRAP_TYPE_01 and leaves m_type unchanged; the overloads then set m_type
		// and the position and enter INIT again.
		Change_State(TRAP_TYPE.TRAP_TYPE_01, TRAP_STATE.INIT);
	}
	
	//--------------------------------------------------------------------------
	public void Create_Object(TRAP_TYPE _type, Vector3 _rootpos, Vector3 _scale	)
	{ 
		Create_Object();
		m_type				=		_type;
	
		myTransform.position = _rootpos;
		
		if(myTransform.localScale != _scale)  // multy chr 형태 일경우 
		{
			myTransform.localScale = _scale;
		}
		
		Change_State(_type, TRAP_STATE.INIT);  // 볼 높이에서 걸림  
	}
	
		//--------------------------------------------------------------------------
	public void Create_Object(TRAP_TYPE _type, Vector3 _rootpos, Vector3 _scale,Vector3[] _subpos, Vector3[] _subscale  )
	{ 
		Create_Object();
		m_type				=		_type;
	
		myTransform.position = _rootpos;
		
		if(myTransform.localScale != _scale)  // multy chr 형태 일경우 
		{
			myTransform.localScale = _scale;
		}
		
		// Loops over _subpos, so _subscale and tap_ani must have at least as many entries.
		for(int i = 0; i < _subpos.Length; i++)  // multy chr 형태 애니매이션 이동 처리 
		{
			tap_ani[i].transform.localPosition = _subpos[i];
			tap_ani[i].transform.localScale    = _subscale[i];
		}
		
		Change_State(_type, TRAP_STATE.INIT);  // 볼 높이에서 걸림  
	}
	
	//--------------------------------------------------------------------------
	// update Function
	//--------------------------------------------------------------------------
	
	private float _posx;
	
	public void Move_Block()
	{
		// Traps that were never created have no cached transform and are not moved.
		if(m_state != TRAP_STATE.INACTIVE	&& myTransform	!=	null)
		{
			_posx	=	 -BaseGame.gamespeed;
						
			if(Util_Game.Get_BackLayer(myTransform.position.z)  && Application.loadedLevelName != Scene_Type.Game_Tutorial.ToString()) {
				_posx	*= BaseGame.ditancespeed;
			}
			
			// Moves in the trap's local space, which is Translate's default, while road tiles move
			// in world space.
			myTransform.Translate(_posx,0,0);
			
			if(myTransform.position.x  < -4.0f)
			{
				Change_State(m_type, TRAP_STATE.INACTIVE);  // 이동후에 초기화 
			}
		}
	}
	
	//--------------------------------------------------------------------------
	// Event 처리
	//--------------------------------------------------------------------------
	// Function
	
	// 덫 트리거 처리
	public void Handle_CollderEvent( SmoothMoves.ColliderTriggerEvent triggerEvent)
	{
		 
		// Only a character collider entering the bone trigger_ledge_01 while the trap is still
		// INIT causes the drop.
		if(Util.Check_ChrGet(triggerEvent.otherCollider.name))
		{
			if(triggerEvent.boneName == "trigger_ledge_01"  && triggerEvent.triggerType == SmoothMoves.ColliderTriggerEvent.TRIGGER_TYPE.ENTER)
			{
				 
				if(m_state == TRAP_STATE.INIT)
				{
				 	
					// 밟힘
					Change_State(m_type,TRAP_STATE.DROP);
				}
			}
		}
	}
	
	
	public void Body_CollderEvent( SmoothMoves.ColliderTriggerEvent triggerEvent)
	{
		if(Util.Check_ChrCrash(triggerEvent.otherCollider.tag) ||  Util.Check_ChrCrash(triggerEvent.otherCollider.name))
		{
			 
			if(triggerEvent.boneName == "ball"  && triggerEvent.triggerType == SmoothMoves.ColliderTriggerEvent.TRIGGER_TYPE.ENTER)
			{
				// Before any crash: after a drop (m_isPedal), the ball breaks only if the
				// character has full power, and otherwise goes to DROP_CRASH; without a drop,
				// ordinary power breaks it, and otherwise it goes to INIT_CRASH.
				if(m_state == TRAP_STATE.INIT || m_state == TRAP_STATE.DROP)
				{
					if(m_isPedal)
					{
						if(BaseGame.chrscript.Get_PowerFull())
						{
							if(m_state != TRAP_STATE.BREAK)
							{
								Change_State(m_type,TRAP_STATE.BREAK);
							}
						}
						else 
						{
							if(m_state != TRAP_STATE.DROP_CRASH)
							{
								Change_State(m_type,TRAP_STATE.DROP_CRASH);
							}
						}	
					}
					else 
					{				
						if(BaseGame.chrscript.Get_Power())
						{ 
							if(m_state != TRAP_STATE.BREAK)
							{
								Change_State(m_type,TRAP_STATE.BREAK);
							}
						}
						else {
							if(m_state != TRAP_STATE.INIT_CRASH)
							{
								Change_State(m_type,TRAP_STATE.INIT_CRASH);
							}
						}
					}
				}
				else {
					// From either crash state, or from INACTIVE, a further ball touch breaks the
					// trap regardless of power.
					if(m_state != TRAP_STATE.BREAK)
					{
						Change_State(m_type,TRAP_STATE.BREAK);
					}
				}
			}
		 }
	}

}
