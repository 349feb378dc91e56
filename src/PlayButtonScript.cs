using UnityEngine;

/// <summary>
/// Has no behaviour; it only attaches to the play button object.
/// </summary>
public class PlayButtonScript : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    private void OnClick()
    {
    }
}
