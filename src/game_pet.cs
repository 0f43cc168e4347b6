/*
 * Runs a pet's state machine and its vertical flight during play. Change_State plays the bone
 * animation named from the type and state tables and toggles the cloud-line effect. After the
 * first three frames, Update lets Check_Animation advance finished APPEAR and INACTIVE animations
 * and lets Update_Move steer the pet up or down with the jump input. StartReward runs a timed
 * sequence through coroutines and iTween callbacks that lifts the pet 4.5 units, waits, lowers it
 * and shows the coins earned. Set_Pet must be called first, as it caches the transform.
 */
using UnityEngine;
using System.Collections;

public class game_pet : MonoBehaviour {
 
	//--------------------------------------------------------------------------
	
	private PET_TYPE type;
	private PET_STATE state;
	public SmoothMoves.BoneAnimation pet_animation ;
	/// <summary>
	/// Indexed by PET_TYPE's integer value, so its order follows that enum; state_name below is
	/// indexed the same way by PET_STATE.
	/// </summary>
	private string[] type_name = {"cloud", "hak", "turtle", "tiger", "croc", "dragon"};
		
	private string[] state_name = {"start", "idle", "end"};
	
	//--------------------------------------------------------------------------
	
	private bool m_isForWordLayer;
	private Vector3 start_pos;
 	
	//--------------------------------------------------------------------------
	
	private Transform myTransform;
	/// <summary>
	/// Only ever incremented, so Update skips the checks on the first three frames and runs them on
	/// every frame after that.
	/// </summary>
	private int m_delaycnt;
	
	public bool m_isRewardFever	=	false;	//	추가
	public bool LoadUpMap;	//	지도상승중
	public game_rewardcoin_move grm;	//	보상 코인 표시
	
	/// <summary>
	/// The reward time minus 7 seconds, which RewardLowers waits out; a reward of 19 gives 12.
	/// </summary>
	public float m_rewardtime;
	
	//--------------------------------------------------------------------------
	
	// Update is called once per frame
	void Update () 
	{
		
			m_delaycnt ++;
			if (m_delaycnt > 3) 
			{						
				Check_Animation();
	   			Update_Move();
			}	
		
		if(Input.GetKeyDown(KeyCode.Q)){
			StartReward(19);
		}
		
	}
	
	//--------------------------------------------------------------------------

	public bool m_isRewardSliderUpdate;
	
	//--------------------------------------------------------------------------
	// SetFunction
	//--------------------------------------------------------------------------
	
	public void Set_Pet(PET_TYPE _type)
	{
 		// pet 타입 설정 
		type =	_type;
	
		// Cached only on the first call, so start_pos keeps the object's position at that moment.
		if (myTransform == null) 
		{						
			myTransform = transform;
			start_pos = myTransform.position;
		}
		
		Change_State(PET_STATE.INIT);
	}
	
	//--------------------------------------------------------------------------
	
	private string Get_AnimationName(PET_TYPE _type, PET_STATE _state)
	{
		// A type value of 2 with a state value of 1 gives "turtle_idle".
		return string.Format("{0}_{1}", type_name[(int)_type],  state_name[(int)_state]);	
	}
	
	//--------------------------------------------------------------------------
	
	public void Change_State(PET_STATE _state)
	{
		m_isForWordLayer	=	BaseGame.forwordlayer;
		
		state = _state;
		switch (_state) 
		{
		case PET_STATE.INIT:
			{			
				
			    pet_animation.renderer.enabled = false;
				BaseGame.effectfont.Set_ChrEachEffect(CHR_EFFECT.CLOUD_LINE,false);
			}	
			break;

			
		case PET_STATE.APPEAR:
			{
				Set_PetPosition();
			    pet_animation.renderer.enabled = true;
				pet_animation.Play(Get_AnimationName(type,state));
				BaseGame.effectfont.Set_ChrEachEffect(CHR_EFFECT.CLOUD_LINE,true);
			}
			break;
		
		case PET_STATE.MOVE:
			{				
				pet_animation.Play(Get_AnimationName(type,state));
			}
			break;
		
		// Repositions the pet, zooms the camera out on the forward layer or in otherwise, then
		// switches straight to MOVE, so the state never rests at WARP.
		case PET_STATE.WARP:
			{
				Set_PetPosition();
				if(m_isForWordLayer)
				{
					camera_script.instance.Change_State(CAMERA_STATE.ZOOM_OUT);
				}
				else
				{
					camera_script.instance.Change_State(CAMERA_STATE.ZOOM_IN);
				}
			    
				Change_State(PET_STATE.MOVE);
			}
			break;
			
		case PET_STATE.INACTIVE:
			{
				BaseGame.effectfont.Set_ChrEachEffect(CHR_EFFECT.CLOUD_LINE,false);
				pet_animation.Play(Get_AnimationName(type,state));
			}
			break;
			
		case PET_STATE.ENDMOVE:
			{
				// A five-point path from the current position: a small step back, then 0.5, 3 and
				// 5 units forward, each with random vertical jitter.
				Vector3[] path = {myTransform.position,
 							      new Vector3 (myTransform.position.x - 0.4f, myTransform.position.y + Random.Range(-0.3f,0.3f),myTransform.position.z) ,
								  new Vector3 (myTransform.position.x + 0.5f, myTransform.position.y + Random.Range(-0.3f,0.6f),myTransform.position.z) ,
								  new Vector3 (myTransform.position.x + 3f, myTransform.position.y + Random.Range(-0.5f,0.7f),myTransform.position.z) ,
								  new Vector3 (myTransform.position.x + 5f, myTransform.position.y - Random.Range(-0.4f,0.5f),myTransform.position.z)};
								  
				iTween.MoveTo(gameObject,iTween.Hash("path", path,"time",2,"delay",3,"easeType", iTween.EaseType.easeInOutCubic , "oncomplete" ,"Check_MoveEnd"));
				
				//delay 3:	3초간 기다린 다음 이 모션 시작
				//time 2:	이 모션# 지속 2초간 
			}
			break;
		}
	}
	private void Check_MoveEnd()
	{
		effect_sprite.Instance.Set_FixedEffect(FIXED_EFFEC.FEVER,false);
		BaseGame.gamecontrol.Change_GameState(GAME_STATE.GAME_RESULT);
	}
	
