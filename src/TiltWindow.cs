using UnityEngine;
    
/// <summary>

/// Attach this script as a parent to some game object. The script will then employ a 

/// tilting effect, so that the object will look at the pointer position.

/// </summary>

    
public class TiltWindow : MonoBehaviour
{
    public Vector2 range = new Vector2(5f, 3f);
        
    Transform mTrans;
    Vector2 mRot = Vector2.zero;
    Quaternion mStart;
        
    void Start ()
    {
        mTrans = transform;
        mStart = mTrans.localRotation;
    }
        
    void Update ()
    {
        Vector3 pos = Input.mousePosition;

        float halfWidth = Screen.width * 0.5f;
        float halfHeight = Screen.height * 0.5f;
        // This is the pointer offset from screen centre in -1..1, so the right edge gives x = 1.
        float x = Mathf.Clamp((pos.x - halfWidth) / halfWidth, -1f, 1f);
        float y = Mathf.Clamp((pos.y - halfHeight) / halfHeight, -1f, 1f);
        // The tilt eases toward the target, so it trails the pointer instead of snapping.
        mRot = Vector2.Lerp(mRot, new Vector2(x, y), Time.deltaTime * 5f);

        // A full offset turns 5 degrees around Y for x and 3 degrees around X for y.
        mTrans.localRotation = mStart * Quaternion.Euler(-mRot.y * range.y, mRot.x * range.x, 0f);
    }
}
