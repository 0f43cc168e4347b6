using UnityEngine;

public class game_cannonbomb : MonoBehaviour {
	//상태관련
	private BOMB_STATE			m_state;
	//애니 관련
	public	SmoothMoves.BoneAnimation	animSprite;
	private string[] _name = {"bomb_drop", "bomb_idle", "bomb_remove", "bomb_burst"};

	//블록 관련 재활용
	private Transform 	myTransform;				//이동 블록 트렌스홈
	private SphereCollider mySpherCollider = null;

	void Start() {
		Create_Object();
	}

	void Update() {
		Check_Animation();
	}
	
	/// <summary>
	/// 상태별 애니메이션 이름 변환
	/// </summary>
	string	Get_AniName(BOMB_STATE _state) {
		return _name[(int)_state];
	}

	/// <summary>
	/// 사용 후 상태 설정
	/// </summary>
	/// <param name="_state">상태값</param>
	public void Change_State(BOMB_STATE _state) {
		m_state = _state;
		
		if (_state != BOMB_STATE.INACTIVE) {
			animSprite.Play(Get_AniName(_state));
		}
		
		switch (_state) {
		//드롭
		case BOMB_STATE.DROP:
			float _posx = BaseGame.chrscript.Get_Position().x;
			_posx += Random.Range(0.2f, 0.4f);
			
			transform.localPosition = new Vector3(_posx, 1.1f, -0.01f);
			mySpherCollider.enabled = true;
			mySpherCollider.radius = 0.11f;
			myTransform.rigidbody.useGravity = true;
			animSprite.renderer.enabled = true;
			break;			
		
		//일정 시간 유지하기
		case BOMB_STATE.IDLE:
			break;
	
		//펑
		case BOMB_STATE.BURST:
			mySpherCollider.radius = 0.25f;
			mySpherCollider.isTrigger = true;
			myTransform.rigidbody.useGravity = false;
		
			//파괴
			BaseGame.sound.Play_MultySound(Re_Sound.EFF_BOMB);
			effect_sprite.Instance.Set_Effect(EFFECT_BLOCK.TRAP_BOOM, myTransform.position, true);
			break;
			
		//파괴
		case BOMB_STATE.REMOVE:
			break;

		//비활성화
		case BOMB_STATE.INACTIVE:
			animSprite.Stop();
			mySpherCollider.enabled = false;
			animSprite.renderer.enabled = false;
			break;
		}
	}
	
	/// <summary>
	/// 현재 상태에 따른 애니메이션 변화(플로워 블록만)
	/// </summary>
	void Check_Animation() {
		if (m_state == BOMB_STATE.INACTIVE) {
			return;
		}
		
		if (!animSprite.IsPlaying(Get_AniName(m_state))) {
			if (m_state == BOMB_STATE.REMOVE || m_state == BOMB_STATE.BURST) {
				Change_State(BOMB_STATE.INACTIVE);
			}
		}
	}
	
	/// <summary>
	/// 오브젝트 생성
	/// </summary>
	public void Create_Object() {
		//블록 정리
		if (myTransform == null) {
			myTransform = transform;
		}
		if (mySpherCollider == null) {
			mySpherCollider = GetComponent<SphereCollider>();
		}
		Change_State(BOMB_STATE.DROP);
	}
	
	/// <summary>
	/// 블록 이동
	/// </summary>
	public void Move_Block(float _posx) {
		if (myTransform == null || m_state == BOMB_STATE.INACTIVE) {
			return;
		}
		
		//블록 이동 거리
		if (Util_Game.Get_BackLayer(myTransform.position.z)) {
			_posx *= BaseGame.ditancespeed;
		}
		myTransform.Translate(_posx, 0, 0);	

		//제거
		if (myTransform.position.x < -4.0f) {
			Change_State(BOMB_STATE.INACTIVE);
		}
	}

	/// <summary>
	/// 충돌 이벤트(바닥, 몸체, 바람(원거리))
	/// </summary>
	void OnCollisionEnter(Collision other) {
		if (other.gameObject.tag == "chr" || other.gameObject.tag == "wall" || other.gameObject.tag == "road") {
			if (m_state == BOMB_STATE.DROP) { 
				Change_State(BOMB_STATE.BURST);
			}
		}
	}
}
