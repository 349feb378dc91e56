/*
 * Closes this popup or switches to the Store scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PopupMoreStars : MonoBehaviour {
	
	public void Exit(){
		gameObject.SetActive (false);
	}

	public void GoToStore(){
		SceneManager.LoadScene ("Store");
	}
}
