/*
 * A trigger hazard that calls hurt when the object named ball enters it.
 */
using UnityEngine;

public class BlockEnemyScript : MonoBehaviour 
{
	void OnTriggerEnter2D(Collider2D collision)
	{
		if(collision.GetComponent<Collider2D>().name == "ball")
		{
			GameObject.Find("ball").GetComponent<BallControls>().hurt();
		}
	}
}
