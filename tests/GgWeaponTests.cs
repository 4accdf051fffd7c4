// gg's steering, gun, rockets, electro and laser bonuses.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class GgWeaponTests : MissionTest
{
    /// <summary>
    /// Maps gg's world position through the camera of the object named "camera" into viewport
    /// space, where x runs from 0 at the left edge to 1 at the right; the steering tests compare
    /// this with the mouse.
    /// </summary>
    Vector3 Viewport() => GameObject.Find("camera").GetComponent<Camera>().WorldToViewportPoint(gg.transform.position);

    [Theory]
    [InlineData(0, false, 0.9f + 1 / 12f)]
    [InlineData(9, false, 0.9f + 10 / 12f)]
    [InlineData(0, true, 2f)]
    public void Each_step_covers_the_viewport_gap_to_the_mouse_times_the_engine_factor(int engine, bool turbo, float factor)
    {
        // Engine level 0 gives a factor of 0.9 + 1/12 ≈ 0.983 and level 9 gives 0.9 + 10/12 ≈
        // 1.733, so the rows fit 0.9 + (engine + 1) / 12; turbo replaces this with 2.
        PlayerPrefs.SetInt("svi_engine", engine);
        Mission();
        MouseAt(960, 360);
        // One frame first, so the gap is read from the position the measured step starts from.
        Engine.Frame();
        // The 0.75 pairs with mouse x 960 from the line above; a gg at viewport x 0.5 gives a gap
        // of 0.25, and at engine 0 a step of 0.25 × 0.983 ≈ 0.246.
        float gap = 0.75f - Viewport().x;
        // Turbo is switched on after the gap is read, so only the measured step uses factor 2.
        if (turbo) gg.set_turbo();
        float x = gg.transform.position.x;
        Engine.Frame();
        // Compared to 4 decimals, because the viewport mapping is done in floats.
        Assert.Equal(x + gap * factor, gg.transform.position.x, 4);
    }

    [Fact]
    public void The_submarine_follows_the_mouse_inside_its_bounds_banking_while_the_camera_rolls_and_engines_spin()
    {
        Mission();
        MouseAt(1280, 720);
        Engine.Frames(5);
        // After 5 frames toward the lower-right corner gg is banked: its negative roll wraps into
        // the 300 to 359 degree range.
        Assert.InRange(gg.transform.eulerAngles.z, 300f, 359f);
        Engine.Frames(295);
        // 300 frames is long enough to reach the right and upper bounds, x 18 and z 12; the
        // opposite corner below gives the other bounds, x -18 and z -21.
        Assert.Equal(18f, gg.transform.position.x);
        Assert.Equal(12f, gg.transform.position.z);
        var camera = GameObject.Find("camera").transform;
        Assert.Equal(45f, camera.eulerAngles.x, 1);
        Assert.InRange(camera.eulerAngles.z, 1f, 1.5f);
        // The two engines turn in step, 180 degrees apart.
        Assert.Equal(60f, GameObject.Find("engine1").transform.eulerAngles.z, 1);
        Assert.Equal(240f, GameObject.Find("engine2").transform.eulerAngles.z, 1);
        MouseAt(0, 0);
        Engine.Frames(300);
        Assert.Equal(-18f, gg.transform.position.x);
        Assert.Equal(-21f, gg.transform.position.z);
        // Steering only changes x and z; height stays 0.
        Assert.Equal(0f, gg.transform.position.y);
    }

    static string Volley()
    {
        // Every bullet kind carries a bullet1_s, so all tags are read through it; sorting by x
        // orders the volley from left to right.
        var bullets = new[] { "bullet1", "bullet2", "bullet3", "bullet5", "bullet6", "bullet7", "bullet8" }
            .SelectMany(GameObject.FindGameObjectsWithTag).Select(g => g.GetComponent<bullet1_s>())
            .OrderBy(b => b.transform.position.x).ToList();
        // Only the leftmost bullet names the prefab, e.g. "bullet3:-0.05/3,0/3,0.05/3" for three
        // bullet3 shots with sides -0.05, 0 and 0.05 and power 3 each.
        return bullets[0].name.Replace("(Clone)", "") + ":" + string.Join(",", bullets.Select(b => $"{b.side}/{b.power}"));
    }

    [Theory]
    [InlineData(1, "bullet1:0/5")]
    [InlineData(2, "bullet2:0/7")]
    [InlineData(3, "bullet3:0/4,0/4")]
    [InlineData(4, "bullet3:-0.05/3,0/3,0.05/3")]
    [InlineData(5, "bullet5:-0.05/3,0/4,0.05/3")]
    [InlineData(6, "bullet6:-0.05/3,0/5,0.05/3")]
    [InlineData(7, "bullet7:0/6,0/6")]
    [InlineData(8, "bullet8:0/7,0/7")]
    [InlineData(9, "bullet7:-0.05/5,0/5,0.05/5")]
    [InlineData(10, "bullet8:-0.05/6,0/6,0.05/6")]
    public void Every_7_steps_the_gun_fires_the_volley_of_its_weapon_level(int level, string volley)
    {
        // The pref holds the level counting from 0, so level 1 is stored as 0.
        PlayerPrefs.SetInt("svi_weapon", level - 1);
        // Sound on, so each volley leaves a countable "sound_shot".
        PlayerPrefs.SetInt("sound", 1);
        Mission();
        MouseAt(640, 360);
        Engine.Frames(6);
        // Six frames in, nothing has fired; the first volley comes on frame 7 and the next on
        // frame 14.
        Assert.Equal(0, Count("sound_shot"));
        Engine.Frame();
        Assert.Equal(volley, Volley());
        Assert.Equal(1, Count("sound_shot"));
        Engine.Frames(7);
        Assert.Equal(2, Count("sound_shot"));
    }

    [Fact]
    public void The_gun_is_silent_while_electro_or_laser_runs_and_while_dead()
    {
        Mission();
        MouseAt(640, 360);
        Engine.Frame();
        gg.set_electro();
        // The gun fires every 7 steps, so each 20-frame stretch would hold shots if electro or
        // laser did not silence it.
        Engine.Frames(20);
        gg.set_laser();
        Engine.Frames(20);
        // Laser cleared and hp 0, so for the last 20 frames only gg being dead holds the gun back.
        gg.laser_bonus = 0;
        gg.hp = 0;
        Engine.Frames(20);
        Assert.Equal(0, Count("bullet1"));
    }

    [Fact]
    public void A_bullet_flies_drifting_hits_the_first_enemy_its_ray_meets_and_leaves_its_explosion()
    {
        enemy1_s enemy = null;
        Mission("scene1", () => enemy = Target(new Vector3(-1, 0, 10)));
        MouseAt(640, 360);
        // The volley of step 7 leaves z 2 at 0.5 a step; its ray, from 5 to 3 behind it, meets
        // the enemy's sphere (z 8 to 12) once the bullet is past z 11.
        Engine.Frames(25);
        // Level 1 fires power 5, and the enemy's large hp keeps it alive, so the hit reads as a
        // drop of exactly 5.
        Assert.Equal(100000, enemy.hp);
        // The bullet furthest along z is the one about to meet the enemy.
        var bullet = GameObject.FindGameObjectsWithTag("bullet1").OrderBy(b => b.transform.position.z).Last();
        Engine.Frame();
        Assert.Equal(100000 - 5, enemy.hp);
        // A destroyed Unity object converts to false, so this checks the bullet was removed on the
        // hit.
        Assert.False(bullet);
        Assert.Equal(1, Count("bullet_exp"));

        // Side bullets drift by their side value; past z 18 a bullet goes without an explosion.
        Engine.Reset();
        // Stored 3 is weapon level 4: three bullet3 shots with sides -0.05, 0 and 0.05.
        PlayerPrefs.SetInt("svi_weapon", 3);
        Mission();
        MouseAt(640, 360);
        Engine.Frames(7);
        var left = GameObject.FindGameObjectsWithTag("bullet3").OrderBy(b => b.transform.position.x).First();
        Engine.Frames(4);
        // Four steps at 0.5 carry the bullet from z 2 to z 4, while its side value has pushed it
        // out to x -0.7.
        Assert.Equal(new Vector3(-0.7f, 0, 4), left.transform.position);
        // 28 more steps bring it to z 4 + 28 × 0.5 = 18, the last place it still exists.
        Engine.Frames(28);
        Assert.True(left);
        Engine.Frame();
        Assert.False(left);
        Assert.Equal(0, Count("bullet_exp"));
    }

    [Fact]
    public void The_right_button_fires_a_fan_of_rockets_when_ready_then_reloads_for_1000_steps()
    {
        // Missile level 2 gives the fan of three rockets checked below.
        PlayerPrefs.SetInt("svi_missile", 2);
        Mission();
        // Setting power on the prefab means every rocket cloned from it carries 50.
        gg.rocket.GetComponent<rocket_s>().power = 50;
        MouseAt(640, 360);
        Engine.Frame();
        Input.SetMouseButton(1, true);
        Engine.Frame();
        Input.SetMouseButton(1, false);
        var angles = GameObject.FindGameObjectsWithTag("rocket").Select(r => r.GetComponent<rocket_s>().angle).OrderBy(a => a);
        // The fan is spaced 10 degrees apart: -13.5, -3.5 and 6.5.
        Assert.Equal(new[] { -13.5f, -3.5f, 6.5f }, angles);
        Assert.Equal(1000f, gg.rocket_rel);
        Engine.Frame();
        Input.SetMouseButton(1, true);
        Engine.Frame();
        Input.SetMouseButton(1, false);
        // A second press one frame later launches nothing while the reload runs.
        Assert.Equal(3, Count("rocket"));
        Engine.Frames(998);
        // 1 + 1 + 998 frames since the launch bring the 1000-step reload to exactly 0.
        Assert.Equal(0f, gg.rocket_rel);

        // A wreck launches nothing.
        gg.hp = 0;
        int flying = Count("rocket");
        Input.SetMouseButton(1, true);
        Engine.Frame();
        Input.SetMouseButton(1, false);
        Assert.Equal(flying, Count("rocket"));
    }

    [Fact]
    public void A_rocket_leaves_straight_then_homes_on_an_enemy_and_explodes_on_it()
    {
        Mission("scene1", () => Target(new Vector3(12, 0, 6)));
        var rocket = UnityEngine.Object.Instantiate(gg.rocket, Vector3.zero, Quaternion.identity).GetComponent<rocket_s>();
        rocket.power = 50;
        var enemy = GameObject.FindGameObjectsWithTag("tag_enemy").Single().GetComponent<enemy1_s>();
        // For the first 29 steps the rocket keeps its launch line: x stays 0 and heading stays 0
        // degrees, though the enemy sits off to the side at x 12.
        Engine.Frames(29);
        Assert.Equal(0f, rocket.transform.position.x, 3);
        Assert.Equal(0f, rocket.transform.eulerAngles.y, 3);
        // Homing is then given up to 200 frames; the loop stops as soon as the rocket is
        // destroyed.
        for (int i = 0; i < 200 && rocket; i++) Engine.Frame();
        Assert.False(rocket);
        // The hit takes the rocket's power of 50 from the enemy.
        Assert.Equal(100000 - 50, enemy.hp);
        Assert.Equal(1, Count("rocket_exp"));

        // The first ray starts inside gg, which does not hide an enemy within its reach.
        var near = Target(gg.transform.position + new Vector3(0, 0, 3.5f), 100000, "near");
        // Launched from gg's own position, 3.5 short of the near enemy, it must hit on its first
        // step.
        rocket = UnityEngine.Object.Instantiate(gg.rocket, gg.transform.position, Quaternion.identity).GetComponent<rocket_s>();
        rocket.power = 50;
        Engine.Frame();
        Assert.False(rocket);
        Assert.Equal(100000 - 50, near.hp);
    }

    [Fact]
    public void With_no_enemy_left_a_rocket_flies_on()
    {
        Mission();
        var rocket = UnityEngine.Object.Instantiate(gg.rocket, Vector3.zero, Quaternion.identity);
        Engine.Frames(60);
        float z = rocket.transform.position.z;
        Engine.Frames(10);
        // Once flying freely the rocket covers about 0.3 along z each step, so 10 steps give 2.9
        // to 3.1.
        Assert.InRange(rocket.transform.position.z - z, 2.9f, 3.1f);
    }

    [Fact]
    public void The_electro_bonus_fires_a_shot_every_21_steps_for_500_steps()
    {
        PlayerPrefs.SetInt("sound", 1);
        Mission();
        MouseAt(640, 360);
        Engine.Frame();
        gg.set_electro();
        // The first shot comes on step 21 after the bonus starts, so 20 frames show none.
        Engine.Frames(20);
        Assert.Equal(0, Count("electro"));
        Engine.Frame();
        Assert.Equal(1, Count("electro"));
        Engine.Frames(500);
        // The bonus runs 500 steps and 23 × 21 = 483 fits inside them while 24 × 21 = 504 does
        // not, so exactly 23 shots sound.
        Assert.Equal(23, Count("sound_electro"));
        Assert.Equal(0, gg.electro_bonus);
    }

    [Theory]
    [InlineData(6)]
    [InlineData(50)]
    public void An_electro_shot_strikes_the_five_nearest_enemies_draws_bolts_and_explodes(int enemies)
    {
        Mission("scene1", () =>
        {
            // The first six enemies stand at growing distance from the shot at z 2; the rest stand
            // at x 20 or beyond, further off than all five nearest; speed 0 keeps every one in
            // place.
            for (int i = 0; i < enemies; i++) Target(i < 6 ? new Vector3(i * 3, 0, 8 + i) : new Vector3(20, 0, i - 20), 100000, "enemy" + i).speed = 0;
        });
        // Power set on the prefab so the cloned shot carries it; 1000 leaves an unmistakable hp
        // drop.
        gg.electro.GetComponent<electro_s>().power = 1000;
        var shot = UnityEngine.Object.Instantiate(gg.electro, new Vector3(0, 0, 2), Quaternion.identity);
        Engine.Frames(30);
        Assert.False(shot);
        // Each enemy is found again by the name of its explosion, which comes from the name given
        // to Target.
        var hp = Enumerable.Range(0, enemies).Select(i => GameObject.FindGameObjectsWithTag("tag_enemy").Single(e => e.GetComponent<enemy1_s>().exp.name == "enemy" + i + "_exp").GetComponent<enemy1_s>().hp).ToList();
        Assert.All(hp.Take(5), h => Assert.True(h < 100000));
        // Enemy 5 and every later one keep full hp, so only five are struck even when 50 are
        // present.
        Assert.All(hp.Skip(5), h => Assert.Equal(100000, h));
        Assert.Equal(1, Count("electro_exp"));
    }

    [Fact]
    public void A_bolt_is_scaled_to_its_enemy_and_fades_out_in_about_20_steps()
    {
        enemy1_s enemy = null;
        Mission("scene1", () => (enemy = Target(new Vector3(0, 0, 12))).speed = 0);
        var shot = UnityEngine.Object.Instantiate(gg.electro, new Vector3(0, 0, 2), Quaternion.identity);
        GameObject bolt = null;
        // The bolt appears some steps after the shot is made, so it is polled for up to 30 frames.
        for (int i = 0; i < 30 && bolt == null; i++) { Engine.Frame(); bolt = GameObject.Find("lighting(Clone)"); }
        Vector3 toEnemy = enemy.transform.position - bolt.transform.position;
        // The bolt is stretched to 0.2 of the distance along its length and 0.1 of it across: an
        // enemy 10 away gives z scale 2 and x scale 1.
        Assert.Equal(toEnemy.magnitude * 0.2f, bolt.transform.localScale.z, 1);
        Assert.Equal(toEnemy.magnitude * 0.1f, bolt.transform.localScale.x, 1);
        // A dot product above 0.99 means the bolt points along the line to the enemy.
        Assert.True(Vector3.Dot(bolt.transform.forward, toEnemy.normalized) > 0.99f);
        Engine.Frames(19);
        Assert.True(bolt);
        // Still there after 19 more frames and gone after 21, so it lasts about 20 steps.
        Engine.Frames(2);
        Assert.False(bolt);
    }

    [Fact]
    public void The_laser_shows_while_its_count_runs_and_hits_a_touching_enemy_once_a_cycle()
    {
        // Stored 2 is weapon level 3; the laser's damage is checked in units of 9 below.
        PlayerPrefs.SetInt("svi_weapon", 2);
        PlayerPrefs.SetInt("sound", 1);
        enemy1_s enemy = null;
        Mission("scene1", () => enemy = Target(new Vector3(0, 0, 8)));
        enemy.speed = 0;
        MouseAt(640, 360);
        Engine.Frame();
        // Before the bonus the laser object is hidden.
        Assert.False(gg.laser_obj.activeSelf);
        gg.set_laser();
        Engine.Frames(120);
        Assert.True(gg.laser_obj.activeSelf);
        int dealt = 100000 - enemy.hp;
        // Damage comes only in whole hits of 9, one a cycle, and 120 steps hold between 20 and 40
        // of them.
        Assert.Equal(0, dealt % 9);
        Assert.InRange(dealt / 9, 20, 40);
        Assert.Equal(3, Count("sound_laser"));
        // The texture has scrolled along x while the beam showed.
        Assert.NotEqual(0f, gg.laser_obj.GetComponent<Renderer>().material.mainTextureOffset.x);
        // 120 + 381 = 501 frames after the bonus began, the laser is hidden again.
        Engine.Frames(381);
        Assert.False(gg.laser_obj.activeSelf);
    }
}
