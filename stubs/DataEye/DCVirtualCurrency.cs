// Stand-in for the DataEye analytics SDK's DCVirtualCurrency: logs each call and does nothing else.
using UnityEngine;

public class DCVirtualCurrency
{
	public static void paymentSuccess(string orderId, string iapId, double amount, string currencyType, string paymentType)
	{
		Debug.Log(string.Format("DCVirtualCurrency.paymentSuccess {0} {1} {2} {3} {4}", orderId, iapId, amount, currencyType, paymentType));
	}
}
