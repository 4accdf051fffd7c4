/*
 * Destroys its game object after time physics steps, 50 by default; because the check is an
 * equality, a time below 1 never fires.
 */
using System;
using UnityEngine;

[Serializable]
public class del_sound_s : MonoBehaviour
{
    public int time;
    int rel;

    public del_sound_s() => time = 50;

    public virtual void Start()
    {
    }

    public virtual void FixedUpdate()
    {
        rel = rel + 1;
        if (rel == time) Destroy(gameObject);
    }
}
