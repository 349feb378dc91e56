/*
 * Spins steadily and hurts the ball on collision. The rotation step scales with Time.timeScale, so
 * the spike stops while the game is paused.
 */
using UnityEngine;

public class RotatingSpike : MonoBehaviour {
	
	void Update ()
	{
		transform.Rotate(new Vector3(0, 0, -2*Time.timeScale));
	}

	void OnCollisionEnter2D(Collision2D collision)
	{
		if (collision.gameObject == GameObject.Find ("ball")) {
			collision.gameObject.GetComponent<BallControls> ().hurt ();
		}
	}
}
