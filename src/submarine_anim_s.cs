/*
 * Bobs the object up and down around its starting height and spins mesh1 and mesh2 in opposite
 * directions every physics step.
 */
using System;
using UnityEngine;

[Serializable]
public class submarine_anim_s : MonoBehaviour
{
    public GameObject mesh1;
    public GameObject mesh2;
    float angle;
    float start_y;

    public virtual void Start() => start_y = transform.position.y;

    public virtual void FixedUpdate()
    {
        angle = angle + 0.05f;
        Vector3 position = transform.position;
        // The cosine keeps y within 0.2 of start_y, and one full bob takes about 126 steps (2π /
        // 0.05).
        position.y = start_y + (Mathf.Cos(angle) * 0.2f);
        transform.position = position;
        mesh1.transform.Rotate(0f, 0f, 5f);
        mesh2.transform.Rotate(0f, 0f, -10f);
    }
}
