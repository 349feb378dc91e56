/*
 * Provides on-screen touch controls for the object named "ball". Start sizes and places the left,
 * right and jump images from the saved scale and transparency settings. The public handlers are
 * wired to UI events and set the movement and jump flags on BallControls. Press handlers set one
 * direction and clear the other; release handlers clear only their own direction.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TouchOverlayScript : MonoBehaviour
{
    public Image leftImage;
    public Image rightImage;
    public Image JumpImage;
    public Image buttonPausa;
    private BallControls ball;

    public float leftWidth = 100;
    public float rightWidth = 200;
    public float jumpWidth = 200;

    public float controlsScale = 1;
    public float controlsAlpha = 1;

    void Start()
    {
        ball = GameObject.Find("ball").GetComponent<BallControls>();

        controlsScale = PlayerPrefs.GetFloat(Constants.CONTROLS_SCALE, Constants.CONTROLS_SCALE_DEFAULT);
        // The stored setting is a transparency, so it is inverted: a saved 0.3 gives alpha 0.7.
        controlsAlpha = 1 - PlayerPrefs.GetFloat(Constants.CONTROLS_ALPHA, Constants.CONTROLS_ALPHA_DEFAULT);

        // Scale is applied once to the inspector widths. With scale 1.5, the left image becomes
        // 150 wide and 300 tall, anchored at (75, 150).
        leftWidth = leftWidth * controlsScale;
        rightWidth = rightWidth * controlsScale;
        jumpWidth = jumpWidth * controlsScale;

        leftImage.rectTransform.sizeDelta = new Vector2(leftWidth,leftWidth*2);
        leftImage.rectTransform.anchoredPosition = new Vector2(leftWidth/2,leftWidth);

        rightImage.rectTransform.sizeDelta = new Vector2(rightWidth,rightWidth);
        rightImage.rectTransform.anchoredPosition = new Vector2(rightWidth,rightWidth/2);

        JumpImage.rectTransform.sizeDelta = new Vector2(jumpWidth,jumpWidth);
        // The negated x offsets the jump button half its width in the opposite horizontal
        // direction from the left and right images.
        JumpImage.rectTransform.anchoredPosition = new Vector2(jumpWidth/2 * -1, jumpWidth/2);
        Color color = leftImage.color;
        color.a = controlsAlpha;
        // All four images take the left image's RGB with the new alpha.
        buttonPausa.color = rightImage.color = JumpImage.color = leftImage.color = color;

        // When the controls are fully transparent, the pause button alone is kept at 0.1 alpha so
        // it stays faintly visible.
        if (color.a == 0) {
            color.a = 0.1f;
            buttonPausa.color = color;
        }
    }

    public void OnPointerEnterLeft()
    {
        // Setting one direction always clears the other, so these handlers never leave both flags
        // set.
        ball.moveright = false;
        ball.moveleft = true;
    }

    public void OnPointerExitLeft()
    {
        // Only the left flag is cleared, so an exit that arrives after entering the right area
        // does not cancel right movement.
        ball.moveleft = false;
    }

    public void OnPointerEnterRight()
    {
        ball.moveright = true;
        ball.moveleft = false;
    }

    public void OnPointerExitRight()
    {
        ball.moveright = false;
    }

    public void LeftArrow(BaseEventData data)
    {
        ball.moveright = false;
        ball.moveleft = true;
    }

    public void RightArrow()
    {
        ball.moveright = true;
        ball.moveleft = false;
    }

    public void ReleaseLeftArrow()
    {
        ball.moveleft = false;
    }

    public void ReleaseRightArrow()
    {
        ball.moveright = false;
    }

    public void Jump()
    {
        ball.isjumping = true;
    }

    public void ReleaseJump()
    {
        // Both jump flags are written on release: isReleaseJump is raised and isjumping is
        // dropped.
        ball.isReleaseJump = true;
        ball.isjumping = false;
    }

    public void Pause()
    {
        // Time is stopped before the pause popup opens.
        TimeControl.PauseGame();
        PopupManager.Open("PopupPausa");
    }
}
