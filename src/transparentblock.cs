/*
 * Controls a block whose sprite starts fully transparent and fades in over 0.2 seconds the first
 * time anything collides with it. When autoReveal is set, it starts fully visible instead. Reveal
 * can also be called directly.
 */
using UnityEngine;
using DG.Tweening;

public class transparentblock : MonoBehaviour
{

    private SpriteRenderer spriteRenderer;
    private bool isTransparent;
    public bool autoReveal;

    // Use this for initialization
    void Start()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        // A white tint with zero alpha hides the sprite. autoReveal then sets alpha to 1 at once,
        // skipping the fade.
        spriteRenderer.color = new Color(1f, 1f, 1f, 0f);
        isTransparent = true;

        if (autoReveal) {
            isTransparent = false;

            Color tmp = spriteRenderer.color;
            tmp.a = 1f;
            spriteRenderer.color = tmp;
        }
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        // The flag means only the first collision starts a fade. Reveal itself does not check it,
        // so a direct call always starts a new tween.
        if (isTransparent)
        {
            Reveal();
        }
    }

    public void Reveal() {
        isTransparent = false;
        // Fade in sprite to alpha 1 in 0.2s
        DOTween.ToAlpha(()=> spriteRenderer.color , color => spriteRenderer.color = color, 1f, 0.2f);
    }
}
