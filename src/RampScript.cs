/*
 * Frees the player's rotation while it touches this ramp and freezes rotation again when it
 * leaves.
 */
using UnityEngine;

public class RampScript : MonoBehaviour {

	void OnCollisionEnter2D(Collision2D collision)
	{
		if (collision.gameObject.name == Constants.PLAYER) {	
			collision.gameObject.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;
		}
	}

	void OnCollisionExit2D(Collision2D collision)
	{
		if (collision.gameObject.name == Constants.PLAYER) {
			// This sets FreezeRotation alone, so any other constraint the player had before
			// entering is not restored.
			collision.gameObject.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeRotation;
		}
	}
}
