/*
 * Three values: NONE is 0 and so the default, TIME is 1 and ITEM 2.
 */
using UnityEngine;

public enum SHILD_TYPE
{
	NONE,
	TIME,
	ITEM
}
