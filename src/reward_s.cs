/*
 * While this object's pgs scale is above 1, shows "Reward: $" followed by the reward value, so
 * reward 500 shows "Reward: $500"; otherwise the text is empty.
 */
using System;
using UnityEngine;

[Serializable]
public class reward_s : MonoBehaviour
{
    public virtual void Start()
    {
        pgs = (pgs)GetComponent("pgs");
    }

    public virtual void Update()
    {
        if (this.pgs.scale > 1)
            this.pgs.TextSettings.one_string = "Reward: $" + reward;
        else
            pgs.TextSettings.one_string = string.Empty;
    }

    private pgs pgs;

    public int reward = 0;
}
