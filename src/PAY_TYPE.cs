/*
 * Five values numbered 0 to 4, with CASH as 0 and FREE last at 4.
 */
using UnityEngine;

public enum PAY_TYPE
{
	CASH,
	COIN,
	DRAGONBALL,
	JOOMUCK,
	FREE
}
