/*
 * Keeps a static reference to the instance set in Awake and keeps that object across scene loads.
 * It starts Partytrack and forwards payments and one tutorial event to it. The tutorial handler is
 * static and relies on the static sPreviousTutorialStep to remember the last step it saw.
 */
using UnityEngine;

public class TrackingBehaviour : MonoBehaviour
{
	private static int sPreviousTutorialStep;


	private static TrackingBehaviour _instance = null;

	public static TrackingBehaviour Instance
	{
		get { return _instance; }
	}

	public void FinishDownloadAssets()
	{
		ST.DebugLog.Debug ("FinishDownloadAssets()");
	}

	public void SendPayment(string itemName, int itemNum, string priceCurrency, double price)
	{
		ST.DebugLog.Debug("SendPayment({0}, {1}, {2}, {3})", itemName, itemNum, priceCurrency, price);
		ST.DebugLog.Debug("Partytrack.sendPayment({0}, {1}, {2}, {3})", itemName, itemNum, priceCurrency, price);

		Partytrack.sendPayment(itemName, itemNum, priceCurrency, price);
	}

	public static void OnChangeTutorialStep(int iStep)
	{
		ST.DebugLog.Debug("OnChangeTutorialStep({0})", iStep);

		// The event goes out only when an earlier step above 0 has been recorded and the tutorial
		// is now done. The first call after startup therefore only records its step, because the
		// field starts at 0.
		if (0 < sPreviousTutorialStep && Singletone<UserDataManager>.Instance.IsTutorialDone() == true)
		{
			ST.DebugLog.Debug("Partytrack.sendEvent(59369)");
			Partytrack.sendEvent(59369);
		}

		sPreviousTutorialStep = iStep;
	}

	void Awake()
	{
		_instance = this;
		DontDestroyOnLoad(this);
		UserDataManager.TutorialStepIndex.OnChangeEvent += OnChangeTutorialStep;

		JJDebug.Log("Init PartyTrack");
		Partytrack.start(0, "YOUR_PARTYTRACK_APP_KEY");
	}

	void OnDestroy()
	{
		UserDataManager.TutorialStepIndex.OnChangeEvent -= OnChangeTutorialStep;
	}
}
