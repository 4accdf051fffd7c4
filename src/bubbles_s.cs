/*
 * Moves the object toward negative z by 0.025 every physics step and destroys it once z falls
 * below -10.
 */
using System;
using UnityEngine;

[Serializable]
public class bubbles_s : MonoBehaviour
{
    public virtual void Start()
    {
    }

    public virtual void FixedUpdate()
    {
        Vector3 position = transform.position;
        position.z = transform.position.z - 0.025f;
        transform.position = position;
        if (transform.position.z < -10) Destroy(gameObject);
    }
}
