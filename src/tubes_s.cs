/*
 * Moves the object toward negative z by 0.01 every physics step, with no end point and no
 * self-destruction.
 */
using System;
using UnityEngine;

[Serializable]
public class tubes_s : MonoBehaviour
{
    public virtual void Start()
    {
    }

    public virtual void FixedUpdate()
    {
        Vector3 position = transform.position;
        position.z = transform.position.z - 0.01f;
        transform.position = position;
    }
}
