/*
 * Plays the launcher animation while something stays in the trigger. After launcherTime seconds of
 * continuous contact, it pushes that body upward, plays a sound and resets.
 */
using UnityEngine;

public class LauncherScript : MonoBehaviour {

	public int force = 2500;

	private bool colliding = false;
	private Rigidbody2D body;

	/// <summary>
	/// This delay is shared by every launcher and defaults to 0.4 seconds.
	/// </summary>
	private static float launcherTime = 0.4f;
	private float actualTime = launcherTime;

	private Animator animator;
	private bool isPlaying = false;

	public void Start(){
		animator = GetComponent<Animator>();
	}

	void Update () {
		if (!colliding){
			isPlaying = false;
			return;
		}

		if (!isPlaying){
			animator.Play("launcher");
			isPlaying = true;
		}

		actualTime -= Time.deltaTime;
		// If the entering collider had no Rigidbody2D, body is null. The timer then keeps running
		// below zero and nothing is launched.
		if (body != null && actualTime < 0f){
			body.AddForce(Vector2.up * force);
			MusicManager.getInstance().PlaySingle( MusicManager.getInstance().launcher );
			actualTime = launcherTime;
			colliding = false;
			isPlaying = false;
		}
	}

	private void OnTriggerEnter2D(Collider2D collider){
		colliding = true;
		actualTime = launcherTime;
		// Only the most recent collider to enter is kept and launched.
		body = collider.GetComponent<Rigidbody2D>();
	}

	/// <summary>
	/// Leaving the trigger restarts the countdown. Update then clears the animation flag on its
	/// next frame.
	/// </summary>
	private void OnTriggerExit2D( Collider2D collision ){
		colliding = false;
		actualTime = launcherTime;
	}
}
