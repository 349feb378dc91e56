/*
 * Toggles background music through MusicManager and shows the matching on or off sprite on this
 * button's Image, using sprites loaded from Resources in Start.
 */
using UnityEngine;

public class MusicButton : MonoBehaviour {

	public Sprite spriteOn;
	public Sprite spriteOff;
	
	// Use this for initialization
	void Start () {
		spriteOff = Resources.Load<Sprite>("Sprites/ui/musicno");
		spriteOn = Resources.Load<Sprite>("Sprites/ui/musicyes");
		LoadIcon();
	}
	
	public void SwitchAudio(){
		MusicManager.getInstance().SwitchMusicEnabled();
		LoadIcon();
	}
	
	private void LoadIcon(){
		if (MusicManager.getInstance().musicEnabled) {
			GetComponent<UnityEngine.UI.Image>().sprite = spriteOn;
		} else {
			GetComponent<UnityEngine.UI.Image>().sprite = spriteOff;
		}
	}
}
