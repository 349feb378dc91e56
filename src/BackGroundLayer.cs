/*
 * Serializable settings for one background layer: its sprite, sorting layer and order, and
 * per-axis parallax and constant scroll speeds.
 */
using UnityEngine;
[System.Serializable]
public class BackGroundLayer 
{
    [Header("Sprite Settings")]
    public Sprite mySprite=null;
    public string layerName;
    public int orderInLayer;
    [Header("Parallax Settings")]
    public float parallaxSpeedX;
    public float parallaxSpeedY;
    [Header("Constant move Settings")]
    public float backGroundSpeedX;
    public float backGroundSpeedY;

}
