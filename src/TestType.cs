/// <summary>
/// Seven values numbered 0 to 6, then Total, which is 7 and equals their count.
/// </summary>
public enum TestType
{
	Common,
	Tutorial,
	Mission,
	Shop,
	FirstName,
	SecondName,
	Levels,
	Total
}
