/*
 * When the player enters, it stores the level data, pauses the game and opens the completion
 * popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class PortalScript : MonoBehaviour {

	void OnTriggerEnter2D( Collider2D collision )
	{
		if (collision.gameObject.name == Constants.PLAYER) {
			LevelControl.GetInstance().StoreLevelData();

			TimeControl.PauseGame();

			PopupManager.Open("PopupCompletato");
		}
	}
}
