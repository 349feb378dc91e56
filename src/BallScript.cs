using UnityEngine;

/// <summary>
/// Unity calls these message methods by name even when their bodies are empty.
/// </summary>
public class BallScript : MonoBehaviour 
{

	// Use this for initialization
	void Start () 
    {
	}

    void Update()
    {
    }

	void OnTriggerEnter2D(Collider2D collision) 
	{
	}
}
