/*
 * Builds one stage's settings from whichever data table holds the mission id and copies its start
 * health, scene, map, goal and speed values. The mission table wins first, then the dungeon table,
 * then the endless table. Finally it classifies the goal as time, distance, both or none.
 */
using UnityEngine;

public class GameStageInfo
{
	private int _missionId = 0;
	private int _endless = 0;
	/// <summary>
	/// Public so GameStageManager can read it when it sets the character's starting health.
	/// </summary>
	public int _startHp = 0;
	private int _lv = 0;
	private string _sceneType;
	private string _mapType;
	private string _mapHard;
	private int _validTime = 0;
	private int _validDistance = 0;
	private int _blackShield = 0;
    private float _chrSpeed = 0.0f;
    private float _chrSpeedMin = 0.0f;
    private float _chrSpeedDown = 0.0f;
    private float _scrollSpeed = 0.0f;
	private float _scrollSpeedMin = 0.0f;
	private float _scrollSpeedMax = 0.0f;
	private int[] _mPops = null;
	private int[] _mProbs = null;
	private int[,] _patternInfo;

	public enum VALID_TYPE
	{
		NONE = 0,
		DISTANCE,
		TIME,
		BOTH,
	};
	/// <summary>
	/// Set only at the end of the constructor, from _validTime and _validDistance.
	/// </summary>
	private VALID_TYPE _validType = VALID_TYPE.NONE;

	public GameStageInfo(int p_missionId)
	{
		// All three lookups always run. The if chain below takes the first non-null row, so an id
		// found in several tables uses its mission row.
		var tbMission = NrTSingleton<NrTableMissionManager>.Instance.GetMissionName(p_missionId);
		var tbDungeon = NrTSingleton<NrTableDungeonManager>.Instance.GetMissionName(p_missionId);
		var tbEndless = NrTSingleton<NrTableEndlessManager>.Instance.GetMissionName(p_missionId);

		// If no table has the id, every field keeps its zero or null default and the goal type
		// ends as NONE.
		if(tbMission != null)
		{
			_missionId		= p_missionId;
			_endless		= tbMission.Endless;
			_startHp		= tbMission.StartHp;
			_sceneType		= tbMission.SceneType.Trim();
			_mapType		= tbMission.MapType.Trim();
			_mapHard		= tbMission.MapHard.Trim();
			_validTime		= tbMission.ValidTime;
			_validDistance	= tbMission.ValidDistance;
			_blackShield	= tbMission.BlackShield;
			_scrollSpeed	= tbMission.ScrollSpeed;
			_scrollSpeedMin = tbMission.ScrollSpeedMin;
			_scrollSpeedMax = tbMission.ScrollSpeedMax;
		}
		else if(tbDungeon != null)
		{
			// Only the dungeon branch fills _lv and the three character speed fields. The other
			// branches leave them at zero.
			_missionId		= p_missionId;
			_lv				= tbDungeon.Lv;
			_startHp		= tbDungeon.StartHp;
			_sceneType		= tbDungeon.SceneType.Trim();
			_mapType		= tbDungeon.MapType.Trim();
			_mapHard		= tbDungeon.MapHard.Trim();
			_validTime		= tbDungeon.ValidTime;
			_validDistance	= tbDungeon.ValidDistance;
			_blackShield	= tbDungeon.BlackShield;
            _chrSpeed		= tbDungeon.ChrSpeed;
            _chrSpeedMin	= tbDungeon.ChrSpeedMin;
            _chrSpeedDown	= tbDungeon.ChrSpeedDown;
            _scrollSpeed	= tbDungeon.ScrollSpeed;
            _scrollSpeedMin = tbDungeon.ScrollSpeedMin;
            _scrollSpeedMax = tbDungeon.ScrollSpeedMax;
		}
		else if(tbEndless != null)
		{
			// Endless rows supply only the base scroll speed, so the minimum and maximum scroll
			// speeds stay at zero.
			_missionId		= p_missionId;
			_endless		= tbEndless.Endless;
			_startHp		= tbEndless.StartHp;
			_sceneType		= tbEndless.SceneType.Trim();
			_mapType		= tbEndless.MapType.Trim();
			_mapHard		= tbEndless.MapHard.Trim();
			_validTime		= tbEndless.ValidTime;
			_validDistance	= tbEndless.ValidDistance;
			_blackShield	= tbEndless.BlackShield;
			_scrollSpeed	= tbEndless.ScrollSpeed;
		}
		// Zero or negative counts as no goal. For example, ValidTime 60 with ValidDistance 0 gives
		// TIME, and ValidTime 60 with ValidDistance 500 gives BOTH.
		if(_validTime <= 0 && _validDistance <= 0)
		{
			_validType = VALID_TYPE.NONE;
		}
		else if(_validTime > 0 && _validDistance > 0)
		{
			_validType = VALID_TYPE.BOTH;
		}
		else if(_validTime > 0)
		{
			_validType = VALID_TYPE.TIME;
		}
		else if(_validDistance > 0)
		{
			_validType = VALID_TYPE.DISTANCE;
		}
	}
}
