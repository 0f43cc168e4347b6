/// <summary>
/// Three values: INIT is 0 and so the default, ACTIVE is 1 and INACTIVE 2.
/// </summary>
public enum OBJ_STATE
{
	INIT,
	ACTIVE,
	INACTIVE
}
