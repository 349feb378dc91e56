/*
 * Links two teleport pads: when the ball enters one, it moves to the paired pad and its velocity
 * is swapped or mirrored to fit the two pads' sides. Start turns the two type values into a swap
 * flag and x and y sign multipliers, and OnTriggerEnter2D applies them. Setting the partner's
 * isExiting before the move stops the arrival pad from sending the ball straight back. The partner
 * clears that flag in OnTriggerExit2D once the ball leaves.
 */
using UnityEngine; 

public class PlayerTeleport : MonoBehaviour
{
    public GameObject other;
    public int throwForce = 15;
    public int type = 0;
    public bool isHorizontal = true;
    /*
		0 - 1
		^   v
		3 - 2
		*/

    private PlayerTeleport otherTeleport;
    private GameObject player;
    private Rigidbody2D rigidBody;
    private bool isExiting = false;

    private bool invertDirection = false;
    private int xMultiplier = 1;
    private int yMultiplier = 1;

    private float newX;
    private float newY;
    private float temp;


    // Use this for initialization
    void Start()
    {
        try
        {
            // An unassigned other throws UnassignedReferenceException; the pad then has no
            // partner, and Start returns before setting the multipliers.
            otherTeleport = other.GetComponent<PlayerTeleport>();
        }
        catch (UnassignedReferenceException)
        {
            otherTeleport = null;
        }

        player = GameObject.Find("ball");

        rigidBody = player.GetComponent<Rigidbody2D>();

        if (otherTeleport == null)
        {
            return;
        }

        int otherType = otherTeleport.type;

        // Inverter
        if (type == otherType)
        {
            if (type % 2 == 0)
            {
                xMultiplier = -1;
            }
            else
            {
                yMultiplier = -1;
            }
        }
        // Check side info
        else if (type != (otherType + 2) % 4)
        {
            invertDirection = true;

            if ((type + 1) % 4 == otherType)
            {
                yMultiplier = -1;
            }

            if ((type + 3) % 4 == otherType)
            {
                xMultiplier = -1;
            }
        }

    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.name != "ball")
        {
            return;
        }

        // Ignores the entry while this pad is the arrival pad for the ball.
        if (!isExiting)
        {
            player.GetComponent<BallControls>().StopTrail();

            otherTeleport.isExiting = true;
            player.transform.position = other.transform.position;

            newX = rigidBody.velocity.x;
            newY = rigidBody.velocity.y;

            if (invertDirection)
            {
                temp = newX;
                newX = newY;
                newY = temp;
            }

            newX *= xMultiplier;
            newY *= yMultiplier;

            rigidBody.velocity = new Vector2(newX, newY);

            player.GetComponent<BallControls>().StartTrail();
        }

    }

    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.name != "ball")
        {
            return;
        }

        isExiting = false;
    }

}