	/// <summary>
	/// The forward layer goes back to the cached start position and the other layer to (-1, 0.5,
	/// 5).
	/// </summary>
	private void Set_PetPosition()
	{	
		if (m_isForWordLayer) 
		{
			myTransform.position = start_pos;
		}
		else
		{			
			myTransform.position = new Vector3(-1, 0.5f, 5);
		}
	    myTransform.localScale = Util_Game.Get_ChrScale(m_isForWordLayer,false);
	}
	
	//--------------------------------------------------------------------------
	// Update Function  
	//--------------------------------------------------------------------------
	
	private void Update_Move()
	{
		// Runs only in GAME state, or in any state inside the tutorial scene.
		if(BaseGame.game_state != GAME_STATE.GAME	&& Application.loadedLevelName != Scene_Type.Game_Tutorial.ToString()) return;
		
		if(m_isRewardFever) {
			RewardMove();
		}else{
			Move();
		}
	}
	
	private void Check_Animation()
	{
		if(BaseGame.game_state != GAME_STATE.GAME	&& Application.loadedLevelName != Scene_Type.Game_Tutorial.ToString()) return;
		
		// A finished APPEAR hands over to MOVE and a finished INACTIVE to INIT; other states are
		// left untouched.
		if(((state == PET_STATE.APPEAR)||(state == PET_STATE.INACTIVE))&&(pet_animation.IsPlaying(Get_AnimationName(type,state)) == false))
		{
			if(state == PET_STATE.APPEAR)
			{
				// 달리는 상태 
				Change_State(PET_STATE.MOVE);
			}
			else if(state == PET_STATE.INACTIVE)
			{
				Change_State(PET_STATE.INIT);
			}	
		}
		
	}
	
	/// <summary>
	/// In MOVE, holding jump raises the pet and releasing lowers it: the forward layer moves at one
	/// unit per second within -0.7..0.35, the other at half speed within 0..0.7.
	/// </summary>
	private void Move()
	{
		float posy =	0.0f;	
		
		if (state == PET_STATE.MOVE) 
		{
			if (BaseGame.isjumpPress) 
			{
				if (m_isForWordLayer) 
				{
					if (myTransform.transform.localPosition.y < 0.35f) 
					{
						posy = Time.deltaTime;
					}
				} 
				else 
				{
					if (myTransform.transform.localPosition.y < 0.7f) 
					{
						posy = Time.deltaTime * 0.5f;
					}
				}
			} 
			else 
			{
				if (m_isForWordLayer) 
				{
					if (myTransform.transform.localPosition.y > -0.7f) 
					{
						posy = -Time.deltaTime;
					}
				} 
				else 
				{
					if (myTransform.transform.localPosition.y > 0.0f) 
					{
						posy = -(Time.deltaTime * 0.5f);
					}
				}
			}
			
			// Bounds are tested before the step, so one frame can overshoot: at y 0.34 with
			// deltaTime 0.02, the forward layer reaches 0.36.
			if (posy != 0) 
			{
				myTransform.transform.Translate(0, posy, 0);
			}
		}
	}
	
