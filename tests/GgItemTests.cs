// gg's items (barrier, bomb, repair), hits, shake and lives, bonuses and the HUD.
using System.Linq;
using UnityEngine;
using Xunit;

public class GgItemTests : MissionTest
{
    /// <summary>
    /// Holds the key for one frame and releases it for one, two frames a call, so back-to-back
    /// calls are separate presses.
    /// </summary>
    void Key(string key)
    {
        Input.SetKey(key, true);
        Engine.Frame();
        Input.SetKey(key, false);
        Engine.Frame();
    }

    /// <summary>
    /// Puts the mouse at the screen middle (640, 360) and runs one frame before the test acts.
    /// </summary>
    void Still()
    {
        MouseAt(640, 360);
        Engine.Frame();
    }

    [Fact]
    public void Key_1_raises_the_barrier_for_500_steps_blinking_at_the_end()
    {
        PlayerPrefs.SetInt("svi_barrier", 2);
        Mission();
        Still();
        // The first press spends one of the two barriers and posts a bonus_message whose label
        // shows after 5 frames.
        Key("1");
        Assert.Equal(1, PlayerPrefs.GetInt("svi_barrier"));
        Assert.Equal(1, Count("bonus_message"));
        Engine.Frames(5);
        Assert.Contains("BARRIER ACTIVATED!", Labels());
        // A second press while the barrier is up spends nothing.
        Key("1");
        Assert.Equal(1, PlayerPrefs.GetInt("svi_barrier"));
        Assert.True(gg.barrier.activeSelf);
        // The barrier follows gg's position, and its mesh1 turns.
        gg.transform.position = new Vector3(3, 0, 4);
        Engine.Frames(10);
        Assert.Equal(gg.transform.position, gg.barrier.transform.position);
        Assert.NotEqual(0f, gg.barrier.GetComponent<barrier_s>().mesh1.transform.eulerAngles.magnitude);
        // 50 damage leaves hp at 100 while the barrier is up.
        gg.set_damage(50);
        Assert.Equal(100f, gg.hp);
        // 398 frames after the press (1 + 5 + 2 + 10 + 380) the barrier still shows.
        Engine.Frames(380);
        Assert.True(gg.barrier.activeSelf);
        int shown = 0;
        // Over the next 99 frames it blinks, showing on 60 to 66 of them.
        for (int i = 0; i < 99; i++) { Engine.Frame(); shown += gg.barrier.activeSelf ? 1 : 0; }
        Assert.InRange(shown, 60, 66);
        // 5 frames later, 502 after the press, it is off and barrier_rel is 0.
        Engine.Frames(5);
        Assert.False(gg.barrier.activeSelf);
        Assert.Equal(0, gg.barrier_rel);
    }

    [Fact]
    public void Key_2_drops_a_bomb_that_hurts_every_enemy_clears_every_bullet_and_fades_away()
    {
        PlayerPrefs.SetInt("svi_bomb", 1);
        enemy1_s enemy = null;
        // A bullet prefab tagged tag_bullet with its two meshes gives the bomb something to clear.
        var shot = Prefab("shot", "tag_bullet");
        var bullet = shot.AddComponent<enemy2_bullet_s>();
        bullet.mesh1 = Child(shot, "m1");
        bullet.mesh2 = Child(shot, "m2");
        Mission("scene1", () =>
        {
            // An enemy1 at (10, 0, 15) with 1000 hp.
            enemy = Target(new Vector3(10, 0, 15), 1000);
            UnityEngine.Object.Instantiate(shot, new Vector3(-10, 0, 10), Quaternion.identity);
        });
        Still();
        Key("2");
        Assert.Equal(0, PlayerPrefs.GetInt("svi_bomb"));
        var bomb = GameObject.FindGameObjectsWithTag("bomb").Single();
        // For 18 frames after the key's release nothing changes; the 19th takes 500 hp from the
        // enemy and removes the bullet.
        Engine.Frames(18);
        Assert.Equal(1000, enemy.hp);
        Assert.Equal(1, Count("tag_bullet"));
        Engine.Frame();
        Assert.Equal(500, enemy.hp);
        Assert.Equal(0, Count("tag_bullet"));
        // The EXPLOSION! label shows, the bomb sits on gg and its mesh has grown past scale 6.
        Assert.Contains("EXPLOSION!", Labels());
        Assert.Equal(gg.transform.position, bomb.transform.position);
        Assert.True(bomb.GetComponent<bomb_s>().mesh.transform.localScale.x > 6);
        // 200 frames later the bomb is gone, and with none in store the key makes no other.
        Engine.Frames(200);
        Assert.False(bomb);
        Key("2");
        Assert.Equal(0, Count("bomb"));
    }

