/*
 * Moves each background layer against the camera's movement, scaled per layer, and eases it toward
 * that target every frame after camera updates.
 */
using UnityEngine;

public class Parallax : MonoBehaviour {

	public Transform[]	backgrounds;
	/// <summary>
	/// Must have at least as many entries as backgrounds, because it is indexed in step with them.
	/// </summary>
	public float[]	parallaxScales;    
	public float smoothing;

	private Transform cam;                                   
	private Vector3 previousCam;                             

	void LateUpdate () {

		// The main camera is looked up lazily on the first LateUpdate. That frame sees no camera
		// movement.
		if (cam == null){
			cam = Camera.main.transform;    
			previousCam = cam.position;
		}

		for (int i = 0; i < backgrounds.Length; i++){
			// This is the camera's movement, reversed, times the layer's scale. For example, if
			// the camera moves +1 in x with scale 0.5, the target shifts -0.5.
			float parallaxX = (previousCam.x - cam.position.x) * parallaxScales[i];
			float parallaxY = (previousCam.y - cam.position.y) * parallaxScales[i];
			float backgroundTargetPosX = backgrounds[i].position.x + parallaxX;
			float backgroundTargetPosY = backgrounds[i].position.y + parallaxY;

			Vector3 backgroundTargetPos = new Vector3(backgroundTargetPosX, backgroundTargetPosY, backgrounds[i].position.z);

			// Only the fraction smoothing times deltaTime of the gap is covered each frame, so
			// layers lag behind their targets.
			backgrounds[i].position = Vector3.Lerp(backgrounds[i].position, backgroundTargetPos, smoothing * Time.deltaTime);
		}

		previousCam = cam.position;
	}
}
