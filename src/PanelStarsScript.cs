/*
 * Keeps the Image components of three star objects and shows as many of them as a rating asks for.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelStarsScript : MonoBehaviour {

	public GameObject star1;
	public GameObject star2;
	public GameObject star3;

	private Image[] images;

	public void Awake(){

		images = new Image[3];

		images[0] = star1.GetComponent<Image>();
		images[1] = star2.GetComponent<Image>();
		images[2] = star3.GetComponent<Image>();
	}

	/// <summary>
	/// Shows the stars below numStar. For example, 2 shows the first two stars and hides the third.
	/// A value of 0 or less hides all three, and 3 or more shows all three.
	/// </summary>
	public void ShowStar(int numStar){
		for (int i=0; i<3; i++){
			if (images[i] != null)
				images[i].enabled = i<numStar;
		}
	}
}
