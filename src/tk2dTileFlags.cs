/*
 * Combinable flags in bits 24 to 26; for example, FlipX | Rot90 gives 0x5000000.
 */
using UnityEngine;

[System.Flags]
public enum tk2dTileFlags
{
	None = 0x0,
	FlipX = 0x1000000,
	FlipY = 0x2000000,
	Rot90 = 0x4000000
}
