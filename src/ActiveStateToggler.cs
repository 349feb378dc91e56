using UnityEngine;

public class ActiveStateToggler : MonoBehaviour
{
	// method to enable or disable the gameobject
	public void ToggleActive()
	{
		// Uses activeSelf, so the flip ignores whether a parent is inactive.
		gameObject.SetActive(!gameObject.activeSelf);
	}
}
