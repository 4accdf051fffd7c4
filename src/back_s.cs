/*
 * Every frame, checks this object's pgs and loads "scene_menu" once it reports a press.
 */
using System;
using UnityEngine;

[Serializable]
public class back_s : MonoBehaviour
{
    public virtual void Start()
    {
        pgs = (pgs)GetComponent("pgs");
    }

    public virtual void Update()
    {
        if (this.pgs.pressed)
            Application.LoadLevel("scene_menu");
    }

    private pgs pgs;
}
