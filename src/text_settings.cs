/*
 * Holds serializable inspector settings for on-screen text: a single string or an array, font,
 * colours, size, alignment, and offsets for the text and its shadow.
 */
using System;
using UnityEngine;

[Serializable]
public class text_settings
{
    public string one_string;
    public string[] text;
    public Font font;
    public Color color_text;
    public Color color_shadow_text;
    public int size_text;
    public TextAnchor text_alignment;
    public Vector2 text_offset;
    public Vector2 shadow_offset;

    /// <summary>
    /// By default the text is white, size 25 and centred, with an opaque black shadow shifted 2 by
    /// 2.
    /// </summary>
    public text_settings()
    {
        color_text = new Color(1, 1, 1, 1);
        color_shadow_text = new Color(0, 0, 0, 1);
        size_text = 25;
        text_alignment = TextAnchor.MiddleCenter;
        shadow_offset = new Vector2(2, 2);
    }
}
