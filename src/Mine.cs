/*
 * A proximity mine: any trigger contact arms it, and it blinks between two sprites until, after
 * 0.6 s, it explodes and pushes and hurts the ball if the ball is close. Update runs its timers
 * only between arming and exploding. Explode hides the sprite, plays particles and a sound, and
 * sets isExploded so it fires once. Reset clears the flags and timers so the mine can be armed
 * again.
 */
using UnityEngine;

public class Mine : MonoBehaviour {
	public Sprite offSprite;
	public Sprite onSprite;

	public const float EXPLODE_DISTANCE = 1.5f;
	public const float explosionForce = 2000f;

	private float blinkTime = 0.2f;
	private float actualBlinkTime = 0.0f;
	
	private float bombTime = 0.6f;
	private float time = 0.0f;
	
	private bool isOn = false;
	private bool isTriggered = false;
	private bool isExploded = false;
	
	private SpriteRenderer spriteRenderer;
	public void Reset(){
		isExploded = isTriggered = false;
	
		actualBlinkTime = time = 0.0f;
		spriteRenderer.sprite = offSprite;
	}

	// Use this for initialization
	void Start () {
		// These resource loads replace any sprites assigned in the Inspector.
		offSprite = Resources.Load<Sprite>("Sprites/mineoff");
		onSprite = Resources.Load<Sprite>("Sprites/mineon");

	
		spriteRenderer = GetComponent<SpriteRenderer>();
	}
	
	// Update is called once per frame
	void Update () {
		if (isTriggered && !isExploded) {
			actualBlinkTime += Time.deltaTime;
			time += Time.deltaTime;
		
			// The sprite flips each time more than 0.2 s has built up, and the blink timer
			// restarts from zero.
			if (actualBlinkTime > blinkTime){
				actualBlinkTime = 0.0f;
				if (isOn){
					spriteRenderer.sprite = offSprite;
				}
				else{
					spriteRenderer.sprite = onSprite;
				}
			
				isOn = !isOn;
			}
		
			if (time > bombTime){
				Explode ();
			}
			
		}
		
	}
	
	private void Explode(){	
		GameObject ball = GameObject.Find("ball");
		
		
		if (Vector2.Distance (ball.transform.position, transform.position) < EXPLODE_DISTANCE) {
			// The push is the raw offset times 2000, not normalized, so a ball 1 unit away gets a
			// force of 2000 and one 0.5 units away gets 1000.
			Vector2 dir = new Vector2 (ball.transform.position.x - transform.position.x, ball.transform.position.y - transform.position.y);
			dir = dir * explosionForce; 
			
			ball.GetComponent<Rigidbody2D> ().AddForce (dir);
			
			ball.GetComponent<BallControls> ().hurt ();
		}
		
		spriteRenderer.sprite = null;
		
		gameObject.GetComponent<ParticleSystem> ().Play ();
		
		MusicManager.getInstance ().PlaySingle (MusicManager.getInstance().mine);
		
		isExploded = true;
	}
	
	void OnTriggerEnter2D (Collider2D collision){	
		// Only the first contact arms the mine, and any collider counts, not just the ball.
		if (!isTriggered) {
			isTriggered = true;
			
			spriteRenderer.sprite = onSprite;
			
			isOn = true;
			
			MusicManager.getInstance ().PlaySingle (MusicManager.getInstance().tick);
		}
	}
}
