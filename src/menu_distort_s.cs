/*
 * Scrolls the attached renderer's bump map downward by 0.001 every physics step, giving a slow
 * drifting distortion; Start must cache the renderer first.
 */
using System;
using UnityEngine;

[Serializable]
public class menu_distort_s : MonoBehaviour
{
    Renderer my_rend;
    float offset;

    public virtual void Start()
    {
        my_rend = (Renderer)GetComponent(typeof(Renderer));
        my_rend.enabled = true;
    }

    public virtual void FixedUpdate()
    {
        offset = offset - 0.001f;
        my_rend.material.SetTextureOffset("_BumpMap", new Vector2(0f, offset));
    }
}