    [Fact]
    public void Key_3_repairs_to_full_only_when_hurt_and_while_repairs_last()
    {
        PlayerPrefs.SetInt("svi_repair", 1);
        Mission();
        Still();
        // At full hp the key spends nothing.
        Key("3");
        Assert.Equal(1, PlayerPrefs.GetInt("svi_repair"));
        gg.hp = 40;
        // Hurt to 40, the key restores 100, spends the only repair and spawns one repair_eff.
        Key("3");
        Assert.Equal(100f, gg.hp);
        Assert.Equal(0, PlayerPrefs.GetInt("svi_repair"));
        Assert.Equal(1, Count("repair_eff"));
        Engine.Frames(5);
        Assert.Contains("REPAIR!", Labels());
        gg.hp = 40;
        // With none in store the key leaves hp at 40.
        Key("3");
        Assert.Equal(40f, gg.hp);
        Engine.Frames(100);
        Assert.Equal(0, Count("repair_eff"));

        // While the wreck's countdown runs, a repair is refused and the life is spent as usual.
        GameObject.Find("gui_repair").GetComponent<gui_repair_s>().lvl = 1;
        gg.hp = 0;
        Engine.Frames(5);
        Key("3");
        Assert.Equal(0f, gg.hp);
        Engine.Frames(200);
        Assert.True(gg.mesh.activeSelf);
        // 200 frames after hp 0 the mesh is back and life has gone from 3 to 2.
        Assert.Equal(2, GameObject.Find("hp_bar").GetComponent<hp_bar_s>().life);
    }

    /// <summary>
    /// A 10 hit is 20 less 5% for each armor level counted from 0: 20 - 1 = 19 at armor 0, and 20 -
    /// 10 = 10 at armor 9.
    /// </summary>
    [Theory]
    [InlineData(0, 19)]
    [InlineData(9, 10)]
    public void A_hit_costs_twice_its_value_less_five_percent_an_armor_level(int armor, float cost)
    {
        PlayerPrefs.SetInt("svi_armor", armor);
        Mission();
        Still();
        gg.set_damage(10);
        Assert.Equal(100 - cost, gg.hp, 3);
    }

    [Fact]
    public void A_quake_keeps_the_stronger_shake_a_third_under_the_barrier_and_decays()
    {
        Mission();
        Still();
        // The stronger of 0.5 and 0.2 is kept.
        gg.quake(0.5f);
        gg.quake(0.2f);
        Assert.Equal(0.5f, Get<float>(gg, "quake_power"));
        // With barrier_rel set, 0.3 becomes 0.1, a third, and this replaces the 0.5 already held.
        gg.barrier_rel = 10;
        gg.quake(0.3f);
        Assert.Equal(0.1f, Get<float>(gg, "quake_power"), 5);
        gg.barrier_rel = 0;
        gg.quake(1);
        // The camera rests at (0, 40, -40); within 5 frames the shake moves it off that point.
        var camera = GameObject.Find("camera").transform;
        bool moved = false;
        for (int i = 0; i < 5; i++) { Engine.Frame(); moved |= camera.position != new Vector3(0, 40, -40); }
        Assert.True(moved);
        // After 155 frames it has settled, and 10 more frames leave it still.
        Engine.Frames(150);
        var still = camera.position;
        Engine.Frames(10);
        Assert.Equal(still, camera.position);
    }

    /// <summary>
    /// With sound on, 40 hits in 40 frames make two sounds, one per 30 steps; with sound off they
    /// make none.
    /// </summary>
    [Theory]
    [InlineData(1, 2)]
    [InlineData(0, 0)]
    public void The_damage_sound_plays_at_most_every_30_steps_when_sound_is_on(int sound, int sounds)
    {
        PlayerPrefs.SetInt("sound", sound);
        Mission();
        Still();
        for (int i = 0; i < 40; i++) { gg.set_damage(0.5f); Engine.Frame(); }
        Assert.Equal(sounds, Count("sound_damage"));
    }

