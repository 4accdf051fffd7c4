/*
 * Shows the repair level bought in the shop, read once at start from the saved "svi_repair" key,
 * as this object's pgs text, and hides the element when that level is 0.
 */
using System;
using UnityEngine;

[Serializable]
public class gui_repair_s : MonoBehaviour
{
    public virtual void Start()
    {
        pgs = (pgs)GetComponent("pgs");
        lvl = PlayerPrefs.GetInt("svi_repair");
    }

    public virtual void FixedUpdate()
    {
        this.pgs.TextSettings.one_string = lvl.ToString();
        if (lvl == 0)
            this.pgs.hide = 1;
    }

    private pgs pgs;

    public int lvl = 0;
}
