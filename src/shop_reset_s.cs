/*
 * Pressing the down arrow wipes every saved PlayerPrefs value, including levels, cleared missions
 * and the sound setting, then sets money to 100000 and reloads the shop scene.
 */
using System;
using UnityEngine;

[Serializable]
public class shop_reset_s : MonoBehaviour
{
    public virtual void Start()
    {
        print("test code here " + gameObject.name);
    }

    public virtual void Update()
    {
        if (Input.GetKeyDown("down"))
        {
            print("memory clear");
            PlayerPrefs.DeleteAll();
            PlayerPrefs.SetFloat("svi_money", 100000);
            Application.LoadLevel("scene_shop");
        }
    }
}
