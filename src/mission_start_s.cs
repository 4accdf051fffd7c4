/*
 * Shows the title of the mission whose number missions_s saved under "svi_scene_number", and after
 * 200 fixed steps hands 4 to pgs.anim_destroy.
 */
using System;
using UnityEngine;

[Serializable]
public class mission_start_s : MonoBehaviour
{
    public virtual void Start()
    {
        pgs = (pgs)GetComponent("pgs");
        number = PlayerPrefs.GetInt("svi_scene_number");
    }

    public virtual void FixedUpdate()
    {
        rel++;
        // rel is never reset, so anim_destroy is called only once, at step 200.
        if (rel == 200)
            this.pgs.anim_destroy(4);
        // The title is rewritten every step; a number outside 1 to 10, including the 0 that GetInt
        // returns for a missing key, leaves the pgs text as it was.
        if (number == 1)
            this.pgs.TextSettings.one_string = "Mission 1\nWelcome To Deep";
        if (number == 2)
            this.pgs.TextSettings.one_string = "Mission 2\nBlack Water";
        if (number == 3)
            this.pgs.TextSettings.one_string = "Mission 3\nBoss: Giant Reptile";
        if (number == 4)
            this.pgs.TextSettings.one_string = "Mission 4\nInvaders Storm";
        if (number == 5)
            this.pgs.TextSettings.one_string = "Mission 5\nAbonded Factory";
        if (number == 6)
            this.pgs.TextSettings.one_string = "Mission 6\nBoss: Electro Devil";
        if (number == 7)
            this.pgs.TextSettings.one_string = "Mission 7\nHungry Plants";
        if (number == 8)
            this.pgs.TextSettings.one_string = "Mission 8\nWorms Attacks";
        if (number == 9)
            this.pgs.TextSettings.one_string = "Mission 9\nLast Hope";
        if (number == 10)
            this.pgs.TextSettings.one_string = "Mission 10\nBoss: Overlord";
    }

    private pgs pgs;

    private int number = 0;

    private int rel = 0;
}
