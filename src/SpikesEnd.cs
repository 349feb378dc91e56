/*
 * Hurts the object named "ball" through its BallControls whenever it collides with this object.
 */
using UnityEngine;

public class SpikesEnd : MonoBehaviour
{
    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.name == "ball")
        {
            GameObject.Find("ball").GetComponent<BallControls>().hurt();
        }
    }
}
