/*
 * Pause popup that uses the button handlers from Popup unchanged.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PopupPausa : Popup
{
}
