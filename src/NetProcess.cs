using UnityEngine;

public enum NetProcess
{
	Null,
	Empty = Null,
	Start,
	Success,
	DataError,
	TimeOut,
	ConnectError,
	FRISuccess
}
