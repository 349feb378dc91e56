/*
 * Turns a cannon while the ball is within activationDistance and fires three round bullets 120
 * degrees apart every fireTime seconds. Each bullet spawns bulletStartDistance from the centre
 * along its angle and moves straight outward. Out of range, both the rotation and the fire timer
 * freeze.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Tricannon : MonoBehaviour
{
    private GameObject ball;
    private float actualRotation;
    public float activationDistance = 10;
    public float fireTime = 2;
    public float bulletSpeed = 3;
    public float rotationSpeed = -30;
    public float bulletStartDistance = 0.9f;
    private float startX;
    private float startY;
    private float time;

    // Use this for initialization
    void Start()
    {
        ball = GameObject.Find("ball");
    }

    // Update is called once per frame
    void Update()
    {
        if (Vector2.Distance(ball.transform.position, transform.position) > activationDistance)
        {
            return;
        }

        // The default rotationSpeed turns the cannon 30 degrees per second in the negative z
        // direction.
        transform.Rotate(new Vector3(0, 0, rotationSpeed) * Time.deltaTime);

        // The first bullet's angle is the z rotation minus 30. For example, z = 90 gives bullets
        // at 60, 180 and 300 degrees. Because eulerAngles.z lies in 0 to 360 and C# % keeps the
        // sign, z = 10 gives -20, which cos and sin treat the same as 340.
        actualRotation = (this.transform.eulerAngles.z - 30) % 360;
        time += Time.deltaTime;

        if (time > fireTime)
        {
            time = 0;
            CreateBullet(actualRotation);
            CreateBullet(actualRotation + 120f);
            CreateBullet(actualRotation + 240f);

            MusicManager.getInstance().PlaySingle(MusicManager.getInstance().roundbullet);
        }
    }

    private void CreateBullet(float angle)
    {
        angle %= 360;
        // Places the spawn point on a circle of radius bulletStartDistance around the cannon.
        startX = transform.position.x + bulletStartDistance * Mathf.Cos(angle * Mathf.Deg2Rad);
        startY = transform.position.y + bulletStartDistance * Mathf.Sin(angle * Mathf.Deg2Rad);
        GameObject bullet = Instantiate(Resources.Load<GameObject>("Prefabs/roundbullet"), new Vector3(startX, startY, 0), Quaternion.identity);

        Rigidbody2D rigidbody = bullet.GetComponent<Rigidbody2D>();
        // Velocity is the spawn offset times bulletSpeed, so every bullet moves directly away from
        // the centre at 0.9 × 3 = 2.7 units per second with the defaults.
        rigidbody.velocity = new Vector2((bullet.transform.position.x - transform.position.x) * bulletSpeed, (bullet.transform.position.y - transform.position.y) * bulletSpeed);
    }
}
