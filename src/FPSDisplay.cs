/*
 * Smooths the frame time and draws it, with the matching frame rate, in the top-left corner of the
 * screen each GUI pass.
 */
using UnityEngine;

public class FPSDisplay : MonoBehaviour
{
	float deltaTime;

	private void Update()
	{
		// This is an exponential moving average. Each frame moves the estimate 10% toward the
		// latest unscaled frame time, so time scale changes do not affect it.
		deltaTime += (Time.unscaledDeltaTime - deltaTime) * 0.1f;
	}

	private void OnGUI()
	{
		int w = Screen.width, h = Screen.height;

		GUIStyle style = new GUIStyle();
		// The label box is 2% of the screen height, and the font is 4% of it.
		Rect rect = new Rect(0, 0, w, h * 2 / 100);
		style.alignment = TextAnchor.UpperLeft;
		style.fontSize = h * 4 / 100;
		style.normal.textColor = new Color (1.0f, 1.0f, 1.5f, 1.0f);

		float msec = deltaTime * 1000.0f;
		float fps = 1.0f / deltaTime;
		string text = string.Format("{0:0.0} ms ({1:0.} fps)", msec, fps);

		GUI.Label(rect, text, style);
	}
}
