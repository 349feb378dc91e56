/*
 * Picks the language file from the LANGUAGE preference, falling back to English, or Italian on
 * Italian systems. It has LocalizationManager load that file, waits frame by frame until it is
 * ready, then opens MainMenu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class Loading : MonoBehaviour {

	// Use this for initialization
	IEnumerator Start () {
		string languageFile = PlayerPrefs.GetString("LANGUAGE","");
		if (languageFile == "") {
			languageFile = "en.json";
			if (Application.systemLanguage == SystemLanguage.Italian){
				languageFile = "it.json";
			}
		}
		LocalizationManager.GetInstance().SetLanguage(languageFile);

		while (!LocalizationManager.GetInstance().GetIsReady()){
			yield return null;
		}
		SceneManager.LoadScene("MainMenu");
	}
}
