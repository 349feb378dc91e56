/*
 * Drives the player ball each frame from the keyboard or from the public move and jump flags. It
 * senses ground contact, applies jump velocity within a short grace window, pushes sideways up to
 * a cap and damps horizontal speed independently of frame rate. hurt is the entry point for
 * hazards: it either spends the shield for an upward knock, or hides the ball and after one second
 * opens a revive or game-over popup. The restart methods reposition the ball and call ApplyShield,
 * which takes one shield from the saved player data. A short invulnerability window follows each
 * hit and is counted down in Update.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Analytics;
using DG.Tweening;

public class BallControls : MonoBehaviour
{
	public bool isShield1=true;

	public const int MAX_SPEED = 20;
	public const int MANUAL_SPEED_FORCE = 40;
	public const int MAX_MANUAL_SPEED = 13;
	public const int HURT_SPEED = 300;
	private bool hurtEnabled=true;
	/// <summary>
	/// Counts down invulnerability after a hit. It starts at HURT_TIME, and Show sets it to
	/// HURT_TIME_REVIVE so a revived ball gets a longer window.
	/// </summary>
	private float actualHurtTime=HURT_TIME;
	public const float FLYING_SPEED_DECREASE = -5f;
	public const float GROUND_SPEED_DECREASE = -4f;
	public const float TRAIL_SPEED_THRESOLD = 0.2f;
	private bool moveKeyPressed;
	/// <summary>
	/// Holds the whole velocity snapshot taken before input forces are added; only its x is read.
	/// </summary>
	private Vector2 actualXVelocity;
	private bool isColliding;

	public bool moveright;
	public bool moveleft;
	public bool isjumping;
	public bool isReleaseJump;

	/// <summary>
	/// Allows one revive offer per life: hurt clears it when the revive popup is scheduled, and
	/// both restart methods set it again.
	/// </summary>
	private bool isRevive=true;

	private GameObject shield1;

	public GameObject secondParticle;

	private const float HURT_TIME=2f;
	private const float HURT_TIME_REVIVE=5f;

	public Rigidbody2D rigidBody;
	private RaycastHit2D[] results;
	private ContactFilter2D filter;
	private CircleCollider2D circleCollider;
	private ContactPoint2D[] contactPoints;

	private StorageControl playerControl;
	private Vector2 originalPosition;

	/// <summary>
	/// Grace window in seconds after the last ground contact during which a jump is still accepted.
	/// </summary>
	public float offgroundLimit = .1f;

	private float actualSpeed;
	private float timerOnGround;
	public float fHorizontalDampingWhenStopping = 0.2f;
	public float fHorizontalDampingWhenTurning = 0.5f;
	public float fHorizontalDampingBasic = 0.1f;
	public float jumpDamping = .8f;
	public const int JUMP_SPEED = 17;
	public const int JUMP_HEIGHT = 170;
	public const float JUMP_FORCE_TIME = .1f;
	private float timerJump;
	private bool isVisible = true;

	private CameraScript mainCamera;
	private SpriteRenderer spriteRenderer;
	private TrailRenderer trailRenderer;

	void Start () 
	{
		rigidBody = GetComponent<Rigidbody2D>();
		// save original position				
		originalPosition = new Vector2(transform.position.x,transform.position.y);
		// init ground checks
		results = new RaycastHit2D[5];
		// A default filter with no layer, depth or normal limits, used for the ground cast.
		filter = new ContactFilter2D();
		contactPoints = new ContactPoint2D[10];
		// Needs a scene object named PlayerControl that carries StorageControl; its player data
		// supplies the shield count.
		playerControl = GameObject.Find("PlayerControl").GetComponent<StorageControl>();

		// references
		circleCollider = GetComponent<Rigidbody2D>().GetComponent<CircleCollider2D>();
		mainCamera = Camera.main.GetComponent<CameraScript>();
		spriteRenderer = GetComponent<SpriteRenderer>();
		trailRenderer = GetComponent<TrailRenderer>();
		// Spends a stored shield at level start if one is available.
		ApplyShield();
	}
	
	void Update () 
	{
		// While paused nothing here runs, including the invulnerability countdown.
		if(TimeControl.isPausa) return;
		// check if is colliding
		if(circleCollider.GetContacts(contactPoints) > 0) 
		{
			isColliding=true;
		} else {
			isColliding=false;
		}

		if(isColliding) 
		{
					// check if ground 
					int hits = Physics2D.CircleCast(transform.position, .315f, Vector2.down, filter, results, .05f);
					// The cast begins at the ball's centre, where its own collider can register a
					// hit. Requiring more than one hit means something else lies just below, and
					// refreshing the timer here opens the grace window.
					if(hits > 1)
					{
						timerOnGround=offgroundLimit;
					}
		}

		// Variable jump height: releasing jump while rising at up to JUMP_SPEED scales upward
		// speed by jumpDamping, so 17 becomes 13.6 with the default 0.8. isReleaseJump is a
		// one-shot flag and is cleared here.
		if(Input.GetKeyUp(KeyCode.Space) || isReleaseJump) 
		{
			isReleaseJump=false;
			float velY = rigidBody.velocity.y;
			if(velY <= JUMP_SPEED && velY > 0)
			{
				rigidBody.velocity=new Vector2(rigidBody.velocity.x,velY*jumpDamping);
			}
		}

		// Holding jump calls Jump every frame; Jump only acts while the ground timer allows it.
		if(Input.GetKey(KeyCode.Space) || isjumping) 
		{
			Jump();
		}

		// Both timers run down every frame; timerOnGround is refilled only while the ground cast
		// succeeds.
		timerOnGround-=Time.deltaTime;
		timerJump-=Time.deltaTime;

		// limit horizontal speed using propertional damping
		float turnFactor=0;
		moveKeyPressed=false;

		// cache rigidbody's velocity
		actualXVelocity=rigidBody.velocity;

		// check left input and apply if not max speed
		if(Input.GetKey(KeyCode.LeftArrow) || moveleft)
		{
			// Force is added only below the manual cap of 13, so higher speeds from other sources
			// are not pushed further.
			if(actualXVelocity.x >= -MAX_MANUAL_SPEED) 
			{
				rigidBody.AddForce(Vector2.left*MANUAL_SPEED_FORCE);
			}
			
			moveKeyPressed=true;
			turnFactor=-1;
		}

		// check right input and apply if not max speed
		if(Input.GetKey(KeyCode.RightArrow) || moveright)
		{
			if(actualXVelocity.x <= MAX_MANUAL_SPEED) 
			{
				rigidBody.AddForce(Vector2.right*MANUAL_SPEED_FORCE);
			}

			moveKeyPressed=true;
			turnFactor=+1;
		}

		actualSpeed=rigidBody.velocity.x;
		if(!moveKeyPressed) 
		{// decelerate to 0
			// The damping is raised to deltaTime*10 so decay does not depend on frame rate. At 60
			// fps with 0.2 stopping damping, speed is multiplied by 0.8^(1/6) ≈ 0.963 per frame,
			// which is 0.8 every tenth of a second.
			actualSpeed *= Mathf.Pow(1f - fHorizontalDampingWhenStopping, Time.deltaTime*10f);
		} else if(Mathf.Sign(actualSpeed) != Mathf.Sign(turnFactor)) {// decelerate fast if trying to turn around 
			actualSpeed *= Mathf.Pow(1f - fHorizontalDampingWhenTurning, Time.deltaTime*10f);
		} else {
			actualSpeed *= Mathf.Pow(1f - fHorizontalDampingBasic, Time.deltaTime*10f);
		}

		// Update velocity
		rigidBody.velocity = new Vector2(actualSpeed,rigidBody.velocity.y);

		// hide trail if player speed is too low
		if(Mathf.Abs(actualSpeed)+Mathf.Abs(rigidBody.velocity.y) < TRAIL_SPEED_THRESOLD) { 
			trailRenderer.Clear();
		}

		// When the countdown expires, the hit particle turns off and the window resets to the
		// normal length.
		if(!hurtEnabled)
		{
			actualHurtTime-=Time.deltaTime;
			if(actualHurtTime <= 0)
			{
				hurtEnabled=true;
				secondParticle.SetActive(false);
				actualHurtTime=HURT_TIME;
			}
		}

	}

	/// <summary>
	/// Ignored during invulnerability. With a shield, the shield is used up and the ball is pushed
	/// up with force 300. Without one, the ball is hidden and a popup follows one second later:
	/// revive if this life has not used it and a rewarded ad is ready, otherwise game over, with a
	/// level-fail analytics event carrying the ball position.
	/// </summary>
	public void hurt()
	{
		if(!hurtEnabled)
		{
			return;
		}
		hurtEnabled=false;
		secondParticle.SetActive(true);
		MusicManager.getInstance().PlaySingle(MusicManager.getInstance().hurt);
        mainCamera.isShake=true;
        if(isShield1) 
		{
			Enableshield1(false);
			GetComponent<Rigidbody2D>().AddForce(new Vector2(0,HURT_SPEED));
		} else {
			Hide();

			if(isRevive && AdsManager.isAdReady(AdsManager.REWARDED_REVIVE)) 
			{	
				isRevive=false;
				Invoke("PopupRevive", 1f);
			} else {
				Invoke("PopupGameOver", 1f);

				// ANALYTICS EVENT
				int levelnumber=LevelControl.GetInstance().levelData.levelNumber;
				Dictionary<string,object> parameters = new Dictionary<string,object>();
				parameters.Add(Constants.POSITION_X, transform.position.x);
				parameters.Add(Constants.POSITION_Y, transform.position.y);
				AnalyticsEvent.LevelFail(levelnumber, parameters);
			}
		}
	}

	/// <summary>
	/// Fades the sprite out, stops camera following and freezes the ball by zeroing its velocity
	/// and gravity; Show undoes this.
	/// </summary>
	public void Hide()
	{
		DOTween.ToAlpha(() => spriteRenderer.color, color => spriteRenderer.color = color, 0, .05f);
		mainCamera.Follow(false);
		isVisible=false;
		rigidBody.velocity=Vector2.zero;
		rigidBody.gravityScale=0f;
		secondParticle.SetActive(false);
		StopTrail();
	}

	/// <summary>
	/// Returns early if already visible. It restores gravity scale 2 and sets the countdown to 5
	/// seconds, which matters only while hurtEnabled is still false.
	/// </summary>
	public void Show()
	{
		if(isVisible) return;
		DOTween.ToAlpha(() => spriteRenderer.color, color => spriteRenderer.color = color, 1, .05f);
		mainCamera.Follow(true);
		isVisible=true;
		rigidBody.gravityScale=2f;
		actualHurtTime=HURT_TIME_REVIVE;
		StartTrail();
	}

	public void PopupRevive() 
	{
		PopupManager.Open("PopupRevive");
	}

	public void PopupGameOver() 
	{
		PopupManager.Open("PopupGameOver");
	}

	/// <summary>
	/// Full restart: the ball and the startPoint object both go back to the position saved in
	/// Start, every object tagged checkpoint is reset, and a shield is spent if any remain.
	/// </summary>
	public void RestartFromOriginalPosition() 
	{
		GameObject startPoint = GameObject.Find("startPoint");
		transform.position=startPoint.transform.position=originalPosition;
		GetComponent<Rigidbody2D>().velocity=new Vector2(0,0);
		GameObject[] checkpoints = GameObject.FindGameObjectsWithTag("checkpoint");
		foreach(GameObject checkPoint in checkpoints)
		{
			checkPoint.GetComponent<CheckPointScript>().ResetCheckpoint();
		}
		isRevive=true;
		ApplyShield();
	}

	/// <summary>
	/// Respawns wherever startPoint currently sits and leaves checkpoints as they are.
	/// </summary>
	public void RestartFromCheckpoint() 
	{
		GameObject startPoint = GameObject.Find("startPoint");
		transform.position=startPoint.transform.position;
		GetComponent<Rigidbody2D>().velocity=new Vector2(0,0);
		isRevive=true;
		ApplyShield();
	}

	/// <summary>
	/// Sets vertical speed to JUMP_SPEED only while the ground timer runs and the ball is rising at
	/// no more than 0.1. Zeroing timerOnGround stops repeat jumps while the key stays held.
	/// </summary>
	private void Jump()
	{
		Vector2 actualVel = rigidBody.velocity;
		if(timerJump > 0)
		{
			actualVel.y=JUMP_SPEED;
		}
		if(timerOnGround > 0 && actualVel.y <= .1) { 
			actualVel.y=JUMP_SPEED;
			// apply velocity
			rigidBody.velocity=actualVel;
			// reset timer
			timerOnGround=0;
			// reset trail
			trailRenderer.Clear();
		}
	}

	/// <summary>
	/// Each call with shields in stock removes one from the saved total and writes the data at
	/// once, so every restart costs a shield.
	/// </summary>
	private void ApplyShield() 
	{
		if(playerControl.playerData.totalShields > 0) 
		{   // use one shield
			Enableshield1(true);
			playerControl.playerData.totalShields-=1;
			playerControl.SaveDataJson();
		} else {
			Enableshield1(false);
		}
	}

	private void Enableshield1(bool enable)
	{
		// Looks up the child named shield1 on first use and caches it; isShield1 tracks whether
		// its sprite is shown.
		if(shield1 == null) 
		{
			Transform shield = transform.Find("shield1");
			shield1 = shield.gameObject;
		}
		shield1.GetComponent<SpriteRenderer>().enabled=enable;
		isShield1=enable;
	}

	public void StopTrail() 
	{
		trailRenderer.emitting=false;
	}

	public void StartTrail() 
	{
		trailRenderer.emitting=true;
	}
}
