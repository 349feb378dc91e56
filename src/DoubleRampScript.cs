/*
 * Builds a PolygonCollider2D from one fixed corner point followed by a circular arc. The arc steps
 * 15 degrees from angleStart to angleEnd inclusive around a center offset by half of rampRadius.
 * The whole shape is set when the object starts, in the editor as well.
 */
using UnityEngine;

[ExecuteInEditMode]
public class DoubleRampScript : MonoBehaviour {

	public const float ANGLE_STEP = 15f;

	/// <summary>
	/// Must equal one corner point plus the arc points. For example, -90 to 0 gives 7 arc points,
	/// for 8 in total.
	/// </summary>
	public int numVertices = 8;
	public float rampRadius = 3f;

	public double angleStart = -90;
	public double angleEnd;

	public float oppositeX = 1;
	public float oppositeY = -1;

	public float startX = -1;
	public float startY = 2;

	private PolygonCollider2D polygonCollider;

	private void Start(){
		polygonCollider = GetComponent<PolygonCollider2D>();
		Vector2[] points = new Vector2[numVertices];
		int pointIndex = 0;

		double angle = angleStart;

		Vector2 newVertex = new Vector2();
		float radius = rampRadius / 2;

		// The corner always goes first. The defaults give (1.5, -1.5) when rampRadius is 3.
		points[pointIndex++] = new Vector2(oppositeX * radius, oppositeY * radius);

		// With the defaults the center is (-1.5, 3), and the arc is drawn with the full rampRadius
		// around it.
		float centerX = radius * startX;
		float centerY = radius * startY;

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
