using UnityEngine;
using System.Collections.Generic;
using SmoothMoves;

public class game_cannon : MonoBehaviour {
	/// <summary>
	/// 기본적으로 포탄발사
	/// cannon - 캐논 0 정지 , 캐논 플레이어
	/// npc - 너구리 2 죽음, 1
	/// </summary>

	public BoneAnimation[]	cannon_ani;
	public GameObject		cannon_boom;
	
	//폭탄 리스트
	private List<GameObject>	boomList = null;

	//상태관련
	private CANNON_TYPE			m_type;
	public	CANNON_STATE		m_state;
	public	CANNON_STATE		State { 	get { return m_state; }}

	//충돌처리
	private Collider			m_collider;

	//블록 관련 재활용
	private Transform myTransform;				//이동 블록 트렌스홈
	private float _posx;						//이동 블록 속도값 계산용

	void Update() {
		Check_Animation();
	}

	/// <summary>
	/// 사용 후 상태 설정
	/// </summary>
	/// <param name="_state">상태값</param>
	public void Change_State(CANNON_TYPE _type, CANNON_STATE _state) {
		m_type = _type;
		m_state = _state;
			
		switch (_state) {
		//배치
		case CANNON_STATE.INIT:
			break;
	
		//활성화
		case CANNON_STATE.ACTIVE:
			if (myTransform == null) {
				myTransform = transform;
			}
				
			if (boomList == null) {
				boomList = new List<GameObject>();
				cannon_ani[0].RegisterColliderTriggerDelegate(Cannon_CollderEvent);
				cannon_ani[1].RegisterColliderTriggerDelegate(Cannon_CollderEvent);
				cannon_ani[1].RegisterUserTriggerDelegate(Cannon_UserEvent);
			}
			cannon_ani[0].Play("npc_idle");
			cannon_ani[1].Play("cannon_idle");
			break;

		//열림
		case CANNON_STATE.OPEN:
			cannon_ani[1].Play("cannon_open");
			break;
		
		//발사
		case CANNON_STATE.FIRE:
			BaseGame.sound.Play_MultySound(Re_Sound.EFF_CANNON);
			cannon_ani[1].Play("cannon_fire");
			break;
	
		//NPC 제거
		case CANNON_STATE.REMOVE:
			BaseGame.sound.Play_MultySound(Re_Sound.EFF_NPC);
			cannon_ani[0].Play("npc_hit");
			cannon_ani[1].Play("cannon_close");
			if (BaseGame.chrscript.Get_Power()) {
				Game_Mgmt.instance.Set_GameScore("npc_body");	//너구리 exp up
			}
			break;
			
		//비활성화
		case CANNON_STATE.INACTIVE:
			cannon_ani[0].Stop();
			cannon_ani[1].Stop();
			Destroy_Boom();
			Delete_Object();
			break;
		}
	}

	/// <summary>
	/// 현재 상태에 따른 애니메이션 변화(플로워 블록만)
	/// </summary>
	void Check_Animation() {
		if (m_state == CANNON_STATE.OPEN) {
			if (!cannon_ani[1].IsPlaying("cannon_open")) {
				Change_State(m_type, CANNON_STATE.FIRE);
			}
		}
		else if (m_state == CANNON_STATE.FIRE) {
			if (!cannon_ani[1].IsPlaying("cannon_fire")) {

			}
		}
	}

	/// <summary>
	/// 폭탄 다시보내기
	/// </summary>
	void Delay_Boom() {
		Change_State(m_type, CANNON_STATE.FIRE);		
	}

	
	/// <summary>
	/// 오브젝트 삭제
	/// </summary>
	void Delete_Object() {
		if (BaseGame.garbagecontrol != null) {
			BaseGame.garbagecontrol.Recive_GameObject(this.gameObject, myTransform.localScale);			
		}
		else {
			Destroy(this.gameObject);
		}
	}

	/// <summary>
	/// 폭탄 파괴
	/// </summary>
	private void Destroy_Boom() {
		foreach (GameObject _cy in boomList) {
			Destroy(_cy);
		}
		boomList.Clear();
	}

	/// <summary>
	/// 폭탄 추가
	/// </summary>
	void Create_Boom() {
		GameObject _temp = Instantiate(cannon_boom) as GameObject;
		boomList.Add(_temp);
	}

	/// <summary>
	/// 오브젝트 생성
	/// </summary>
	public void Create_Object() {
		if (myTransform == null) {
			myTransform = transform;
		}
	}

	public void Create_Object(CANNON_TYPE _type, Vector3 _rootpos, Vector3 _scale) {
		Create_Object();

		myTransform.position = _rootpos;
		if (myTransform.localScale != _scale) {
			myTransform.localScale = _scale;
		}
		Change_State(_type, CANNON_STATE.ACTIVE);
	}
	public void Create_Object(CANNON_TYPE _type, Vector3 _rootpos, Vector3 _scale, Vector3[] _subpos, Vector3[] _subscale) {
		Create_Object();

		myTransform.position = _rootpos;
		if (myTransform.localScale != _scale) {
			myTransform.localScale = _scale;
		}
		
		//서브 셋팅
		for (int i=0;i<_subpos.Length;i++) {
			cannon_ani[i].transform.localPosition = _subpos[i];
			cannon_ani[i].transform.localScale = _subscale[i];
		}
		
		Change_State(_type, CANNON_STATE.ACTIVE);
	}
	
	/// <summary>
	/// 블록 이동
	/// </summary>
	public void Move_Block() {
		if (m_state == CANNON_STATE.INACTIVE || m_state == CANNON_STATE.INIT || myTransform == null) {
			return;
		}
	
		//블록 이동 거리
		_posx = -BaseGame.gamespeed;
		if (Util_Game.Get_BackLayer(myTransform.position.z) && Application.loadedLevelName != Scene_Type.Game_Tutorial.ToString()) {		//튜토리얼은 예외처리
			_posx *= BaseGame.ditancespeed;
		}
		myTransform.Translate(_posx, 0, 0);		
		
		
		
		//제거
		if (myTransform.position.x < -4.0f) {
			Change_State(m_type, CANNON_STATE.INACTIVE);
		}
	}

	/// <summary>
	/// NPC 충돌 관련 처리
	/// </summary>
	public void Cannon_CollderEvent(ColliderTriggerEvent triggerEvent) {
		if (triggerEvent.otherCollider.name == "Bomb_Collier" && triggerEvent.boneName == "holl" && triggerEvent.triggerType == ColliderTriggerEvent.TRIGGER_TYPE.TRIGGER_ENTER) {
			Change_State(m_type, CANNON_STATE.OPEN);
		}
		//캐릭터 터치시
		else if (Util.Check_ChrCrash(triggerEvent.otherCollider.tag) || Util.Check_ChrCrash(triggerEvent.otherCollider.name)) {
			if (triggerEvent.boneName == "npc_body" && triggerEvent.triggerType == ColliderTriggerEvent.TRIGGER_TYPE.TRIGGER_ENTER && m_state != CANNON_STATE.REMOVE) {
				Change_State(m_type, CANNON_STATE.REMOVE);
			}	
		}
	}

	/// <summary>
	/// 콜백 설정(발사 시간)
	/// </summary>
	private void Cannon_UserEvent(UserTriggerEvent triggerEvent) {
		//폭탄 설치
		if (triggerEvent.tag == "cannon_fire" && triggerEvent.boneName == "holl") {
			Create_Boom();
		}

	}

}
