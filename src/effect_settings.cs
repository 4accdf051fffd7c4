/*
 * Holds serializable flags that turn animation effects on or off; every flag starts as false.
 */
using System;
using UnityEngine;

[Serializable]
public class effect_settings
{
    public bool rotate_effect;
    public bool scale_effect;
    public bool alpha_effect;
    public bool move_effect;
    public bool twitching_effect;
    public bool start_by_offset;
}
