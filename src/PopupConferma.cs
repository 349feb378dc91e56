/*
 * Reset confirmation: Yes replaces and saves all player data through StorageControl, and either
 * button destroys the popup.
 */
using UnityEngine;

public class PopupConferma : MonoBehaviour
{
    public void ButtonYes()
    {
        StorageControl.instance.ResetAllData();
        gameObject.SetActive(false);
        Destroy(gameObject);
    }

    public void ButtonNo()
    {
        gameObject.SetActive(false);
        Destroy(gameObject);
    }
}
