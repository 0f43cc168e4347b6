/*
 * Runs the in-game tutorial as a chain of states, each one pausing play with a popup or resuming
 * it with character state changes. SetChangeEvent picks the opening state from stage 4, 6 or 8;
 * Set_NextEvnet then moves to the next enum value, so the enum order sets the step order.
 */
using System.Collections;

using UnityEngine;

public class GameTutorial : MonoBehaviour
{
	public tutorial_popup tutorialpopup;

	public GameTutorialState m_state;

	/// <summary>
	/// Static flag that is true from Tutorial_3 until Tutorial_3_2.
	/// </summary>
	public static bool isMeteo = false;

	private void Start()
	{
	}

	public void Set_NextEvnet()
	{
		// Moves to the enum value after the current state, so each step follows the next in
		// declaration order.
		this.ChangeTutorialState(this.m_state + 1);
	}

	public void ChangeTutorialState(GameTutorialState state)
	{
		this.m_state = state;
		switch (state)
		{
		case GameTutorialState.Tutorial_1:
			BaseGame.isPause = true;
			BaseGame.chrscript.Change_ChrState(CHR_STATE.READY);
			this.tutorialpopup.Set_Popup(Text_Game.Get_text(TestType.Tutorial, "TITLE"), Text_Game.Get_text(TestType.Tutorial, "TUTORIAL_009"));
			break;
		case GameTutorialState.Tutorial_1_1:
			this.tutorialpopup.Set_Popup(Text_Game.Get_text(TestType.Tutorial, "TITLE"), Text_Game.Get_text(TestType.Tutorial, "TUTORIAL_014"));
			break;
		case GameTutorialState.Tutorial_1_2:
			BaseGame.isPause = false;
			this.tutorialpopup.Hide_Popup();
			BaseGame.chrscript.Change_ChrState(CHR_STATE.RUN);
			BaseGame.chrscript.Change_ChrState(CHR_STATE.JUMP_UP);
			break;
		case GameTutorialState.Tutorial_2:
			BaseGame.isPause = true;
			BaseGame.chrscript.Change_ChrState(CHR_STATE.READY);
			this.tutorialpopup.Set_Popup(Text_Game.Get_text(TestType.Tutorial, "TITLE"), Text_Game.Get_text(TestType.Tutorial, "TUTORIAL_018"));
			break;
		case GameTutorialState.Tutorial_2_1:
			BaseGame.isPause = false;
			BaseGame.chrscript.Change_ChrState(CHR_STATE.RUN);
			BaseGame.chrscript.Change_ChrState(CHR_STATE.JUMP_WARP2);
			BaseGame.chrscript.Change_ChrState(CHR_STATE.PUNCH1);
			this.tutorialpopup.Hide_Popup();
			break;
		case GameTutorialState.Tutorial_3:
			// The meteor step shows no popup at first; StartMeteo moves on to Tutorial_3_1 after 3
			// seconds.
			GameTutorial.isMeteo = true;
			BaseGame.meteocontrol.Start_Meteo();
			base.StartCoroutine(this.StartMeteo());
			break;
		case GameTutorialState.Tutorial_3_1:
			BaseGame.isPause = true;
			BaseGame.chrscript.Change_ChrState(CHR_STATE.READY);
			this.tutorialpopup.Set_Popup(Text_Game.Get_text(TestType.Tutorial, "TITLE"), Text_Game.Get_text(TestType.Tutorial, "TUTORIAL_021"));
			break;
		case GameTutorialState.Tutorial_3_2:
			GameTutorial.isMeteo = false;
			BaseGame.isPause = false;
			BaseGame.chrscript.Change_ChrState(CHR_STATE.RUN);
			BaseGame.chrscript.Change_ChrState(CHR_STATE.PUNCH1);
			this.tutorialpopup.Hide_Popup();
			break;
		}
	}

	private IEnumerator StartMeteo()
	{
		yield return new WaitForSeconds(3f);
		this.ChangeTutorialState(GameTutorialState.Tutorial_3_1);
		yield break;
	}

	public void SetChangeEvent()
	{
		switch (BaseGame.game_stage)
		{
		case 4:
			this.ChangeTutorialState(GameTutorialState.Tutorial_3);
			break;
		case 6:
			this.ChangeTutorialState(GameTutorialState.Tutorial_1);
			break;
		case 8:
			this.ChangeTutorialState(GameTutorialState.Tutorial_2);
			break;
		}
	}
}
