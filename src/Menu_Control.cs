/*
 * Drives the menu screen flow as a state machine kept in BaseGame.game_state. Start enters
 * GAME_CHECK, which either jumps straight to the world map or requests a login whose network
 * callback moves on to the main menu. Each state then asks a named UI panel to show itself. The
 * component registers itself in BaseGame.menucontrol while alive. Update maps the device back,
 * home and menu keys to pausing play, returning to the main menu, or exiting from it.
 */
using UnityEngine;

/* -----------------------------------------------------------
파일명	: Menu_Control.cs
설명	: 메뉴 와 관련한 모든 것을 제어하는 스크립트
----------------------------------------------------------- */
public class Menu_Control : MonoBehaviour {

	public Menu_Control () {
	}
	
	void Awake () {
		
		//기본 설정들을 한다.
		if (BaseGame.menucontrol == null) //컨트롤 매니저 오브젝트를 설정 한다.
			BaseGame.menucontrol = GetComponent <Menu_Control> ();
	}
	
	void Start () {
		BaseGame.game_state = GAME_STATE.NULL;
		Change_MenuState (GAME_STATE.GAME_CHECK);
	}
	void OnDestroy ()
	{
		BaseGame.menucontrol = null;
	}
	
	public void Change_MenuState (GAME_STATE _game_state)
	{
		// The previous state is saved before it is overwritten, so the WORLD_MAP case can tell
		// whether it came from STAGE_INFO and leave the music alone.
		BaseGame.regame_state = BaseGame.game_state;
		BaseGame.game_state = _game_state;
		Regame_state (BaseGame.regame_state);
		
		switch (_game_state)
		{
			//첫실행이 아닌경우 인트로씬을 통해 다시 되돌아 오는 경우
			case GAME_STATE.GAME_CHECK:
				//기본 설정
				BaseGame.Init ();

				//다음 스테이지가 월드맵일때
				if (BaseGame.next_state == GAME_STATE.WORLD_MAP)
				{
					Util.SendMessage_UiPanel ("12_menu_main", "Hide_MainMenu");
					// This re-enters Change_MenuState, so regame_state becomes GAME_CHECK and
					// game_state becomes WORLD_MAP before this case returns.
					Change_MenuState (GAME_STATE.WORLD_MAP);
				}
				//홈페이지로 부터 정보를 취득해서 적용하는 경우
				else
				{
					Change_MenuState (GAME_STATE.MENU_INIT);
				}
				
			break;
			//홈페이지 정보 몇몇 캐릭터 펫 상점 정보를 받실 패킷을 요청
			case GAME_STATE.MENU_INIT:
				Globle.User_Info.userid = SaveLoad.instance.Get_UserInfo().userid; //유저 아이디 추가
				// The login answers later: MENU_MAIN is reached only when Event_NetWork receives
				// ACC_LOGIN, and until then the flow stays in MENU_INIT.
				Network_Mgmt.Instance.Request_Process(NetState.ACC_LOGIN, Event_NetWork); //유저 로그인
				Util_Game.Init_WCountIndex ();
			break;
			//메인 화면 실행
			case GAME_STATE.MENU_MAIN:
				Util.SendMessage_UiPanel ("12_menu_main", "Init_MainMenu");
			break;
			//캐릭터 선택 선택시
			case GAME_STATE.MENU_CHR:
				Util.SendMessage_UiPanel ("14_menu_chr", "Show_Chracter");
		
			break;
			
			//펫 선택 선택시
			case GAME_STATE.MENU_PET:
				Util.SendMessage_UiPanel ("21_shop_pet", "Show_Pet");		
				
			break;
			//스테이지 정보 선택하는 경우
			case GAME_STATE.STAGE_INFO:
				Util.SendMessage_UiPanel ("menu_rank", "Hide_Rank"); //랭킹 팝업창을 숨긴다.
				//스테이지 선택되었을때 스테이지 정보를 표시 하도록 한다
				Util.SendMessage_UiPanel("menu_gateway_shop", "Set_StageNow");
			break;
			//게임 씬으로 변경--------------------------------------------------------------
			case GAME_STATE.GAME_SCENE:
				Util.Next_Scenes (Scene_Type.Game_Main);
			break;
			//월드맵으로 변경
			case GAME_STATE.WORLD_MAP:
				//소리가 나오지 않을 경우에 소리 호출.
				if (BaseGame.regame_state != GAME_STATE.STAGE_INFO && !BaseGame.sound.Play_MusicIsPlaying(Re_Sound.BGM_MENU)) {
					BaseGame.sound.Play_Music (Re_Sound.BGM_MENU, true);
				}
				Util.SendMessage_UiPanel ("30_world_map", "Show_WorldMap");
			break;
		}
	}

