/*
 * Holds serializable inspector settings for an interface image: three textures, size, offset,
 * screen anchor, grid counts, and button and mask options.
 */
using System;
using UnityEngine;

[Serializable]
public class image_settings
{
    public Texture2D image1;
    public Texture2D image2;
    public Texture2D image3;
    public Vector2 base_size;
    public Vector2 offset;
    public TextAnchor screen_side;
    public int vertical_number;
    public int horizontal_number;
    public bool button;
    public Vector2 mask_size;
    public bool scale_4x3;

    /// <summary>
    /// By default it is anchored at the centre, acts as a button and uses a full 1 by 1 mask.
    /// </summary>
    public image_settings()
    {
        screen_side = TextAnchor.MiddleCenter;
        button = true;
        mask_size = new Vector2(1, 1);
    }
}
