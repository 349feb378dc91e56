// Stand-in for the Unity Ads service: Initialize makes every placement ready; Show plays the ad to its
// end and reports ShowResult.Finished to the resultCallback. No ad is fetched or shown.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		static bool initialized;

		public static void Initialize(string gameId, bool testMode)
		{
			initialized = true;
			Debug.Log("Ads: initialized " + gameId + (testMode ? " (test mode)" : ""));
		}

		public static bool IsReady(string placementId) { return initialized; }

		public static void Show(string placementId, ShowOptions options = null)
		{
			Debug.Log("Ads: shown " + placementId);
			if (options != null && options.resultCallback != null) options.resultCallback(ShowResult.Finished);
		}
	}
}
