/*
 * Starts a stage: builds its GameStageInfo from the mission id, resets the script position and
 * goal timer, then sends the start health and backgrounds to GameObjectManager.
 */
using UnityEngine;

public class GameStageManager : NrTSingleton<GameStageManager>
{
	private int _stageId;
	private int _currentScriptPos;
	private float _currentValidTime;
	private GameStageInfo _info;

	public void SetStageScene(int p_missionId)
	{
		_stageId = p_missionId;
		_info = null;
		_info = new GameStageInfo(p_missionId);

		_currentScriptPos = 0;
		_currentValidTime = 0.0f;

		// 시작체력을 설정한다.
		GameObjectManager.Instance.ChrSetStartHP(_info._startHp);

		// 테이블에 등록된 배경으로 세팅한다.
		GameObjectManager.Instance._objectBGManager.StartBGs(_info);
	}
}
