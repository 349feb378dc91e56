/*
 * Fills one level button from its LevelData and level number, and a click loads the scene "Level"
 * plus that number if the level is active. Null data hides the stars and overlay and makes clicks
 * do nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

[ExecuteInEditMode] 
public class LevelItemRendererScript : MonoBehaviour {

	public Image lockShadowImage;
	public Image lockImage;
	public Text levelText;
	public bool unlocked;
	public GameObject Star1;
	public GameObject Star2;
	public GameObject Star3;
	public GameObject textOverlay;


	public LevelData levelData;
	public int levelNumber;

	// Use this for initialization
	public void SetData (LevelData data, int levelNumber) {
		levelData = data;
		this.levelNumber = levelNumber;
		if (levelData == null) {
			textOverlay.SetActive(false);
			Star3.SetActive(false);
			Star2.SetActive(false);
			Star1.SetActive(false);
		}else{
			// Stars fill cumulatively, so numStars 2 shows Star1 and Star2 but not Star3.
			Star3.SetActive(levelData.numStars==3);
			Star2.SetActive(levelData.numStars>=2);
			Star1.SetActive(levelData.numStars>=1);
			textOverlay.SetActive(levelData.isActive);

		}

		levelText.text = ""+levelNumber;
		gameObject.GetComponent<Button> ().onClick.AddListener (OnClick);
	}

	public void OnClick(){
		if (levelData != null && levelData.isActive) {
			// Records the chosen level on the shared player data before loading its scene.
			GameObject.Find ("PlayerControl").GetComponent<StorageControl>().playerData.playingLevel = levelNumber;
			SceneManager.LoadScene("Level"+levelNumber);
		}
	}
}
