/*
 * Drives a wheel enemy. Once the ball is found, it spins itself with torque toward the ball while
 * within distanceThresold units and hurts the ball on contact. ResetPosition returns it to its
 * spawn point.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class WheelEnemy : MonoBehaviour
{
    private GameObject ball;
    private Rigidbody2D body;
    private Vector2 startPosition;

    public int distanceThresold = 15;

    // Use this for initialization
    void Start()
    {
        body = GetComponent<Rigidbody2D>();
        startPosition = body.transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        // The ball is looked up each frame until found, and the frame that finds it applies no
        // torque.
        if (ball == null)
        {
			ball = GameObject.Find("ball");
			return;
        }

        int direction;

        // Negative torque spins the wheel clockwise, which rolls a grounded wheel to the right,
        // toward a ball on that side.
        if (ball.transform.position.x > transform.position.x)
        {
            direction = -1;
        }
        else
        {
            direction = 1;
        }
		
		if (Vector2.Distance(ball.transform.position, transform.position) < distanceThresold)
		{
		   body.AddTorque(10 * direction);
		} 
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.collider.name == "ball")
        {
            GameObject.Find("ball").GetComponent<BallControls>().hurt();
        }
    }

    public void ResetPosition() {
        // Moves the body back to where Start recorded it and clears its linear velocity.
        body.position = startPosition;
        body.velocity = Vector2.zero;
    }
}
