/*
 * Plays a one-shot banner animation chosen by READY_STATE and finishes it when the animation fires
 * a "ready_end" user trigger. Set_Ready stores the requested state in call_state, plays that
 * state's clip and moves the panel in. The trigger leads to Change_State(READY_END), which stops
 * and hides the banner and then acts on call_state: READY_START starts the game and PAUSE_START
 * resumes from pause. ready_state tracks the state last applied, so a repeated trigger is ignored.
 */
using UnityEngine;

using SmoothMoves;

public class menu_ready : MonoBehaviour {

	private READY_STATE call_state;				// 被呼叫的状态
	private READY_STATE ready_state;			// 当前状态

	public BoneAnimation _animation;

	/// <summary>
	/// Registers the trigger delegate only while call_state equals NULL, so it is not added again
	/// on later calls once a non-NULL state is stored.
	/// </summary>
	void Show_Init(){
		if(call_state == READY_STATE.NULL){
			_animation.RegisterUserTriggerDelegate(Ready_UserEvent);
		}
	}

	/// <summary>
	/// 设置Ready状态
	/// </summary>
	/// <param name="_state">状态类型</param>
	public void Set_Ready(READY_STATE _state){
		
		// Must run before call_state is overwritten, because the NULL check relies on its previous
		// value.
		Show_Init();

		call_state = _state;

		Change_State(call_state);

		Util.Move_Panel(this.gameObject,true,false);
	}

	/// <summary>
	/// 隐藏Ready界面
	/// </summary>
	public void Hide_Ready(){
		
		Util.Move_Panel(this.gameObject,false,false);
	}

	/// <summary>
	/// 改变当前状态
	/// </summary>
	/// <param name="_state">状态类型</param>
	private void Change_State(READY_STATE _state){
		
		ready_state = _state;
		
		switch(_state){
			
		case READY_STATE.NULL:
			
			break;
			
		case READY_STATE.READY_START:
			
			_animation.Play("fx_rd_new");
			BaseGame.sound.Play_OneShot(Re_Sound.VOI_READY);
			
			// The banner height depends on the state group: 0.5 for ready and pause, 100 for the
			// fever, continue, dragon and revive banners, and 90.5 for the item banners.
			transform.localPosition = new Vector3(0.0f,0.5f,-1.0f);
			
			break;
			
		case READY_STATE.PAUSE_START:
			
			_animation.Play("pause_count");

			transform.localPosition = new Vector3(0.0f,0.5f,-1.0f);
			
			break;
				
		case READY_STATE.FEVER_START:
				
			_animation.Play("fx_fever");

			transform.localPosition = new Vector3(0.0f,100.0f,-1.0f);
				
			break;
				
		case READY_STATE.LASTFEVER_START:
				
			_animation.Play("fx_last_fever");

			transform.localPosition = new Vector3(0.0f,100.0f,-1.0f);
				
			break;
				
		case READY_STATE.CONTINUE_START:
				
			_animation.Play("fx_continue_font");

			transform.localPosition = new Vector3(0.0f,100.0f,-1.0f);
				
			break;
				
		case READY_STATE.DRAGON_START:
				
			_animation.Play("fx_dragon_font");

			transform.localPosition = new Vector3(0.0f,100.0f,-1.0f);
				
			break;

				
		case READY_STATE.SELECT_START:
				
			_animation.Play("fx_revive_font");

			transform.localPosition = new Vector3(0.0f,100.0f,-1.0f);
				
			break;	
				
		case READY_STATE.READY_END:
			
			_animation.Stop();

			Hide_Ready();

			// Only READY_START and PAUSE_START take a follow-up action after the banner ends;
			// every other calling state just hides.
			switch(call_state){
					
			case READY_STATE.READY_START:
					
				BaseGame.sound.Play_OneShot(Re_Sound.VOI_START);
				BaseGame.gamecontrol.Change_GameState(GAME_STATE.GAME);
					
				break;
				
			case READY_STATE.PAUSE_START:
				
				BaseGame.isPause = false;
				camera_script.instance.Set_Resume();
				
				break;
				
			case READY_STATE.FEVER_START:
				
				break;
			}
			
			break;			
			
		case READY_STATE.ATTRACT_START:
				
			_animation.Play("fx_attract_font");

			transform.localPosition = new Vector3(0.0f,90.5f,-1.0f);
				
			break;
				
		case READY_STATE.BAR_START:
				
			_animation.Play("fx_bar_font");

			transform.localPosition = new Vector3(0.0f,90.5f,-1.0f);
				
			break;
				
		case READY_STATE.LIFE_START:
				
			_animation.Play("fx_life_font");

			transform.localPosition = new Vector3(0.0f,90.5f,-1.0f);
				
			break;
				
		case READY_STATE.LIGHT_START:
				
			_animation.Play("fx_light_font");

			transform.localPosition = new Vector3(0.0f,90.5f,-1.0f);
				
			break;
				
		case READY_STATE.REWARD_START:
				
			_animation.Play("fx_reward_font");

			transform.localPosition = new Vector3(0.0f,90.5f,-1.0f);
				
			break;

		default:
			
			break;
		}
	}

	/// <summary>
	/// 设置UserEvent回调函数
	/// </summary>
	/// <param name="triggerEvent"></param>
	private void Ready_UserEvent(UserTriggerEvent triggerEvent){
		
		if(triggerEvent.tag == "ready_end"){
			
			// Ignores further "ready_end" triggers once ended, so end actions such as starting the
			// game don't run twice.
			if(ready_state == READY_STATE.READY_END)
				return;
			
			Change_State(READY_STATE.READY_END);
		}
	}
}
