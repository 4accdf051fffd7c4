/*
 * Each frame, turns the hp of the "gg" object's gg_s into a gauge texture on this object's pgs,
 * and shows life as the pgs text.
 */
using System;
using UnityEngine;

[Serializable]
public class hp_bar_s : MonoBehaviour
{
    public virtual void Start()
    {
        pgs = (pgs)GetComponent("pgs");
        gg_s = (gg_s)(GameObject.Find("gg").GetComponent("gg_s") as gg_s);
    }

    public virtual void Update()
    {
        // hp 100 uses frames[11], hp at or below 0 uses frames[0], and other values use hp / 11
        // rounded up, so hp 22 gives frames[2]; frames therefore needs at least 12 entries.
        if (this.gg_s.hp == 100)
            this.pgs.ImageSettings.image1 = frames[11];
        else if (this.gg_s.hp <= 0)
            this.pgs.ImageSettings.image1 = frames[0];
        else
            this.pgs.ImageSettings.image1 = frames[
                (int)Mathf.Ceil(this.gg_s.hp / 11)
            ];
        this.pgs.alpha = 0.85f;
        this.pgs.TextSettings.one_string = life.ToString();
    }

    public Texture2D[] frames;

    public int curr_frame = 0;

    private pgs pgs;

    public int life = 0;

    private gg_s gg_s;
}
