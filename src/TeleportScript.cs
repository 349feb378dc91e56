/*
 * While the ball is within 18 units, spawns a ballenemy prefab here every 2 seconds and plays the
 * teleport sound. Moving out of range resets the countdown.
 */
using UnityEngine;

public class TeleportScript : MonoBehaviour {
	
	private const float CREATION_TIME = 2;
	private float timer;
	public const int DISTANCE_THRESOLD = 18;
	
	private GameObject ball;
	

	// Update is called once per frame
	void Update () {
		if (ball == null){
			// The ball is found lazily, so the frame that finds it does nothing else.
			GetBall();
			return;
		}
		
		
		float distance = Vector2.Distance(ball.transform.position, transform.position);
		if(distance < DISTANCE_THRESOLD) {
			timer -= Time.deltaTime;
			// The first spawn comes 2 seconds after the ball enters range, since the timer starts
			// at CREATION_TIME.
			if (timer < 0){
				timer = CREATION_TIME;	
				Instantiate(Resources.Load<GameObject>("Prefabs/ballenemy"), new Vector3(transform.position.x, transform.position.y, 0), Quaternion.identity);
				MusicManager.getInstance().PlaySingle(MusicManager.getInstance().teleport);
			}
		}else{
			timer=CREATION_TIME;
		}
	}
	
	private void GetBall(){
		ball = GameObject.Find("ball");
		timer = CREATION_TIME;	
	}
}
