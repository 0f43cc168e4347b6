/*
 * Runs the in-game scene as a state machine whose current and previous states live in static
 * BaseGame fields. Start resets the state and enters GAME_CHECK, which chains straight through
 * GAME_LOAD and GAME_INIT into GAME_MISSION. GAME_LOAD finds the scene controllers and caches them
 * in BaseGame, and GAME_INIT resets them. Later states are entered by outside calls to
 * Change_GameState, and each transition first runs Regame_state to tear down what the old state
 * showed. During play, key presses and app pause trigger a pause, and OnDestroy clears the cached
 * controllers.
 */
using UnityEngine;

public class Game_Control : MonoBehaviour
{
	public game_pet gp;

	public Board_Control board_Control;

	private void Awake ()
	{
		// Awake and Start register this component only when no shared instance is set yet, so an
		// existing registration is kept.
		if (BaseGame.gamecontrol == null)
			BaseGame.gamecontrol = base.GetComponent<Game_Control> ();
	}

	private void Start ()
	{
		if (BaseGame.gamecontrol == null)
			BaseGame.gamecontrol = base.GetComponent<Game_Control> ();
		// Setting NULL first ensures the GAME_CHECK request is not dropped by the same-state guard
		// in Change_GameState.
		BaseGame.game_state = GAME_STATE.NULL;
		this.Change_GameState (GAME_STATE.GAME_CHECK);
	}

	private void OnDestroy ()
	{
		this.Destroy_GameData ();
	}

	private void OnApplicationPause (bool pause)
	{
		if (BaseGame.game_state == GAME_STATE.GAME && pause) {
			if (!BaseGame.isPause) {
				Game_Mgmt.instance.Set_Pause ();
			}
		}
	}

	public void Change_GameState (GAME_STATE _game_state)
	{
		// Requesting the current state does nothing, so entry actions never run twice in a row.
		if (BaseGame.game_state == _game_state)
			return;
		BaseGame.regame_state = BaseGame.game_state;
		BaseGame.game_state = _game_state;
		// game_state already holds the new state here, which lets Regame_state check where the
		// game is heading while it handles the state being left.
		this.Regame_state (BaseGame.regame_state);
		switch (_game_state) {
		case GAME_STATE.GAME_CHECK:
			// GAME_CHECK, GAME_LOAD and GAME_INIT each recurse at once, so the single call from
			// Start ends in GAME_MISSION. Each nested call runs its own exit handling on the way.
			this.Change_GameState (GAME_STATE.GAME_LOAD);
			break;
		case GAME_STATE.GAME_LOAD:
			// Loading must happen before GAME_INIT, because GAME_INIT calls methods on the
			// controllers that Load_GameData stores in BaseGame.
			this.Load_GameData ();
			camera_script.instance.Change_State (CAMERA_STATE.INIT);
			this.Change_GameState (GAME_STATE.GAME_INIT);
			break;
		case GAME_STATE.GAME_INIT:
			BaseGame.isGameEnd = false;
			camera_script.instance.Change_State (CAMERA_STATE.ACTIVE);
			BaseGame.effectfont.Init_Effect ();
			// Dungeon and endless games both pass false, and every other game type passes true.
			if (BaseGame.game_type == GAME_TYPE.DUNGEON)
				Game_Mgmt.instance.Init_Game (false);
			else if (BaseGame.game_type == GAME_TYPE.ENDLESS)
				Game_Mgmt.instance.Init_Game (false);
			else
				Game_Mgmt.instance.Init_Game (true);
			BaseGame.gameui.Init_GameUi ();
			BaseGame.boardcontrol.Init_Board (true);
			BaseGame.bgcontrol.Set_GameStart ();
			BaseGame.luckbagcontrol.Create_LuckBagList ();
			BaseGame.meteocontrol.Init_Meteo ();
			if (BaseGame.sound.Play_MusicIsPlaying ())
				BaseGame.sound.Stop_Music ();
			BaseGame.gameui.Show_GameUi ();
			this.Change_GameState (GAME_STATE.GAME_MISSION);
			break;
		case GAME_STATE.GAME_MISSION:
			Util.SendMessage_UiPanel ("05_game_mission", "Init_MissionPopup");
			break;
		case GAME_STATE.GAME_REVIVAL:
			BaseGame.sound.Play_Music (Re_Sound.BGM_GAMEOVER, true);
			Util.SendMessage_UiPanel ("02_game_revival", "Init_Revival");
			BaseGame.luckbagcontrol.Create_LuckBag ();
			break;
		case GAME_STATE.GAME_READY:
			if (BaseGame.menuready == null)
				BaseGame.menuready = GameObject.Find ("00_game_ready").GetComponent<menu_ready> ();
			BaseGame.menuready.Set_Ready (READY_STATE.READY_START);
			break;
		case GAME_STATE.GAME:
			BaseGame.boardcontrol.Action_MapMove (true);
			// With integer arguments, Random.Range(0, 2) returns 0 or 1. Normal games therefore
			// play either BGM_INGAME1 or the entry right after it.
			if (BaseGame.game_type == GAME_TYPE.DUNGEON)
				BaseGame.sound.Play_Music (Re_Sound.BGM_DUNGEON, true);
			else if (BaseGame.game_type == GAME_TYPE.ENDLESS)
				BaseGame.sound.Play_Music (Re_Sound.BGM_DUNGEON, true);
			else
				BaseGame.sound.Play_Music (Re_Sound.BGM_INGAME1 + UnityEngine.Random.Range (0, 2), true);
			break;
		case GAME_STATE.GAME_RESULT:
			BaseGame.meteocontrol.Stop_Meteo ();
			// The branch order sets priority: a guest leaves for the title scene before the
			// fight-house and stage-9999 checks are reached.
			if (BaseGame.isGuest) {
				Util.Next_Scenes (Scene_Type.Menu_Title);
			} else if (Globle.isFightHouse) {
				Util.SendMessage_UiPanel ("73_match_popup", "InitResult1");
			} else if (BaseGame.game_stage == 9999) {
				Util.SendMessage_UiPanel ("53_game_result_new", "Init_Result");
			} else {
				Util.SendMessage_UiPanel ("03_GameResult", "Show_Result");
			}
			break;
		case GAME_STATE.GAME_CLEAR:
			Game_Mgmt.instance.m_gamecombo.Hide_Combo ();
			// Fever time is started only when the character is not already in FEVER_MOVE.
			if (BaseGame.chrscript.Chr_State != CHR_STATE.FEVER_MOVE)
				Game_Mgmt.instance.Set_FeverTime (true, false);
			BaseGame.chrscript.gamepet.Change_State (PET_STATE.ENDMOVE);
			break;
		case GAME_STATE.MENU_SCENE:
			BaseGame.next_state = GAME_STATE.MENU_MAIN;
			Util.Next_Scenes (Scene_Type.Menu_Main);
			break;
		case GAME_STATE.WORLD_SCENE:
			BaseGame.next_state = GAME_STATE.WORLD_MAP;
			Util.Next_Scenes (Scene_Type.Menu_Main);
			break;
		}
	}

