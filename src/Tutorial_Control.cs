/*
 * Runs the in-game tutorial as a linear state machine over TUTORIAL_STATE values. Awake publishes
 * scene components through BaseGame's static fields. Start resets the run, enters LOAD and shifts
 * the map to a checkpoint chosen by Globle.TutorialRate. After that, named scene events call
 * Set_ChaneEvnet, and each step's handler in Change_TutorialState pauses or resumes the character,
 * shows popups and a pointing hand, and reveals the controls. On death, DeathReset turns the
 * current state into a checkpoint rate and reloads the scene, so Start can resume near that point.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Tutorial_Control : MonoBehaviour {
	/// <summary>
	/// Current tutorial step. Get_ActionAllow, Set_NextEvnet, DeathReset and HideAlphaTuto read it,
	/// and their range tests depend on the enum's declaration order.
	/// </summary>
	public TUTORIAL_STATE m_state;
	/// <summary>
	/// Sprite of the pointing hand. Set_Indecate moves its parent rather than the sprite itself,
	/// and hides it through alpha rather than deactivating it.
	/// </summary>
	private UISprite m_indicate;
	public tutorial_popup tutorialpopup;
	public TweenAlpha alphatuto;
	public LuckBag_Control lc;
	public GameObject LuckBag;
	public GameObject LuckBagReward;

	public Meteo_Control mc;
	public GameObject UI_Main;
	public GameObject HandLabel;
	public GameObject map0; //맵이동용
	/// <summary>
	/// Highlight drawn over the control being taught. Its sprite and scale carry over between steps
	/// until some other step sets them again.
	/// </summary>
	public GameObject point;

	public bool isMeteo; //메테오가 동작 중인지 체크한다.

	/// <summary>
	/// Collider of the warp gauge. TUTORIAL_14_3 and TUTORIAL_17_1 enable it and TUTORIAL_15
	/// disables it.
	/// </summary>
	private BoxCollider _boxcollider;
	public GameObject TutoMessage;
	/// <summary>
	/// Index 1 places the hand in TUTORIAL_15, and index 2 is moved in TUTORIAL_18, so this array
	/// needs at least three entries.
	/// </summary>
	public Transform[] texttrs;

	public GameObject trap_hand;
	//DemoChr
	public GameObject chr;

	private static Dictionary<string,int> di = null;

	/// <summary>
	/// Must run before any other script reads the BaseGame references it assigns. GameObject.Find
	/// returns only active objects, so every named object here must be active when the scene loads.
	/// </summary>
	void Awake () {
		BaseGame.tutorialcontrol = GetComponent<Tutorial_Control>();
		BaseGame.boardcontrol = GameObject.Find("Board_Control").GetComponent<Board_Control>();	
		BaseGame.bgcontrol = GameObject.Find("Bg_Control").GetComponent<Bg_Control>();	
		BaseGame.effectfont = GameObject.Find("GameEffect_Manager").GetComponent<effect_font>();
		BaseGame.gameui = GameObject.Find("00_game_ui_panel").GetComponent<game_ui>();
		BaseGame.menuready = GameObject.Find("00_game_ready").GetComponent<menu_ready>();
		_boxcollider = GameObject.Find("05_warp_gauge").GetComponent<BoxCollider>();
		tutorialpopup = GameObject.Find("50_tutorial_popup").GetComponent<tutorial_popup>();
		m_indicate = GameObject.Find("00_com_hand_sprite").GetComponent<UISprite>();
		
		
		//통신정보 초기화
		if( !BaseGame.isGuest ) {
			Network_Mgmt.Instance.Event_Empty();
		}
	}
	
	/// <summary>
	/// Rate 0 and rate 1 both put the map at the origin, and rates 2 to 5 shift it further left
	/// (rate 3 gives x = -56). A rate outside 0 to 5 leaves the map where the scene placed it.
	/// </summary>
	void Start () {
		BaseGame.isGameEnd = false;
		isMeteo = false;
		BaseGame.fever_active_cnt = 0;

		mc.Init_Meteo();
		// LOAD starts setView, which enters VIEW about 0.5 seconds later.
		Change_TutorialState( TUTORIAL_STATE.LOAD );
		BaseGame.sound.Play_Music(Re_Sound.BGM_DUNGEON, true);
		
		if( Globle.TutorialRate == 0 ) {
			map0.transform.position = new Vector3(0,0,0);
		}
		else if( Globle.TutorialRate == 1 ) {
			map0.transform.position = new Vector3(0,0,0);
		}
		else if( Globle.TutorialRate == 2 ) {
			map0.transform.position = new Vector3(-45f,0,0);
		}
		else if( Globle.TutorialRate == 3 ) {
			map0.transform.position = new Vector3(-56f,0,0);
		}
		else if( Globle.TutorialRate == 4 ) {
			map0.transform.position = new Vector3(-68f,0,0);
		}
		else if( Globle.TutorialRate == 5 ) {
			map0.transform.position = new Vector3(-80f,0,0);
		}
	}
	
	/// <summary>
	/// Hides the button by moving it to x = -1000 rather than deactivating it. The object stays
	/// active, so the GameObject.Find calls here and in Get_ObjectPos still locate it.
	/// </summary>
	void Set_Warp_Btn(bool _isActive) {
		
		Transform jbtn = GameObject.Find("05_warp_gauge").GetComponent<Transform>();
		if( _isActive )
		{
			jbtn.localPosition = new Vector3(-200f, -193f, -0.5f);
		}
		else
		{
			jbtn.localPosition = new Vector3(-1000f, -193f, -0.5f);
		}
	}
	void Set_Jump_Btn(bool _isActive) {
		
		Transform jbtn = GameObject.Find("201_jump_btn").GetComponent<Transform>();
		if( _isActive )
		{
			jbtn.localPosition = new Vector3(-335f, -189f, -0.5f);
		}
		else
		{
			jbtn.localPosition = new Vector3(-1000f, -189f, -0.5f);
		}		
	}
	
	/// <summary>
	/// _pos is a struct copy, so the caller's vector is untouched. A jump button at (-335, -189)
	/// with side value 0 puts the hand's parent at (-320, -159, -5). The hand is moved even when
	/// _isActive is false and only its alpha drops to 0.
	/// </summary>
	void Set_Indecate(Vector3 _pos, float _sidevalue, bool _isActive) {
		//진행방향 손가락 표시 메서드
		m_indicate.alpha = (_isActive)?(1):(0);
		_pos.x += 15f +_sidevalue;
		_pos.z = -5f;
		_pos.y += 30f;
		m_indicate.transform.parent.transform.localPosition = _pos;
	}
	
	/// <summary>
	/// Returns localPosition, which is relative to that object's own parent, and Set_Indecate uses
	/// it as a local position without converting it.
	/// </summary>
	Vector3 Get_ObjectPos(string _name) {
		//해당 오브젝트의 좌표값을 가져온다.
		Transform jbtn = GameObject.Find(_name).GetComponent<Transform>();
		return jbtn.localPosition;
	}
	
	/// <summary>
	/// Decides whether player input may start the given character state in the current step. Each
	/// range compares enum values, so reordering TUTORIAL_STATE changes which steps allow an
	/// action. Warp is always refused here, and any state without a case is refused as well.
	/// </summary>
	public bool Get_ActionAllow(CHR_STATE _state) {
		//입력 체크 메서드
		
		bool _isAllow = false;
		switch(_state) {
		case CHR_STATE.PUNCH1: //펀치 체크
			// Punch is allowed from TUTORIAL_6 through TUTORIAL_8, both ends included, which takes
			// in their sub-steps such as TUTORIAL_7_1.
			if( m_state >= TUTORIAL_STATE.TUTORIAL_6 && m_state <= TUTORIAL_STATE.TUTORIAL_8 ) {
				_isAllow = true;
			}
			else {//허용치가 아니면
				_isAllow = false;
			}
			break;
		case CHR_STATE.JUMP_UP: //업점프 체크
			// Jump is allowed from TUTORIAL_4 up to, but not including, TUTORIAL_10, and never
			// during TUTORIAL_23.
			if( m_state >= TUTORIAL_STATE.TUTORIAL_4 && m_state < TUTORIAL_STATE.TUTORIAL_10 && m_state != TUTORIAL_STATE.TUTORIAL_23 ) {
				_isAllow = true;
			}
			else {//허용치가 아니면
				_isAllow = false;
			}
			break;
		case CHR_STATE.JUMP_WARP1: //워프 체크
			_isAllow = false;
			break;
		}
		return _isAllow;
	}
	
	/// <summary>
	/// Coroutine started from LOAD. It places the character, waits half a second, moves it forward
	/// and then enters VIEW.
	/// </summary>
	IEnumerator setView()
	{
		chr.transform.localPosition = new Vector3(-4.1f,-0.46f,-0.02f);
		yield return new WaitForSeconds(0.5f);
		chr.transform.localPosition = new Vector3(-1.1f,-0.46f,-0.02f);
		camera_script.instance = null;
		camera_script.instance.Local_Start();
		Change_TutorialState( TUTORIAL_STATE.VIEW );
	}
	
	/// <summary>
	/// m_state is assigned before the handler runs, so code called from a case, such as
	/// Set_NextEvnet, sees the new step. Most steps come in pairs: the main step sets READY and
	/// opens a popup, and its _1 step hides the popup and sets RUN. Sometimes an action such as a
	/// jump or punch follows the RUN so that the taught move plays out right away.
	/// </summary>
	public void Change_TutorialState(TUTORIAL_STATE _game_state) {
		m_state = _game_state;
		switch(_game_state) {
		case TUTORIAL_STATE.LOAD:
			//구조물 정리
			Set_Jump_Btn(false); //점프 버튼 감추기
			Set_Warp_Btn(false); //건스워프 버튼 감추기
			Set_Indecate(Vector3.zero, 0f, false); //진행방향 표시 감추기
			BaseGame.isTutorial = true;
			// These calls rebuild the board, background, game manager and effects for the tutorial
			// layout before the map starts moving.
			BaseGame.boardcontrol.Init_Board(false);
			BaseGame.boardcontrol.Resist_BoardList();
			BaseGame.boardcontrol.Set_Obejct_Tutorial();
			BaseGame.bgcontrol.Set_GameStart();
			Game_Mgmt.instance.Init_Game(false);
			BaseGame.effectfont.Init_Effect();
			BaseGame.boardcontrol.Action_MapMove(true);	
			StartCoroutine(setView());
			break;
		case TUTORIAL_STATE.VIEW: //뷰 연출
			Set_Jump_Btn(true); //점프 버튼 띄우기
			BaseGame.chrscript.Chr_Power = true;
			// Starts the run in fever state with the counter at 1 out of a maximum of 10.
			Set_TutorialFeverTime( 1f );
			break;
		/* >>>>>>>>>>>>>>>> 튜토 1
		 * 기본 구조 설명
		 */
		case TUTORIAL_STATE.TUTORIAL_1:
			BaseGame.chrscript.Change_ChrState(CHR_STATE.READY);
			tutorialpopup.Set_Popup(
				Text_Game.Get_text(TestType.Tutorial, "TITLE"),
				Text_Game.Get_text(TestType.Tutorial, "TUTORIAL_001")
				);
			break;
		case TUTORIAL_STATE.TUTORIAL_1_1:
			tutorialpopup.Hide_Popup();
			BaseGame.chrscript.Change_ChrState(CHR_STATE.RUN);
			break;
		/* <<<<<<<<<<<<<<<< 튜토 1
		 * 기본 구조 설명
		 */
		
		/* >>>>>>>>>>>>>>>> 튜토 3
		 * 점프 기본 설명
		 */
		case TUTORIAL_STATE.TUTORIAL_2:
			BaseGame.chrscript.Change_ChrState(CHR_STATE.READY);
			Set_Jump_Btn(true); //버튼 띄우기
			Set_Indecate(Get_ObjectPos("201_jump_btn"), 0f, true); //진행방향 표시
			point.SetActive(true);
			point.GetComponent<UISprite>().spriteName = "ingame_btn_jump";
			tutorialpopup.Set_Popup(
				Text_Game.Get_text(TestType.Tutorial, "TITLE"),
				Text_Game.Get_text(TestType.Tutorial, "TUTORIAL_002")
				);
			break;
		case TUTORIAL_STATE.TUTORIAL_2_1:
			point.SetActive(false);
			Set_Indecate(Get_ObjectPos("201_jump_btn"), 0f, false); //진행방향 표시
			tutorialpopup.Hide_Popup();
			BaseGame.chrscript.Change_ChrState(CHR_STATE.RUN);
			// RUN is set before JUMP_UP, so the jump starts from the running state. The same order
			// is used in TUTORIAL_4_1 and TUTORIAL_9_4.
			BaseGame.chrscript.Change_ChrState(CHR_STATE.JUMP_UP);
			break;
		case TUTORIAL_STATE.TUTORIAL_3:
			BaseGame.chrscript.Change_ChrState(CHR_STATE.READY);
			tutorialpopup.Set_Popup(
				Text_Game.Get_text(TestType.Tutorial, "TITLE"),
				Text_Game.Get_text(TestType.Tutorial, "TUTORIAL_003")
				);
			break;
		case TUTORIAL_STATE.TUTORIAL_3_1:	
			BaseGame.chrscript.Change_ChrState(CHR_STATE.RUN);
			tutorialpopup.Hide_Popup();
			break;
			
			
		// Does nothing except record the step, so other code can react to m_state being
		// TUTORIAL_3_2.
		case TUTORIAL_STATE.TUTORIAL_3_2:
			//설명 넘어가기위한 이벤트 타겟..
			break;
		case TUTORIAL_STATE.TUTORIAL_4:
			BaseGame.chrscript.Change_ChrState(CHR_STATE.READY);
			tutorialpopup.Set_Popup(
				Text_Game.Get_text(TestType.Tutorial, "TITLE"),
				Text_Game.Get_text(TestType.Tutorial, "TUTORIAL_004")
				);
			// Fills the jump stay to its maximum, so the long-press jump taught in this step
			// cannot run short.
			BaseGame.chrscript.Change_JumpStay(BaseGame.chrscript.Get_JumpStayMax());
			Set_Indecate(Get_ObjectPos("201_jump_btn"), 0f, true); //진행방향 표시
			point.SetActive(true);
			break;
		case TUTORIAL_STATE.TUTORIAL_4_1:
			BaseGame.chrscript.Change_ChrState(CHR_STATE.RUN);
			BaseGame.chrscript.Change_ChrState(CHR_STATE.JUMP_UP);
			BaseGame.isjumpPress = true;
			tutorialpopup.Hide_Popup();
			break;
		case TUTORIAL_STATE.TUTORIAL_5:
			//툴팁 - 꾹누르세요!
			tutorialpopup.Set_Popup(
				Text_Game.Get_text(TestType.Tutorial, "TITLE"),
				"[ff0000]松开[-]就会掉下来哦，一定要[ff0000]长按[-]！"
				);
			BaseGame.isjumpPress = false;
			// Stays paused until TUTORIAL_5_1 clears the flag.
			BaseGame.isPause = true;
			Set_Indecate(Get_ObjectPos("201_jump_btn"), 0f, false); //진행방향 표시
			point.SetActive(false);
			break;
			
		case TUTORIAL_STATE.TUTORIAL_5_1:
			BaseGame.isPause = false;
			BaseGame.chrscript.Change_ChrState(CHR_STATE.RUN);
			tutorialpopup.Hide_Popup();
			break;
		case TUTORIAL_STATE.TUTORIAL_5_2:
			SetAlphaTuto( TUTORIAL_STATE.TUTORIAL_5 );
			break;
		// Only records the step.
		case TUTORIAL_STATE.TUTORIAL_5_3:
			break;
		/* <<<<<<<<<<<<<<<< 튜토 3
		 * 점프 기본 설명
		 */	
		
		/* >>>>>>>>>>>>>>>> 튜토 4
		 * 점프 게이지 설명
		 */
		case TUTORIAL_STATE.TUTORIAL_6:
			BaseGame.chrscript.Change_ChrState(CHR_STATE.READY);
			Set_Indecate(Get_ObjectPos("02_jump_gauge"), 3f, true); //진행방향 표시
			tutorialpopup.Set_Popup(
				Text_Game.Get_text(TestType.Tutorial, "TITLE"),
				Text_Game.Get_text(TestType.Tutorial, "TUTORIAL_005")
				);
			break;
		case TUTORIAL_STATE.TUTORIAL_6_1:
			BaseGame.chrscript.Change_ChrState(CHR_STATE.RUN);
			Set_Indecate(Get_ObjectPos("02_jump_gauge"), 3f, false); //진행방향 표시
			tutorialpopup.Hide_Popup();
			SetAlphaTuto( TUTORIAL_STATE.TUTORIAL_6_1 );
			break;
		/* <<<<<<<<<<<<<<<< 튜토 4
		 * 점프 게이지 설명
		 */		
		
		/* >>>>>>>>>>>>>>>> 튜토 5
		 * 공격 기본 설명
		 */
		case TUTORIAL_STATE.TUTORIAL_7:
			Set_Indecate(Get_ObjectPos("200_punch_btn"), 0f, true); //진행방향 표시
			point.SetActive(true);
			point.GetComponent<UISprite>().spriteName = "ingame_btn_attack";
			BaseGame.chrscript.Change_ChrState(CHR_STATE.READY);
			tutorialpopup.Set_Popup(
				Text_Game.Get_text(TestType.Tutorial, "TITLE"),
				Text_Game.Get_text(TestType.Tutorial, "TUTORIAL_007")
				);
			break;
		case TUTORIAL_STATE.TUTORIAL_7_1:
			Set_Indecate(Get_ObjectPos("200_punch_btn"), 0f, false); //진행방향 표시
			BaseGame.chrscript.Change_ChrState(CHR_STATE.RUN);
			BaseGame.chrscript.Change_ChrState(CHR_STATE.PUNCH1);
			tutorialpopup.Hide_Popup();
			break;
		case TUTORIAL_STATE.TUTORIAL_8:
			BaseGame.chrscript.Change_ChrState(CHR_STATE.READY);
			tutorialpopup.Set_Popup(
				Text_Game.Get_text(TestType.Tutorial, "TITLE"),
				Text_Game.Get_text(TestType.Tutorial, "TUTORIAL_003")
				);
			break;
		case TUTORIAL_STATE.TUTORIAL_8_1:
			BaseGame.chrscript.Change_ChrState(CHR_STATE.RUN);
			tutorialpopup.Hide_Popup();
			SetAlphaTuto( TUTORIAL_STATE.TUTORIAL_7_1 );
			break;
		/* <<<<<<<<<<<<<<<< 튜토 5
		 * 공격 기본 설명
		 */	
		
		/* >>>>>>>>>>>>>>>> 튜토 6
		 * 발판 몬스터 조우
		 */
		case TUTORIAL_STATE.TUTORIAL_9:
			tutorialpopup.Set_Popup(
				Text_Game.Get_text(TestType.Tutorial, "TITLE"),
				"踩到[ff0000]陷阱[-]前方的[ff0000]铁锤[-]就会掉下来哦！"
				);
			BaseGame.chrscript.Change_ChrState(CHR_STATE.READY);
			point.SetActive(false);
			trap_hand.SetActive(true);
			break;
		case TUTORIAL_STATE.TUTORIAL_9_1:
			tutorialpopup.Set_Popup(
				Text_Game.Get_text(TestType.Tutorial, "TITLE"),
				Text_Game.Get_text(TestType.Tutorial, "TUTORIAL_014")
				);
			trap_hand.SetActive(false);
			Set_Indecate(Get_ObjectPos("201_jump_btn"), 0f, true); //진행방향 표시
			point.SetActive(true);
			point.GetComponent<UISprite>().spriteName = "ingame_btn_jump";
			break;
		case TUTORIAL_STATE.TUTORIAL_9_2:
			// Advances by one enum value. If TUTORIAL_9_3 follows TUTORIAL_9_2, its case advances
			// again, so one entry runs on through to the step after it in a single call.
			Set_NextEvnet();
			break;
		case TUTORIAL_STATE.TUTORIAL_9_3:
			Set_NextEvnet();
			break;
		case TUTORIAL_STATE.TUTORIAL_9_4:
			Set_Indecate(Get_ObjectPos("201_jump_btn"), 0f, false); //진행방향 표시
			point.SetActive(false);
			BaseGame.chrscript.Change_ChrState(CHR_STATE.RUN);
			BaseGame.chrscript.Change_ChrState(CHR_STATE.JUMP_UP);
			tutorialpopup.Hide_Popup();
			break;
		/* <<<<<<<<<<<<<<<< 튜토 6
		 * 발판 몬스터 조우
		 */			
		
		/* >>>>>>>>>>>>>>>> 튜토 7
		 * 레일굴림
		 */
		case TUTORIAL_STATE.TUTORIAL_10:
			BaseGame.chrscript.Change_ChrState(CHR_STATE.READY);
			tutorialpopup.Set_Popup(
				Text_Game.Get_text(TestType.Tutorial, "TITLE"),
				Text_Game.Get_text(TestType.Tutorial, "TUTORIAL_013")
				);
			break;
		case TUTORIAL_STATE.TUTORIAL_10_1:
			BaseGame.chrscript.Change_ChrState(CHR_STATE.RUN);
			tutorialpopup.Hide_Popup();
			break;
		/* <<<<<<<<<<<<<<<< 튜토 7
		 * 레일굴림
		 */		
		
		/* >>>>>>>>>>>>>>>> 튜토 8
		 * 파워점프 몬스터 조우
		 */
		case TUTORIAL_STATE.TUTORIAL_11:
			BaseGame.chrscript.Change_ChrState(CHR_STATE.READY);
			tutorialpopup.Set_Popup(
				Text_Game.Get_text(TestType.Tutorial, "TITLE"),
				Text_Game.Get_text(TestType.Tutorial, "TUTORIAL_003")
				);
			break;
		case TUTORIAL_STATE.TUTORIAL_11_1:	
			BaseGame.chrscript.Change_ChrState(CHR_STATE.RUN);
			tutorialpopup.Hide_Popup();
			break;
		/* <<<<<<<<<<<<<<<< 튜토 8
		 * 파워점프 몬스터 조우
		 */		
		
		/* >>>>>>>>>>>>>>>> 튜토 9
		 * 레일굴림
		 */
		case TUTORIAL_STATE.TUTORIAL_12:
			BaseGame.chrscript.Change_ChrState(CHR_STATE.READY);
			// Passes false, so this only moves the hidden hand. The hand is not shown in this
			// step.
			Set_Indecate(Get_ObjectPos("201_jump_btn"), 0f, false); //진행방향 표시
			tutorialpopup.Set_Popup(
				Text_Game.Get_text(TestType.Tutorial, "TITLE"),
				Text_Game.Get_text(TestType.Tutorial, "TUTORIAL_015")
				);
			break;
		case TUTORIAL_STATE.TUTORIAL_12_1:
			BaseGame.chrscript.Change_ChrState(CHR_STATE.RUN);
			tutorialpopup.Hide_Popup();
			break;
		/* <<<<<<<<<<<<<<<< 튜토 9
		 * 레일굴림
		 */		
		/* >>>>>>>>>>>>>>>> 튜토 10
		 * 워프 기본 설명
		 */
		case TUTORIAL_STATE.TUTORIAL_13:
			Set_Warp_Btn(true); //워프 띄우기
			Set_Indecate(Get_ObjectPos("05_warp_gauge"), 0f, true); //진행방향 표시
			point.SetActive(true);
			point.GetComponent<UISprite>().spriteName = "game_btn_jump_on";
			// Scales the highlight for the round warp sprite. This scale stays in place until
			// TUTORIAL_16 or TUTORIAL_18 sets 100x68 for the attack sprite.
			point.transform.localScale = new Vector3(60f, 60f, 1f);
			BaseGame.chrscript.Change_ChrState(CHR_STATE.READY);
			tutorialpopup.Set_Popup(
				 Text_Game.Get_text(TestType.Tutorial, "TITLE"),
				 Text_Game.Get_text(TestType.Tutorial, "TUTORIAL_016")
				 );
			break;
		case TUTORIAL_STATE.TUTORIAL_13_1:
			Set_Indecate(Get_ObjectPos("05_warp_gauge"), 0f, false); //진행방향 표시
			point.SetActive(false);
			BaseGame.chrscript.Change_ChrState(CHR_STATE.RUN);	
			BaseGame.chrscript.Change_ChrState(CHR_STATE.JUMP_WARP1);			
			tutorialpopup.Hide_Popup();
			break;
		case TUTORIAL_STATE.TUTORIAL_14:
			Set_Indecate(Get_ObjectPos("05_warp_gauge"), 0f, true); //진행방향 표시
			point.SetActive(true);
			
			BaseGame.chrscript.Change_ChrState(CHR_STATE.READY);
			tutorialpopup.Set_Popup(
				Text_Game.Get_text(TestType.Tutorial, "TITLE"),
				Text_Game.Get_text(TestType.Tutorial, "TUTORIAL_017")
				);
			break;
		case TUTORIAL_STATE.TUTORIAL_14_1:
			Set_Indecate(Get_ObjectPos("05_warp_gauge"), 0f, false); //진행방향 표시
			point.SetActive(false);
			BaseGame.chrscript.Change_ChrState(CHR_STATE.RUN);
			BaseGame.chrscript.Change_ChrState(CHR_STATE.JUMP_WARP2);	
			tutorialpopup.Hide_Popup();
			break;
		case TUTORIAL_STATE.TUTORIAL_14_2:
			BaseGame.chrscript.Change_ChrState(CHR_STATE.READY);
			tutorialpopup.Set_Popup(
				Text_Game.Get_text(TestType.Tutorial, "TITLE"),
				Text_Game.Get_text(TestType.Tutorial, "TUTORIAL_003")
				);
			break;
		case TUTORIAL_STATE.TUTORIAL_14_3:
			_boxcollider.enabled = true;
			Set_Indecate(Get_ObjectPos("05_warp_gauge"), 0f, true); //진행방향 표시
			BaseGame.chrscript.Change_ChrState(CHR_STATE.RUN);
			tutorialpopup.Hide_Popup();
			break;
		/* <<<<<<<<<<<<<<<< 튜토 10
		 * 워프 기본 설명
		 */
		
		
		/* >>>>>>>>>>>>>>>> 튜토 11
		 * 워프 고급 설명
		 */		
		case TUTORIAL_STATE.TUTORIAL_15:
			// Points the hand at the second text transform, offset by (60, 100), instead of at a
			// named control.
			Set_Indecate(texttrs[1].transform.localPosition + new Vector3(60f,100f,0), 0f, true); //진행방향 표시
			BaseGame.chrscript.Change_ChrState(CHR_STATE.READY);
			tutorialpopup.Set_Popup(
				Text_Game.Get_text(TestType.Tutorial, "TITLE"),
				Text_Game.Get_text(TestType.Tutorial, "TUTORIAL_018")
				);
			// Turns off the warp gauge's collider during this explanation. TUTORIAL_17_1 turns it
			// back on.
			_boxcollider.enabled = false;
			break;
		case TUTORIAL_STATE.TUTORIAL_15_1:
			tutorialpopup.Set_Popup(Text_Game.Get_text(TestType.Tutorial, "TITLE"),"点击[ff0000]切换[-]按钮切换到另一条道，即可[ff0000]躲避炮弹[-]");
			Set_Indecate(Get_ObjectPos("05_warp_gauge"), 0f, true); //진행방향 표시
			point.SetActive(true);
			break;
		case TUTORIAL_STATE.TUTORIAL_15_2:
			Set_Indecate(Get_ObjectPos("05_warp_gauge"), 0f, false); //진행방향 표시
			point.SetActive(false);
			BaseGame.chrscript.Change_ChrState(CHR_STATE.RUN);	
			BaseGame.chrscript.Change_ChrState(CHR_STATE.JUMP_WARP1);
			tutorialpopup.Hide_Popup();
			break;
		case TUTORIAL_STATE.TUTORIAL_16:
			BaseGame.chrscript.Change_ChrState(CHR_STATE.READY);
			tutorialpopup.Set_Popup(
				Text_Game.Get_text(TestType.Tutorial, "TITLE"),
				Text_Game.Get_text(TestType.Tutorial, "TUTORIAL_019")
				);
			Set_Indecate(Get_ObjectPos("200_punch_btn"), 0f, true); //진행방향 표시
			point.SetActive(true);
			point.GetComponent<UISprite>().spriteName = "ingame_btn_attack";
			point.transform.localScale = new Vector3(100f,68f, 1f);
			break;
		case TUTORIAL_STATE.TUTORIAL_16_1:
			Set_Indecate(Get_ObjectPos("200_punch_btn"), 0f, false); //진행방향 표시
			point.SetActive(false);
			BaseGame.chrscript.Change_ChrState(CHR_STATE.RUN);	
			BaseGame.chrscript.Change_ChrState(CHR_STATE.PUNCH1);
			tutorialpopup.Hide_Popup();
			break;
		case TUTORIAL_STATE.TUTORIAL_17:
			Set_Indecate(Get_ObjectPos("05_warp_gauge"), 0f, true); //진행방향 표시
			point.SetActive(true);
			point.GetComponent<UISprite>().spriteName = "game_btn_jump_on";
			point.transform.localScale = new Vector3(60f, 60f, 1f);
			BaseGame.chrscript.Change_ChrState(CHR_STATE.READY);
			tutorialpopup.Set_Popup(
				Text_Game.Get_text(TestType.Tutorial, "TITLE"),
				Text_Game.Get_text(TestType.Tutorial, "TUTORIAL_020")
				);
			break;
		case TUTORIAL_STATE.TUTORIAL_17_1:
			Set_Indecate(Get_ObjectPos("05_warp_gauge"), 0f, false); //진행방향 표시
			point.SetActive(false);
			BaseGame.chrscript.Change_ChrState(CHR_STATE.RUN);	
			BaseGame.chrscript.Change_ChrState(CHR_STATE.JUMP_WARP2);
			tutorialpopup.Hide_Popup();
			_boxcollider.enabled = true;
			// Starts the meteor attacks, which TUTORIAL_18_1 stops two seconds after it is
			// entered.
			mc.Start_Meteo();
			break;
		/* <<<<<<<<<<<<<<<< 튜토 11
		 * 워프 고급 설명
		 */			
		
		
		/* >>>>>>>>>>>>>>>> 튜토 12
		 * 공격 콤보
		 */
		case TUTORIAL_STATE.TUTORIAL_18:
			BaseGame.chrscript.Change_ChrState(CHR_STATE.READY);
			// Sets only the x of this text transform, to -0.26, and keeps its y and z.
			texttrs[2].transform.localPosition = new Vector3(-0.26f,texttrs[2].transform.localPosition.y,texttrs[2].transform.localPosition.z);
			Set_Indecate(Get_ObjectPos("200_punch_btn"), 0f, true); //진행방향 표시
			point.SetActive(true);
			point.GetComponent<UISprite>().spriteName = "ingame_btn_attack";
			point.transform.localScale = new Vector3(100f,68f, 1f);
			tutorialpopup.Set_Popup(
				Text_Game.Get_text(TestType.Tutorial, "TITLE"),
				Text_Game.Get_text(TestType.Tutorial, "TUTORIAL_021")
				);
			break;
		case TUTORIAL_STATE.TUTORIAL_18_1:
			BaseGame.chrscript.Change_ChrState(CHR_STATE.RUN);
			BaseGame.chrscript.Change_ChrState(CHR_STATE.PUNCH1);
			tutorialpopup.Hide_Popup();
			StartCoroutine(StopMeteo());
			break;
		/* <<<<<<<<<<<<<<<< 튜토 13
		 * 공격 강화 콤보
		 */
		case TUTORIAL_STATE.TUTORIAL_19:
			BaseGame.chrscript.Change_ChrState(CHR_STATE.READY);
			Set_Indecate(Get_ObjectPos("200_punch_btn"), 0f, true); //진행방향 표시
			tutorialpopup.Set_Popup(
				Text_Game.Get_text(TestType.Tutorial, "TITLE"),
				Text_Game.Get_text(TestType.Tutorial, "TUTORIAL_023")
				);
			break;
		case TUTORIAL_STATE.TUTORIAL_19_1:
			BaseGame.chrscript.Change_ChrState(CHR_STATE.RUN);	
			tutorialpopup.Hide_Popup();
			break;
		/* <<<<<<<<<<<<<<<< 튜토 14
		 * 피버타임 설명
		 */
		
		case TUTORIAL_STATE.TUTORIAL_20:
			SetAlphaTuto( TUTORIAL_STATE.TUTORIAL_20);
			break;
		case TUTORIAL_STATE.TUTORIAL_20_1:
			// Adds 4 fever only when the character is running or punching. In any other state,
			// entering this step changes nothing but m_state.
			if( BaseGame.chrscript.Chr_State == CHR_STATE.RUN || BaseGame.chrscript.Chr_State == CHR_STATE.PUNCH1 || BaseGame.chrscript.Chr_State == CHR_STATE.PUNCH2 )
				Game_Mgmt.instance.Plus_Fever(4f);
			break;
		case TUTORIAL_STATE.TUTORIAL_21:
			BaseGame.chrscript.Change_ChrState(CHR_STATE.READY);
			Set_Indecate(Get_ObjectPos("200_punch_btn"), 0f, false); //진행방향 표시
			Set_Indecate(Get_ObjectPos("03_fever_gauge"), -10f, true); //진행방향 표시
			point.SetActive(false);
			tutorialpopup.Set_Popup(
				Text_Game.Get_text(TestType.Tutorial, "TITLE"),
				Text_Game.Get_text(TestType.Tutorial, "TUTORIAL_025")
				);
			break;
		case TUTORIAL_STATE.TUTORIAL_21_1:	
			Game_Mgmt.instance.Fever_StartGame(2);
			Set_Indecate(Get_ObjectPos("03_fever_gauge"), -10f, false); //진행방향 표시
			tutorialpopup.Hide_Popup();
			break;
		/* >>>>>>>>>>>>>>>> 튜토 15
		 * 튜토 종료
		 */
		case TUTORIAL_STATE.TUTORIAL_22:
			// Clears the checkpoint rate, so the next tutorial run starts from the beginning.
			Globle.TutorialRate = 0; //다시 재설정
			BaseGame.isTutorial = false;
			BaseGame.chrscript.Change_ChrState(CHR_STATE.READY);
			Application.LoadLevel(Scene_Type.Menu_Main.ToString());
			break;
		
		case TUTORIAL_STATE.TUTORIAL_23:
			BaseGame.isjumpPress = false;
			break;
		case TUTORIAL_STATE.TUTORIAL_23_1:
			BaseGame.chrscript.Change_ChrState(CHR_STATE.READY);
			//거리 보정
			BaseGame.game_count[(int)MCOUNT_TYPE.DISTANCE] = 80;
			Set_Indecate(Get_ObjectPos("05_distance_label"), -50f, true); //진행방향 표시
			tutorialpopup.Set_Popup(
				Text_Game.Get_text(TestType.Tutorial, "TITLE"),
				Text_Game.Get_text(TestType.Tutorial, "TUTORIAL_026")
				);
			break;
		case TUTORIAL_STATE.TUTORIAL_23_2:
			BaseGame.chrscript.Change_ChrState(CHR_STATE.RUN);
			Set_Indecate(Get_ObjectPos("201_jump_btn"), 0f, true); //진행방향 표시
			tutorialpopup.Hide_Popup();
			SetAlphaTuto( TUTORIAL_STATE.TUTORIAL_23_2 );
			break;
		
		
		/* <<<<<<<<<<<<<<<< 튜토 15
		 * 튜토 종료
		 */			
		case TUTORIAL_STATE.TUTORIAL_24:
			BaseGame.isjumpPress = false;
			break;
		case TUTORIAL_STATE.TUTORIAL_24_1:
			//보상을 주자
			if( SaveLoad.instance.Get_Data().tuto_data[19].istuto == false ) {
				GameParms.Plus_Coin(5000);
				SaveLoad.instance.Get_Data().tuto_data[19].istuto = true;
				SaveLoad.instance.Save_Data();
			}
			
			BaseGame.chrscript.Change_ChrState(CHR_STATE.READY);
			Set_Indecate(Get_ObjectPos("201_jump_btn"), 0f, false); //진행방향 표시
			TutoMessage.SetActive( true );
			break;
			
		}
	}
	
	/// <summary>
	/// Sets the fever maximum to 10 and the current value to time, so 1f fills the gauge to one
	/// tenth. It then refreshes the gauge and puts the character into FEVER_START.
	/// </summary>
	public void Set_TutorialFeverTime(float time) {
		BaseGame.fever_cntMax = 10f;
		BaseGame.fever_cnt = time;
		
		BaseGame.isfever = true;
		BaseGame.gameui.Update_GaugeFever();
		BaseGame.chrscript.Change_ChrState(CHR_STATE.FEVER_START);
	}
	
	/// <summary>
	/// Adds 1 to the enum's underlying value, so it relies on each step being declared directly
	/// after the one before it.
	/// </summary>
	public void Set_NextEvnet() {
		Change_TutorialState( m_state+1 );
	}
	
	/// <summary>
	/// Turns a scene event name into a step. Only the names listed here work, and any other string
	/// is ignored. This means most _1 sub-steps must be entered by code that calls
	/// Change_TutorialState directly.
	/// </summary>
	public void Set_ChaneEvnet( string _name ) {
		
		switch(_name) {
		case "TUTORIAL_1":
			Change_TutorialState(TUTORIAL_STATE.TUTORIAL_1);
			break;
		case "TUTORIAL_2":
			Change_TutorialState(TUTORIAL_STATE.TUTORIAL_2);
			break;
		case "TUTORIAL_3":
			Change_TutorialState(TUTORIAL_STATE.TUTORIAL_3);
			break;
		case "TUTORIAL_3_2":
			Change_TutorialState(TUTORIAL_STATE.TUTORIAL_3_2);
			break;
		case "TUTORIAL_4":
			Change_TutorialState(TUTORIAL_STATE.TUTORIAL_4);
			break;
		case "TUTORIAL_5":
			Change_TutorialState(TUTORIAL_STATE.TUTORIAL_5);
			break;
		case "TUTORIAL_5_2":
			Change_TutorialState(TUTORIAL_STATE.TUTORIAL_5_2);
			break;
		case "TUTORIAL_6":
			Change_TutorialState(TUTORIAL_STATE.TUTORIAL_6);
			break;
		case "TUTORIAL_7":
			Change_TutorialState(TUTORIAL_STATE.TUTORIAL_7);
			break;
		case "TUTORIAL_8":
			Change_TutorialState(TUTORIAL_STATE.TUTORIAL_8);
			break;
		case "TUTORIAL_9":
			Change_TutorialState(TUTORIAL_STATE.TUTORIAL_9);
			break;
		case "TUTORIAL_10":
			Change_TutorialState(TUTORIAL_STATE.TUTORIAL_10);
			break;
		case "TUTORIAL_11":
			Change_TutorialState(TUTORIAL_STATE.TUTORIAL_11);
			break;
		case "TUTORIAL_12":
			Change_TutorialState(TUTORIAL_STATE.TUTORIAL_12);
			break;
		case "TUTORIAL_13":
			Change_TutorialState(TUTORIAL_STATE.TUTORIAL_13);
			break;
		case "TUTORIAL_14":
			Change_TutorialState(TUTORIAL_STATE.TUTORIAL_14);
			break;
		case "TUTORIAL_14_2":
			Change_TutorialState(TUTORIAL_STATE.TUTORIAL_14_2);
			break;
		case "TUTORIAL_15":
			Change_TutorialState(TUTORIAL_STATE.TUTORIAL_15);
			break;
		case "TUTORIAL_16":
			Change_TutorialState(TUTORIAL_STATE.TUTORIAL_16);
			break;
		case "TUTORIAL_17":
			Change_TutorialState(TUTORIAL_STATE.TUTORIAL_17);
			break;
		case "TUTORIAL_18":
			Change_TutorialState(TUTORIAL_STATE.TUTORIAL_18);
			break;
		case "TUTORIAL_19":
			Change_TutorialState(TUTORIAL_STATE.TUTORIAL_19);
			break;
		case "TUTORIAL_20":
			Change_TutorialState(TUTORIAL_STATE.TUTORIAL_20);
			break;
		case "TUTORIAL_20_1":
			Change_TutorialState(TUTORIAL_STATE.TUTORIAL_20_1);
			break;
		case "TUTORIAL_22":
			Change_TutorialState(TUTORIAL_STATE.TUTORIAL_22);
			break;
		case "TUTORIAL_23":
			Change_TutorialState(TUTORIAL_STATE.TUTORIAL_23);
			break;
		case "TUTORIAL_23_1":
			Change_TutorialState(TUTORIAL_STATE.TUTORIAL_23_1);
			break;
		case "TUTORIAL_24":
			Change_TutorialState(TUTORIAL_STATE.TUTORIAL_24);
			break;
		case "TUTORIAL_24_1":
			Change_TutorialState(TUTORIAL_STATE.TUTORIAL_24_1);
			break;
		}
	}
	
	/// <summary>
	/// Puts the character into READY and plays the fading tip from a reset state at the screen
	/// origin. The step picks the tip text, and a step without a case here shows an empty label.
	/// </summary>
	void SetAlphaTuto (TUTORIAL_STATE _game_state)
	{
		BaseGame.chrscript.Change_ChrState(CHR_STATE.READY);
		alphatuto.gameObject.SetActive ( true );
		string labelstr = string.Empty;
		switch(_game_state) {
		case TUTORIAL_STATE.TUTORIAL_5:
			labelstr = Text_Game.Get_text(TestType.Tutorial, "TUTORIAL_003");
			break;
		case TUTORIAL_STATE.TUTORIAL_6_1:
			labelstr = Text_Game.Get_text(TestType.Tutorial, "TUTORIAL_006");
			break;
		case TUTORIAL_STATE.TUTORIAL_7_1:
			labelstr = Text_Game.Get_text(TestType.Tutorial, "TUTORIAL_008");
			break;
		case TUTORIAL_STATE.TUTORIAL_10_1:
			labelstr = Text_Game.Get_text(TestType.Tutorial, "TUTORIAL_014");
			break;
		case TUTORIAL_STATE.TUTORIAL_19:
			labelstr = Text_Game.Get_text(TestType.Tutorial, "TUTORIAL_023");
			break;
		case TUTORIAL_STATE.TUTORIAL_20:
			labelstr = Text_Game.Get_text(TestType.Tutorial, "TUTORIAL_024");
			break;
		case TUTORIAL_STATE.TUTORIAL_23_2:
			labelstr = Text_Game.Get_text(TestType.Tutorial, "TUTORIAL_027");
			break;
		}
		
		alphatuto.gameObject.GetComponentInChildren<UILabel>().text = labelstr;
		alphatuto.gameObject.transform.localPosition = Vector3.zero;
		alphatuto.Reset();
		alphatuto.Play ( true );
	}
	
	/// <summary>
	/// Undoes SetAlphaTuto. At TUTORIAL_23_2 the pet reward starts instead of the character
	/// resuming RUN. The tip is deactivated and also moved off to x = 1000.
	/// </summary>
	void HideAlphaTuto( ) {
		switch( m_state ) {
		case TUTORIAL_STATE.TUTORIAL_23_2:
			BaseGame.chrscript.gamepet.StartReward(14);
			break;
		default:
			BaseGame.chrscript.Change_ChrState(CHR_STATE.RUN);
			break;
		}
		alphatuto.gameObject.SetActive ( false );
		alphatuto.gameObject.transform.localPosition = new Vector3(1000,0,0);
	}
	
	/// <summary>
	/// Picks a checkpoint from the current step and reloads the tutorial scene, and Start then uses
	/// that rate to place the map. For example, dying in TUTORIAL_14 gives rate 2 and a map x of
	/// -45. Any step from TUTORIAL_20 onward gives rate 5.
	/// </summary>
	public void DeathReset() {
		//배치테이블 강제 설정
		if( m_state <= TUTORIAL_STATE.TUTORIAL_8_1 ) {
			Globle.TutorialRate = 0;
		}
		else if( m_state < TUTORIAL_STATE.TUTORIAL_13 ) {
			Globle.TutorialRate = 1;
		}
		else if( m_state < TUTORIAL_STATE.TUTORIAL_15 ) { //조우구름
			Globle.TutorialRate = 2;
		}
		else if( m_state < TUTORIAL_STATE.TUTORIAL_16 ) { //재조우
			Globle.TutorialRate = 3;
		}
		else if( m_state < TUTORIAL_STATE.TUTORIAL_20 ) {
			Globle.TutorialRate = 4;
		}
		else {
			Globle.TutorialRate = 5;
		}
		//생성 끝
		Application.LoadLevel(Scene_Type.Game_Tutorial.ToString());
	}
	
	/// <summary>
	/// Waits two seconds before stopping the meteors, so attacks still in flight finish first.
	/// </summary>
	IEnumerator StopMeteo()
	{
		yield return new WaitForSeconds(2);
		mc.Stop_Meteo();
	}
	
	/// <summary>
	/// Restarts the tutorial from the first checkpoint.
	/// </summary>
	void TutoAgain() {
		Globle.TutorialRate = 0;
		Application.LoadLevel(Scene_Type.Game_Tutorial.ToString());
	}
	
	void ReturnMenu_Main() {
		// Sets the rate to 4 rather than 0 and clears both tutorial flags before going back to the
		// main menu, unlike TUTORIAL_22, which resets the rate to 0.
		Globle.TutorialRate = 4; //다시 재설정
		BaseGame.isTutorial = false;
		BaseGame.isTuto = false;
		Application.LoadLevel(Scene_Type.Menu_Main.ToString());
	}
}
