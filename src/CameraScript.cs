/*
 * Follows the ball one unit above it and widens the orthographic view as the ball's speed rises
 * from 20 to 40. Setting isShake from outside starts one short shake tween. isShaking then holds
 * off following until the tween's completion callback clears it. Follow switches tracking off and
 * on.
 */
using UnityEngine;
using DG.Tweening;

public class CameraScript : MonoBehaviour
{

    public GameObject player;
    public Rigidbody2D playerBody;
    public PhysicsMaterial2D material;
    public bool isShake;
    public bool isShaking;
    public bool isFollowing = true;
    private float minZoomSpeed = 20f;
    private float maxZoomSpeed = 40f;
    private float multiplier = .3f;
    private float frictionMultiplier = .8f;
    private float playerSpeed;

    private float startSize;
    private float range;

    public const int OFFSETY = 1;

    void Start()
    {
        player = GameObject.Find("ball");
        playerBody = player.GetComponent<Rigidbody2D>();
        material = player.GetComponent<CircleCollider2D>().sharedMaterial;
        transform.position = player.transform.position;
        startSize = Camera.main.orthographicSize;
        range = maxZoomSpeed - minZoomSpeed;
    }

    void FixedUpdate()
    {
        if(!isFollowing) return;
        if (!isShake && !isShaking)
        {
            // code to follow the target without shake
            transform.position = Vector3.Slerp(transform.position,new Vector3(player.transform.position.x, player.transform.position.y+OFFSETY, -10), .35f);
            playerSpeed = playerBody.velocity.magnitude;
			// Speed is capped at 40, so the zoom tops out at startSize plus 0.3.
			if(playerSpeed > maxZoomSpeed) 
			{
				playerSpeed = maxZoomSpeed;
			}
            if (playerSpeed > minZoomSpeed)
            {
                ApplyZoom();
            }
            else
            {
                // Below speed 20 the size eases halfway back to its starting value each step.
                Camera.main.orthographicSize = Mathf.Lerp(Camera.main.orthographicSize, startSize, .5f);
            }
            
        } else {
            isShaking = true;
            isShake = false;
            // Only one shake runs at a time, because isShaking stays true until OnCompleteShake.
            transform.DOShakePosition(.15f, 0.2f, 10, 90, false, true).onComplete = OnCompleteShake;
        }

    }

	public void Follow(bool enabled) 
	{
		isFollowing=enabled;
	}

    void OnCompleteShake()
    {
        isShaking = false;
    }

    void ApplyZoom()
    {
		// Maps capped speed from 20..40 onto 0..0.3: at speed 30, (30-20)/20*0.3 adds 0.15. A lerp
		// with t of 1 sets the size outright.
		float toAdd = ((playerSpeed-minZoomSpeed)/range)*multiplier;
		float factor = startSize+toAdd;
		Camera.main.orthographicSize = Mathf.Lerp(Camera.main.orthographicSize, factor, 1f);
    }
}
