/*
 * At Start, replaces this object's Text with the localized value for key, keeping the existing
 * text when the lookup returns null or an empty string.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocalizedText : MonoBehaviour
{
    public string key;

    // Use this for initialization
    void Start()
    {
        Text textComponent = GetComponent<Text>();

        string value = LocalizationManager.GetInstance().GetLocalizedValue(key);

        if (value != null && value != "")
        {
            textComponent.text = value;
        }
    }
}
