using UnityEngine;
using SmoothMoves;

public class game_event : MonoBehaviour {
	/// <summary>
	/// 구름기둥, 버섯, 토끼, 여우
	/// 기본적으로 후면 SPAWN 2 상태,
	/// BACK 상태는 cave에서 해결
	/// 위험한 버섯의 경우 폭발
	/// </summary>
	private EVENT_TYPE			m_type;
	private OBJ_STATE			m_state;
	public OBJ_STATE			State { 	get { return m_state; }}

	//블록 관련 재활용
	private Transform myTransform;					//이동 블록 트렌스홈
	private float _posx;							//이동 블록 속도값 계산용

	private BoxCollider	m_boxcollider;

	/// <summary>
	/// 사용 후 상태 설정
	/// </summary>
	/// <param name="_state">상태값</param>
	public void Change_State(EVENT_TYPE _type, OBJ_STATE _state) {
		m_type = _type;
		m_state = _state;
			
		switch (_state) {
		//배치
		case OBJ_STATE.INIT:
			break;
			
		//활성화
		case OBJ_STATE.ACTIVE:
			break;
		
		//비활성화
		case OBJ_STATE.INACTIVE:
			Delete_Object();
			break;
		}
	}

	public void Change_State(OBJ_STATE _state) {
		if (m_boxcollider == null) {
			m_boxcollider = GetComponent<BoxCollider>();
		}

		myTransform = transform;
		m_boxcollider.enabled = true;
		Change_State(m_type, _state);
	}

	/// <summary>
	/// 오브젝트 삭제
	/// </summary>
	public void Delete_Object() {
		if (BaseGame.garbagecontrol != null) {
			BaseGame.garbagecontrol.Recive_GameObject(this.gameObject, myTransform.localScale);			
		}
		else {
			Destroy(this.gameObject);
		}
	}
	
	/// <summary>
	/// 오브젝트 생성
	/// </summary>
	public void Create_Object(EVENT_TYPE _type, Vector3 _pos, Vector3 _scale) {
		if (m_boxcollider == null) {
			m_boxcollider = GetComponent<BoxCollider>();
		}

		myTransform = transform;
		myTransform.localPosition = _pos;
		myTransform.localScale = _scale;
		m_boxcollider.enabled = true;
		Change_State(_type, OBJ_STATE.ACTIVE);
	}
	
	/// <summary>
	/// 블록 이동
	/// </summary>
	public void Move_Block() {
		if (m_state != OBJ_STATE.ACTIVE || myTransform == null) {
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
			Change_State(m_type, OBJ_STATE.INACTIVE);	
		} 
		else if (myTransform.position.x > 4.0f) {
			for (int i=0;i<myTransform.childCount;i++) {
				myTransform.GetChild(i).gameObject.SetActive(false);
			}
		}
		else {
			for (int i=0;i<myTransform.childCount;i++) {
				myTransform.GetChild(i).gameObject.SetActive(true);
			}
		}
	}

	/// <summary>
	/// 충돌 걸어주기(트리거에 반응 - 한번만)
	/// </summary>
	void OnTriggerEnter(Collider other) {
		if (Util.Check_ChrBody(other.name) || Util.Check_ChrBody(other.tag)) {
			if (Application.loadedLevelName == Scene_Type.Game_Main.ToString()) {
				Util.SendMessage_Obj("GameTutorial", "SetChangeEvent");
			}
			else {
				Util.SendMessage_Obj("Tutorial_Control", "Set_ChaneEvnet", myTransform.name);
			}
			Change_State(m_type, OBJ_STATE.INACTIVE);
		}
	}
}
