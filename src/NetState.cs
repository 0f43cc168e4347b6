/*
 * NULL is -1, so an unset field holds 0, which is ACC_LOGIN, not NULL.
 */
using UnityEngine;

public enum NetState
{
	NULL = -1,
	ACC_LOGIN,
	TotalRank,
	SHOP_BUY,
	PLAY_START,
	PLAY_FINISH
}
