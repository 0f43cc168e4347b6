/// <summary>
/// Five indices numbered 0 to 4, with TOTAL at 5 giving their count.
/// </summary>
public enum WEEK_VALUE
{
	TID,
	AID,
	VL,
	RWID,
	RWVL,
	TOTAL
}
