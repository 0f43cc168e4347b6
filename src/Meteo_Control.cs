/*
 * Moon(운석) 을 컨트롤하는 스크립트
 */

using UnityEngine;

/// <summary>
/// States of the meteor wave cycle: READY counts down to WARNING, WARNING counts down to ACTION,
/// and ACTION launches meteors one by one before returning to READY. INIT builds the pool and END
/// halts the cycle.
/// </summary>
public enum METEOCNT_STATE
{
	INIT = 0,
	READY,
	WARNING,
	ACTION,
	END
};

/// <summary>
/// Callers use Init_Meteo once to build the pool, Start_Meteo to begin the timed loop driven by
/// Update, and Stop_Meteo to halt it.
/// </summary>
public class Meteo_Control : MonoBehaviour {

	public METEOCNT_STATE m_state;
	int m_index; //운석 인덱스
	int m_maxCount; //최대 생성 수
	float m_ControlTimer; //운석 대기 타이머
	float m_MeteoTimer; //운석 소환 타이머
	METEO_LEVEL m_meteolevel;

	public game_meteo[] m_meteo_list; //운석 목록
	/// <summary>
	/// Vertical offsets from the character's height. Row 0 is used when BaseGame.forwordlayer is
	/// set and row 1 otherwise; each launch picks one of the three columns at random.
	/// </summary>
	private float[,] _setpos = {{0.0f,0.2f,0.4f},{-0.05f,0.0f,0.05f}};
	
	//운석소환 시작 위치
	Vector3[] start_pos;
	public void Init_Meteo () {
		Change_State (METEOCNT_STATE.INIT);
	}

	public void Start_Meteo () {
		Change_State (METEOCNT_STATE.READY);		
	}

	public void Stop_Meteo () {
		Change_State (METEOCNT_STATE.END);
	}

	public METEOCNT_STATE Get_State () {
		return m_state;
	}
	
	void Change_State (METEOCNT_STATE _state) {
		m_state = _state;
		switch (m_state)
		{
			case METEOCNT_STATE.INIT:
				m_meteolevel = METEO_LEVEL.YELLOW;
				BaseGame.gameui.Set_MeteoWaring (METEO_LEVEL.YELLOW, false);
				Create_MeteoList ();
			break;
			case METEOCNT_STATE.READY:
				if (Application.loadedLevelName == Scene_Type.Game_Tutorial.ToString ()) { //튜토리얼 일때							
					m_ControlTimer = 0.5f;
				}
				else {
					// Integer Random.Range excludes its top, so the wait before a warning is 10 to
					// 16 seconds. The tutorial scene and GameTutorial.isMeteo cut it to half a
					// second.
					m_ControlTimer = Random.Range (10,17);
				}
				if(GameTutorial.isMeteo) {
					m_ControlTimer = 0.5f;
				}
			break;
			case METEOCNT_STATE.WARNING:
				if (Application.loadedLevelName == Scene_Type.Game_Tutorial.ToString ()) { //튜토리얼 일때
					m_ControlTimer = 0.5f;
				}
				else {
					m_ControlTimer = 3.0f;
				}
				// The bound is Length+1 so a wave can use every meteor; with 4 meteors this gives
				// 2, 3 or 4.
				m_maxCount = Random.Range (2,m_meteo_list.Length+1);
				if(GameTutorial.isMeteo) {
					m_ControlTimer = 0.5f;
					m_maxCount = 1;
				}
				
				//패드파워 부스터경우 운석 속도 별을 표시함
				//부스터 패드가 적용 되었는지 확인
				if (BaseGame.gamespeed_level > 1) {
					// A gamespeed_level above 1 shows a red warning, and ACTION then gives each
					// meteor a scalex of -0.07 instead of -0.05.
					m_meteolevel = METEO_LEVEL.RED;
				}
				else {
					m_meteolevel = METEO_LEVEL.YELLOW;
				}
				BaseGame.gameui.Set_MeteoWaring (m_meteolevel, true);
				BaseGame.sound.Play_MultySound (Re_Sound.EFF_ALERT);
			break;
			case METEOCNT_STATE.ACTION:
				m_index = 0;
				m_MeteoTimer = 1.0f;
				BaseGame.gameui.Set_MeteoWaring (METEO_LEVEL.YELLOW, false);
				
				//위치를 설정한다.
				bool forword = BaseGame.forwordlayer;
				Vector3 cpos;
				Vector3 chr_pos = BaseGame.chrscript.Get_Position ();
				Vector3 scale = Util_Game.Get_ChrScale (forword,false);
				//운석 각종 담당
				float scalex = -0.05f;
				if (m_meteolevel == METEO_LEVEL.RED) {
					scalex = -0.07f;
				}
				// m_maxCount never exceeds m_meteo_list.Length, and start_pos gets that length in
				// Create_MeteoList, so INIT has to run before the first ACTION.
				for (int i = 0; i < m_maxCount; i ++)
				{					
					if (forword) {
						if (Application.loadedLevelName == Scene_Type.Game_Tutorial.ToString ()) { //튜토리얼 일때
							cpos = new Vector3 (2.5f, chr_pos.y , chr_pos.z - 0.05f);
						}
						else {
							cpos = new Vector3 (2.5f, chr_pos.y + _setpos[0,Random.Range(0,3)] , chr_pos.z - 0.05f);
						}
					}
					else {	
						cpos = new Vector3 (2.5f, chr_pos.y + _setpos[1,Random.Range(0,3)] , chr_pos.z - 0.03f);
					}
					start_pos[i] = cpos;
					m_meteo_list[i].Ready_Meteo (start_pos[i], scale, scalex, forword);
				}

			break;
			case METEOCNT_STATE.END:
				//운석을 초기화 한다.
				if (Application.loadedLevelName == Scene_Type.Game_Tutorial.ToString ()) { //튜토리얼 일때							
					BaseGame.gameui.Set_MeteoWaring (METEO_LEVEL.YELLOW, false);

				}
			break;
		}
	}

	
	/* -----------------------------------------------------------
	함수명	: Create_MeteoList ()
	기능	: 운석 정보 초기화
	----------------------------------------------------------- */
	void Create_MeteoList () {
		
		if (start_pos == null) {
			start_pos = new Vector3[m_meteo_list.Length]; //시작 위치
		}
		
		for (int i = 0; i < m_meteo_list.Length; i++) {
			if (Application.loadedLevelName == Scene_Type.Game_Tutorial.ToString ()) { //튜토리얼 일때			
				m_meteo_list[i].Create_Meteo (new Vector3 (5.0f, 0f, 1.0f));
			}
			else {
				// Parks each meteor off screen at x = 5, stacked downward by 0.5: the first at y
				// 2.0, the third at y 1.0.
				m_meteo_list[i].Create_Meteo (new Vector3 (5.0f, 2.0f - (0.5f * i), 1.0f));
			}
		}
	}
	
