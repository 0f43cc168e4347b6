/// <summary>
/// Mission kinds (Mission.Mission_kind), the indexes of Globle.MissionCount; the kinds that other
/// scripts pass as numbers (4, 7, 13, 18, 25, 31, 32, 35, 40, 42) are not reused.
/// </summary>
public enum MISSION_COUNT
{
	GET_FISH = 0,
	GET_COIN = 1,
	GET_BALL = 2,
	GET_BONE = 3,
	GET_HEART = 5,
	GET_MAGNET = 6,
	GET_STAR = 8,
	GET_VITALITY = 9,
	DISTANCE = 10,
	SCORE = 11,
	USE_ITEM = 12,
	Time_Difference = 14,
	Play_acquire_coin = 15,
	Play_acquire_coin2 = 16
}
