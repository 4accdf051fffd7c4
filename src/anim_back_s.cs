/*
 * Animates a menu background: a full-screen image with a zoomed copy that shrinks back to normal
 * size while fading in, plus a ring texture turning about the screen centre. Update sizes the
 * ring, FixedUpdate advances the timers, and OnGUI draws everything.
 */
using System;
using UnityEngine;

[Serializable]
public class anim_back_s : MonoBehaviour
{
    public virtual void Start()
    {
        scale = 1;
        round_scale = 1;
        // rel1 starts at 490, so the first pulse comes 10 fixed steps after start rather than 500.
        rel1 = 490;
        rel2 = 390;
    }

    public virtual void Update()
    {
        // The ring is a square, 0.45 of the screen height on each side, centred on the screen.
        width = Screen.height * 0.45f;
        height = width;
        x = (Screen.width / 2) - (width / 2);
        y = (Screen.height / 2) - (height / 2);
    }

    public virtual void FixedUpdate()
    {
        angle -= 0.1f;
        rel1++;
        // Every 500 steps the copy restarts at 1.5 times size and alpha 0; shrinking 0.001 per
        // step, it is back to size 1 after about 500 steps, and its alpha, rising 0.001 per step,
        // reaches about 0.5 before the next reset.
        if (rel1 == 500)
        {
            rel1 = 0;
            scale = 1.5f;
            alpha = 0;
        }
        if (scale > 1)
        {
            scale -= 0.001f;
            if (scale < 1)
                scale = 1;
        }
        if (alpha < 1)
            alpha += 0.001f;
        if (round_scale < 10)
            round_scale += 0.01f;
        if (round_alpha > 0)
            round_alpha -= 0.0001f;
        rel2++;
        if (rel2 == 400)
        {
            rel2 = 0;
            round_scale = 1;
            round_alpha = 0.5f;
        }
        round_alpha = 0.6f;
        round_scale = 5;
    }

    public virtual void OnGUI()
    {
        // A depth of 2000 draws the background behind GUI elements with lower depth.
        GUI.depth = 2000;
        if (image != null)
        {
            GUI.DrawTexture(
                new Rect(0, 0, Screen.width, Screen.height),
                image
            );
            GUIUtility.ScaleAroundPivot(
                new Vector2(scale, scale),
                new Vector2(
                    Screen.width / 2,
                    Screen.height / 2
                )
            );
            GUI.color = new Color(1, 1, 1, alpha);
            GUI.DrawTexture(
                new Rect(0, 0, Screen.width, Screen.height),
                image
            );
            // Resetting the matrix keeps the pulse scaling from carrying into the ring's rotation
            // and scale.
            GUI.matrix = Matrix4x4.identity;
        }
        GUI.color = new Color(1, 1, 1, round_alpha);
        GUIUtility.RotateAroundPivot(
            angle,
            new Vector2(Screen.width / 2, Screen.height / 2)
        );
        GUIUtility.ScaleAroundPivot(
            new Vector2(round_scale, round_scale),
            new Vector2(
                Screen.width / 2,
                Screen.height / 2
            )
        );
        GUI.DrawTexture(new Rect(x, y, width, height), round);
    }

    public Texture2D image;

    public Texture2D round;

    private float scale;

    private float alpha;

    private float x = 0;

    private float y = 0;

    private float width = 0;

    private float height = 0;

    private float round_scale;

    private float round_alpha = 0;

    private float angle = 0;

    private int rel1;

    private int rel2;
}