    [Fact]
    public void At_zero_hp_it_explodes_and_200_steps_later_spends_a_life()
    {
        Mission();
        Still();
        gg.set_damage(100);
        Engine.Frame();
        // The first frame at zero hp spawns gg_exp and hides the mesh, but no mission_failed
        // appears while lives remain.
        Assert.Equal(1, Count("gg_exp"));
        Assert.False(gg.mesh.activeSelf);
        Assert.Equal(0, Count("mission_failed"));
        Engine.Frames(20);
        // No bullet1 copies are made while wrecked.
        Assert.Equal(0, Count("bullet1"));
        // At frame 199 life still reads 3; frame 200 restores hp to 100, life 2 and the mesh.
        Engine.Frames(178);
        Assert.Equal(3, GameObject.Find("hp_bar").GetComponent<hp_bar_s>().life);
        Engine.Frame();
        Assert.Equal(100f, gg.hp);
        Assert.Equal(2, GameObject.Find("hp_bar").GetComponent<hp_bar_s>().life);
        Assert.True(gg.mesh.activeSelf);
    }

    [Fact]
    public void On_the_last_life_mission_failed_shows_and_the_black_screen_comes_once()
    {
        Mission();
        Still();
        // On the last life, mission_failed comes on the first frame.
        GameObject.Find("hp_bar").GetComponent<hp_bar_s>().life = 1;
        gg.set_damage(100);
        Engine.Frame();
        Assert.Equal(1, Count("mission_failed"));
        // The black screen comes on frame 200 and is not spawned again in the next 50.
        Engine.Frames(198);
        Assert.Equal(0, Count("black_screen"));
        Engine.Frame();
        Assert.Equal(1, Count("black_screen"));
        Engine.Frames(50);
        Assert.Equal(1, Count("black_screen"));
        Assert.True(gg.hp <= 0);
    }

    [Theory]
    [InlineData("power", "POWER UPGRADE!")]
    [InlineData("rocket", "ROCKETS UPGRADE!")]
    [InlineData("laser", "LASER!")]
    [InlineData("electro", "ELECTRO!")]
    [InlineData("turbo", "TURBO!")]
    [InlineData("armor", "ARMOR UPGRADE!")]
    public void A_pickup_drifts_to_gg_grants_its_kind_and_shows_its_message(string kind, string message)
    {
        PlayerPrefs.SetInt("sound", 1);
        var pickup = Prefab("bonus_" + kind);
        pickup.AddComponent<SphereCollider>().isTrigger = true;
        var bonus = pickup.AddComponent<bonus_s>();
        bonus.bonus = kind;
        bonus.bonus_got = Prefab("bonus_got");
        // The pickup's bonus_message is taken from gg once the mission scene exists.
        Mission("scene1", () => bonus.bonus_message = gg.bonus_message);
        Still();
        // rocket_rel 500 lets the rocket case show its reload reset to 0.
        gg.rocket_rel = 500;
        var copy = UnityEngine.Object.Instantiate(pickup, new Vector3(6, 0, 8), Quaternion.identity);
        Engine.Frame();
        // One frame in, it has moved below its start z of 8.
        Assert.True(copy.transform.position.z < 8);
        // Allows up to 300 frames for the pickup to reach gg and be destroyed.
        for (int i = 0; i < 300 && copy; i++) Engine.Frame();
        Assert.False(copy);
        Assert.Equal(1, Count("bonus_got"));
        Assert.Equal(1, Count("sound_bonus"));
        Engine.Frames(5);
        Assert.Contains(message, Labels());
        // One flag per kind, in the order of the list below; the laser, electro and turbo counters
        // stand above 490, 490 and 690 a few frames after the grant.
        var granted = new[] { gg.weapon_level == 2, gg.rocket_lvl == 2 && gg.rocket_rel == 0, gg.laser_bonus > 490,
            gg.electro_bonus > 490, gg.turbo_bonus > 690, Get<float>(gg, "armor_lvl") == 2 };
        // Only the picked kind's flag may hold, so no other kind is granted with it.
        Assert.Equal(new[] { "power", "rocket", "laser", "electro", "turbo", "armor" }.Select(k => k == kind), granted);
        // 100 frames after the pickup, the message and the bonus_got copy are gone.
        Engine.Frames(95);
        Assert.Equal(0, Count("bonus_message"));
        Assert.Equal(0, Count("bonus_got"));
    }

    [Fact]
    public void Levels_stop_at_10_laser_and_electro_cancel_each_other_and_turbo_lasts_700_steps()
    {
        PlayerPrefs.SetInt("svi_weapon", 9);
        PlayerPrefs.SetInt("svi_missile", 9);
        PlayerPrefs.SetInt("svi_armor", 9);
        Mission();
        Still();
        gg.add_weapon_level();
        gg.add_rocket_level();
        gg.add_armor_lvl();
        // One add each brings weapon, rocket and armor from 9 to 10.
        Assert.Equal(10f, gg.weapon_level);
        Assert.Equal(10f, gg.rocket_lvl);
        Assert.Equal(10f, Get<float>(gg, "armor_lvl"));
        // Electro switches laser off, and laser then switches electro off.
        gg.set_laser();
        gg.set_electro();
        Assert.Equal(0, gg.laser_bonus);
        gg.set_laser();
        Assert.Equal(0, gg.electro_bonus);
        gg.set_turbo();
        // turbo_bonus counts down over 700 frames: 1 after 699, 0 after 700.
        Engine.Frames(699);
        Assert.Equal(1, gg.turbo_bonus);
        Engine.Frame();
        Assert.Equal(0, gg.turbo_bonus);
    }

