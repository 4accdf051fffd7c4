/*
 * Scrolls the attached renderer's texture along x by 0.0714 per physics tick and drops it back to
 * 0 once it passes 1, so the pattern repeats every 15 ticks.
 */
using System;
using UnityEngine;

[System.Serializable]
public class boss2_laser_s: MonoBehaviour
{
    private Renderer rend;

    private float offset;

    public virtual void Start()
    {
        this.rend = (Renderer)this.GetComponent(typeof(Renderer));
    }

    public virtual void FixedUpdate()
    {
        this.offset       += 0.0714F;
        if (this.offset        > 1)
        {
            this.offset       = 0;
        }
        this.rend.material.mainTextureOffset        = new Vector2(this.offset        , 0);
    }
}
