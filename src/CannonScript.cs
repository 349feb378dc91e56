/*
 * Fires bullets in a fixed direction once the ball comes within 20 units. Coming within range arms
 * the cannon and starts its animation, and after fireRate seconds a bullet prefab spawns just
 * outside the barrel. Each shot disarms the cannon, so the ball must be in range again to trigger
 * the next one. A sound plays only within 10 units.
 */
using UnityEngine;

public class CannonScript : MonoBehaviour 
{
	public float fireRate=.5f;
	public float direzioneX;
	public float direzioneY=1f;
	private float startPosition = .9f;
	private float bulletSpeed=4f;
	private float actualTime;
	private bool isActive;
	private bool isPlaying;
    private Animator animator;

    public const int DISTANCE_THRESOLD_FIRE = 20;
    public const int DISTANCE_THRESOLD_AUDIO = 10;

    private GameObject ball;

	// Use this for initialization
	void Start () 
    {
		actualTime=fireRate;
        ball = GameObject.Find("ball");
		animator = GetComponent<Animator>();
	}

	void Update()
	{
		if(ball != null)
		{
			// check distance from ball
			float distancefromball = Vector2.Distance(ball.transform.position,transform.position);
			// Arming holds until the shot, so leaving range during the countdown does not cancel
			// it.
			if(distancefromball < DISTANCE_THRESOLD_FIRE)
			{
				isActive=true;
			}

			if(isActive) 
			{
				if(!isPlaying) 
				{
					animator.Play("cannon");
					isPlaying=true;
				}
				actualTime-=Time.deltaTime;
				if(actualTime<=0) 
				{
					isActive=false;
					isPlaying=false;
					actualTime=fireRate;
					// instantiate bullet
					GameObject bullet = Instantiate(Resources.Load<GameObject>("Prefabs/bullet"),new Vector3(transform.position.x+direzioneX*startPosition,transform.position.y+direzioneY*startPosition,0),Quaternion.identity);
					// Rotation uses only the vertical part: 90 degrees for up, -90 for down, none
					// for a purely horizontal shot.
					float rotValue = direzioneY * 90;
					bullet.transform.Rotate(new Vector3(0,0,rotValue));
					// apply velocity
					bullet.GetComponent<Rigidbody2D>().velocity = new Vector2(direzioneX*bulletSpeed,direzioneY*bulletSpeed); 
					if(distancefromball < DISTANCE_THRESOLD_AUDIO)
                    {
	                   	MusicManager.getInstance().PlaySingle(MusicManager.getInstance().cannon);				
                    }
				}
			}
		}
	}
}
