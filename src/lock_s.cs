/*
 * At start, removes this lock object when the saved "svi_clear" count reaches its number, matching
 * the unlock test in missions_s, so only locked missions keep it.
 */
using System;
using UnityEngine;

[Serializable]
public class lock_s : MonoBehaviour
{
    public virtual void Start()
    {
        pgs = (pgs)GetComponent("pgs");
        clear = PlayerPrefs.GetInt("svi_clear");
        if (clear >= number)
            Destroy(gameObject);
    }

    public virtual void Update()
    {
    }

    private pgs pgs;

    private int clear = 0;

    public int number = 0;
}
