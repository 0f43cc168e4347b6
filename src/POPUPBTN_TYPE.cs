/// <summary>
/// Three values: NONE is 0 and so the default, OK is 1 and YES_NO 2.
/// </summary>
public enum POPUPBTN_TYPE
{
	NONE,
	OK,
	YES_NO
}