    [Fact]
    public void The_hp_bar_shows_frames_by_hp_and_the_lives()
    {
        Mission();
        Still();
        var bar = GameObject.Find("hp_bar").GetComponent<hp_bar_s>();
        // Runs two frames and returns the first drawn texture that is one of the bar's frames.
        Texture Shown() { Engine.Frame(); Engine.Frame(); return GUI.drawn.First(d => bar.frames.Contains(d.texture)).texture; }
        Engine.Frames(5);
        // Full hp shows frames[11] and the life count 3.
        Assert.Same(bar.frames[11], Shown());
        Assert.Contains("3", Labels());
        // hp 50 gives frames[5], 99 gives frames[9] rather than the full-hp frame, and -3 gives
        // frames[0].
        gg.hp = 50;
        Assert.Same(bar.frames[5], Shown());
        gg.hp = 99;
        Assert.Same(bar.frames[9], Shown());
        gg.hp = -3;
        Assert.Same(bar.frames[0], Shown());
    }

    [Fact]
    public void The_damage_screen_flashes_on_a_change_of_hp_and_fades_in_about_50_steps()
    {
        var screen = new Texture2D(1, 1);
        Mission("scene1", () => new GameObject("gui").AddComponent<gui_s>().damage_screen = screen);
        Still();
        Engine.Frames(5);
        // No flash while hp is unchanged.
        Assert.DoesNotContain(GUI.drawn, d => d.texture == screen);
        gg.hp = 90;
        Engine.Frame();
        // The frame after hp drops to 90, the screen is drawn with alpha 0.49.
        Assert.Equal(0.49f, GUI.drawn.Single(d => d.texture == screen).color.a, 3);
        Engine.Frames(48);
        // Still drawn 49 frames on and gone by the 51st.
        Assert.Contains(GUI.drawn, d => d.texture == screen);
        Engine.Frames(2);
        Assert.DoesNotContain(GUI.drawn, d => d.texture == screen);
    }

    [Fact]
    public void Item_counters_show_their_counts_and_hide_at_zero()
    {
        PlayerPrefs.SetInt("svi_bomb", 1);
        PlayerPrefs.SetInt("svi_repair", 3);
        Mission();
        Still();
        Engine.Frames(5);
        // With one bomb two labels read 1, and the repair count shows 3.
        Assert.Equal(2, Labels().Count(l => l == "1"));
        Assert.Contains("3", Labels());
        Key("2");
        Engine.Frame();
        // Once the bomb is spent no label reads 1, and no counter draws a 0.
        Assert.Equal(0, Labels().Count(l => l == "1"));
        Assert.DoesNotContain(GUI.drawn, d => d.text == "0");
    }

    [Fact]
    public void The_rocket_gauge_follows_the_reload_and_the_ready_image_blinks_while_ready()
    {
        var ready = new Texture2D(1, 1);
        var notReady = new Texture2D(1, 1);
        // 28 gauge frames; the last, index 27, is the full one.
        var gauge = Frames(28);
        Mission("scene1", () =>
        {
            Hud<rocket_gui_s>("rocket_gui").frames = gauge;
            var image = Hud<rocket_image_s>("rocket_image");
            image.ready = ready;
            image.no_ready = notReady;
        });
        Still();
        Engine.Frames(6);
        Assert.Contains(GUI.drawn, d => d.texture == gauge[27]);
        int readyShown = 0;
        // Over 30 frames the ready image is drawn 16 times, so it blinks.
        for (int i = 0; i < 30; i++) { Engine.Frame(); readyShown += GUI.drawn.Count(d => d.texture == ready); }
        Assert.Equal(16, readyShown);
        // One frame of the right button starts the reload; 500 frames in, the gauge shows frame
        // 14, about half of 27, beside the no_ready image.
        Input.SetMouseButton(1, true);
        Engine.Frame();
        Input.SetMouseButton(1, false);
        Engine.Frames(500);
        Assert.Contains(GUI.drawn, d => d.texture == gauge[14]);
        Assert.Contains(GUI.drawn, d => d.texture == notReady);
    }
}
