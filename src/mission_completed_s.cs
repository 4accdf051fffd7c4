/*
 * On start, plays the completion sound if the saved "sound" setting is 1; after 200 fixed steps it
 * spawns the black object at the origin.
 */
using System;
using UnityEngine;

[Serializable]
public class mission_completed_s : MonoBehaviour
{
    public virtual void Start()
    {
        pgs = (pgs)GetComponent("pgs");
        sound = PlayerPrefs.GetInt("sound");
        if (sound == 1)
            Instantiate(
                sound_completed,
                transform.position,
                Quaternion.identity
            );
    }

    public virtual void FixedUpdate()
    {
        rel++;
        // rel keeps counting past 200, so the black object is spawned only once.
        if (rel == 200)
            Instantiate(black, Vector3.zero, Quaternion.identity);
    }

    private pgs pgs;

    public GameObject black;

    private int rel = 0;

    public GameObject sound_completed;

    private int sound = 0;
}
