// Stand-in for the Google Play in-app billing plug-in. There is no store here: every purchase
// answers unpaid. Only a test's own call to AnswerPaidForTest makes it answer paid, and the game's
// own handler of purchaseSucceededEvent then adds the coins. Not the plug-in's code.
using System;

public static class GoogleIAB
{
	static bool mAnswerPaid;

	/// <summary>Raised with the product id when a purchase is paid.</summary>
	public static event Action<string> purchaseSucceededEvent;

	/// <summary>For tests only: the next purchases answer paid (true) or unpaid (false).</summary>
	public static void AnswerPaidForTest(bool paid) { mAnswerPaid = paid; }

	public static void purchaseProduct(string sku)
	{
		Console.WriteLine("billing: " + sku + (mAnswerPaid ? " paid" : " unpaid"));
		if (mAnswerPaid && purchaseSucceededEvent != null) purchaseSucceededEvent(sku);
	}
}
