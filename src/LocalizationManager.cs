/*
 * Loads one language's texts from a JSON file under StreamingAssets into a dictionary and answers
 * lookups from it; GetInstance lazily makes the one shared object.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Keeps the texts of the chosen language file from StreamingAssets; the choice is saved for the next
/// start.
/// </summary>
public class LocalizationManager
{
	private static LocalizationManager instance;

	private Dictionary<string, string> localizedText = new Dictionary<string, string>();
	private bool isReady = false;
	public string missingTextString = "";

	public static LocalizationManager GetInstance(){
		if (instance == null) {
			instance = new LocalizationManager();
		}
		return instance;
	}

	public void SetLanguage(string fileName){
		// Replaced first, so a missing file leaves no texts at all rather than the last
		// language's.
		localizedText = new Dictionary<string, string>();
		string filePath = Path.Combine(Application.streamingAssetsPath, fileName);

		if (File.Exists(filePath)) {
			LocalizationData loadedData = JsonUtility.FromJson<LocalizationData>(File.ReadAllText(filePath));
			foreach (LocalizationItem item in loadedData.items) {
				// A key listed twice keeps its last value.
				localizedText[item.key] = item.value;
			}
			PlayerPrefs.SetString(Constants.LANGUAGE, fileName);
		} else {
			Debug.LogError("Cannot find localization file " + filePath);
		}

		// Set even when the file was missing.
		isReady = true;
	}

	public bool GetIsReady(){
		return isReady;
	}

	public string GetLocalizedValue(string key){
		string result;
		if (key != null && localizedText.TryGetValue(key, out result)) {
			return result;
		}
		return missingTextString;
	}
}
