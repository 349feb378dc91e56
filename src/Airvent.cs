/*
 * Pushes any Rigidbody2D that stays inside this trigger upward by force, every physics step.
 */
using UnityEngine;

public class Airvent : MonoBehaviour {
	public int force = 75;

	private Rigidbody2D body;
	
	void OnTriggerStay2D(Collider2D collision)
	{
		body = collision.gameObject.GetComponent<Rigidbody2D> ();

		if (body != null) {
			body.AddForce (Vector2.up * force);
		}
	}
}
