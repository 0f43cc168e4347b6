/*
 * Two ordered values: YELLOW is 0, so it is the default, and RED is 1.
 */
using UnityEngine;

public enum METEO_LEVEL
{
	YELLOW,
	RED
}
