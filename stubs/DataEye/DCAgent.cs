// Stand-in for the DataEye analytics SDK's DCAgent: logs each call and does nothing else.
using UnityEngine;

public class DCAgent
{
	private static readonly DCAgent instance = new DCAgent();

	public static DCAgent getInstance()
	{
		return instance;
	}

	public static void setReportMode(DCReportMode mode)
	{
		Debug.Log("DCAgent.setReportMode " + mode);
	}

	public void initWithAppIdAndChannelId(string appId, string channelId)
	{
		Debug.Log("DCAgent.initWithAppIdAndChannelId " + appId + " " + channelId);
	}
}
