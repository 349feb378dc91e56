/*
 * Main menu: Start fills the coin, star and shield labels from the player data, the buttons load
 * other scenes, and Escape quits the application.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class MenuScript : MonoBehaviour {

	public Text textCoins;
	public Text textStars;
	public Text textShields;

	public void Start(){
		PlayerData playerData = GameObject.Find("PlayerControl").GetComponent<StorageControl>().playerData;
		textCoins.text = ""+playerData.totalCoins;
		textStars.text = ""+playerData.GetStars();
		textShields.text= ""+playerData.totalShields;
	}
	public void GoToLevels(){
		// A player with only one active level goes straight into Level1 instead of the level list
		// scene.
		if (GameObject.Find("PlayerControl").GetComponent<StorageControl>().playerData.activeLevels==1){
			SceneManager.LoadScene("Level1");
		}else{
			SceneManager.LoadScene("Levels2");
		}
	}
	public void GoToSettings(){
		SceneManager.LoadScene("Settings");
	}
	public void GoToStore(){
		SceneManager.LoadScene("Store");
	}

	public void Update(){
		if (Input.GetKeyDown(KeyCode.Escape)){
			Application.Quit();
		}
	}
}
