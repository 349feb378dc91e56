/*
 * A rolling enemy that spins toward the player ball while it is within 9 units, showing a lit
 * sprite with particles, and returns to the dark sprite when the ball is farther away. After
 * lifeTime seconds it stops updating, shrinks, fades, drops its collider and is destroyed 0.2
 * seconds later. It plays a sound only if the ball is within 8 units. Touching the ball calls the
 * ball's hurt handler.
 */
using UnityEngine;
using DG.Tweening;

public class BallEnemyScript : MonoBehaviour
{
    public const int DISTANCE_THRESOLD = 9;
    public const int DISTANCE_THRESOLD_AUDIO = 8;

    private GameObject ball;
	private Rigidbody2D body;
    public float lifeTime=5;

    private Sprite offSprite;
    private Sprite onSprite;
    private bool isActive;

	// Use this for initialization
	void Start () 
    {
        offSprite = Resources.Load<Sprite>("Sprites/ballenemyoff");
        onSprite = Resources.Load<Sprite>("Sprites/ballenemyon");
        GetComponent<ParticleSystem>().Stop();
	}
	
	void Update () 
    {
        // The lookup waits for the first Update; that frame only caches references and does no
        // following.
        if(ball == null)
        {
            ball = GameObject.Find("ball");
			body = GetComponent<Rigidbody2D>();
        } else {
			int direccionX;
            // follow ball mode
            if(ball.transform.position.x > transform.position.x)
            {
				direccionX=-1;
            } else {
				direccionX=1;
            }
            if(Vector2.Distance(ball.transform.position,transform.position) < DISTANCE_THRESOLD)
            {
				body.AddTorque(10*direccionX);
                if(!isActive) 
                {
                    Activate();
                }
            } else {
                if(isActive) 
                {
                    Deactivate();
                }
            }
        }
        // lifeTime counts down even while no ball has been found.
        lifeTime-=Time.deltaTime;
        if(lifeTime < 0) 
        {
            // The fade starts once: no more updates until the object is destroyed.
            enabled=false;
            Deactivate();
            transform.DOScale(.5f,.15f);
            SpriteRenderer renderer = GetComponent<SpriteRenderer>();

            DOTween.ToAlpha(() => renderer.color, color => renderer.color = color, 0, .2f);
            GetComponent<CircleCollider2D>().enabled=false;
            // The delay matches the 0.2-second fade.
            Destroy(gameObject,.2f);
            if(ball != null && Vector2.Distance(ball.transform.position,transform.position) < DISTANCE_THRESOLD_AUDIO)
            {
                MusicManager.getInstance().PlaySingle(MusicManager.getInstance().teleport);
            }
        }

	}

    private void Activate()
    {
        GetComponent<SpriteRenderer>().sprite = onSprite;
        GetComponent<ParticleSystem>().Play();
        isActive=true;
    }

    private void Deactivate()
    {
        GetComponent<SpriteRenderer>().sprite = offSprite;
        GetComponent<ParticleSystem>().Stop();
        isActive=false;
    }

	void OnCollisionEnter2D(Collision2D collision)
	{
		if(collision.collider.name == "ball")
		{
			GameObject.Find("ball").GetComponent<BallControls>().hurt();
		} 
	}
}
