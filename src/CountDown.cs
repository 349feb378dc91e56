/*
 * Counts actualNumber down from 3 on a Text, then destroys itself and resumes the game. Nothing
 * happens until Play is called. Each one-second cycle fades the text in, scales it toward scaleEnd
 * and fades it out after 0.6 s, and the three flags keep each tween to a single start per cycle.
 * At the end of a cycle it decrements the number, resets the flags and timer, and snaps the scale
 * back to scaleStart.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class CountDown : MonoBehaviour {
	private float totalTime = 1.0f;
	private int actualNumber = 3;
	public Text text;

	private float secondFade = 0.6f;
	public float fadeDuration = 0.4f;

	public float scaleDuration = 1.0f;
	public float scaleStart = 0.6f;
	public float scaleEnd = 0.4f;

	private bool isPlaying = false;
	private float actualTime = 0.0f;
	private float firstFade = 0.0f;
	private bool isFirstFading = false;
	private float scaleStartTime = 0.0f;
	private bool isScaling = false;
	private bool isSecondFading = false;

	public void Play(){
		isPlaying = true;
	}

	// Update is called once per frame
	public void Update () {
		if (isPlaying) {
			// Unscaled time, together with SetUpdate(true) on the tweens, keeps the countdown
			// running even when Time.timeScale is 0.
			actualTime += Time.unscaledDeltaTime;

			if (actualTime > firstFade && !isFirstFading){
				DOTween.ToAlpha(() => text.color,
				                color => text.color = color,
					1f, fadeDuration).SetUpdate(true);

				isFirstFading = true;
			}

			if (actualTime > scaleStartTime && !isScaling){
				text.transform.DOScale(scaleEnd, scaleDuration).SetUpdate(true);

				isScaling = true;
			}


			if (actualTime > secondFade && !isSecondFading){
				DOTween.ToAlpha(() => text.color,
				                color => text.color = color,
					0f, fadeDuration).SetUpdate(true);

				isSecondFading = true;
			}


			if (actualTime > totalTime){
				isFirstFading = false;
				isScaling = false;
				isSecondFading = false;
				actualTime = 0.0f;


				actualNumber --;

				// The number 3 lasts one cycle, then 2 and 1 are shown. Reaching 0 ends the
				// countdown instead of showing 0.
				if (actualNumber > 0){

						
					text.text = "" + actualNumber;
					text.transform.DOScale(scaleStart, 0.01f).SetUpdate(true);
					
				}
				else{
					isPlaying = false;
					Destroy(gameObject);

					TimeControl.ResumeGame();
				}
			}
		}
	}

}
