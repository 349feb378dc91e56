/*
 * Global pause: sets Unity's time scale to 0 or 1 and mirrors that state in the static isPausa
 * flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimeControl : MonoBehaviour
{
    public static bool isPausa = false;
    public static void PauseGame()
    {
        Time.timeScale = 0;
        isPausa = true;
    }

    public static void ResumeGame()
    {
        Time.timeScale = 1;
        isPausa = false;
    }
}
