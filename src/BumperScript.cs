/*
 * Pushes the ball away on contact with force proportional to its offset from the bumper centre,
 * plays the bumper animation and alternates between two sounds.
 */
using UnityEngine;
using DG.Tweening;

public class BumperScript : MonoBehaviour
{
	private Animator animator;
	private const int MULTIPLIER=1000;
	/// <summary>
	/// Static, so all bumpers share one alternation between the two sounds.
	/// </summary>
	private static bool isFirstSound=true;

	// Use this for initialization
	public void Start () {
		animator = GetComponent<Animator>();
	}

	void OnCollisionEnter2D(Collision2D collision)
	{
		if(collision.gameObject.name == "ball") 
		{
			// Offset times 1000: a ball 0.5 units right of the bumper and 0.3 above it receives
			// force (500, 300).
			Vector2 vectorForce = collision.gameObject.transform.position;
			vectorForce.x = vectorForce.x-transform.position.x;
			vectorForce.x*=MULTIPLIER;
			vectorForce.y = vectorForce.y-transform.position.y;
			vectorForce.y*=MULTIPLIER;
            collision.gameObject.GetComponent<Rigidbody2D>().AddForce(vectorForce);
			animator.Play("bumper");
			if(isFirstSound) 
			{
				MusicManager.getInstance().PlaySingle(MusicManager.getInstance().bumper1);
			} else {
				MusicManager.getInstance().PlaySingle(MusicManager.getInstance().bumper2);
			}
            isFirstSound=!isFirstSound;

		}
	}

	void onCompleteFunction(){ 
		transform.DOScale(1f, .15f);
	}
}
