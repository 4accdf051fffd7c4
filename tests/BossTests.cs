// The three bosses, their shots and lasers, and the boss hp bar.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class BossTests : MissionTest
{
    /// <summary>
    /// Each boss type's scene, passed to Quiet by Boss. A type missing from this map makes Boss
    /// throw KeyNotFoundException.
    /// </summary>
    static readonly Dictionary<Type, string> Scenes = new Dictionary<Type, string>
    {
        [typeof(boss1_s)] = "scene3", [typeof(boss2_s)] = "scene6", [typeof(boss3_s)] = "scene10",
    };

    // The boss, named as its scene holds it, with the effect objects its Start looks up.
    MonoBehaviour Boss(Type type, Vector3 at, Action<GameObject> prefab = null)
    {
        // For example, boss2_s gives boss2. Replace strips every "_s" in the name, not just a
        // trailing one.
        string name = type.Name.Replace("_s", "");
        var kind = Kind(type, name);
        // The callback edits the prefab kind before it is copied, so fields and components it sets
        // show up on the instantiated boss.
        prefab?.Invoke(kind);
        MonoBehaviour boss = null;
        Quiet(Scenes[type], () =>
        {
            // These are five effects named after this boss, such as boss2_eff1 to boss2_eff5, each
            // with a ParticleEmitter. The two boss3 objects below are made whatever the type.
            for (int i = 1; i <= 5; i++) new GameObject(name + "_eff" + i).AddComponent<ParticleEmitter>();
            new GameObject("boss3_eff_round");
            new GameObject("boss3_second_mesh").AddComponent<Renderer>();
            var copy = UnityEngine.Object.Instantiate(kind, at, Quaternion.identity);
            // Instantiate names the copy with "(Clone)" appended, so it is renamed to the plain
            // name the tests and the scene look it up by.
            copy.name = name;
            boss = (MonoBehaviour)copy.GetComponent(type);
        });
        return boss;
    }

    /// <summary>
    /// HashSet.Add returns false for an object already recorded, so only newly tagged objects are
    /// returned, and they are recorded for the next call.
    /// </summary>
    static List<GameObject> New(HashSet<GameObject> seen, string tag) => GameObject.FindGameObjectsWithTag(tag).Where(seen.Add).ToList();

    [Fact]
    public void Boss1_runs_its_2000_step_cycle_and_rams_gg()
    {
        PlayerPrefs.SetInt("sound", 1);
        // Off gg's line, so only the charges along gg's x meet it.
        var boss = (boss1_s)Boss(typeof(boss1_s), new Vector3(10, 0, 15), k => k.GetComponent<boss1_s>().bullet = Kind(typeof(boss1_bullet_s), "spread", "spread"));
        var eff1 = GameObject.Find("boss1_eff1").GetComponent<ParticleEmitter>();
        var anim = boss.mesh.GetComponent<Animation>();
        var seen = new HashSet<GameObject>();
        int volleys = 0;
        for (int step = 1; step <= 2000; step++)
        {
            Engine.Frame();
            var spread = New(seen, "spread");
            if (spread.Count > 0)
            {
                volleys++;
                var gg = GameObject.Find("gg").transform.position;
                // Each value is the angle in degrees between a bullet's heading and the direction
                // to gg. Math.Min keeps a dot product that rounds above 1 from turning Acos into
                // NaN. The sorted result must be one bullet straight at gg and two at 45 degrees.
                var angles = spread.Select(b => Math.Round(Math.Acos(Math.Min(1, Vector3.Dot(b.transform.forward, (gg - b.transform.position).normalized))) * 180 / Math.PI)).OrderBy(a => a);
                Assert.Equal(new[] { 0.0, 45, 45 }, angles);
                // Volleys may only appear within the two windows: after step 500 and before 700,
                // or from 1950 to 1980.
                Assert.True(step > 500 && step < 700 || step >= 1950 && step <= 1980, step.ToString());
                // The fractional part of anim2's normalized time shows where in its loop the
                // first-window volley is fired.
                if (step < 700) Assert.InRange(anim["anim2"].time / anim["anim2"].length % 1, 0.6f, 0.72f);
            }
            // The boss advances 0.05 along z per step from z 15, so at step 399 it is at 15 −
            // 19.95 = −4.95.
            if (step == 399) Assert.True(Math.Abs(15 - 0.05f * 399 - boss.transform.position.z) < 0.01f && eff1.emit);
            if (step == 450) Assert.True(anim.IsPlaying("anim3") && !eff1.emit);
            if (step == 1100) Assert.NotEqual(0f, boss.transform.eulerAngles.y);
            if (step == 1599) Assert.True(boss.transform.position.z > 25);
            // Shortly after step 1600 the boss has lined up on gg's x, to three decimals.
            if (step == 1601) Assert.Equal(GameObject.Find("gg").transform.position.x, boss.transform.position.x, 3);
        }
        // Eight volleys in all across the two windows.
        Assert.Equal(4 + 4, volleys);
        Assert.True(Count("boss1.bullet2") > 50);
        // At the end of the 2000 steps the boss is back where it was placed.
        Assert.Equal(new Vector3(10, 0, 15), boss.transform.position);
        // Two rams at 19 each leave gg at 100 − 38 = 62.
        Assert.Equal(100 - 2 * 19f, gg.hp, 3);
        Assert.Equal(2, Count("boss1.sound_rush"));
    }

    [Fact]
    public void Boss2_waits_advances_fires_aimed_shots_fades_its_lasers_in_and_out_and_fires_fans()
    {
        var boss = (boss2_s)Boss(typeof(boss2_s), new Vector3(0, 4.23f, 15));
        var seen = new HashSet<GameObject>();
        for (int step = 1; step <= 200 + 2250; step++)
        {
            Engine.Frame();
            // rel counts from the end of boss2's 200 idle steps.
            int rel = step - 200;
            Assert.Equal(4.23f, boss.transform.position.y, 3);
            foreach (var shot in New(seen, "boss2.bullet"))
                Assert.True(rel > 200 && rel < 600 && shot.transform.position == new Vector3(0, 2.35f, -22) || rel > 1750 && rel < 2200, rel.ToString());
            if (step == 200) Assert.Equal(15f, boss.transform.position.z);
            // At 0.5 per step, rel 150 puts it at z = 15 − 74.5 = −59.5.
            if (rel == 150) Assert.Equal(15 - 0.5f * 149, boss.transform.position.z, 2);
            // There are 19 aimed shots, and the same 19 remain at rel 1750, so nothing fires in
            // between.
            if (rel == 600) Assert.Equal(19, seen.Count);
            // Checked together as one tuple: alpha is 0.29, and the laser rig's yaw, rounded, is
            // 929 − 720 = 209 degrees.
            if (rel == 929) Assert.Equal((0.29f, 929f - 720), ((float)Math.Round(boss.alpha, 2), (float)Math.Round(boss.laser_collect.transform.eulerAngles.y)));
            // The laser mesh's tint alpha follows boss.alpha.
            if (rel == 929) Assert.Equal(0.29f, boss.laser_mesh1.GetComponent<Renderer>().material.GetColor("_TintColor").a, 2);
            if (rel == 1760) Assert.True(boss.alpha < 0.01f);
            if (rel == 1750) Assert.Equal(19, seen.Count);
        }
        Assert.True(seen.Count >= 19 + 3 * 10);
        // Fans add shots three at a time, so the count past the 19 aimed shots is a multiple of 3.
        Assert.Equal(0, (seen.Count - 19) % 3);
    }

    [Fact]
    public void Boss3_rises_shaking_gg_then_fires_from_its_points_rings_and_sweeps_its_lasers()
    {
        PlayerPrefs.SetInt("sound", 1);
        var boss = (boss3_s)Boss(typeof(boss3_s), new Vector3(0, -10, 15));
        Engine.Frames(500);
        // 500 steps lift the boss from y −10 to −5.
        Assert.Equal(-5f, boss.transform.position.y, 2);
        Assert.True(Get<float>(gg, "quake_power") > 0.1f);
        Engine.Frames(499);
        Assert.NotNull(GameObject.Find("boss3_eff_round"));
        Engine.Frame();
        // The round effect is gone on exactly step 1000.
        Assert.Null(GameObject.Find("boss3_eff_round"));
        // rel runs from 250: five aimed shots at 300 to 380, one from each point.
        Engine.Frames(130);
        var shots = GameObject.FindGameObjectsWithTag("boss3.bullet");
        // The comparison is order-sensitive, so the five shots must come back in point order, 1 to
        // 5.
        Assert.Equal(new[] { boss.bullet_point1, boss.bullet_point2, boss.bullet_point3, boss.bullet_point4, boss.bullet_point5 }.Select(p => p.transform.position),
            shots.Select(s => s.transform.position));
        Engine.Frames(670);
        // That is six rings of 20 bullets, each with one shot sound.
        Assert.Equal(6 * 20, Count("boss3.bullet2"));
        Assert.Equal(6, Count("boss3.sound_shot"));
        // rel jumps from 1200 to 1950; the lasers fade in from 2000.
        Engine.Frames(249);
        Assert.Equal(0.49f, boss.alpha, 2);
        Assert.True(GameObject.Find("boss3_eff1").GetComponent<ParticleEmitter>().emit);
        float yaw = boss.transform.eulerAngles.y;
        Engine.Frames(300);
        // The yaw changes while the lasers are up, so the boss sweeps them.
        Assert.NotEqual(yaw, boss.transform.eulerAngles.y);
        Engine.Frames(410);
        Assert.True(boss.alpha < 0.01f);
        Assert.False(GameObject.Find("boss3_eff1").GetComponent<ParticleEmitter>().emit);
    }

    [Theory]
    [InlineData(typeof(boss1_s), 0.025f, "red_exp", 8, 300, 0)]
    [InlineData(typeof(boss2_s), 0.04f, "exp", 7, 350, 200)]
    [InlineData(typeof(boss3_s), 0.0065f, "exp", 7, 350, 0)]
    public void A_boss_takes_a_share_of_each_hit_flashes_and_dies_in_explosions_losing_its_tag(Type type, float share, string exp, int exps, int untag, int wait)
    {
        var boss = Boss(type, new Vector3(10, 4.23f, 15));
        // boss2 does nothing, its flash and death included, for its first 200 steps.
        Engine.Frames(1 + wait);
        boss.SendMessage("set_damage", 100f);
        // The boss keeps only its share of the damage. For boss1, 100 damage at 0.025 takes hp
        // from 100 to 97.5.
        Assert.Equal(100 - 100 * share, (float)type.GetField("hp").GetValue(boss), 3);
        Engine.Frames(2);
        Assert.Same(Skin, Texture(boss));
        // 100 / share is the damage that costs 100 hp, more than enough after the first hit to
        // kill the boss.
        boss.SendMessage("set_damage", 100 / share);
        var rig = type.GetField("laser_collect")?.GetValue(boss) as GameObject;
        Engine.Frames(3);
        // A boss with a laser_collect field loses that rig within three steps of dying; boss1 has
        // none, so rig is null.
        if (rig != null) Assert.False(rig);
        // Frames so far after the lethal hit: 3 + (untag − 4), and the one below makes exactly
        // untag. The tag must last until then and change on that frame.
        Engine.Frames(untag - 4);
        Assert.Equal("tag_enemy", boss.tag);
        Engine.Frame();
        Assert.Equal("Untagged", boss.tag);
        Assert.Equal(exps, Count(type.Name.Replace("_s", "") + "." + exp));
        // The dead boss object itself is not destroyed.
        Assert.True(boss);
        if (type == typeof(boss1_s)) Assert.True(((boss1_s)boss).mesh.GetComponent<Animation>().IsPlaying("anim4"));
    }

    [Theory]
    [InlineData(typeof(boss1_s), 2.5f, 50, 0.8f, 19, 2)]
    [InlineData(typeof(boss2_s), 2f, 30, 1f, 9.5f, 201)]
    [InlineData(typeof(boss3_s), 2.5f, 20, 1f, 19, 19)]
    public void Touching_gg_hurts_it_at_most_once_in_so_many_steps(Type type, float x, int every, float quake, float cost, int wait)
    {
        // The boss starts far from gg so nothing touches during the wait. boss2's 201 steps cover
        // its 200 idle steps.
        var boss = Boss(type, new Vector3(20, 30, 20));
        Engine.Frames(wait);
        for (int i = 0; i < 3 * every; i++)
        {
            // Both are placed again every frame, so they overlap on each step whatever the boss or
            // gg would otherwise do.
            boss.transform.position = new Vector3(x, type == typeof(boss2_s) ? 4.23f : 0, 0);
            gg.transform.position = Vector3.zero;
            Engine.Frame();
            // This allows 5% plus a small slack under the expected quake power.
            if (i == 0) Assert.True(Get<float>(gg, "quake_power") >= quake * 0.95f - 0.001f);
        }
        // Over 3 × every steps contact hurts exactly three times. For boss1, that is 3 × 19 = 57
        // hp over 150 steps.
        Assert.Equal(3 * cost, 100 - gg.hp, 2);
    }

    [Theory]
    [InlineData(typeof(boss2_s), typeof(boss2_laser_trigger_s))]
    [InlineData(typeof(boss3_s), typeof(boss3_laser_trigger_s))]
    public void A_laser_hurts_gg_by_one_every_5_steps_while_its_alpha_is_at_least_a_tenth(Type type, Type trigger)
    {
        GameObject beam = null;
        var boss = Boss(type, new Vector3(0, 30, 0), k =>
        {
            // The trigger collider and script go on the prefab's laser mesh, so the instantiated
            // boss's mesh carries them.
            beam = (GameObject)type.GetField("laser_mesh1").GetValue(k.GetComponent(type));
            var box = beam.AddComponent<BoxCollider>();
            box.isTrigger = true;
            // The box is 100 units tall, so the beam spans far below the boss at y 30.
            box.size = new Vector3(1, 100, 1);
            beam.AddComponent(trigger);
        });
        Engine.Frame();
        type.GetField("alpha").SetValue(boss, 0.09f);
        // At alpha 0.09, just under a tenth, 50 steps do no harm.
        Engine.Frames(50);
        Assert.Equal(100f, gg.hp);
        type.GetField("alpha").SetValue(boss, 0.1f);
        Engine.Frames(50);
        // At alpha 0.1, 50 steps give 10 hits of 1.9, which is 19 hp.
        Assert.Equal(100 - 10 * 1.9f, gg.hp, 2);
    }

    [Theory]
    [InlineData(typeof(boss1_bullet_s))]
    [InlineData(typeof(boss2_bullet_s))]
    [InlineData(typeof(boss3_bullet_s))]
    public void A_boss_bullet_aimed_by_change_dir_hits_gg_and_goes_out_of_bounds_or_on_del(Type type)
    {
        Quiet();
        var bullet = (MonoBehaviour)UnityEngine.Object.Instantiate(Kind(type, "shot", "tag_bullet"), new Vector3(8, 0, 8), Quaternion.identity).GetComponent(type);
        bullet.SendMessage("change_dir", 0);
        bullet.SendMessage("set_speed", 0.4f);
        // change_dir 0 must turn the bullet toward (−1, 0, −1) from (8, 0, 8); a dot above 0.999
        // means within about 2.6 degrees.
        Assert.True(Vector3.Dot(bullet.transform.forward, new Vector3(-1, 0, -1).normalized) > 0.999f);
        // The loop stops once the bullet is destroyed. At 0.4 per step, the roughly 11.3 units to
        // the origin take under 30 of the 100 allowed steps.
        for (int i = 0; i < 100 && bullet; i++) Engine.Frame();
        Assert.False(bullet);
        Assert.Equal(100 - 9.5f, gg.hp, 3);
        // Exactly one bullet_exp is counted for the hit.
        Assert.Equal(1, Count("shot.bullet_exp"));

        var away = (MonoBehaviour)UnityEngine.Object.Instantiate(Kind(type, "away", "tag_bullet"), new Vector3(0, 0, 19), Quaternion.identity).GetComponent(type);
        away.SendMessage("set_speed", 0.5f);
        // With identity rotation the bullet moves along +z at 0.5 per step from z 19, so it leaves
        // the bounds within three steps.
        Engine.Frames(3);
        Assert.False(away);
        var kept = UnityEngine.Object.Instantiate(Kind(type, "kept", "tag_bullet"), new Vector3(10, 0, 10), Quaternion.identity);
        // This bullet has no speed set, so only del removes it.
        Engine.Frame();
        kept.SendMessage("del");
        Engine.Frame();
        Assert.False(kept);
    }

    [Fact]
    public void A_boss3_bullet_waits_100_to_200_steps_then_homes_on_gg_until_step_400()
    {
        PlayerPrefs.SetInt("sound", 1);
        Quiet();
        var bullet = Spawn<boss3_bullet_s>(Kind(typeof(boss3_bullet_s), "shot", "tag_bullet"), new Vector3(15, 0, 15));
        Engine.Frames(100);
        Assert.Equal(new Vector3(15, 0, 15), bullet.transform.position);
        Assert.Equal(1, Count("shot.sound_create"));
        // The bullet's speed must switch from 0 to 0.6 within steps 100 to 200.
        for (int i = 0; i < 100 && bullet.speed == 0; i++) Engine.Frame();
        Assert.Equal(0.6f, bullet.speed);
        Assert.Equal(1, Count("shot.sound_start"));
        // Homing must bring it onto gg, which destroys it, within 200 more steps.
        for (int i = 0; i < 200 && bullet; i++) Engine.Frame();
        Assert.False(bullet);
        Assert.Equal(100 - 9.5f, gg.hp, 3);
    }

    [Theory]
    [InlineData(typeof(boss1_s))]
    [InlineData(typeof(boss2_s))]
    [InlineData(typeof(boss3_s))]
    public void The_boss_hp_bar_shows_frames_by_the_bosses_hp_turned_and_faded(Type type)
    {
        var frames = Frames(12);
        MonoBehaviour boss = Boss(type, new Vector3(10, 50, 15));
        var bar = Hud<boss_hp_s>("boss_hp");
        bar.frames = frames;
        Texture Shown(float hp)
        {
            type.GetField("hp").SetValue(boss, hp);
            Engine.Frames(2);
            return GUI.drawn.Single(d => frames.Contains(d.texture)).texture;
        }
        Engine.Frames(5);
        // With 12 frames, hp 100, 50, 0.5 and 0 pick frames 11, 5, 1 and 0. Only an hp of exactly
        // 0 shows the empty frame.
        Assert.Same(frames[11], Shown(100));
        Assert.Same(frames[5], Shown(50));
        Assert.Same(frames[1], Shown(0.5f));
        Assert.Same(frames[0], Shown(0));
        Assert.Equal(90f, bar.GetComponent<pgs>().rotate);
        // The bar is drawn turned 90 degrees and at alpha 0.85.
        Assert.Equal(0.85f, GUI.drawn.Single(d => frames.Contains(d.texture)).color.a, 3);
    }
}
