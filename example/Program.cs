// The start: the host's part for the first scenes, run on the stand-in engine (stubs/). It builds
// "splash" and "scene_menu" with blank placeholder art, loads splash, runs the player loop, prints
// each scene it enters and the labels drawn there, then clicks PLAY and ends in scene_missions.
using System;
using System.Linq;
using UnityEngine;

static class Program
{
    /// <summary>
    /// Every texture is 1 by 1 and carries only its name, so the art behind a drawn record can be
    /// told apart only by that name.
    /// </summary>
    static Texture2D Art(string name) => new Texture2D(1, 1) { name = name };

    /// <summary>
    /// Builds the click sound as a prefab: an AudioSource with a half-second clip plus del_sound_s.
    /// It stays out of the scene and gets no callbacks until Instantiate copies it.
    /// </summary>
    static GameObject Sound(string name)
    {
        var sound = Engine.Prefab(name);
        sound.AddComponent<AudioSource>().clip = new AudioClip { name = name, length = 0.5f };
        sound.AddComponent<del_sound_s>();
        return sound;
    }

    // A pgs button under parent, placed by its save_string (27 '*'-ended fields).
    static GameObject Button(GameObject parent, string name, string label, float offsetY)
    {
        var button = new GameObject(name);
        button.transform.SetParent(parent.transform, false);
        var pgs = button.AddComponent<pgs>();
        pgs.ImageSettings.image1 = Art(name);
        pgs.TextSettings.one_string = label;
        // offsetY becomes the fourth '*'-ended field. It is printed in the invariant culture
        // because the Engine static constructor sets that culture, and the first Engine.Prefab
        // call in Main triggers it before any Button call.
        pgs.save_string = "300*80*0*" + offsetY + "*MiddleCenter*1*1*1*1*40*MiddleCenter*0*0*0*0*0*1*"
            + "False*True*True*False*True*True*1*1*2*2*";
        return button;
    }

    static int Main()
    {
        // One click prefab is shared by all four menu buttons.
        var click = Sound("sound_fast");

        var optionsSet = Engine.Prefab("options_set");
        var baseMenu = Engine.Prefab("base_menu");
        // CLOSE sits under optionsSet and holds baseMenu, while OPTIONS below holds optionsSet, so
        // each prefab refers to the other.
        var close = Button(optionsSet, "CLOSE", "CLOSE", 100).AddComponent<button_close_s>();
        close.base_menu = baseMenu;
        close.sound_fast = click;
        Button(baseMenu, "PLAY", "PLAY", -120).AddComponent<button_play_s>().sound_fast = click;
        var options = Button(baseMenu, "OPTIONS", "OPTIONS", 0).AddComponent<button_options_s>();
        options.options_set = optionsSet;
        options.sound_fast = click;
        Button(baseMenu, "EXIT", "EXIT", 120).AddComponent<button_exit_s>().sound_fast = click;

        // Scene builders run inside Engine.LoadLevel after the old scene's non-prefab objects are
        // killed, so each load makes fresh objects.
        Engine.scenes["splash"] = () =>
        {
            var splash = new GameObject("splash").AddComponent<splash_s>();
            splash.logo = Art("logo");
            splash.black = Art("black");
            new GameObject("start_black").AddComponent<start_black_s>().black = Art("black");
        };
        Engine.scenes["scene_menu"] = () =>
        {
            new GameObject("game_reset").AddComponent<game_reset_s>();
            var music = new GameObject("music_controller");
            music.AddComponent<AudioSource>();
            var controller = music.AddComponent<music_controller_s>();
            controller.mus_menu = new AudioClip { name = "mus_menu", length = 120 };
            // The menu enters the scene as a copy. References to objects inside baseMenu are
            // remapped to the copy, while the click sound and optionsSet lie outside it and stay
            // the prefabs themselves.
            UnityEngine.Object.Instantiate(baseMenu, Vector3.zero, Quaternion.identity);
            var credits = Button(new GameObject("credits"), "music_by", "", 300);
            credits.GetComponent<pgs>().ImageSettings.button = false;
            credits.AddComponent<music_by_s>();
        };

        // Splash is built at once, before the first frame, so its Start calls run inside the first
        // Engine.Frame.
        Engine.LoadLevel("splash");
        string scene = null;
        int inScene = 0;
        // 5000 frames of 0.02 s are 100 s of game time at timeScale 1; the loop also stops once
        // Application.quitRequested is set.
        for (int frame = 0; frame < 5000 && !Application.quitRequested; frame++)
        {
            Engine.Frame();
            // A level requested during a frame is loaded at the end of Engine.Frame, so the new
            // name shows here right after that frame.
            if (Application.loadedLevelName != scene)
            {
                scene = Application.loadedLevelName;
                inScene = 0;
                Console.WriteLine("scene: " + scene);
                if (scene == "scene_missions") return 0;
            }
            // Labels are read once per scene, on its 60th frame, 1.2 s in at timeScale 1.
            // GUI.drawn then holds only that frame's OnGUI records, since each Frame clears it
            // first.
            if (++inScene != 60) continue;
            var labels = GUI.drawn.Where(d => d.text != null).Select(d => d.text).Distinct().ToList();
            Console.WriteLine("  labels: " + (labels.Count == 0 ? "(none)" : string.Join(" | ", labels.Select(l => l.Replace("\n", " / ")))));
            var play = GUI.drawn.FirstOrDefault(d => d.text == "PLAY");
            if (play == null) continue;
            // GUI rects count y down from the top, while mousePosition counts up from the bottom.
            // For example, a PLAY rect at y 300 with height 80 on a 720-high screen has its centre
            // at y 340, which gives mouse y 380.
            Input.mousePosition = new Vector3(play.rect.x + play.rect.width / 2, Screen.height - (play.rect.y + play.rect.height / 2), 0);
            Console.WriteLine("  click PLAY at " + Input.mousePosition);
            // The pointer is placed one frame before the press, the button is held for one frame,
            // and the release is seen in the next loop pass's frame.
            Engine.Frame();
            Input.SetMouseButton(0, true);
            Engine.Frame();
            Input.SetMouseButton(0, false);
        }
        // Reached only if the frame cap or a quit request ends the loop first.
        Console.WriteLine("scene_missions was not reached");
        return 1;
    }
}
