/*
 * Builds the level-select list by instantiating a LevelButton prefab under Viewport for each of
 * Scenes.TOTAL_LEVEL_NUMBER levels. Each button gets its saved LevelData, or null past the end of
 * the saved list, with a 1-based number.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class LevelManager : MonoBehaviour {
	private StorageControl playerControl;
	private List<LevelData> levelsData;

	[ExecuteInEditMode] 
	void Start () {
		playerControl = GameObject.Find("PlayerControl").GetComponent<StorageControl>();
		levelsData = playerControl.playerData.levelsData;
		GameObject viewPort =  GameObject.Find("Viewport");
		for (int i=0; i<Scenes.TOTAL_LEVEL_NUMBER;i++){
			LevelData data;
			// With 5 saved entries, buttons 6 onward get null, so they show no stars and ignore
			// clicks.
			if (i< levelsData.Count){
				data = levelsData[i];
			}else{
				data=null;
			}
			GameObject item = Instantiate(Resources.Load<GameObject>("Prefabs/UI/LevelButton"));
			item.GetComponent<LevelItemRendererScript>().SetData (data, i+1);
			item.transform.SetParent(viewPort.transform);
		}
	}

	public void OnClickBack(){
		SceneManager.LoadScene("MainMenu");
	}
}
