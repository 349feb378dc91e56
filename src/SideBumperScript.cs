/*
 * Pushes anything entering its trigger sideways and up with a force of xSpeed and ySpeed, with x
 * mirrored when isLeft is false, then plays the bumper sound and animation.
 */
using UnityEngine;

public class SideBumperScript : MonoBehaviour {

	public bool isLeft = true;
	public int xSpeed = 2000;
	public int ySpeed = 1000;

	private Animator animator;
	// Use this for initialization
	public void Start () {
		animator = GetComponent<Animator>();
	}
	
	private void OnTriggerEnter2D (Collider2D collision){
		Vector2 force = new Vector2();
		force.x=xSpeed;
		if(!isLeft) force.x*=-1;
		force.y=ySpeed;
		
		// The entering object must carry a Rigidbody2D for the force to apply.
		collision.GetComponent<Collider2D>().GetComponent<Rigidbody2D>().AddForce(force);
		MusicManager.getInstance().PlaySingle(MusicManager.getInstance().sidebumper);
		animator.Play("sidebumper");
	}
}
