/// <summary>
/// Three internal values in order: Init is 0, Reward 1 and Finish 2.
/// </summary>
internal enum MissionState
{
	Init,
	Reward,
	Finish
}
