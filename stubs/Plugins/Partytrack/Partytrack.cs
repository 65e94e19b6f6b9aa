// Stand-in for the Partytrack SDK (ad/conversion tracking): a tracking service, so each call only prints one line.
using UnityEngine;

public static class Partytrack
{
	public static void start(int appId, string appKey)
	{
		Debug.Log(string.Format("[Partytrack] start {0} {1}", appId, appKey));
	}

	public static void sendEvent(int eventId)
	{
		Debug.Log(string.Format("[Partytrack] event {0}", eventId));
	}

	public static void sendPayment(string itemName, int itemNum, string currency, double price)
	{
		Debug.Log(string.Format("[Partytrack] payment {0} x{1} {2} {3}", itemName, itemNum, currency, price));
	}
}
