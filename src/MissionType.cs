/// <summary>
/// Four internal values numbered 0 to 3, with Achievement as 0 and the default.
/// </summary>
internal enum MissionType
{
	Achievement,
	Mission,
	Activity,
	week
}
