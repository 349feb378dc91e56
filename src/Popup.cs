/*
 * Base class for in-game popups. Start finds the object named "ball", and the button handlers
 * drive its BallControls together with LevelControl and TimeControl. Subclasses with their own
 * Start must call base.Start, or ballControls stays null.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Popup : MonoBehaviour
{
    private BallControls ballControls;

    protected void Start()
    {
        GameObject ball = GameObject.Find("ball");
        if (ball != null)
        {
            ballControls = ball.GetComponent<BallControls>();
        }
    }

    public void Resume()
    {
        // Play does not resume at once; the "321" countdown prefab is started after the ball is
        // shown and the popup is hidden.
        ballControls.Show();
        Hide();
        GameObject countDown = Instantiate(Resources.Load<GameObject>("Prefabs/UI/321"),
            new Vector3(0f, 0f, 0f),
            Quaternion.identity);
        countDown.SetActive(true);
        countDown.GetComponent<CountDown>().Play();
    }

    public void Restart()
    {
        // With temporary level data the ball restarts from its checkpoint; otherwise the level
        // data is fully reset and the ball goes back to its original position.
        if (LevelControl.GetInstance().isTempLevelData)
        {
            LevelControl.GetInstance().ResetLevelData();
            ballControls.RestartFromCheckpoint();
        }
        else
        {
            LevelControl.GetInstance().ResetLevelData(true);
            ballControls.RestartFromOriginalPosition();
        }

        TimeControl.ResumeGame();
        ballControls.Show();
        Hide();
    }

    public void MainMenu()
    {
        LevelControl.GetInstance().ResetLevelData(true);
        SceneManager.LoadScene("MainMenu", LoadSceneMode.Single);
        TimeControl.ResumeGame();
    }

    public void NextLevel()
    {
        GameObject.Find("PlayerControl").GetComponent<StorageControl>().playerData.LoadNextLevel();
    }

    /// <summary>
    /// With destroy set to true, the popup is also destroyed, which one-off popups such as PopupOk
    /// rely on.
    /// </summary>
    public void Hide(bool destroy = false)
    {
        gameObject.SetActive(false);
        if (destroy)
        {
            Destroy(gameObject);
        }
    }
}
