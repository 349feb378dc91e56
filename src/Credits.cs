/*
 * Loads the Settings scene when Back is invoked.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Credits : MonoBehaviour {
	public void Back(){
		SceneManager.LoadScene ("Settings");
	}
}
