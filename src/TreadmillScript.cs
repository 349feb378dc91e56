/*
 * Pushes bodies resting on top of it left or right on every contact frame, with a stronger force
 * for the ball than for other objects.
 */
using UnityEngine;

public class TreadmillScript : MonoBehaviour {

	public int playerForce = 800;
	public int othersForce = 500;
	public bool isLeft = true;

	private int force;
	
	private void OnCollisionStay2D (Collision2D collision){

		if( collision.gameObject.name == "ball" ){
			force = playerForce;
		}else{
			force = othersForce;
		}

		float otherY = collision.gameObject.transform.position.y;

		// The cast requires the collider to be a BoxCollider2D.
		float treadmillHeight = ((BoxCollider2D)GetComponent<Collider2D>()).size.y;
		
		// A treadmill at y 0 with height 1 pushes an object only when its center is at least 0.5
		// plus PLAYER_RADIUS.
		if (otherY - Constants.PLAYER_RADIUS >= transform.position.y + treadmillHeight/2){
			if(isLeft)
				collision.gameObject.GetComponent<Rigidbody2D>().AddForce(Vector2.left * force );
			else 
				collision.gameObject.GetComponent<Rigidbody2D>().AddForce(Vector2.right * force );

			MusicManager.getInstance().PlaySingle(MusicManager.getInstance().treadmill);
		}

	}
}