	/// <summary>
	/// Hides the panel of the given earlier state. For WORLD_MAP and STAGE_INFO it does so only
	/// when the current game_state is one that replaces that screen.
	/// </summary>
	void Regame_state (GAME_STATE _state) {
		switch (_state)
		{
			case GAME_STATE.MENU_MAIN:
				
			break;
			case GAME_STATE.MENU_CHR:
				Util.SendMessage_UiPanel ("14_menu_chr", "Hide_Chracter"); //캐릭터 보드를 숨긴다.
			break;
			
			case GAME_STATE.MENU_PET:
				Util.SendMessage_UiPanel ("21_shop_pet", "Hide_Pet"); //펫 보드를 숨긴다.
			break;
			case GAME_STATE.WORLD_MAP:
				if ((BaseGame.game_state == GAME_STATE.MENU_MAIN)) {
					Util.SendMessage_UiPanel ("30_world_map", "Hide_WorldMap");
					Util.SendMessage_UiPanel ("55_game_gateway", "Set_HideStageRank");
					Util.SendMessage_UiPanel ("55_game_gateway", "Hide_GateWay");
				}
			break;
			
			case GAME_STATE.STAGE_INFO:
				if ((BaseGame.game_state == GAME_STATE.GAME_LOAD) ||
					(BaseGame.game_state == GAME_STATE.GAME_INIT) ||
					(BaseGame.game_state == GAME_STATE.MENU_MAIN)){
					Util.SendMessage_UiPanel ("30_world_map", "Hide_WorldMap");
					Util.SendMessage_UiPanel ("55_game_gateway", "Set_HideStageRank");
					Util.SendMessage_UiPanel ("55_game_gateway", "Hide_GateWay");
				}
			break;
			
		}
	}
	
	void Update () {

		Update_KeyButton ();
	}
	void Update_KeyButton () {
		if (Input.GetKeyDown (KeyCode.Escape) || //안드로이드 키
			Input.GetKeyDown (KeyCode.Home) ||
			Input.GetKeyDown (KeyCode.Menu))
		{
			//현재 씬의 화면이 게임일때 일시정지
			if (BaseGame.game_state == GAME_STATE.GAME ||
				BaseGame.game_state == GAME_STATE.GAME_READY)
			{
				if (!BaseGame.isPause) {
					Game_Mgmt.instance.Set_Pause ();
				}
			}
			//아니면 메인 메뉴로 되돌아간다.
			else {
				// On any non-game screen the key first returns to the main menu; pressed again on
				// the main menu it exits the game.
				if (BaseGame.game_state != GAME_STATE.MENU_MAIN)
					BaseGame.menucontrol.Change_MenuState (GAME_STATE.MENU_MAIN);
				else 
					QQMainPanel.Instance.GameExit();
			}
		}
	}
	void Event_NetWork (NetState _state, NetProcess _process)
	{
		switch (_state)
		{
			case NetState.ACC_LOGIN:
			//로그인 성공 이벤트 처리가 들어 오면 메인으로 넘어간다.
			Change_MenuState (GAME_STATE.MENU_MAIN);
			break;
		}
	}
}
