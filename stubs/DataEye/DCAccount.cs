// Stand-in for the DataEye analytics SDK's DCAccount: logs each call and does nothing else.
using UnityEngine;

public class DCAccount
{
	public static void logout()
	{
		Debug.Log("DCAccount.logout");
	}
}
