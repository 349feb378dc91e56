/*
 * In the editor, outside play mode, each Update moves this marker onto the ball's Rigidbody2D
 * position; during play it stays where it is.
 */
using UnityEngine;

[ExecuteInEditMode] 
public class StartPointScript : MonoBehaviour {
	
	private GameObject ball;
	private Rigidbody2D body;
	
	// Use this for initialization
	void Start () {
		ball = GameObject.Find("ball");
		body = ball.GetComponent<Rigidbody2D>();
	}
	
	void Update()
	{
		if (!Application.isPlaying){
			transform.position = body.position;
		}
	}
	

}
