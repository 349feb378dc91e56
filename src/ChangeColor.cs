/*
 * Lets an object's color be edited one channel at a time or randomized by a pointer click. Both
 * paths act on the Renderer's material color if there is one, otherwise on the Light's color. If
 * there is neither, nothing is changed.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ChangeColor : MonoBehaviour, IPointerClickHandler
{
	void OnEnable ()
	{
	}

	public void SetRed (float value) 
	{
		OnValueChanged(value,0);
	}

	public void SetGreen (float value) 
	{
		OnValueChanged(value,1);
	}

	public void SetBlue (float value) 
	{
		OnValueChanged(value,2);
	}

	/// <summary>
	/// Reads the current color, overwrites the single channel, and writes the whole color back.
	/// Channel 0, 1 and 2 are red, green and blue, as the three setters pass them.
	/// </summary>
	public void OnValueChanged (float value, int channel) 
	{
		Color colorOfObject = Color.white;

		if (GetComponent<Renderer>() != null)
			colorOfObject = GetComponent<Renderer>().material.color;
		else if (GetComponent<Light>() != null)
			colorOfObject = GetComponent<Light>().color;

		// The Color indexer accepts only 0 to 3 and throws for any other channel index.
		colorOfObject[channel] = value;
		
		if (GetComponent<Renderer>() != null)
			GetComponent<Renderer>().material.color = colorOfObject;
		else if (GetComponent<Light>() != null)
			GetComponent<Light>().color = colorOfObject;
	}

	/// <summary>
	/// Alpha is fixed at 1, so a clicked color is always opaque.
	/// </summary>
	public void OnPointerClick(PointerEventData data)
	{
		if (GetComponent<Renderer>() != null)
		{
			GetComponent<Renderer>().material.color = new Color(Random.value,Random.value,Random.value,1.0f);
		}
		else if (GetComponent<Light>() != null)
		{
			GetComponent<Light>().color = new Color(Random.value,Random.value,Random.value,1.0f);
		}
	}
}
