using UnityEngine;

public class BackGroundStars : MonoBehaviour {

	private SpriteRenderer spriteRenderer;
	private Camera mainCamera;

	// Use this for initialization
	void Awake () {
		mainCamera = Camera.main;
		transform.position = mainCamera.transform.position;

	}
	
	// Update is called once per frame
	void Update () {
		// Follows the camera in x and y but keeps z at 0 so the sprite stays in the 2D plane.
		transform.position = new Vector3(mainCamera.gameObject.transform.position.x, mainCamera.transform.position.y, 0);
	}
}
