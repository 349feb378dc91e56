/*
 * On any trigger contact, hurts the ball or reveals a transparent block it touches, then destroys
 * itself.
 */
using UnityEngine;

public class RoundBullet : MonoBehaviour {
	
	void OnTriggerEnter2D(Collider2D collision)
	{
	
		if (collision.GetComponent<Collider2D> ().name == "ball") {
			GameObject.Find("ball").GetComponent<BallControls>().hurt();
		}

		else if (collision.gameObject.tag == Constants.TRANSPARENT_BLOCK) {
			collision.gameObject.GetComponent<transparentblock>().Reveal();
		}


		Destroy (gameObject);
	}
}
