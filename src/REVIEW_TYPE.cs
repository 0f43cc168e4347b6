/// <summary>
/// Four values numbered 0 to 3, with INIT as 0 and END last at 3.
/// </summary>
public enum REVIEW_TYPE
{
	INIT,
	OK,
	ITEM,
	END
}
