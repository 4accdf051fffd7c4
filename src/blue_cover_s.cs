/*
 * Turns on the attached renderer when the object starts and does nothing after that.
 */
using System;
using UnityEngine;

[Serializable]
public class blue_cover_s : MonoBehaviour
{
    Renderer my_rend;

    public virtual void Start()
    {
        my_rend = (Renderer)GetComponent(typeof(Renderer));
        my_rend.enabled = true;
    }
}
