/*
 * Seven values numbered 0 to 6; Null is 0, so it is the default.
 */
using UnityEngine;

public enum NetProcess
{
	Null,
	Start,
	Success,
	DataError,
	TimeOut,
	ConnectError,
	FRISuccess
}
