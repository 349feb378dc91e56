/*
 * Sends a level rating of 1, 2 or 3 as a custom analytics event, tagged with the number of the
 * level LevelControl currently holds. After sending, it hides the prompt text and all three
 * buttons so the panel cannot be answered again while hidden. rating2 and rating3 differ from
 * rating1 only in the value they send.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PanelRating : MonoBehaviour
{
	public Text text;
	public Button btn1;
	public Button btn2;
	public Button btn3;

	public void rating1()
	{
		// The event carries two entries under Constants keys: the level number and the chosen
		// rating.
		Dictionary<string, object> parameters = new Dictionary<string, object>();
		parameters.Add(Constants.RATING_LEVEL_NUMBER, LevelControl.GetInstance().levelData.levelNumber);
		parameters.Add(Constants.RATING, 1);
		UnityEngine.Analytics.Analytics.CustomEvent(Constants.LEVEL_RATING,
			parameters);
		
		nascondiTutti();
	}
	public void rating2()
	{
		Dictionary<string, object> parameters = new Dictionary<string, object>();
		parameters.Add(Constants.RATING_LEVEL_NUMBER, LevelControl.GetInstance().levelData.levelNumber);
		parameters.Add(Constants.RATING, 2);
		UnityEngine.Analytics.Analytics.CustomEvent(Constants.LEVEL_RATING,
			parameters);
		
		nascondiTutti();
	}
	public void rating3()
	{
		Dictionary<string, object> parameters = new Dictionary<string, object>();
		parameters.Add(Constants.RATING_LEVEL_NUMBER, LevelControl.GetInstance().levelData.levelNumber);
		parameters.Add(Constants.RATING, 3);
		UnityEngine.Analytics.Analytics.CustomEvent(Constants.LEVEL_RATING,parameters);
		
		nascondiTutti();
	}
	
	/// <summary>
	/// Disables the Text component and deactivates each button's GameObject; nothing in this class
	/// shows them again.
	/// </summary>
	public void nascondiTutti()
	{
		text.enabled = false;
		btn1.gameObject.SetActive(false);
		btn2.gameObject.SetActive(false);
		btn3.gameObject.SetActive(false);
	}
}
