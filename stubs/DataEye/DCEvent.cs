// Stand-in for the DataEye analytics SDK's DCEvent: logs each call and does nothing else.
using UnityEngine;

public class DCEvent
{
	public static void onEvent(string eventId)
	{
		Debug.Log("DCEvent.onEvent " + eventId);
	}
}
