/*
 * Scrolls the bump map downward by 0.003 every physics step, and every 50 steps writes the screen
 * width to the material's _BumpAmt.
 */
using System;
using UnityEngine;

[Serializable]
public class distort_wave_s : MonoBehaviour
{
    Renderer my_rend;
    float offset;
    public float distort_power;
    int dist_rel;

    public virtual void Start()
    {
        my_rend = (Renderer)GetComponent(typeof(Renderer));
        my_rend.enabled = true;
    }

    public virtual void FixedUpdate()
    {
        // This overwrites the inspector value each step, so on a 1920-wide screen _BumpAmt always
        // becomes 1920.
        distort_power = Screen.width;
        offset = offset - 0.003f;
        my_rend.material.SetTextureOffset("_BumpMap", new Vector2(0f, offset));
        dist_rel = dist_rel + 1;

        if (dist_rel == 50)
        {
            dist_rel = 0;
            my_rend.material.SetFloat("_BumpAmt", distort_power);
        }
    }
}