	/// <summary>
	/// Same rules as Move, with the bands raised for the 4.5-unit lift: 3.7..5.0 on the forward
	/// layer and 4.9..5.5 otherwise.
	/// </summary>
	private void RewardMove()
	{
		float posy =	0.0f;	
		
		if (state == PET_STATE.MOVE) 
		{
			if (BaseGame.isjumpPress) 
			{
				if (m_isForWordLayer) 
				{
					if (myTransform.transform.localPosition.y < 5.0f) 
					{
						posy = Time.deltaTime;
					}
				} 
				else 
				{
					if (myTransform.transform.localPosition.y < 5.5f) 
					{
						posy = Time.deltaTime * 0.5f;
					}
				}
			} 
			else 
			{
				if (m_isForWordLayer) 
				{
					if (myTransform.transform.localPosition.y > 3.7f) 
					{
						posy = -Time.deltaTime;
					}
				} 
				else 
				{
					if (myTransform.transform.localPosition.y > 4.9) 
					{
						posy = -(Time.deltaTime * 0.5f);
					}
				}
			}
			
			if (posy != 0) 
			{
				myTransform.transform.Translate(0, posy, 0);
			}
		}
	}
		
	/////////////////////////////////////////////////////////////////////////////////
	//	보상 획득에 따른 소용돌이
	/////////////////////////////////////////////////////////////////////////////////
	
	public GameObject menu_rewardcoin;
	
	public void StartReward(int rewardtime)
	{
		
		
		m_rewardtime	=	rewardtime-7;
		
		m_isRewardFever	=	true;
		
		StartCoroutine(WarpRoad(rewardtime));
	}
	
	
	/// <summary>
	/// Takes one step every 0.5 s: first grant the reward, then warp the character when off the
	/// forward layer and set the slider flag, then start the lift.
	/// </summary>
	private	IEnumerator WarpRoad(int rewardtime) {
		yield return new WaitForSeconds (0.5f); // 카메라 줌인 되는 시간.

		Game_Mgmt.instance.Fever_Reward(rewardtime);

		yield return new WaitForSeconds (0.5f);
			if(!m_isForWordLayer)
				Util_Chr.Action_Warp();
	
		m_isRewardSliderUpdate = true;
		
		yield return new WaitForSeconds (0.5f); // 펫으 뒤집어지는데 한바퀴 시간.

			BaseGame.effectfont.Set_ChrEachEffect(CHR_EFFECT.CLOUD_LINE2,true);		//	타원형 이펙트.
		
			// Cancels any running tween on this object first, such as an ENDMOVE path.
			iTween.Stop(gameObject);
		
		Vector3[] path = {	myTransform.position,
							new Vector3 (myTransform.position.x, myTransform.position.y + 4.5f, myTransform.position.z)};
		
		iTween.MoveTo(gameObject,iTween.Hash("path", path,"time",1,"delay",0,"easeType", iTween.EaseType.easeInOutCubic , "oncomplete" ,"Check_End"));
		
		camera_script.instance.MoveReward(true,1f);
	}
	
	private	void	Check_End() {	StartCoroutine(RewardLowers());	}
	
	/// <summary>
	/// For a reward of 19, the pet stays up 12 + 2 = 14 s after the lift.
	/// </summary>
	private	IEnumerator RewardLowers() {
		yield return new WaitForSeconds (m_rewardtime); // 보상시간.
		
			LoadUpMap	=	false;
		
		yield return new WaitForSeconds (2f);  // 상승 후 2초 대기시간.
			
			iTween.Stop(gameObject);
			Vector3[] path = {	myTransform.position,
							new Vector3 (myTransform.position.x, myTransform.position.y - 4.5f, myTransform.position.z)};
			
			// Lowering, the camera return and Reward_End happen only if the pet is still above
			// world y 1.5; otherwise the fever flags stay set.
			if(transform.position.y  >	1.5f)
			{
				iTween.MoveTo(gameObject,iTween.Hash("path", path,"time",1,"delay",0,"easeType", iTween.EaseType.easeInOutCubic , "oncomplete" ,"Reward_End"));
				camera_script.instance.MoveReward(false,1f);
			}
		BaseGame.effectfont.Set_ChrEachEffect(CHR_EFFECT.CLOUD_LINE2,false);
	}
	
	/// <summary>
	/// The menu is shown before m_rewardcoin is zeroed, so its label reads the coins from this
	/// reward.
	/// </summary>
	private	void	Reward_End() {	m_isRewardFever	=	false;	m_isRewardSliderUpdate=false; ShowMenu_rewardcoin();
									BaseGame.boardcontrol.m_rewardcoin = 0;		//	보상에 따른 코인을 다시 0으로 초기화.
									BaseGame.currentRewardDistance =	BaseGame.score_distance;	// 보상 먹을때 당시의 거리 저장
									BaseGame.boardcontrol.reward_hand.SetActive(false);	// 손가락 표시 해제
									
									
								}
	
	private	void	ShowMenu_rewardcoin() {
		menu_rewardcoin.SetActive(true);
		menu_rewardcoin.GetComponentInChildren<UILabel>().text = "本次超级奖励共获得" + BaseGame.boardcontrol.m_rewardcoin.ToString() + "铜币";
		menu_rewardcoin.GetComponent<TweenAlpha>().Reset();
		menu_rewardcoin.GetComponent<TweenAlpha>().Play(true);
		
 
	}
}
