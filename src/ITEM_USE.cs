/// <summary>
/// Named item uses with explicit values; no member has value 1.
/// </summary>
public enum ITEM_USE
{
	SPIKER_RING = 0,
	FEVERSPPED = 2
}
