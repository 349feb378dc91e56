/*
 * Runs one level's session on the current LevelData from PlayerData, keeping the star panel, coin
 * text and star objects in step as stars and coins are picked up. SaveTempLevelData takes a
 * checkpoint snapshot that ResetLevelData(false) restores, while ResetLevelData(true) reloads the
 * stored data and brings back every coin. On completion, StoreLevelData writes the data back,
 * unlocks the next level, sends analytics and saves.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Analytics;

public class LevelControl : MonoBehaviour {

	private Text textCoin;
	private static LevelControl control;
	private PlayerData playerData;
	
	private BallControls ball;
	private GameObject[] stars;
	private GameObject[] coins;

	public bool isTempLevelData;
	public PanelStarsScript panelStars { get; private set; }
	public LevelData levelData { get; private set; }
	private LevelData tempLevelData;
	private float startTime;

	/// <summary>
	/// A second LevelControl destroys its own GameObject, so the first one stays the shared
	/// instance.
	/// </summary>
	void Awake(){
		if (control == null){
			control = this;
		}else{
			Destroy(gameObject);
		}
	}
	// Use this for initialization
	void Start () {
		TimeControl.ResumeGame();
		panelStars =GameObject.Find("StarsPanel").GetComponent<PanelStarsScript>();
		textCoin = GameObject.Find("CoinText").GetComponent<Text>();
		playerData = GameObject.Find("PlayerControl").GetComponent<StorageControl>().playerData;
		levelData = playerData.GetCurrentLevelData();
		ball = GameObject.Find("ball").GetComponent<BallControls>();
		LoadStars();
		coins = GameObject.FindGameObjectsWithTag(Constants.COINS);
		ShowStars();
		MusicManager.getInstance().PlayRandomMusic();
		AnalyticsEvent.LevelStart(GetInstance().levelData.levelNumber);
		startTime = Time.time;

	}

	public void LoadStars(){
		
		stars = new GameObject[3];
		stars[0] =GameObject.Find("star1");
		stars[1] =GameObject.Find("star2");
		stars[2] =GameObject.Find("star3");
		
	}


	/// <summary>
	/// A value of 0 only syncs star visibility from levelData. Values 1 to 3 count a collected star
	/// and clear that star's flag, and any other nonzero value clears star 3. Either way the panel
	/// shows the new count, so picking up star 2 when numStars is 1 makes it 2.
	/// </summary>
	public void ShowStars(int starNumber = 0){
		if (starNumber == 0) {
			stars[0].SetActive(levelData.isStar1);
			stars[1].SetActive(levelData.isStar2);
			stars[2].SetActive(levelData.isStar3);
		} else {
			levelData.numStars++;
			if (starNumber == 1) {
				levelData.isStar1 = false;
			} else if (starNumber == 2) {
				levelData.isStar2 = false;
			} else {
				levelData.isStar3 = false;
			}

		}
		panelStars.ShowStar(levelData.numStars);
	}


	public void AddCoin(){
		levelData.numCoins++;
		textCoin.text = ""+levelData.numCoins;
	}


	public void ResetLevelData(bool totalReset = false){
		if (totalReset) {
			levelData = playerData.GetCurrentLevelData();
			DiscardTempLevelData();
		} else {
			// Needs SaveTempLevelData to have run since the last discard, since otherwise
			// tempLevelData is null.
			levelData = tempLevelData.Clone();
		}
		panelStars.ShowStar(levelData.numStars);
		textCoin.text = "" + levelData.numCoins;
		stars[0].SetActive(levelData.isStar1);
		stars[1].SetActive(levelData.isStar2);
		stars[2].SetActive(levelData.isStar3);

		GameObject[] wheels = GameObject.FindGameObjectsWithTag(Constants.WHEEL_ENEMY);
		foreach (GameObject w in wheels) {
			w.GetComponent<WheelEnemy>().ResetPosition();
		}

		GameObject[] mines = GameObject.FindGameObjectsWithTag(Constants.MINE);
		foreach (GameObject m in mines) {
			m.GetComponent<Mine>().Reset();
		}
		



		// A full reset brings back every coin and clears its flag. A checkpoint reset only brings
		// back coins not marked collected, so coins taken before the checkpoint stay hidden.
		if (totalReset) {
			foreach (GameObject g in coins){
				g.SetActive(true);
				g.GetComponent<CoinScript>().isCollected = false;
			}

		} else {
			foreach (GameObject g in coins){
				
				if (!g.GetComponent<CoinScript>().isCollected){
					g.SetActive(true);
				}
			}
		}

	}

	public void StoreLevelData(){
		if (ball.isShield1) {
			playerData.totalShields++;
		}
		DiscardTempLevelData();
		levelData.isCompleted = true;

		float levelTime = Time.time - startTime;
		int levelNumber = GetInstance().levelData.levelNumber; 
		Dictionary<string,object> data = new Dictionary<string,object>();
		data.Add (Constants.TIME,levelTime);
		AnalyticsEvent.LevelComplete(levelNumber,data);
		// levelData is marked completed before SetCurrentLevelData stores it, and SaveData runs
		// last, so what is saved includes the unlocked level.
		playerData.ActivateNextLevel();
		playerData.SetCurrentLevelData(levelData);
		StorageControl.SaveData();
	}

	public void SaveTempLevelData(){
		isTempLevelData = true;
		tempLevelData = levelData.Clone();
		foreach (GameObject g in coins){
			// Coins hidden when the checkpoint is taken are marked collected, which is how
			// ResetLevelData(false) knows to keep them hidden.
			if (!g.activeInHierarchy){
				g.GetComponent<CoinScript>().isCollected = true;
			}
		}
	}

	public void DiscardTempLevelData(){
		isTempLevelData = false;
		tempLevelData = null;
	}

	/// <summary>
	/// When no instance exists, one is created from the LevelControl prefab in Resources, so
	/// callers such as StarScript always get a LevelControl back.
	/// </summary>
	public static LevelControl GetInstance(){
		if (control == null) {
			control = Instantiate(Resources.Load<GameObject>("Prefabs/LevelControl"), 
			                                    new Vector3(0, 0, 0), Quaternion.identity).GetComponent<LevelControl>();
		}
		return control;
	}
}
