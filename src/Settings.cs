/*
 * Settings screen buttons: one opens the reset confirmation popup, one shows the feedback panel,
 * and the rest load the menu, credits, controls or language scene by name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Settings : MonoBehaviour
{
    public GameObject popupFeedback;

    public void ResetPlayerData()
    {
        PopupManager.Open("PopupConfermaReset");
    }

    public void MainMenu()
    {
        SceneManager.LoadScene("MainMenu");
    }

    public void SendData()
    {
        popupFeedback.SetActive(true);
    }

    public void GoCredits()
    {
        SceneManager.LoadScene("Credits");
    }
    
    public void GoControls()
    {
        SceneManager.LoadScene("ControlsSettings");
    }
    
    public void GoLanguage()
    {
        SceneManager.LoadScene("Language");
    }
}
