using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class ShowSliderValue : MonoBehaviour
{

    // Update the text of the label based on the value provided.
    public void UpdateLabel(float value)
    {
        Text lbl = GetComponent<Text>();
        if (lbl != null)
        {
            // The value is treated as a fraction, so 0.456 shows as "46%".
            lbl.text = Mathf.RoundToInt(value * 100) + "%";
        }
    }
}
