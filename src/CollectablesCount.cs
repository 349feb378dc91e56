using UnityEngine;

//attaching this script as a component to a game object will cause the scene to always be drawing itself (OnGUI - Repaint)
[ExecuteInEditMode]
public class CollectablesCount : MonoBehaviour {
	
	void OnGUI()
	{
		
		int screenWidth = Screen.width;
		int screenHeight = Screen.height;
		
		//create a GUIStyle that has a bigger font
		GUIStyle bigFontStyle = new GUIStyle();
		
		//0 is upper left
		bigFontStyle.alignment = TextAnchor.UpperLeft;
		// ## = 4% of the app height
		bigFontStyle.fontSize = screenHeight * 4/100;
		
		//set the color of the font (values are [0..1] values for [r,g,b,a] )
		bigFontStyle.normal.textColor = new Color (1.0f, 1.0f, 1.5f, 1.0f);
		
		// full screen width, 2% of the screen height
		Rect rect = new Rect(0, 0, screenWidth, screenHeight * 2/100);
		
		
		
		// Get Amount of Collectables
		numCollectables = group.transform.childCount;
		string text = "numCollectables " + numCollectables;
		
		GUI.Label (rect, text, bigFontStyle);
	}


	/// <summary>
	/// Until Start finds the group, OnGUI would read a null group.
	/// </summary>
	public void Start(){
		group = GameObject.Find ("collectables");
	}
	
	private GameObject group;
	private int numCollectables;
}
