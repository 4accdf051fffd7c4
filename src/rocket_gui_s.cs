/*
 * Each frame, sets a missile gauge texture on this object's pgs from the gg_s rocket_rel value.
 */
using System;
using UnityEngine;

[Serializable]
public class rocket_gui_s : MonoBehaviour
{
    public virtual void Start()
    {
        pgs = (pgs)GetComponent("pgs");
        gg_s = (gg_s)(GameObject.Find("gg").GetComponent("gg_s") as gg_s);
    }

    public virtual void Update()
    {
        // The index is (1000 - rocket_rel) / 38 rounded up, so rocket_rel 1000 picks frames[0] and
        // 620 picks frames[10].
        this.pgs.ImageSettings.image1 = frames[
            (int)Mathf.Ceil((1000 - this.gg_s.rocket_rel) / 38)
        ];
        this.pgs.alpha = 0.85f;
    }

    public Texture2D[] frames;

    public int curr_frame = 0;

    private pgs pgs;

    public int life = 0;

    private gg_s gg_s;
}
