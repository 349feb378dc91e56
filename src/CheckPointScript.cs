/*
 * Lights up a checkpoint the first time the player's collider enters it. It plays a sound and
 * moves the start point object onto this checkpoint. It then saves the temporary level data
 * through LevelControl.
 */
using UnityEngine;

public class CheckPointScript : MonoBehaviour {

	public const string CHECKPOINT_DOT = "checkpointdot";

	/// <summary>
	/// Blocks repeat activation until ResetCheckpoint clears it and hides the dot again.
	/// </summary>
	private bool isActive = false;

	void OnTriggerEnter2D( Collider2D collision )
	{
		if (collision.GetComponent<Collider2D>().name == Constants.PLAYER && !isActive){
			transform.Find(CHECKPOINT_DOT).gameObject.GetComponent<SpriteRenderer>().enabled = true;

			MusicManager.getInstance().PlaySingle( MusicManager.getInstance().checkpoint );

			// GameObject.Find returns null when no object has this name, so a scene without the
			// start point fails on the next line.
			GameObject startPoint = GameObject.Find(Constants.START_POINT);
			startPoint.transform.position = this.transform.position;

			LevelControl.GetInstance().SaveTempLevelData();

			isActive = true;
		}
	}

	public void ResetCheckpoint(){

		transform.Find(CHECKPOINT_DOT).gameObject.GetComponent<SpriteRenderer>().enabled = false;
		isActive = false;
	}
}
