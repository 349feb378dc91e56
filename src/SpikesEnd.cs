using UnityEngine;

public class SpikesEnd : MonoBehaviour
{
    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.name == "ball")
        {
            ((BallControls)GameObject.Find("ball").GetComponent(typeof(BallControls))).hurt();
        }
    }
}
