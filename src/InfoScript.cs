/*
 * Shows a localized hint while the player is inside this trigger. The text and image are found by
 * tag in Start and hidden again on exit.
 */
using UnityEngine;
using UnityEngine.UI;

public class InfoScript : MonoBehaviour {

	public string text;
	public  string defaultText;

	private GameObject infoPanel;
	private Text infoText;
	private Image infoImage;

	// Use this for initialization
	void Start () {
	
		// FindWithTag returns null when nothing carries the tag, so both tagged objects must exist
		// when Start runs.
		GameObject taggedObject = GameObject.FindWithTag("infotext");
		infoText = taggedObject.GetComponent<Text>();

		taggedObject = GameObject.FindWithTag("infoimage");
		infoImage = taggedObject.GetComponent<Image>();
	}

	void OnTriggerEnter2D( Collider2D collision )
	{
		if (collision.gameObject.name != Constants.PLAYER)
			return;

		// The localization manager returns its missingTextString when there is no entry for the
		// key. In that case the inspector's defaultText is shown instead.
		string localizedText = LocalizationManager.GetInstance().GetLocalizedValue(text);
		if (localizedText == LocalizationManager.GetInstance().missingTextString){
			infoText.text = defaultText;
		}
		else{
			infoText.text = localizedText;
		}

		infoImage.enabled = true;
		infoText.enabled = true;
	}

	/// <summary>
	/// Any collider leaving hides the hint, not only the player.
	/// </summary>
	void OnTriggerExit2D( Collider2D collision )
	{
		infoImage.enabled = false;
		infoText.enabled = false;
	}
}
