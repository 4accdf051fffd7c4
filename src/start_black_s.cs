/*
 * Draws a full-screen black texture that goes from opaque to clear at 0.005 alpha per fixed step,
 * about 200 steps, then destroys its own object.
 */
using System;
using UnityEngine;

[Serializable]
public class start_black_s : MonoBehaviour
{
    public start_black_s()
    {
        alpha = 1;
    }

    public virtual void Start()
    {
    }

    public virtual void FixedUpdate()
    {
        alpha -= 0.005f;
        if (alpha <= 0)
            Destroy(gameObject);
    }

    public virtual void OnGUI()
    {
        // A depth of -5000 keeps it drawn in front of other GUI elements.
        GUI.depth = -5000;
        GUI.color = new Color(1, 1, 1, alpha);
        GUI.DrawTexture(
            new Rect(0, 0, Screen.width, Screen.height),
            black
        );
    }

    public Texture2D black;

    private float alpha;
}
