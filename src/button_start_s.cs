/*
 * When pressed, loads the mission scene whose name missions_s saved under "svi_load_level" before
 * opening the shop.
 */
using System;
using UnityEngine;

[Serializable]
public class button_start_s : MonoBehaviour
{
    public virtual void Start()
    {
        pgs = (pgs)GetComponent("pgs");
    }

    public virtual void Update()
    {
        if (this.pgs.pressed)
            Application.LoadLevel(PlayerPrefs.GetString("svi_load_level"));
    }

    private pgs pgs;
}
