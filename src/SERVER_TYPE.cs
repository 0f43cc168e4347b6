using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public enum SERVER_TYPE
{
	TEST,
	INSPECTION,
	REAL,
	NEWREAL,
	APPLE
}
