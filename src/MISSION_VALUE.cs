/*
 * Eight indices numbered 0 to 7 in two sets of four, with TOTAL equal to 8, their count.
 */
using UnityEngine;

public enum MISSION_VALUE
{
	MID,
	VL,
	RWID,
	RWVL,
	MID2,
	VL2,
	RWID2,
	RWVL2,
	TOTAL
}
