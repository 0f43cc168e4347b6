using CodeStage.AntiCheat.ObscuredTypes;
using HTTP;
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
