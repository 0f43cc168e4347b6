/*
 * Four values numbered 0 to 3; INIT is 0, so an unset field reads INIT.
 */
using UnityEngine;
using System.Xml.Serialization;

public enum WMISSION_STATE
{
	INIT,
	SERVER_GETITEM,
	SERVER_SUCCESS,
	SERVER_FAIL
}
