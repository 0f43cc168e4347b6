/*
 * Shows the mission popup before a run, with text chosen by game type. Dungeon stages use
 * text-table entries, and regular stages use Game_Mgmt's level data plus the star score. In
 * endless mode, Set_GameReady hides the panel and enters GAME_READY before the shared
 * Show_MissionPopup call at the end. The mission sound then plays once.
 */
using UnityEngine;

public class menu_missionpopup : MonoBehaviour {
	
	
	public UILabel[] m_mission_label;
	public UILabel m_score_label;
	public UILabel m_stage_label;
	
	public GameObject m_mission_title;
	public GameObject state_back;
	public void Show_MissionPopup()
	{	
		Util.Move_Panel(this.gameObject , true , true);
	}
	
	
	private void Hide_MissionPopup()
	{
		// Deactivation through uigamecontrol happens only in the game scene.
		Util.Move_Panel(this.gameObject , false , true);
		if(Application.loadedLevelName == Scene_Type.Game_Main.ToString())
		{
			BaseGame.uigamecontrol.Set_UiActive(this.name , false);
		}
	}
	
	
	private void Init_MissionPopup()
	{
		int missionTypeCount = 0;
		if(BaseGame.game_type == GAME_TYPE.DUNGEON)
		{
			m_mission_label[0].text = Text_Game.Get_text(TestType.Common, "DUNGEON_015", 0);
			m_mission_label[1].text = Text_Game.Get_text(TestType.Common, "DUNGEON_016", 0);
			m_score_label.text = Text_Game.Get_text(TestType.Common, "DUNGEON_017", 0);
			m_stage_label.text = string.Format("{0}" , Text_Game.Get_text(TestType.Common, "DUNGEON_000", 0));
			DCEvent.onEvent(string.Format("{0}" , Text_Game.Get_text(TestType.Common, "DUNGEON_000", 0)));
			m_mission_title.SetActive(false);
		}
		else if(BaseGame.game_type == GAME_TYPE.ENDLESS)
		{
			m_mission_label[0].text = Text_Game.Get_text(TestType.Common, "ENDLESS_015", 0);
			m_mission_label[1].text = Text_Game.Get_text(TestType.Common, "ENDLESS_016", 0);
			m_score_label.text = Text_Game.Get_text(TestType.Common, "ENDLESS_017", 0);
			m_stage_label.text = string.Empty;
			state_back.SetActive(false);
			m_mission_title.SetActive(false);
			Set_GameReady();
		}
		else
		{
			// Regular stages take their description, distance target and score target from the
			// level data, and only this branch fills the third label.
			m_mission_label[0].text = Game_Mgmt.instance.ld.Describe;
			m_mission_label[1].text = "需要跑"+Game_Mgmt.instance.ld.Distance+"米";
			m_mission_label[2].text = "要得分"+Game_Mgmt.instance.ld.Score+"分";
			m_score_label.text = string.Format(Text_Game.Get_text(TestType.Common, "TEXT_001", 0) , Util_Game.Get_StarScore(BaseGame.game_stage, 1));
			if(missionTypeCount == 1){
				Vector3 pos = m_mission_label[0].transform.localPosition;
				pos.y=23f;
				m_mission_label[0].transform.localPosition = pos;
			}
			else{
				Vector3 pos = m_mission_label[0].transform.localPosition;
				pos.y=36.5f;
				m_mission_label[0].transform.localPosition = pos;
			}
			// game_stage counts from zero, so one is added for display.
			m_stage_label.text = string.Format("{0}" , (BaseGame.game_stage + 1));
			state_back.SetActive(true);
			m_mission_title.SetActive(true);
		}
		
		Show_MissionPopup();

		// The false argument plays the mission sound without looping.
		BaseGame.sound.Play_Music(Re_Sound.EFF_MISSION , false);
	}
	
	
	private void Set_GameReady()
	{
		Hide_MissionPopup();
		
		BaseGame.gamecontrol.Change_GameState(GAME_STATE.GAME_READY);
	}
}
