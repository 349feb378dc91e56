/*
 * Calls hurt on the object named "ball" when a collider with that name enters the trigger.
 */
using UnityEngine;

[ExecuteInEditMode] 
public class SpikesScript : MonoBehaviour{
	public float collider1Height = 0.06f;
	public float collider2Height = 0.41f;
	
	private void OnTriggerEnter2D (Collider2D collision){
		if(collision.GetComponent<Collider2D>().name == "ball"){
			 GameObject.Find("ball").GetComponent<BallControls>().hurt();
		}
	}
}
