// The option switches (sound, music, screen), credits, first launch and wipe, the splash,
// the menu scenery and the test script.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuSettingsTests : MissionTest
{
    [Fact]
    public void The_sound_switch_shows_and_flips_the_sound_setting()
    {
        PlayerPrefs.SetInt("sound", 1);
        // The label is read after 5 frames, once the intro has drawn it.
        Load("scene_menu", () => Button<button_sound_s>("SOUND").sound_fast = Prefab("sound_fast"));
        Engine.Frames(5);
        Assert.Contains("SOUND: ON", Labels());
        Click();
        Engine.Frame();
        Assert.Equal(0, PlayerPrefs.GetInt("sound"));
        Assert.Contains("SOUND: OFF", Labels());
        // A second click flips the setting back at once; the pref is read with no frame in
        // between.
        Click();
        Assert.Equal(1, PlayerPrefs.GetInt("sound"));
    }

    [Fact]
    public void In_a_mission_the_sound_switch_tells_gg_and_every_enemy()
    {
        // The enemy prefab gets the textured mesh, explosion, sound and bullet it uses when
        // damaged.
        var enemy = Prefab("enemy1", "tag_enemy");
        var enemy1 = enemy.AddComponent<enemy1_s>();
        enemy1.mesh_textured = Child(enemy, "textured");
        enemy1.mesh_textured.AddComponent<Renderer>();
        enemy1.exp = Prefab("exp");
        enemy1.sound_exp = Prefab("sound_exp");
        enemy1.bullet = Prefab("enemy_bullet");
        // hp 10 lets the later damage of 20 destroy it.
        enemy1.hp = 10;
        Mission("scene1", () =>
        {
            Button<button_sound_s>("SOUND");
            UnityEngine.Object.Instantiate(enemy, new Vector3(0, 0, 15), Quaternion.identity);
        });
        Engine.Frames(5);
        Click();
        // The click turns sound on in the prefs and in gg at the same time.
        Assert.Equal(1, PlayerPrefs.GetInt("sound"));
        Assert.Equal(1, gg.sound);
        GameObject.FindGameObjectsWithTag("tag_enemy")[0].SendMessage("set_damage", 20);
        Engine.Frame();
        // The enemy's explosion sounds, so it too heard the switch.
        Assert.Equal(1, Count("sound_exp"));
    }

    static music_controller_s Music(out AudioSource audio)
    {
        var music = new GameObject("music_controller");
        audio = music.AddComponent<AudioSource>();
        var controller = music.AddComponent<music_controller_s>();
        // The menu and boss tracks last 100 seconds; the three level tracks last 1, so they end
        // within the test and another one must be picked.
        controller.mus_menu = new AudioClip { name = "menu", length = 100 };
        controller.mus1 = new AudioClip { name = "mus1", length = 1 };
        controller.mus2 = new AudioClip { name = "mus2", length = 1 };
        controller.mus3 = new AudioClip { name = "mus3", length = 1 };
        controller.boss_mus = new AudioClip { name = "boss", length = 100 };
        return controller;
    }

    [Fact]
    public void The_music_switch_flips_the_setting_and_the_music_stops_or_plays_at_once()
    {
        PlayerPrefs.SetInt("music", 1);
        AudioSource audio = null;
        Load("scene_menu", () => { Music(out audio); Button<button_music_s>("MUSIC"); });
        Engine.Frames(5);
        Assert.Contains("MUSIC: ON", Labels());
        // With music on, the menu track loops at volume 0.5.
        Assert.True(audio.isPlaying);
        Assert.Equal("menu", audio.clip.name);
        Assert.True(audio.loop);
        Assert.Equal(0.5f, audio.volume);
        Click();
        // Stopping happens in the click itself, before any frame runs.
        Assert.False(audio.isPlaying);
        Assert.Equal(0, PlayerPrefs.GetInt("music"));
        Engine.Frames(3);
        Assert.Contains("MUSIC: OFF", Labels());
        Assert.False(audio.isPlaying);
        Click();
        // A second click starts the music again at once.
        Assert.True(audio.isPlaying);
    }

    [Theory]
    [InlineData("scene_login", "menu")]
    [InlineData("scene3", "boss")]
    [InlineData("scene6", "boss")]
    [InlineData("scene10", "boss")]
    public void Menu_scenes_loop_the_menu_track_and_boss_scenes_play_the_boss_track(string scene, string track)
    {
        PlayerPrefs.SetInt("music", 1);
        AudioSource audio = null;
        Load(scene, () => Music(out audio));
        Engine.Frame();
        Assert.True(audio.isPlaying);
        Assert.Equal(track, audio.clip.name);
    }

    [Fact]
    public void A_level_plays_one_of_three_tracks_at_its_volume_and_picks_again_when_it_ends()
    {
        PlayerPrefs.SetInt("music", 1);
        AudioSource audio = null;
        Load("scene2", () => Music(out audio));
        var volumes = new System.Collections.Generic.Dictionary<string, float> { ["mus1"] = 0.3f, ["mus2"] = 0.5f, ["mus3"] = 0.8f };
        var heard = new System.Collections.Generic.HashSet<string>();
        bool stopped = false;
        // Over 1000 frames each 1-second track ends many times, so all three tracks get heard.
        for (int i = 0; i < 1000; i++)
        {
            Engine.Frame();
            // A track that ended is followed by another on the next step.
            Assert.False(stopped && !audio.isPlaying);
            stopped = !audio.isPlaying;
            // Each track has its own volume: 0.3, 0.5 or 0.8.
            Assert.Equal(volumes[audio.clip.name], audio.volume);
            heard.Add(audio.clip.name);
        }
        Assert.Equal(3, heard.Count);

        PlayerPrefs.SetInt("music", 0);
        // The same level with music off plays nothing for 100 frames.
        Load("scene2", () => Music(out audio));
        Engine.Frames(100);
        Assert.False(audio.isPlaying);
    }

    [Fact]
    public void The_screen_switch_names_the_mode_a_press_gives_and_switches_it()
    {
        Load("scene_menu", () => Button<button_screen_s>("SCREEN"));
        Engine.Frames(5);
        // The label names the mode a press would switch to, so a window shows FULLSCREEN.
        Assert.Contains("FULLSCREEN", Labels());
        Click();
        Assert.True(Screen.fullScreen);
        // Fullscreen sets 1920 by 1080 and stores 1 in the screen pref.
        Assert.Equal((1920, 1080), (Screen.width, Screen.height));
        Assert.Equal(1, PlayerPrefs.GetInt("screen"));
        Engine.Frame();
        Assert.Contains("IN WINDOW", Labels());
        // The click is aimed at 960, 540, the centre of the 1920 by 1080 screen.
        Click(960, 540);
        Assert.False(Screen.fullScreen);
        // Back in a window, the size is 960 by 540 and the pref is 0.
        Assert.Equal((960, 540), (Screen.width, Screen.height));
        Assert.Equal(0, PlayerPrefs.GetInt("screen"));
        Engine.Frame();
        Assert.Contains("FULLSCREEN", Labels());

        // A change made elsewhere shows within 30 frames.
        Screen.fullScreen = true;
        Engine.Frames(30);
        Assert.Contains("IN WINDOW", Labels());
    }

    [Fact]
    public void The_credits_label_names_the_music()
    {
        Load("scene_menu", () => Button<music_by_s>("credits"));
        Engine.Frames(5);
        // Label lines are split by newlines.
        Assert.Contains("Music By:\nKevin MacLeod\nQuincas Moreira", Labels());
    }

    [Fact]
    public void The_first_launch_writes_the_defaults_later_ones_keep_the_prefs_and_c_with_down_wipes_them()
    {
        // Loading the menu runs the reset script, which writes the defaults checked next.
        Load("scene_menu", () => new GameObject("game_reset").AddComponent<game_reset_s>());
        Assert.Equal(1, PlayerPrefs.GetInt("sound"));
        Assert.Equal(1, PlayerPrefs.GetInt("music"));
        Assert.Equal(2000f, PlayerPrefs.GetFloat("svi_money"));
        Assert.Equal(1, PlayerPrefs.GetInt("svi_clear"));
        PlayerPrefs.SetInt("sound", 0);
        PlayerPrefs.SetInt("svi_clear", 5);
        // A second load keeps values the player has changed.
        Engine.LoadLevel("scene_menu");
        Assert.Equal(0, PlayerPrefs.GetInt("sound"));
        Assert.Equal(5, PlayerPrefs.GetInt("svi_clear"));

        Input.SetKey("c", true);
        Engine.Frame();
        // c alone wipes nothing.
        Assert.Equal(5, PlayerPrefs.GetInt("svi_clear"));
        Input.SetKey("down", true);
        // c held with down wipes every pref and prints the message.
        Assert.Contains("local memory is clear", Printed(Engine.Frame));
        Assert.False(PlayerPrefs.HasKey("svi_clear"));
        Assert.False(PlayerPrefs.HasKey("sound"));
    }

    [Fact]
    public void The_splash_clears_holds_darkens_and_loads_the_menu()
    {
        Load("splash", () => new GameObject("splash").AddComponent<splash_s>().black = new Texture2D(1, 1));
        // The black overlay is the last texture drawn; its alpha is how dark the splash is.
        float Black() => GUI.drawn.Last().color.a;
        Engine.Frames(50);
        // The figures fit 0.01 a step: 1 − 50 × 0.01 = 0.5, a hold at 0.01, then 0.01 + 90 × 0.01
        // = 0.91 while darkening.
        Assert.Equal(0.5f, Black(), 2);
        Engine.Frames(200);
        Assert.Equal(0.01f, Black(), 2);
        Engine.Frames(90);
        Assert.Equal(0.91f, Black(), 2);
        Assert.Equal("splash", Application.loadedLevelName);
        Engine.Frames(20);
        // Twenty more frames bring the menu in.
        Assert.Equal("scene_menu", Application.loadedLevelName);
    }

    [Fact]
    public void The_fade_in_goes_from_black_in_about_200_steps_and_removes_itself()
    {
        Load("scene_menu", () => new GameObject("start_black").AddComponent<start_black_s>().black = new Texture2D(1, 1));
        Engine.Frames(100);
        // 0.5 after 100 frames fits 0.005 a step, about 200 steps to clear; depth -5000 keeps it
        // drawn in front.
        Assert.Equal(0.5f, GUI.drawn.Single().color.a, 2);
        Assert.Equal(-5000, GUI.drawn.Single().depth);
        Engine.Frames(99);
        Assert.NotNull(GameObject.Find("start_black"));
        Engine.Frames(2);
        // Gone at frame 201 and not at 199: the object removes itself at the end of the fade.
        Assert.Null(GameObject.Find("start_black"));
    }

    [Fact]
    public void The_menu_background_pulses_and_its_ring_turns()
    {
        var image = new Texture2D(1, 1);
        var round = new Texture2D(1, 1);
        Load("scene_menu", () =>
        {
            var back = new GameObject("back").AddComponent<anim_back_s>();
            back.image = image;
            back.round = round;
        });
        Engine.Frames(20);
        var drawn = GUI.drawn;
        // The background image is drawn twice and then the ring.
        Assert.Equal(new[] { image, image, round }, drawn.Select(d => (Texture2D)d.texture));
        // After 20 steps the second image is scaled 1.5 − 0.011 and has alpha 0.011, the pulse.
        Assert.Equal(1.5f - 0.011f, drawn[1].matrix.m00, 3);
        Assert.Equal(0.011f, drawn[1].color.a, 3);
        // The 324-wide ring is centred at 478 + 162 = 640 and 198 + 162 = 360.
        Assert.Equal(new Rect(478, 198, 324, 324).ToString(), drawn[2].rect.ToString());
        Assert.Equal(0.6f, drawn[2].color.a, 3);
        // Turned by -2 degrees and scaled 5 times about the screen centre.
        Assert.Equal(5 * Mathf.Cos(-2 * Mathf.Deg2Rad), drawn[2].matrix.m00, 3);
        Assert.Equal(5 * Mathf.Sin(-2 * Mathf.Deg2Rad), drawn[2].matrix.m10, 3);
    }

    [Fact]
    public void The_menu_scenery_scrolls_rocks_bobs_spins_and_shows()
    {
        Renderer distort = null, wave = null, cover = null;
        GameObject letter = null, submarine = null;
        submarine_anim_s sub = null;
        Load("scene_menu", () =>
        {
            var d = new GameObject("distort"); distort = d.AddComponent<Renderer>(); d.AddComponent<menu_distort_s>();
            var w = new GameObject("wave"); wave = w.AddComponent<Renderer>(); w.AddComponent<distort_wave_s>();
            var c = new GameObject("cover"); cover = c.AddComponent<Renderer>(); cover.enabled = false; c.AddComponent<blue_cover_s>();
            letter = new GameObject("letter"); letter.AddComponent<letter_s>();
            submarine = new GameObject("submarine");
            submarine.transform.position = new Vector3(0, 3, 0);
            sub = submarine.AddComponent<submarine_anim_s>();
            sub.mesh1 = Child(submarine, "mesh1");
            sub.mesh2 = Child(submarine, "mesh2");
        });
        Engine.Frames(10);
        // After 10 steps the offsets fit -0.001 a step for distort and -0.003 a step for the wave.
        Assert.Equal(-0.01f, distort.material.GetTextureOffset("_BumpMap").y, 4);
        Assert.Equal(-0.03f, wave.material.GetTextureOffset("_BumpMap").y, 4);
        // The wave's distortion is 0 at first and 1280 after 50 steps.
        Assert.Equal(0f, wave.material.GetFloat("_BumpAmt"));
        // The blue cover starts disabled and has been switched on by 10 frames.
        Assert.True(cover.enabled);
        // The letter rocks as cos(t) × 20 degrees and the submarine bobs as 3 + cos(t) × 0.2, with
        // t at 1 and 0.5 after 10 steps.
        Assert.Equal(Mathf.Cos(1f) * 20, letter.transform.eulerAngles.x, 2);
        Assert.Equal(3 + Mathf.Cos(0.5f) * 0.2f, submarine.transform.position.y, 4);
        Assert.Equal(50f, sub.mesh1.transform.eulerAngles.z, 2);
        Assert.Equal(260f, sub.mesh2.transform.eulerAngles.z, 2);
        Engine.Frames(40);
        Assert.Equal(1280f, wave.material.GetFloat("_BumpAmt"));
    }

    [Fact]
    public void The_test_script_prints_a_random_number_when_pressed()
    {
        Load("scene_menu", () => Button<test>("test"));
        // Frames without a press print nothing.
        Assert.Equal("", Printed(() => Engine.Frames(5)));
        string printed = Printed(() => Click());
        // The printed value is parsed with invariant culture, so a decimal point reads the same on
        // every system locale.
        float value = float.Parse(printed.Trim(), System.Globalization.CultureInfo.InvariantCulture);
        Assert.InRange(value, 0f, 1f);
    }
}
