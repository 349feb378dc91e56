/*
 * An empty component marked to run in the editor as well as in play mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class AutoResizeCollider : MonoBehaviour 
{
}
