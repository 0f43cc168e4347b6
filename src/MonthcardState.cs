/// <summary>
/// The same three values and numbering as MissionState: Init 0, Reward 1 and Finish 2.
/// </summary>
internal enum MonthcardState
{
	Init,
	Reward,
	Finish
}
