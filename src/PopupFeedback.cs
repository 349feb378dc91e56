/*
 * Handles the feedback popup. In debug builds, text beginning with "command" runs a cheat that
 * adds coins or stars or unlocks the levels. Any other non-empty text is sent as a custom
 * analytics event. The popup closes on every path.
 */
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;
using System.Collections.Generic;

public class PopupFeedback : MonoBehaviour {
	
	public Text textFeedback;

	public const string COMMAND = "command";
	public const string NOADS = "noads";
	public const string MORE_COINS = "morecoins";
	public const string UNLOCK_LEVELS = "unlock";
	public const string MORE_STARS = "morestars";

	public void Send(){
		string msg = textFeedback.text;
		// Removing empty entries means text made only of spaces yields no tokens and simply closes
		// the popup.
		string[] tokens = msg.Split(new char[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries);

		if (tokens.Length == 0) {	
			Cancel ();
			return;
		}

		// In release builds, command text goes to analytics like any other message.
		if (Debug.isDebugBuild && tokens [0] == COMMAND) {
			if (tokens.Length < 2){
				Cancel();
				return;
			}

			if (tokens [1] == NOADS) {
			}else if (tokens [1] == MORE_COINS) {
				StorageControl.instance.playerData.totalCoins += 1000;
				StorageControl.SaveData ();
			} else if (tokens [1] == UNLOCK_LEVELS) {
				GameObject.Find ("PlayerControl").GetComponent<StorageControl> ().playerData.ActivateAllLevels ();
			} else if (tokens [1] == MORE_STARS) {
				StorageControl.instance.playerData.AddStars (10);
				StorageControl.SaveData ();
			}
		} else {
			string eventName = "Feedback";
			Dictionary<string, object> eventParameters = new Dictionary<string, object> ();
			eventParameters.Add ("Message", msg);
			
			AnalyticsEvent.Custom (eventName, eventParameters);
		}
		Cancel ();
	}
	
	public void Cancel(){
		gameObject.SetActive (false);
	}
}
