/*
 * Scrolls the attached renderer's main texture by a per-step vector made of speed1 and speed2,
 * both set in the inspector.
 */
using System;
using UnityEngine;

[Serializable]
public class offset_texture_s : MonoBehaviour
{
    public float speed1;
    public float speed2;
    Renderer rend;
    Vector2 offset;

    public virtual void Start() => rend = (Renderer)GetComponent(typeof(Renderer));

    public virtual void FixedUpdate()
    {
        // The offset builds up without wrapping; for example, speed1 of 0.01 gives an x offset of
        // 0.5 after 50 steps.
        offset = offset + new Vector2(speed1, speed2);
        rend.material.mainTextureOffset = offset;
    }
}
