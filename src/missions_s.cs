/*
 * Acts as a mission button: when pressed and unlocked, it saves which scene the mission loads and
 * opens the shop, and it plays a sound once when its pgs starts animating.
 */
using System;
using UnityEngine;

[Serializable]
public class missions_s : MonoBehaviour
{
    public virtual void Start()
    {
        pgs = (pgs)GetComponent("pgs");
        sound = PlayerPrefs.GetInt("sound");
        clear = PlayerPrefs.GetInt("svi_clear");
    }

    public virtual void Update()
    {
        // A mission is open when the saved cleared count is at least its number, the same test
        // lock_s uses; number 3 saves "scene3" for button_start_s to load later.
        if (this.pgs.pressed && clear >= number)
        {
            PlayerPrefs.SetString(
                "svi_load_level",
                "scene" + number.ToString()
            );
            PlayerPrefs.SetInt("svi_scene_number", number);
            Application.LoadLevel("scene_shop");
        }
        if (sound == 1 && pgs.start_anim == 1 && one_sound == 0)
        {
            one_sound = 1;
            Instantiate(
                sound_fast,
                transform.position,
                Quaternion.identity
            );
        }
    }

    private pgs pgs;

    public int number = 0;

    private int sound = 0;

    public GameObject sound_fast;

    private int one_sound = 0;

    private int clear = 0;
}
