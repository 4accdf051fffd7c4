/*
 * Damages gg while it stays inside this trigger, at most once every five physics ticks, and only
 * while boss2's laser alpha is at least 0.1.
 */
using System;
using UnityEngine;

[System.Serializable]
public class boss2_laser_trigger_s: MonoBehaviour
{
    private int coll_rel;

    private boss2_s boss2_s;

    private GameObject gg;

    public virtual void Start()
    {
        this.gg = GameObject.Find("gg");
        this.boss2_s = GameObject.Find("boss2").GetComponent("boss2_s") as boss2_s;
    }

    public virtual void FixedUpdate()
    {
        // coll_rel cycles 1, 2, 3, 4, 0, and damage lands only on the tick it equals 3. When alpha
        // is under 0.1 it is forced to 0 every tick and never reaches 3.
        this.coll_rel++;
        if (this.coll_rel == 5)
        {
            this.coll_rel = 0;
        }
        if (this.boss2_s.alpha < 0.1F)
        {
            this.coll_rel = 0;
        }
    }

    public virtual void OnTriggerStay(Collider coll)
    {
        if (coll.name == "gg" && this.coll_rel == 3)
        {
            this.gg.SendMessage("quake", 1);
            this.gg.SendMessage("set_damage", 1);
        }
    }
}
