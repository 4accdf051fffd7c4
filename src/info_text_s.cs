/*
 * Shows the last string given to set_text on this object's pgs and clears it 10 fixed steps after
 * the latest call, so callers repeat set_text for as long as the text should stay.
 */
using System;
using UnityEngine;

[Serializable]
public class info_text_s : MonoBehaviour
{
    public virtual void Start()
    {
        pgs = (pgs)GetComponent("pgs");
    }

    public virtual void FixedUpdate()
    {
        this.pgs.TextSettings.one_string = text;
        if (hide == 0)
            pgs.TextSettings.one_string = string.Empty;
        if (hide > 0)
            hide--;
    }

    public virtual void set_text(string value)
    {
        hide = 10;
        text = value;
    }

    private pgs pgs;

    private string text = string.Empty;

    private int hide = 0;
}
