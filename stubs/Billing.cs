// Stand-in for the app store's billing service, which is not rebuilt: it lists the products asked for
// and answers every purchase unpaid. Only a test's own call to answerPaid may make it answer paid.
using System;
using UnityEngine;

public static class Billing
{
	private static bool blnPaid = false;

	// For tests only.
	public static void answerPaid(bool paid)
	{
		blnPaid = paid;
	}

	public static void fetchProducts(string[] productIds, Action<string[]> onFetched, Action<string> onFailed)
	{
		Debug.Log("Billing: products " + string.Join(", ", productIds));
		onFetched(productIds);
	}

	public static void purchase(string productId, Action<string> onPurchased, Action<string> onFailed)
	{
		Debug.Log("Billing: purchase " + productId + (blnPaid ? ", paid" : ", unpaid"));
		if (blnPaid)
		{
			onPurchased(productId);
		}
		else
		{
			onFailed("Payment was not made");
		}
	}
}
