/*
 * Shapes a PolygonCollider2D into a circular arc when the object starts. The arc has radius
 * rampRadius and steps 15 degrees at a time from angleStart up to angleEnd inclusive.
 */
using UnityEngine;

/// <summary>
/// Start also runs in the editor, so the collider shape is rebuilt while editing.
/// </summary>
[ExecuteInEditMode]
public class CornerEndScript : MonoBehaviour {

	public const float ANGLE_STEP = 15f;

	/// <summary>
	/// The array holds numVertices points. With more angles than that, the loop throws. With fewer,
	/// the unused entries stay at (0,0) and remain in the collider.
	/// </summary>
	public int numVertices = 13;
	public float rampRadius = 3f;
	public double angleStart = -90;
	public double angleEnd;

	public float startX = -1;
	public float startY = 2;

	private PolygonCollider2D polygonCollider;

	private void Start(){
		polygonCollider = GetComponent<PolygonCollider2D>();
		Vector2[] points = new Vector2[numVertices];
		int pointIndex = 0;

		double angle = angleStart;

		Vector2 newVertex = new Vector2();

		// Half of rampRadius only offsets the center, while the arc itself uses the full
		// rampRadius. For example, rampRadius 3, startX -1 and startY 2 give the center (-1.5, 3).
		float radius = rampRadius / 2;
		float centerX = radius * startX;
		float centerY = radius * startY;

		// With angleStart -90, angleEnd 90 gives 13 points, which matches the default numVertices.
		while (angle <= angleEnd)
		{
			newVertex.x = rampRadius * Mathf.Cos((float)ConvertToRadians(angle)) + centerX;
			newVertex.y = rampRadius * Mathf.Sin((float)ConvertToRadians(angle)) + centerY;

			points[pointIndex++] = new Vector2(newVertex.x, newVertex.y);

			angle += ANGLE_STEP;
		}
			
		polygonCollider.points = points;
	}
		
	public double ConvertToRadians(double angle)
	{
		return (Mathf.PI/180)*angle;
	}
}
