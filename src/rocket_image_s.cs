/*
 * Shows a ready texture that blinks while gg_s rocket_rel is 0, and a steady not-ready texture
 * otherwise.
 */
using System;
using UnityEngine;

[Serializable]
public class rocket_image_s : MonoBehaviour
{
    public virtual void Start()
    {
        pgs = (pgs)GetComponent("pgs");
        gg_s = (gg_s)(GameObject.Find("gg").GetComponent("gg_s") as gg_s);
    }

    public virtual void FixedUpdate()
    {
        if (gg_s.rocket_rel == 0)
        {
            rel++;
            // rel runs from 1 to 30 and then wraps, so in each 30-step cycle the texture is hidden
            // for 14 steps and shown for 16.
            if (rel < 15)
                pgs.hide = 1;
            else
                pgs.hide = 0;
            if (rel == 30)
                rel = 0;
            pgs.ImageSettings.image1 = ready;
        }
        else
        {
            pgs.hide = 0;
            pgs.ImageSettings.image1 = no_ready;
        }
        pgs.alpha = 0.85f;
    }

    private pgs pgs;

    private gg_s gg_s;

    public Texture2D ready;

    public Texture2D no_ready;

    private int rel = 0;
}
