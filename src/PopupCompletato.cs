/*
 * Level-complete popup. Start fills in a localized "level N completed" title, a collected/total
 * coin count and one star object per star earned. Unless the no-ads preference is set, some levels
 * then show an ad.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupCompletato : Popup
{
	public const string LEVEL = "level";
	public const string COMPLETED = "completed";
	public Text textCompletato;
	public Text coinText;
	public GameObject star1, star2, star3;

	private LevelData levelData;

	private void Start()
	{
		base.Start();
		levelData = LevelControl.GetInstance().levelData;
		textCompletato.text = LocalizationManager.GetInstance().GetLocalizedValue(LEVEL)
		                      + " "
		                      + levelData.levelNumber
		                      + " "
		                      + LocalizationManager.GetInstance().GetLocalizedValue(COMPLETED);

		GameObject[] coins = GameObject.FindGameObjectsWithTag(Constants.COINS);
		// The total is the coins collected plus the coin-tagged objects still in the scene: 4
		// collected and 6 left shows "4/10".
		coinText.text = levelData.numCoins + "/" + (coins.Length + levelData.numCoins);
		
		star1.SetActive(levelData.numStars >= 1);
		star2.SetActive(levelData.numStars >= 2);
		star3.SetActive(levelData.numStars >= 3);

		if (PlayerPrefs.GetInt("IS_NO_ADS", 0) == 1)
		{
			return;
		}
		// Ads show on odd levels from 3 upward, so levels 3, 5 and 7 show one, while levels 1, 2
		// and 4 do not.
		if (levelData.levelNumber > 2 && levelData.levelNumber % 2 == 1)
		{
			AdsManager.ShowAd();
		}
	}
}
