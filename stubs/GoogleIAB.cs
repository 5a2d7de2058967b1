// Stand-in for the Google Play billing plugin: there is no store here, so every purchase answers
// unpaid (it fails). Only a test's own call may make it answer paid. The answer goes to whoever
// listens to the two events.
using System;

public static class GoogleIAB
{
	static bool answerPaid;

	public static event Action<string> purchaseSucceededEvent;
	public static event Action<string> purchaseFailedEvent;

	/// <summary>For tests only: whether the next purchases are paid.</summary>
	public static void AnswerPaidForTest(bool paid) { answerPaid = paid; }

	public static void purchaseProduct(string sku)
	{
		if (answerPaid) { if (purchaseSucceededEvent != null) { purchaseSucceededEvent(sku); } }
		else if (purchaseFailedEvent != null) { purchaseFailedEvent(sku); }
	}
}
