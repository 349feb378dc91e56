/*
 * Fills one level button with its number, earned stars, lock state and overlay, and loads that
 * level on click when allowed. SetData can be called again for each page, so the click listener is
 * added only once. OnClick relies on the data and the unlocked flag stored by the latest SetData.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

[ExecuteInEditMode]
public class LevelItemRenderer2 : MonoBehaviour {
	
	public Image lockShadowImage;
	public Image lockImage;
	public Text levelText;
	public GameObject Star1;
	public GameObject Star2;
	public GameObject Star3;

	public GameObject textOverlay;

	private LevelData levelData;
	private int levelNumber;

	private bool unlocked = false;

	private bool isListenerAdded = false;
	

	public void SetData(LevelData data, int levelNumber){
		this.levelData = data;
		this.levelNumber = levelNumber;

		if (levelData == null) {
			textOverlay.SetActive (false);
			Star3.SetActive (false);
			Star2.SetActive (false);
			Star1.SetActive (false);
		} else {
			// Stars add up: 2 stars shows Star1 and Star2, and 3 shows all three.
			Star3.SetActive(levelData.numStars == 3);
			Star2.SetActive((levelData.numStars >= 2));
			Star1.SetActive((levelData.numStars >= 1));
			textOverlay.SetActive(levelData.isActive);

		}

		// Numbers beyond the last level hide the whole button.
		transform.gameObject.SetActive (levelNumber <= Scenes.TOTAL_LEVEL_NUMBER);
		levelText.text = ""+levelNumber;

		// Locks any level whose tier is above the count of unlocked tiers.
		if (Scenes.GetTier (levelNumber) > Scenes.unlockedTiers) {
			lockShadowImage.gameObject.SetActive(true);
			lockImage.gameObject.SetActive(true);
			unlocked = false;
		} else {
			lockShadowImage.gameObject.SetActive(false);
			lockImage.gameObject.SetActive(false);
			unlocked = true;
		}

		if (!isListenerAdded) {
			Button button = this.gameObject.GetComponent<Button> ();
			button.onClick.AddListener (OnClick);
			isListenerAdded = true;
		}
	}



	public void OnClick (){
		// Needs data, an active level and an unlocked tier. It records the level in player data,
		// then loads the scene "Level" plus its number, e.g. Level12.
		if (levelData != null && levelData.isActive && unlocked) {

			GameObject playerControl = GameObject.Find ("PlayerControl");
			playerControl.GetComponent<StorageControl> ().playerData.playingLevel = levelNumber;

			SceneManager.LoadScene ("Level" + levelNumber);
		}

	}

}
