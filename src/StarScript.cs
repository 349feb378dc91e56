/*
 * Numbers stars 1 to 3 in the order they wake, using a shared static counter that wraps. It names
 * each one star1 to star3 for LevelControl.LoadStars, and contact with the ball hides the star and
 * reports its number.
 */
using UnityEngine;

public class StarScript : MonoBehaviour {
	
	public int number;
	
	public static int starNum = 1;
	public static string starName = "star";
	
	[ExecuteInEditMode] 
	public void Awake (){
		number=starNum;
		// The counter wraps after 3, so the fourth star to wake gets number 1 again.
		gameObject.name = starName+(starNum++);
		if(starNum>3) starNum=1;
	}

	private void OnTriggerEnter2D (Collider2D collision){
		if( collision.gameObject.name != "ball" ) return;
		
		MusicManager.getInstance().PlaySingle(MusicManager.getInstance().coin);
		
		gameObject.SetActive(false);
		LevelControl.GetInstance().ShowStars(number);
	}
}
