using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public enum SHILD_TYPE
{
	NONE,
	TIME,
	ITEM
}
