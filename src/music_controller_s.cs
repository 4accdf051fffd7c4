/*
 * Picks and plays background music for the loaded scene. Menu and login scenes loop the menu
 * track, other scenes pick one of three tracks at random, each with its own volume, and scenes 3,
 * 6 and 10 swap in the boss clip. FixedUpdate picks again whenever playback stops, and the music
 * flag controls whether it does.
 */
using System;
using UnityEngine;

[Serializable]
public class music_controller_s : MonoBehaviour
{
    public AudioClip mus_menu;
    public AudioClip mus1;
    public AudioClip mus2;
    public AudioClip mus3;
    AudioSource my_audio;
    float random_mus;
    int music;
    public AudioClip boss_mus;

    public virtual void Start()
    {
        my_audio = (AudioSource)GetComponent(typeof(AudioSource));

        if (Application.loadedLevelName == "scene_menu" || Application.loadedLevelName == "scene_login")
        {
            my_audio.clip = mus_menu;
            my_audio.loop = true;
            my_audio.volume = 0.5f;
        }
        else
        {
            // Random.value lies in [0,1], so Ceil gives 1, 2 or 3, or 0 when the value is exactly
            // 0, and then no branch matches and the clip is left unchanged.
            random_mus = Mathf.Ceil(UnityEngine.Random.value * 3);
            if (random_mus == 1)
            {
                my_audio.clip = mus1;
                my_audio.volume = 0.3f;
            }

            if (random_mus == 2)
            {
                my_audio.clip = mus2;
                my_audio.volume = 0.5f;
            }

            if (random_mus == 3)
            {
                my_audio.clip = mus3;
                my_audio.volume = 0.8f;
            }
        }

        // This runs after the random pick, so the boss clip replaces it but keeps that pick's
        // volume.
        if (Application.loadedLevelName == "scene3" || Application.loadedLevelName == "scene6" || Application.loadedLevelName == "scene10")
            my_audio.clip = boss_mus;

        // Playback starts only when the saved preference is 1; otherwise music stays 0 and
        // FixedUpdate never starts a track.
        if (PlayerPrefs.GetInt("music") == 1)
        {
            music = 1;
            my_audio.Play();
        }
    }

    public virtual void FixedUpdate()
    {
        // A finished non-looping level track leads to a new pick here, while the looping menu
        // track keeps playing and is not picked again.
        if (music == 1 && !my_audio.isPlaying)
        {
            random_mus = Mathf.Ceil(UnityEngine.Random.value * 3);

            if (Application.loadedLevelName == "scene_menu" || Application.loadedLevelName == "scene_login")
            {
                my_audio.clip = mus_menu;
                my_audio.loop = true;
                my_audio.volume = 0.5f;
            }
            else
            {
                random_mus = Mathf.Ceil(UnityEngine.Random.value * 3);
                if (random_mus == 1)
                {
                    my_audio.clip = mus1;
                    my_audio.volume = 0.3f;
                }

                if (random_mus == 2)
                {
                    my_audio.clip = mus2;
                    my_audio.volume = 0.5f;
                }

                if (random_mus == 3)
                {
                    my_audio.clip = mus3;
                    my_audio.volume = 0.8f;
                }
            }

            if (Application.loadedLevelName == "scene3" || Application.loadedLevelName == "scene6" || Application.loadedLevelName == "scene10")
                my_audio.clip = boss_mus;

            my_audio.Play();
        }
    }

    /// <summary>
    /// Applies a changed music preference. Turning it off stops playback and clears music so
    /// FixedUpdate stays idle; turning it on plays the current clip from its start.
    /// </summary>
    public virtual void update_settings()
    {
        if (PlayerPrefs.GetInt("music") == 1)
        {
            my_audio.Play();
            music = 1;
        }
        else
        {
            my_audio.Stop();
            music = 0;
        }
    }
}
