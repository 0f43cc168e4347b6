/*
 * Four values numbered 0 to 3; NULL is 0, so an unset field reads NULL.
 */
using System.Xml.Serialization;
using UnityEngine;
using Random = UnityEngine.Random;

public enum MISSION_STATE
{
	NULL,
	PLAY,
	SUCCESS,
	FAIL
}
