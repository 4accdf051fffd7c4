/*
 * Writes first-launch defaults to PlayerPrefs on Awake, and deletes all saved prefs while both c
 * and the down arrow are held.
 */
using System;
using UnityEngine;

[Serializable]
public class game_reset_s : MonoBehaviour
{
    public virtual void Awake()
    {
        // A missing key reads as an empty string, so the defaults are written only until the
        // marker exists.
        if (PlayerPrefs.GetString("svi_second_launch") == string.Empty)
        {
            PlayerPrefs.SetString("svi_second_launch", "1");
            PlayerPrefs.SetInt("sound", 1);
            PlayerPrefs.SetInt("music", 1);
            PlayerPrefs.SetFloat("svi_money", 2000);
            PlayerPrefs.SetInt("svi_clear", 1);
        }
    }

    public virtual void Update()
    {
        if (Input.GetKey("c") && Input.GetKey("down"))
        {
            PlayerPrefs.DeleteAll();
            print("local memory is clear");
        }
    }
}
