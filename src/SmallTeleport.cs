/*
 * While the player is in range, spawns small ball enemies in bursts and aims each one at the
 * partner teleport. Only the instance flagged isFirst runs this loop. It alternates between two
 * phases: a swarm phase that spawns one ball every ballInterval seconds until ballsNumber have
 * been cast, and a rest phase that lasts swarmInterval seconds. With the default values, a burst
 * of four balls spaced just over 0.2 s apart is followed by a pause of just over 3 s.
 */
using System;
using UnityEngine;

public class SmallTeleport : MonoBehaviour
{
    public float ballInterval = 0.2f;
    private bool isSwarming = true;
    public float swarmInterval = 3f;
    public int ballsNumber = 4;
    public bool isFirst;
    public GameObject otherTeleport;
    public const int ACTIVATION_DISTANCE = 10;
    private float time;
    private int castedBalls = 0;
    private GameObject player;

    // Use this for initialization
    void Start()
    {
        player = GameObject.Find("ball");
        // Starting at swarmInterval makes time already exceed ballInterval, so a ball spawns on
        // the first frame the player is in range.
        time = swarmInterval;
    }

    // Update is called once per frame
    void Update()
    {
        // The partner teleport returns here and serves only as the spawned balls' target.
        if (!isFirst)
        {
            return;
        }
        
        // Outside this range, both the timer and the phase stay frozen.
        if (Vector2.Distance(player.transform.position, transform.position) <= ACTIVATION_DISTANCE)
        {
            time += Time.deltaTime;
            if (isSwarming)
            {
                // The count is checked on the frame after the last spawn. Zeroing time here makes
                // the rest phase measure swarmInterval from this point.
                if (castedBalls == ballsNumber)
                {
                    time = 0;
                    isSwarming = false;
                    return;
                }
                if (time > ballInterval)
                {
                    GameObject ball = Instantiate(Resources.Load<GameObject>("Prefabs/ballenemysmall"), new Vector3(transform.position.x, transform.position.y, 0), Quaternion.identity);
                    ball.GetComponent<BallEnemySmall>().target = otherTeleport;
                    castedBalls++;
                    MusicManager.getInstance().PlaySingle(MusicManager.getInstance().ballenemysmall);
                    time = 0;
                }
            }
            else
            {
                // time is not reset when rest ends. It already exceeds ballInterval, so the next
                // burst's first ball spawns on the following frame.
                if (time > swarmInterval)
                {
                    isSwarming = true;
                    castedBalls = 0;
                }
            }
        }
    }
}
