/*
 * Shows the logo under a black overlay that clears over the first 99 fixed steps, holds until step
 * 250, then darkens 0.01 per step and loads "scene_menu" once its alpha passes 1.
 */
using System;
using UnityEngine;

[Serializable]
public class splash_s : MonoBehaviour
{
    public splash_s()
    {
        alpha = 1;
    }

    public virtual void Start()
    {
    }

    public virtual void FixedUpdate()
    {
        rel++;
        if (rel < 100)
            alpha -= 0.01f;
        // After step 99 the alpha is about 0.01, so darkening back past 1 takes about 100 more
        // steps.
        if (rel > 250)
        {
            alpha += 0.01f;
            if (alpha > 1)
                Application.LoadLevel("scene_menu");
        }
    }

    public virtual void OnGUI()
    {
        GUI.DrawTexture(
            new Rect(0, 0, Screen.width, Screen.height),
            logo
        );
        GUI.color = new Color(1, 1, 1, alpha);
        GUI.DrawTexture(
            new Rect(0, 0, Screen.width, Screen.height),
            black
        );
    }

    public Texture2D logo;

    public Texture2D black;

    private int rel = 0;

    private float alpha;
}