	void Check_Meteo () {
		switch (m_state)
		{
		case METEOCNT_STATE.READY :
			Change_State (METEOCNT_STATE.WARNING);
			break;
		case METEOCNT_STATE.WARNING :
			Change_State (METEOCNT_STATE.ACTION);
			break;
		}
	}
	
	/* -----------------------------------------------------------
	함수명	: Action_Meteo ()
	기능	: 운석 준비
	----------------------------------------------------------- */
	void Action_Meteo () {
		if (Application.loadedLevelName == Scene_Type.Game_Tutorial.ToString ()) { //튜토리얼 일때			
			m_MeteoTimer = 5.0f;
		}
		else {
			m_MeteoTimer = 0.25f;
			
		}
		m_meteo_list[m_index].Change_State (METEO_STATE.ACTIVE);
		m_index ++;
		// After the last of m_maxCount launches, the cycle returns to READY with a new random
		// wait. For example, three meteors fire 1.0, 1.25 and 1.5 seconds after the warning ends.
		if (m_index > m_maxCount -  1)
		{
			Change_State (METEOCNT_STATE.READY);
		}
	}
	
	
	/* -----------------------------------------------------------
	함수명	: Update ()
	기능	: 컨트롤을 업데이트 한다
	----------------------------------------------------------- */
	void Update () {
		//리워드 피버일때 워닝 종료
		if (Application.loadedLevelName == Scene_Type.Game_Main.ToString ()) {
			if (BaseGame.boardcontrol) {
				// During the reward fever the warning is hidden every frame, and the check below
				// freezes all timers, so a pending wave resumes once the fever ends.
				if (BaseGame.boardcontrol.gp.m_isRewardFever) {
					BaseGame.gameui.Set_MeteoWaring (m_meteolevel, false);
				}
			}
		}

		// In the tutorial the timers run whatever game_state is, but they wait while the character
		// is still in its READY state.
		if ((BaseGame.game_state == GAME_STATE.GAME && !BaseGame.isPause && !BaseGame.boardcontrol.gp.m_isRewardFever) || //일시정지가 아니면
				(Application.loadedLevelName == Scene_Type.Game_Tutorial.ToString () && (BaseGame.chrscript.Chr_State != CHR_STATE.READY))) //튜토리얼 일때
		{
			if (m_state == METEOCNT_STATE.READY || m_state == METEOCNT_STATE.WARNING)
			{
				m_ControlTimer -= Time.deltaTime;
				if (m_ControlTimer <= 0)
				{
					Check_Meteo (); //준비
				}
			}
			else if (m_state == METEOCNT_STATE.ACTION)
			{
				m_MeteoTimer -= Time.deltaTime;
				if (m_MeteoTimer <= 0)
				{
					Action_Meteo (); //운석 날라옴
				}
			}
		}
	}
}
