/*
 * Button handlers that switch the localization language by name or return to the Settings scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Language : MonoBehaviour
{
	public void GoToSettings(){
		SceneManager.LoadScene ("Settings");
	}

	public void ChangeLanguage(string language){
		LocalizationManager.GetInstance ().SetLanguage (language); 
	}
}
