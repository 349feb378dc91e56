using UnityEngine;
using UnityEngine.UI;

public class BusyIndicator : MonoBehaviour {

	private float rotateSpeed = -300f;

	public Image frontImage;

	private RectTransform imgTransform;
	// Use this for initialization
	void Start () {
		imgTransform = GetComponent<RectTransform>();
	}
	
	// Update is called once per frame
	void Update () {
		// Negative speed gives a clockwise spin of 300 degrees per second, independent of frame
		// rate.
		imgTransform.Rotate(0,0,rotateSpeed*Time.deltaTime);
	}
}
