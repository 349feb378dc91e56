/*
 * A turret that, while the ball is within 10 units and on the lower side, turns toward it and
 * fires a round bullet every fireTime seconds.
 */
using UnityEngine;

public class RoundCannon : MonoBehaviour {

	public const float MIN_DISTANCE = 10.0f;

	public float bulletStartDistance = 0.9f;
	public float bulletSpeed = 3.0f;
	public float fireTime = 1.0f;
	
	private GameObject ball;
	private Transform ballTransform;

	private float time;
	// Use this for initialization
	void Start () {
		ball = GameObject.Find ("ball");
		ballTransform = ball.transform;
	}
	
	// Update is called once per frame
	void Update () {
		
		if (Vector2.Distance(ballTransform.position, transform.position) > MIN_DISTANCE) {
			return;
		}

		Vector3 targetDir =  ballTransform.position - transform.position;
		// The direction is mapped to 0–360, then shifted by -90 so that 0 means pointing up. E.g.
		// a ball straight below gives 270, then 180.
		float angle = Mathf.Atan2(targetDir.y,targetDir.x) * Mathf.Rad2Deg;
		if (angle < 0) {
			angle += 360.0f;
		}
		angle -= 90.0f;

		// Aims and fires only for angles from 90 to 270, i.e. when the ball is level with or below
		// the cannon. Otherwise the fire timer holds its value.
		if (angle >= 90.0f && angle <= 270.0f) {
			transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.AngleAxis(angle, Vector3.forward), Mathf.Clamp01(0.5f * Time.maximumDeltaTime));

			time += Time.deltaTime;

			if (time > fireTime){
				time = 0;

				CreateBullet ();
			}
		}

	}

	private void CreateBullet(){
		// Turns the current rotation back into the barrel's pointing direction by undoing the -90
		// shift.
		float rotation = (transform.eulerAngles.z + 90.0f) % 360.0f;
		float bulletStartX = transform.position.x + (bulletStartDistance * Mathf.Cos(rotation*Mathf.Deg2Rad));
		float bulletStartY = transform.position.y + (bulletStartDistance * Mathf.Sin(rotation*Mathf.Deg2Rad));
		
		GameObject clone = Instantiate(Resources.Load<GameObject>("Prefabs/roundbullet"), new Vector3 (bulletStartX, bulletStartY, 0), Quaternion.identity);
		// The velocity is the spawn offset times bulletSpeed, so the bullet's speed is
		// bulletStartDistance × bulletSpeed, which is 0.9 × 3 = 2.7 with the defaults.
		clone.GetComponent<Rigidbody2D> ().velocity = new Vector2 ((clone.transform.position.x - transform.position.x) * bulletSpeed,(clone.transform.position.y - transform.position.y) * bulletSpeed);
		
		MusicManager.getInstance().PlaySingle (MusicManager.getInstance().roundbullet);
	}
}
