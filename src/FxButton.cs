/*
 * Toggles the sound-effects setting held by MusicManager and keeps this button's Image sprite in
 * step with it, after Start loads both sprites from Resources.
 */
using UnityEngine;

public class FxButton : MonoBehaviour {

	public Sprite spriteOn;
	public Sprite spriteOff;

	// Use this for initialization
	void Start () {
		spriteOff = Resources.Load<Sprite>("Sprites/ui/fxno");
		spriteOn = Resources.Load<Sprite>("Sprites/ui/fxyes");
		LoadIcon();
	}

	public void SwitchAudio(){
		MusicManager.getInstance().SwitchFxEnabled();
		LoadIcon();
	}

	private void LoadIcon(){
		if (MusicManager.getInstance().fxEnabled) {
			GetComponent<UnityEngine.UI.Image>().sprite = spriteOn;
		} else {
			GetComponent<UnityEngine.UI.Image>().sprite = spriteOff;
		}
	}
}
