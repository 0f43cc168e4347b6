/*
 * Pauses and resumes a running game and handles the pause menu's exit choices. Set_Pause stores
 * the game speed in m_saveGamespeed and Time.timeScale in BaseGame.timeScale, then sets both to 0.
 * Set_Continue and Set_Continue_NoUI restore them, so a continue only makes sense after a pause on
 * the same instance. Returning to the main menu first sends PLAY_FINISH to the server and moves on
 * only when the reply succeeds.
 */
using UnityEngine;

public class menu_pause : MonoBehaviour
{
    public UIButton m_mainbtn;

    /// <summary>
    /// The last state passed to Change_State. Event_NetWork reads it to choose between the main
    /// menu and the result after PLAY_FINISH.
    /// </summary>
    private PAUSE_STATE m_state;
    private float		m_saveGamespeed;

    public void Show_Pause()
    {
        Util.Move_Panel(gameObject, true, true);        
    }

    private void Hide_Pause()
    {
        Util.Move_Panel(gameObject, false, true);
        
        // Only in the main game scene is the panel also reported as inactive to the game UI
        // controller.
        if ( Application.loadedLevelName == Scene_Type.Game_Main.ToString())
        {
            BaseGame.uigamecontrol.Set_UiActive(this.gameObject.name, false);
        }
    }

    public void Set_Pause()
    {
        if (BaseGame.isGuest == true)
        {
            // Guests cannot use the main-menu button.
            m_mainbtn.isEnabled = false;
        }
        BaseGame.isPause = true;
        camera_script.instance.Set_Pause();
        Show_Pause();
        BaseGame.sound.Pause_MainPlay();
        m_saveGamespeed = BaseGame.gamespeed;
        BaseGame.gamespeed = 0.0f;
        Stop_TimeScale(true);
    }

    /// <summary>
    /// The same pause as Set_Pause but without showing the panel. Pair it with Set_Continue_NoUI.
    /// </summary>
    public void Set_Pause_NoUI()
    {
		if(BaseGame.isGuest == true)
		{
			m_mainbtn.isEnabled = false;
		}
		BaseGame.isPause = true;
		camera_script.instance.Set_Pause();
		BaseGame.sound.Pause_MainPlay();
		m_saveGamespeed = BaseGame.gamespeed;
		BaseGame.gamespeed = 0.0f;
		Stop_TimeScale(true);
	}
	
	public void Set_Continue_NoUI()
	{
		Stop_TimeScale(false);
		BaseGame.gamespeed = m_saveGamespeed;
		BaseGame.sound.Reaume_MainPlay();
	}

	/// <summary>
	/// When stopping, saves the current Time.timeScale and sets it to 0. On resume it restores the
	/// saved value only if it is above 0; otherwise Time.timeScale stays unchanged.
	/// </summary>
	private void Stop_TimeScale(bool _isStop)
	{
		if (_isStop == true)
		{
			BaseGame.timeScale = Time.timeScale;
			Time.timeScale = 0.0f;
		}
		else
		{
			if(BaseGame.timeScale > 0.0f)
			{
				Time.timeScale = BaseGame.timeScale;
			}
		}
	}

    public void Set_Continue()
    {
		Hide_Pause();
		Stop_TimeScale(false);
		BaseGame.gamespeed = m_saveGamespeed;
        BaseGame.sound.Reaume_MainPlay();
    }

    private void Set_Exit()
    {
        Set_Continue();

        // Needs an object named Game_Pet with a game_pet component. During a reward fever, play
        // resumes at once; otherwise a ready countdown starts from PAUSE_START.
        if (GameObject.Find("Game_Pet").GetComponent<game_pet>().m_isRewardFever)
        {
            BaseGame.isPause = false;
            camera_script.instance.Set_Resume();
        }
        else
        {
            BaseGame.menuready.Set_Ready(READY_STATE.PAUSE_START);
        }
    }

    private void Set_StopGame()
    {
        Set_Continue();
        // After continuing, tweens are stopped and game speed is set back to 0 so nothing moves
        // while the result screen opens.
        iTween.Stop();
        BaseGame.gamespeed = 0.0f;
        BaseGame.isPause = false;
        Change_State(PAUSE_STATE.MENU_RESULT);
    }

    private void Set_Mainmneu()
    {
        Change_State(PAUSE_STATE.MENU_MAIN);
    }

    public void Change_State(PAUSE_STATE _state)
    {
        m_state = _state;

        switch (_state)
        {
            //------------------------
            // 返回主菜单
            //------------------------
            case PAUSE_STATE.MENU_MAIN:
                BaseGame.isGameEnd = true;
                Network_Mgmt.Instance.Request_Process(NetState.PLAY_FINISH, Event_NetWork);
                break;

            //------------------------
            // 结算游戏
            //------------------------
            case PAUSE_STATE.MENU_RESULT:
                BaseGame.isGameEnd = true;

                BaseGame.gamecontrol.Change_GameState(GAME_STATE.GAME_RESULT);
                break;

            //------------------------
            // 检测结束
            //------------------------
            case PAUSE_STATE.GOTO_MAIN:
                Set_Continue();
                BaseGame.gamespeed = 0.0f;
                BaseGame.isPause = false;
                BaseGame.gamecontrol.Change_GameState(GAME_STATE.MENU_SCENE);
                break;
            case PAUSE_STATE.GOTO_RESULT:
                BaseGame.menucontrol.Change_MenuState(GAME_STATE.GAME_RESULT);
                break;
        }
    }

    //================================================================================================================
    // 网络
    //================================================================================================================
    private void Event_NetWork(NetState _state, NetProcess _process)
    {
        switch (_state)
        {
            case NetState.PLAY_FINISH:
                if (_process == NetProcess.Success)
                {
                    // m_state is still MENU_MAIN unless Change_State was called again before the
                    // reply arrived.
                    if (m_state == PAUSE_STATE.MENU_MAIN)
                    {
                        Change_State(PAUSE_STATE.GOTO_MAIN);
                    }
                    else
                    {
                        Change_State(PAUSE_STATE.GOTO_RESULT);
                    }
                }
                break;
        }
    }

    private void OnGUI()
    {
    }
}
