using System.Xml.Serialization;
using ExitGames.Client.Photon;
using HTTP;
using UnityEngine;
using Random = UnityEngine.Random;

public enum MISSION_STATE
{
	NULL,
	PLAY,
	SUCCESS,
	FAIL
}
