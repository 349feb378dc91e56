/*
 * Lets the player tune the size and transparency of the on-screen controls with two sliders,
 * previewing each change on three images. Start reads the saved values from PlayerPrefs, rounds
 * them to two decimals and pushes them into the labels and sliders. The slider callbacks round
 * again, relabel, and then resize or recolor the preview. The values are stored only when Back
 * runs, which then loads the Settings scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ControlsScaleSlider : MonoBehaviour
{

	public Slider sliderScale;
	public Slider sliderAlpha;
	public Text textScale;
	public Text textAlpha;

	public string scaleString = "Scale: ";
	public string alphaString = "Transparency: ";

	private float actualScaleValue;
	private float actualAlphaValue;

	public float leftWidth = 100.0f;
	public float rightWidth = 200.0f;
	public float jumpWidth = 200.0f;

	public Image leftImage;
	public Image rightImage;
	public Image JumpImage;
	// Use this for initialization
	void Start ()
	{
		scaleString = LocalizationManager.GetInstance ().GetLocalizedValue("scale");
		alphaString = LocalizationManager.GetInstance ().GetLocalizedValue("transparency");

		actualScaleValue = Round (PlayerPrefs.GetFloat (Constants.CONTROLS_SCALE, Constants.CONTROLS_SCALE_DEFAULT));

		textScale.text = scaleString +
		": " + actualScaleValue.ToString ("F1");
		sliderScale.value = actualScaleValue;

		actualAlphaValue = Round (PlayerPrefs.GetFloat (Constants.CONTROLS_ALPHA, Constants.CONTROLS_ALPHA_DEFAULT));

		textAlpha.text = alphaString +
		": " + actualAlphaValue.ToString ("F1");
		sliderAlpha.value = actualAlphaValue;
	}

	public void ChangeValueScale(){
		actualScaleValue = Round (sliderScale.value);

		textScale.text = scaleString +
			": " + actualScaleValue.ToString ("F1");

		ResizeControls ();
	}

	public void ChangeValueAlpha(){
		actualAlphaValue = Round (sliderAlpha.value);

		textAlpha.text = alphaString +
			": " + actualAlphaValue.ToString ("F1");

		ChangeAlpha ();
	}



	public void Back (){
		PlayerPrefs.SetFloat (Constants.CONTROLS_SCALE, actualScaleValue);
		PlayerPrefs.SetFloat (Constants.CONTROLS_ALPHA, actualAlphaValue);

		SceneManager.LoadScene ("Settings");
	}

	/// <summary>
	/// Rounds to two decimals, e.g. 0.456 becomes 45.6, then 46, then 0.46.
	/// </summary>
	private float Round(float toRound){
		return Mathf.Round (toRound * 100.0f) / 100.0f;
	}

	
	private void ChangeAlpha ()
	{
		// The slider measures transparency, so alpha is its inverse: a slider value of 0.3 gives
		// alpha 0.7.
		float newAlpha = 1-actualAlphaValue;
		// Starting from the left image's color gives all three images its RGB along with the
		// shared new alpha.
		Color c = leftImage.color;
		c.a = newAlpha;
		rightImage.color = JumpImage.color = leftImage.color = c;
	}

	private void ResizeControls(){
		// Each base width is multiplied by the scale; e.g. at scale 1.5 the left image is 150 wide
		// and 300 tall, anchored at (75, 150).
		float newLeftWidth = leftWidth * actualScaleValue;
		float newRightWidth = rightWidth * actualScaleValue;
		float newJumpWidth = jumpWidth * actualScaleValue;

		leftImage.rectTransform.sizeDelta = new Vector2 (newLeftWidth, newLeftWidth*2);
		leftImage.rectTransform.anchoredPosition = new Vector2 (newLeftWidth / 2, newLeftWidth);

		rightImage.rectTransform.sizeDelta = new Vector2 (newRightWidth, newRightWidth);
		rightImage.rectTransform.anchoredPosition = new Vector2 (newRightWidth, newRightWidth/2);	

		JumpImage.rectTransform.sizeDelta = new Vector2 (newJumpWidth, newJumpWidth);
		// The negative x offset places the jump button half its width to the left of its anchor.
		JumpImage.rectTransform.anchoredPosition = new Vector2 (newJumpWidth/2*-1, newJumpWidth/2);	
	}
}
