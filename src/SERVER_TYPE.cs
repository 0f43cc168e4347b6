/*
 * Five values numbered 0 to 4; TEST is 0, so an unset field reads TEST.
 */
using UnityEngine;

public enum SERVER_TYPE
{
	TEST,
	INSPECTION,
	REAL,
	NEWREAL,
	APPLE
}
