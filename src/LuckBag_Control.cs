/*
 * Spawns bonus bags one at a time on a random countdown while play runs (or in the tutorial
 * scene). Update counts m_Timer down, and on expiry Create_LuckBag activates the bag at m_index if
 * it is idle, advances the round-robin index and rearms the timer. Create_LuckBagList must run
 * first.
 */
using UnityEngine;

public class LuckBag_Control : MonoBehaviour {

	int m_index;
	float m_Timer;
	public game_luckbag[] m_luckbag_list; //복주머니 목록

	public LuckBag_Control () {
	}

	void Init_Timer () {
		// Integer Random.Range excludes its upper bound, so the wait is a whole 17 to 29 seconds.
		m_Timer = 15 + Random.Range (2,15);
	}
	
	/* -----------------------------------------------------------
	함수명	: Create_LuckBagList ()
	기능	: 복주머니 정보 초기화
	----------------------------------------------------------- */
	public void Create_LuckBagList () {
		m_index = 0;
		Init_Timer ();
		for (int i = 0; i < m_luckbag_list.Length; i++) {
			m_luckbag_list[i].Create_LuckBag ();
		}
	}
	
	
	/* -----------------------------------------------------------
	함수명	: Create_LuckBag ()
	기능	: 복주머니를 생성
	----------------------------------------------------------- */
	public void Create_LuckBag () {
		if (m_luckbag_list[m_index].Get_Idle())
		{
			m_luckbag_list[m_index].Change_State(LUCKBAG_STATE.ACTIVE);
			m_index ++;
			if (m_index >(m_luckbag_list.Length -1))
			{
				m_index = 0;
			}
		}
		// The timer rearms even when the current bag is busy, so a busy slot costs a full wait
		// without advancing the index.
		Init_Timer ();
	}

	/* -----------------------------------------------------------
	함수명	: Update ()
	기능	: 컨트롤을 업데이트 한다
	----------------------------------------------------------- */
	void Update () {
		if ((BaseGame.game_state == GAME_STATE.GAME && !BaseGame.isPause) || //일시정지가 아니면
				Application.loadedLevelName == Scene_Type.Game_Tutorial.ToString ()) //튜토리얼 일때
		{
			m_Timer -= Time.deltaTime;
			if (m_Timer <= 0)
			{
				Create_LuckBag ();
			}
		}
	}
}
