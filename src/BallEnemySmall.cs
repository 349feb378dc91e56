/*
 * Steers a small enemy toward its target with torque, then fades it out and destroys it once it
 * touches the target or outlives its lifetime. Touching the object named ball hurts the ball. Each
 * frame, Update adds to the timer and takes one of three branches. Disappear sets isDisappearing,
 * so the fade starts only once, and velocity is halved every frame until the object is destroyed.
 */
using UnityEngine;
using DG.Tweening;

public class BallEnemySmall : MonoBehaviour {
	public GameObject target;
	public float lifetime = 10.0f;

	private Rigidbody2D body;
	private SpriteRenderer spriteRenderer;
	private bool isDisappearing = false;

	private float time;



	// Use this for initialization
	void Start () {
		body = GetComponent<Rigidbody2D>();
		spriteRenderer = GetComponent<SpriteRenderer>();
	}
	
	// Update is called once per frame
	void Update () {
		time += Time.deltaTime;
		if (target != null) {
			if (Vector2.Distance(target.transform.position, transform.position) < 0.23
			    && !isDisappearing) {
				Disappear();
			}
			else if (time > lifetime)
			{
				Disappear();
			}
			else {
				// The torque sign picks the spin direction: negative spins clockwise, which rolls
				// the body right toward a target on its right.
				int multiplier = target.transform.position.x > transform.position.x ? -1 : 1;
				body.AddTorque(2 * multiplier);
			}
		}

		if (isDisappearing == true) {
			body.velocity *= 0.5f;
		}

	}

	void Disappear(){
		if (isDisappearing) return;
		DOTween.ToAlpha(() => spriteRenderer.color,
			        color => spriteRenderer.color = color,
			0f, 0.15f);
		
		Destroy(gameObject, 0.15f);

		isDisappearing = true;
	}

	void OnCollisionEnter2D(Collision2D collision){
		if (collision.gameObject.name == "ball") {
			GameObject.Find("ball").GetComponent<BallControls>().hurt();
		}
	}

}
