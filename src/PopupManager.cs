/*
 * Static helper that opens UI popups loaded by name from "Prefabs/UI/" in Resources. Pause, revive
 * and game-over popups are kept in static fields and reused when opened again, and the revive and
 * game-over popups also pause the game through TimeControl. Level-complete, reset-confirmation, ok
 * and yes/no popups are created anew on each call, and the last two receive their text or handler
 * before being shown. Open does nothing for a name it does not know.
 */
using System;
using UnityEngine;

public class PopupManager : MonoBehaviour
{
	public const string POPUP_PAUSA = "PopupPausa";
	public static GameObject popupPausa;

	public const string POPUP_COMPLETATO = "PopupCompletato";
	public static GameObject popupCompletato;

	public const string POPUP_GAMEOVER = "PopupGameOver";
	public static GameObject popupGameOver;

	public const string POPUP_REVIVE = "PopupRevive";
	public static GameObject popupRevive;

	public const string POPUP_CONFERMA_RESET = "PopupConfermaReset";
	public const string POPUP_OK = "PopupOk";

	public static void Open(string name)
	{
		if (name == POPUP_PAUSA)
		{
			// Unity's == null is also true for a destroyed object, for example after a scene
			// change, so a new popup is created then.
			if (popupPausa == null)
			{
				GameObject pausaPopup = Instantiate(Resources.Load<GameObject>("Prefabs/UI/" + POPUP_PAUSA),
					new Vector3(0f, 0f, 0f),
					Quaternion.identity);
				if (pausaPopup != null)
				{
					popupPausa = pausaPopup;
				}
			}
			if(popupPausa != null)
			{
				popupPausa.SetActive(true);
			}
		}
		else if (name == POPUP_COMPLETATO)
		{
			// A fresh instance on each call means its Start reads the level data that is current
			// at that moment.
			popupCompletato = Instantiate(Resources.Load<GameObject>("Prefabs/UI/" + POPUP_COMPLETATO),
				new Vector3(0f, 0f, 0f),
				Quaternion.identity);
			if (popupCompletato != null)
			{
				popupCompletato.SetActive(true);
			}
		}
		else if (name == POPUP_REVIVE)
		{
			if (popupRevive == null)
			{
				popupRevive = Instantiate(Resources.Load<GameObject>("Prefabs/UI/" + POPUP_REVIVE),
					new Vector3(0f, 0f, 0f),
					Quaternion.identity);
			}
			if (popupRevive != null)
			{
				// The game is paused before the popup is shown, so gameplay is stopped behind it.
				TimeControl.PauseGame();
				popupRevive.SetActive(true);
			}
		}
		else if (name == POPUP_GAMEOVER)
		{
			if (popupGameOver == null)
			{
				popupGameOver = Instantiate(Resources.Load<GameObject>("Prefabs/UI/" + POPUP_GAMEOVER),
					new Vector3(0f, 0f, 0f),
					Quaternion.identity);
			}
			if (popupGameOver != null)
			{
				TimeControl.PauseGame();
				popupGameOver.SetActive(true);
			}
		}
		else if (name == POPUP_CONFERMA_RESET)
		{
			// The reset confirmation is made each time and destroyed on close.
			GameObject resetPopup =  Instantiate(Resources.Load<GameObject>("Prefabs/UI/" + POPUP_CONFERMA_RESET),
				new Vector3(0f, 0f, 0f),
				Quaternion.identity);
			if (resetPopup != null)
			{
				resetPopup.SetActive(true);
			}
		}
	}


	public static void OpenPopupOk(string text)
	{
		GameObject popupOk = Instantiate(Resources.Load<GameObject>("Prefabs/UI/" + POPUP_OK),
			new Vector3(0f, 0f, 0f),
			Quaternion.identity);
		popupOk.GetComponent<PopupOk>().SetText(text);
		popupOk.SetActive(true);
	}

	/// <summary>
	/// The handler receives true for Yes and false for No; PopupSiNo ignores its return value.
	/// </summary>
	public static void OpenPopupSiNo(string text, Func<bool, bool> handler)
	{
		GameObject popup = Instantiate(Resources.Load<GameObject>("Prefabs/UI/" + "PopupSiNo"),
			new Vector3(0f, 0f, 0f),
			Quaternion.identity);
		popup.GetComponent<PopupSiNo>().SetText(text);
		popup.GetComponent<PopupSiNo>().SetHandler(handler);
		popup.SetActive(true);
	}
}
