/*
 * Prints a random number every frame while the pgs component on the same object has pressed set.
 */
using System;
using UnityEngine;

[Serializable]
public class test : MonoBehaviour
{
    pgs pgs;

    public virtual void Start() => this.pgs = (pgs)GetComponent("pgs");

    public virtual void Update()
    {
        if (pgs.pressed) print(UnityEngine.Random.value);
    }
}