	private void Regame_state (GAME_STATE _state)
	{
		switch (_state) {
		case GAME_STATE.GAME_RESULT:
			Util.SendMessage_UiPanel ("53_game_result_new", "Hide_Result");
			// Leaving GAME_RESULT hides the game UI unless the next state is GAME_INIT, which
			// shows the UI again itself.
			if (BaseGame.game_state != GAME_STATE.GAME_INIT)
				BaseGame.gameui.Hide_GameUi ();
			break;
		case GAME_STATE.GAME:
			// Leaving GAME keeps the UI visible when going to result or revival.
			if (BaseGame.game_state != GAME_STATE.GAME_RESULT && BaseGame.game_state != GAME_STATE.GAME_REVIVAL)
				BaseGame.gameui.Hide_GameUi ();
			break;
		case GAME_STATE.GAME_READY:
			if (BaseGame.menuready == null)
				BaseGame.menuready = GameObject.Find ("00_game_ready").GetComponent<menu_ready> ();
			BaseGame.menuready.Hide_Ready ();
			break;
		}
	}

	private void Update ()
	{
		this.Update_KeyButton ();
	}

	private void Update_KeyButton ()
	{
		// Only a key-down of Escape, Home or Menu in this frame goes on.
		if (!Input.GetKeyDown (KeyCode.Escape) && !Input.GetKeyDown (KeyCode.Home) && !Input.GetKeyDown (KeyCode.Menu))
			return;
		// In GAME or GAME_READY a press pauses, and only when not already paused. In any other
		// state it calls GameExit instead.
		if (BaseGame.game_state == GAME_STATE.GAME || BaseGame.game_state == GAME_STATE.GAME_READY) {
			if (BaseGame.isPause)
				return;
			Game_Mgmt.instance.Set_Pause ();
		} else
			QQMainPanel.Instance.GameExit ();
	}

	private void Load_GameData ()
	{
		if (BaseGame.gameui == null)
			BaseGame.gameui = GameObject.Find ("00_game_ui_panel").GetComponent<game_ui> ();
		if (BaseGame.bgcontrol == null)
			BaseGame.bgcontrol = GameObject.Find ("Bg_Control").GetComponent<Bg_Control> ();
		if (BaseGame.boardcontrol == null) {
			// The board comes from the inspector field rather than a scene search. As with the
			// garbage and effect controllers, Local_Start runs only on the first assignment.
			BaseGame.boardcontrol = this.board_Control;
			BaseGame.boardcontrol.Local_Start ();
		}
		if (BaseGame.garbagecontrol == null) {
			BaseGame.garbagecontrol = GameObject.Find ("Garbage_Control").GetComponent<Garbage_Control> ();
			BaseGame.garbagecontrol.Local_Start ();
		}
		if (BaseGame.luckbagcontrol == null)
			BaseGame.luckbagcontrol = GameObject.Find ("LuckBag_Control").GetComponent<LuckBag_Control> ();
		if (BaseGame.meteocontrol == null)
			BaseGame.meteocontrol = GameObject.Find ("Meteo_Control").GetComponent<Meteo_Control> ();
		if (BaseGame.effectfont == null) {
			BaseGame.effectfont = GameObject.Find ("GameEffect_Manager").GetComponent<effect_font> ();
			BaseGame.effectfont.Local_Start ();
		}
		if (BaseGame.gamepet == null)
			BaseGame.gamepet = GameObject.Find ("Game_Pet").GetComponent<game_pet> ();
	}

	private void Destroy_GameData ()
	{
		// Clearing these makes the next Load_GameData call look each controller up again instead
		// of reusing these references.
		BaseGame.gameui = null;
		BaseGame.bgcontrol = null;
		BaseGame.boardcontrol = null;
		BaseGame.garbagecontrol = null;
		BaseGame.luckbagcontrol = null;
		BaseGame.meteocontrol = null;
		BaseGame.effectfont = null;
		BaseGame.gamepet = null;
	}
}
