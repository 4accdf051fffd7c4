/*
 * Every 150 physics steps, spawns one bubbles prefab at a random x from -15 to 15, at height 0.5
 * and depth 30.
 */
using System;
using UnityEngine;

[Serializable]
public class bubbles_controller_s : MonoBehaviour
{
    public GameObject bubbles;
    int rel;
    float rand;

    public virtual void Start()
    {
    }

    public virtual void FixedUpdate()
    {
        rel = rel + 1;

        // Resetting the counter here repeats the spawn on a fixed cycle.
        if (rel == 150)
        {
            rel = 0;
            rand = UnityEngine.Random.value * 30;
            Instantiate(bubbles, new Vector3(-15 + rand, 0.5f, 30), Quaternion.identity);
        }
    }
}
