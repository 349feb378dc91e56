/*
 * Stores a 0.25-unit cell size, and Start only zeroes three private coordinates.
 */
using UnityEngine;

[ExecuteInEditMode] 
public class SnapToGrid : MonoBehaviour {
	public float cell_size = 0.25f;
	private float x, y, z;

	void Start(){
		x = 0.0f;
		y = 0.0f;
		z = 0.0f;
	}
} // class SnapToGrid
