/*
 * Holds only a grid cell size of 1.5 units and has no behaviour of its own.
 */
using UnityEngine;

[ExecuteInEditMode] 
public class SnapResize : MonoBehaviour {
	public float cell_size = 1.5f;
} // class SnapResize
