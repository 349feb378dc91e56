/*
 * Wraps the Unity Ads API in static methods. Initialize starts the service once. ShowAd plays the
 * level-complete placement with no callback. ShowAdRevive and ShowAdStore store their caller in a
 * static field and then show a rewarded placement whose result handler pays that stored caller.
 * Because those references are shared, a handler always rewards the object passed to the latest
 * show call.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class AdsManager : MonoBehaviour {

	private static string gameId = "YOUR_GAME_ID";
	/// <summary>
	/// Set only after Advertisement.Initialize returns without throwing, so a failed attempt is
	/// tried again on the next Initialize call.
	/// </summary>
	private static bool isInit = false;

	public static string LEVEL_COMPLETE_AD = "LevelComplete";
	public static string REWARDED_REVIVE= "rewardedVideo";
	public static string REWARDED_STORE= "StoreRewarded";
	public static string DOUBLE_COINS_REWARDED = "DoubleCoinsRewarded";

	private static PopupRevive popupRevive;
	private static Store store;


	public static void Initialize(){
		if (!isInit) {
			try{

				Advertisement.Initialize(gameId,true);
				isInit = true;
			}catch(System.Exception e){
				Debug.Log(e.StackTrace);
			}
		}
	}

	/// <summary>
	/// Any type other than LEVEL_COMPLETE_AD is checked against the revive placement, so passing
	/// REWARDED_STORE reports the revive placement's readiness.
	/// </summary>
	public static bool isAdReady(string type){
		if (type == LEVEL_COMPLETE_AD) {
			return Advertisement.IsReady(LEVEL_COMPLETE_AD);
		} else {
			return Advertisement.IsReady(REWARDED_REVIVE);
		}
	}

	public static void ShowAdRevive(PopupRevive popup){
		// The popup is stored before the readiness check, so it is replaced even when no ad is
		// shown.
		popupRevive = popup;
		if (Advertisement.IsReady(REWARDED_REVIVE)) {
			var options = new ShowOptions { resultCallback = HandleResultRevive };
			Advertisement.Show(REWARDED_REVIVE,options);
		}
	}

	public static void HandleResultRevive(ShowResult result)
	{
		switch (result)
		{
		case ShowResult.Finished:
			Debug.Log("The ad was successfully shown.");
			// Only a finished view grants the reward; skipped and failed views are just logged.
			popupRevive.Reward();
			break;
		case ShowResult.Skipped:
			Debug.Log("The ad was skipped before reaching the end.");
			break;
		case ShowResult.Failed:
			Debug.LogError("The ad failed to be shown.");
			break;
		}
	}

	public static void ShowAd(){
		if (Advertisement.IsReady(LEVEL_COMPLETE_AD)) {
			Advertisement.Show(LEVEL_COMPLETE_AD);
		}
	}

	public static void ShowAdStore(Store s){
		store = s;
		if (Advertisement.IsReady(REWARDED_STORE)) {
			var options = new ShowOptions { resultCallback = HandleResultStore };
			Advertisement.Show(REWARDED_STORE,options);
		}
	}

	
	public static void HandleResultStore(ShowResult result)
	{
		switch (result)
		{
		case ShowResult.Finished:
			Debug.Log("The ad was successfully shown.");
			store.VideoReward();
			break;
		case ShowResult.Skipped:
			Debug.Log("The ad was skipped before reaching the end.");
			break;
		case ShowResult.Failed:
			Debug.LogError("The ad failed to be shown.");
			break;
		}
	}

}
