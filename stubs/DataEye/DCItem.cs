// Stand-in for the DataEye analytics SDK's DCItem: logs each call and does nothing else.
using UnityEngine;

public class DCItem
{
	public static void buy(string itemId, string itemType, int itemCount, long virtualCurrency, string currencyType, string consumePoint)
	{
		Debug.Log(string.Format("DCItem.buy {0} {1} {2} {3} {4} {5}", itemId, itemType, itemCount, virtualCurrency, currencyType, consumePoint));
	}
}
