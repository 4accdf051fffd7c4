/*
 * Scrolls the attached renderer's main texture downward by 0.0005 every physics step, which makes
 * a slow steady drift.
 */
using System;
using UnityEngine;

[Serializable]
public class sand_s : MonoBehaviour
{
    Renderer my_rend;
    float offset;

    public virtual void Start() => my_rend = (Renderer)GetComponent(typeof(Renderer));

    public virtual void FixedUpdate()
    {
        offset = offset - 0.0005f;
        my_rend.material.mainTextureOffset = new Vector2(0f, offset);
    }
}
