// The ten enemy kinds and their shots, each spawned as a copy of its prefab into a
// mission scene holding gg.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests : MissionTest
{
    /// <summary>
    /// hp is the expected value after one 2.5 hit, exp names the prefab field whose copy marks the
    /// death, and risen is the number of frames to wait before the hit.
    /// </summary>
    [Theory]
    [InlineData(typeof(enemy1_s), 97f, "exp", 0)]
    [InlineData(typeof(enemy2_s), 97.5f, "end_exp", 0)]
    [InlineData(typeof(enemy4_s), 97f, "exp", 0)]
    [InlineData(typeof(enemy5_s), 97f, "exp", 400)]
    [InlineData(typeof(enemy6_s), 97.5f, "exp", 0)]
    [InlineData(typeof(enemy7_s), 97.5f, "exp", 0)]
    [InlineData(typeof(enemy8_s), 97.5f, "exp", 0)]
    [InlineData(typeof(enemy9_s), 97.5f, "exp", 0)]
    [InlineData(typeof(enemy10_s), 97.5f, "exp", 0)]
    public void A_hit_blanks_the_texture_for_two_steps_and_lowers_hp_and_at_zero_the_enemy_explodes(Type type, float hp, string exp, int risen)
    {
        Quiet();
        // Taking the component as MonoBehaviour lets one test drive every kind through SendMessage
        // and reflection.
        var enemy = (MonoBehaviour)UnityEngine.Object.Instantiate(Kind(type), new Vector3(4, 0, 10), Quaternion.identity).GetComponent(type);
        // enemy5 keeps its texture and life below ground until its step 400.
        Engine.Frames(1 + risen);
        // SendMessage calls set_damage by name, as another script would.
        enemy.SendMessage("set_damage", 2.5f);
        Assert.Null(Texture(enemy));
        // Convert.ToSingle reads the boxed hp whatever numeric type the field has.
        Assert.Equal(hp, Convert.ToSingle(type.GetField("hp").GetValue(enemy)));
        // The hit frame and the one after draw no texture; the shared Skin is back on the frame
        // that follows.
        Engine.Frame();
        Assert.Null(Texture(enemy));
        Engine.Frame();
        Assert.Same(Skin, Texture(enemy));
        enemy.SendMessage("set_damage", 200f);
        // Allows up to 500 frames for the death and ends early once the enemy is destroyed.
        for (int i = 0; i < 500 && enemy; i++) Engine.Frame();
        Assert.False(enemy);
        // Copies of a kind's prefab fields carry the tag made of the kind's name, a dot and the
        // field name, so exactly one copy of exp must exist.
        Assert.Equal(1, Count(type.Name + "." + exp));
    }

    /// <summary>
    /// steps is the frame count after spawning by which each kind's first sound is due.
    /// </summary>
    [Theory]
    [InlineData(typeof(enemy4_s), "sound_shot", 100)]
    [InlineData(typeof(enemy5_s), "sound_rush", 650)]
    [InlineData(typeof(enemy7_s), "sound_shot", 110)]
    [InlineData(typeof(enemy9_s), "sound_laser", 10)]
    public void Sounds_spawn_only_while_sound_is_on_as_update_sound_last_read_it(Type type, string sound, int steps)
    {
        Quiet();
        // Two copies labelled quiet and loud, so their sounds are told apart by tag.
        UnityEngine.Object.Instantiate(Kind(type, "quiet"), new Vector3(6, 0, 15), Quaternion.identity);
        var loud = UnityEngine.Object.Instantiate(Kind(type, "loud"), new Vector3(-6, 0, 15), Quaternion.identity);
        Engine.Frame();
        // Turning sound on in the prefs changes nothing by itself; only loud is sent update_sound
        // and rereads it.
        PlayerPrefs.SetInt("sound", 1);
        loud.SendMessage("update_sound");
        // 1 + (steps - 1) = steps frames in total.
        Engine.Frames(steps - 1);
        Assert.Equal(0, Count("quiet." + sound));
        Assert.Equal(1, Count("loud." + sound));
    }

    [Fact]
    public void Enemy1_weaves_down_banking_fires_every_200_steps_and_leaves_silently()
    {
        PlayerPrefs.SetInt("sound", 1);
        // The second argument is the 0.05 by which z falls each step in the loop below.
        var enemy = Spawn<enemy1_s>(new Vector3(2, 0, 10), 0.05f);
        Engine.Frame();
        // The object's name reads enemy3 after its first step.
        Assert.Equal("enemy3", enemy.name);
        for (int i = 1; i < 420; i++)
        {
            Engine.Frame();
            // x stays within one unit of the spawn x of 2 while it weaves.
            Assert.InRange(enemy.transform.position.x, 1f, 3f);
            // After i + 1 frames z = 10 - 0.05 (i + 1); for example, 0 at i = 199.
            Assert.Equal(10 - 0.05f * (i + 1), enemy.transform.position.z, 2);
            if (i == 50) Assert.Equal(0, Made<enemy1_s>("bullet"));
            // i = 199 is frame 200, when the first shot is out; the second follows by frame 420.
            if (i == 199) Assert.Equal(1, Made<enemy1_s>("bullet"));
        }
        // Banking shows as a non-zero z angle.
        Assert.NotEqual(0f, enemy.transform.eulerAngles.z);
        Assert.Equal(2, Made<enemy1_s>("bullet"));
        // At z 10 - 0.05 × 420 = -11, speed 1 carries it 20 more units in 20 frames and out of
        // play, with no exp and no sound_exp.
        enemy.speed = 1;
        Engine.Frames(20);
        Assert.False(enemy);
        Assert.Equal(0, Made<enemy1_s>("exp") + Made<enemy1_s>("sound_exp"));

        // A second copy, labelled other, checks that set_no_sound keeps the death sound away while
        // the exp still spawns.
        enemy = Spawn<enemy1_s>(Kind(typeof(enemy1_s), "other"), new Vector3(0, 0, 10));
        Engine.Frame();
        enemy.set_no_sound();
        enemy.set_damage(500);
        Engine.Frame();
        Assert.Equal(1, Count("other.exp"));
        Assert.Equal(0, Count("other.sound_exp"));
    }

    [Fact]
    public void Enemy2_walks_to_a_point_then_attacks_firing_twice_a_loop_of_its_attack_clip()
    {
        PlayerPrefs.SetInt("sound", 1);
        var enemy = Spawn<enemy2_s>(new Vector3(0, 0.57f, 20));
        var anim = enemy.mesh.GetComponent<Animation>();
        // Setting the attack clip's length to 2 makes the phase below the clip time divided by 2.
        enemy.anim_attack.length = 2;
        Assert.True(enemy.transform.position.z > 19);
        int shots = 0;
        // lowest tracks the least z reached, to show it walked in below 9.
        float lowest = 20;
        for (int i = 0; i < 1000; i++)
        {
            Engine.Frame();
            lowest = Math.Min(lowest, enemy.transform.position.z);
            // Frames that add no bullet are skipped; Made counts every bullet so far.
            if (Made<enemy2_s>("bullet") == shots) continue;
            shots = Made<enemy2_s>("bullet");
            Assert.True(anim.IsPlaying("anim_attack"));
            // Phase in the attack loop: clip time less 0.02, divided by the length 2 and wrapped
            // into 0 to 1. Each shot must fall just after 0.4 or just after 0.55, which makes two
            // per loop.
            float loop = (anim["anim_attack"].time - 0.02f) / 2 % 1;
            Assert.True(loop > 0.4f && loop < 0.45f || loop > 0.55f && loop < 0.6f, loop.ToString());
        }
        // Over 1000 frames there are at least 6 and at most 40 shots, each with one sound_shot.
        Assert.InRange(shots, 6, 40);
        Assert.Equal(shots, Made<enemy2_s>("sound_shot"));
        Assert.True(lowest < 9);
        enemy.set_damage(500);
        Engine.Frame();
        // Its death shakes with more than 0.45 and spawns one end_exp.
        Assert.True(Get<float>(gg, "quake_power") > 0.45f);
        Assert.Equal(1, Made<enemy2_s>("end_exp"));
    }

    [Fact]
    public void Enemy2_bullet_aims_once_hits_gg_and_goes_out_of_bounds_or_on_del()
    {
        var bullet = Spawn<enemy2_bullet_s>(new Vector3(6, 0, 8), 0.2f, "tag_bullet");
        Engine.Frame();
        var heading = bullet.transform.forward;
        // After one frame it heads at the origin: from (6, 0, 8) that is along (-6, 0, -8), a
        // distance of 10, or about 50 steps at 0.2.
        Assert.True(Vector3.Dot(heading, new Vector3(-6, 0, -8).normalized) > 0.999f);
        for (int i = 0; i < 100 && bullet; i++) Engine.Frame();
        Assert.False(bullet);
        // 9.5 is 2 × 5 less 5%, the cost of a 5 hit at armor 0 by the rule GgItemTests checks.
        Assert.Equal(100 - 9.5f, gg.hp, 3);
        Assert.Equal(1, Made<enemy2_bullet_s>("bullet_exp"));

        // From z -20 at speed -0.5 it lasts 6 frames, and the 7th removes it.
        var away = Spawn<enemy2_bullet_s>(Kind(typeof(enemy2_bullet_s), "away"), new Vector3(0, 0, -20), -0.5f);
        Engine.Frames(6);
        Assert.True(away);
        Engine.Frame();
        Assert.False(away);
        var deleted = Spawn<enemy2_bullet_s>(Kind(typeof(enemy2_bullet_s), "deleted"), new Vector3(10, 0, 10));
        Engine.Frame();
        // del removes it within the next frame.
        deleted.SendMessage("del");
        Engine.Frame();
        Assert.False(deleted);

        // An enemy2 standing on gg fires a shot that touches gg in the step it spawns, before
        // its Start: that contact does no harm and the shot flies on.
        var caster = Spawn<enemy2_s>(Kind(typeof(enemy2_s), "caster"), gg.transform.position);
        // The caster's shot prefab is tagged point_blank so the shot can be found.
        caster.bullet = Kind(typeof(enemy2_bullet_s), "point_blank", "point_blank");
        caster.bullet.GetComponent<enemy2_bullet_s>().speed = 0.2f;
        // The private mode is set to 2 so the caster fires from gg's own position.
        Set(caster, "mode", 2);
        float hp = gg.hp;
        // Waits up to 60 frames for the first shot.
        for (int i = 0; i < 60 && Count("point_blank") == 0; i++) Engine.Frame();
        var shot = GameObject.FindGameObjectsWithTag("point_blank").Single();
        var from = shot.transform.position;
        Engine.Frames(5);
        Assert.True(shot);
        Assert.Equal(hp, gg.hp);
        // 5 frames at 0.2 cover 1 unit, so the shot flew on unhindered and gg lost nothing.
        Assert.Equal(1f, Vector3.Distance(from, shot.transform.position), 3);
    }

    [Fact]
    public void Enemy3_bullet_faces_gg_flickers_and_hits_gg()
    {
        PlayerPrefs.SetInt("sound", 1);
        // Sound on, at (-5, 0, 10), speed 0.3: about 11.2 units to the origin, some 37 steps.
        var bullet = Spawn<enemy3_bullet_s>(new Vector3(-5, 0, 10), 0.3f, "tag_bullet");
        Engine.Frame();
        // The sound_shot comes from the bullet itself in its first frame.
        Assert.Equal(1, Made<enemy3_bullet_s>("sound_shot"));
        // Its mesh scale x flickers between 0.6 and 1.
        Assert.InRange(bullet.mesh.transform.localScale.x, 0.6f, 1f);
        for (int i = 0; i < 100 && bullet; i++) Engine.Frame();
        Assert.False(bullet);
        Assert.Equal(100 - 9.5f, gg.hp, 3);
        Assert.Equal(1, Made<enemy3_bullet_s>("bullet_exp"));
    }

    [Fact]
    public void Enemy4_rings_at_100_charges_and_at_800_rings_again_and_blows_up_near_gg()
    {
        var enemy = Spawn<enemy4_s>(new Vector3(3, 2, 6));
        Engine.Frames(99);
        Assert.Equal(0, Made<enemy4_s>("bullet"));
        // Frame 100 fires a ring of ten.
        Engine.Frame();
        var ring = GameObject.FindGameObjectsWithTag("enemy4_s.bullet");
        Assert.Equal(10, ring.Length);
        // Each ring bullet sits at height 0, not at the enemy's 2.
        Assert.All(ring, b => Assert.Equal(0f, b.transform.position.y));
        // Rounded and sorted, the headings must be 0, 36, ..., 324: ten shots 360 / 10 apart.
        Assert.Equal(Enumerable.Range(0, 10).Select(i => i * 36f), ring.Select(b => (float)Math.Round(b.transform.eulerAngles.y)).OrderBy(y => y));
        Engine.Frames(10);
        // By frame 110 the charge shows: eff emits and Idle 01 plays at speed 1.5.
        Assert.True(enemy.eff.GetComponent<ParticleEmitter>().emit);
        Assert.Equal(1.5f, enemy.mesh.GetComponent<Animation>()["Idle 01"].speed, 3);
        Engine.Frames(690);
        // By frame 800 a second ring makes 20 bullets, the enemy is gone with one exp and one
        // attack_obj, and gg has lost 38 hp in all.
        Assert.Equal(20, Made<enemy4_s>("bullet"));
        Assert.False(enemy);
        Assert.Equal(1, Made<enemy4_s>("exp"));
        Assert.Equal(1, Made<enemy4_s>("attack_obj"));
        Assert.Equal(100 - 38f, gg.hp, 3);
    }

    [Fact]
    public void Enemy5_waits_below_rises_winds_up_and_rushes_through_gg_once()
    {
        var enemy = Spawn<enemy5_s>(new Vector3(0, 0, 15));
        // For 400 frames it waits at y -6.3 untagged; by frame 450 it carries tag_enemy.
        Engine.Frames(400);
        Assert.Equal(-6.3f, enemy.transform.position.y, 3);
        Assert.Equal("Untagged", enemy.tag);
        Engine.Frames(50);
        Assert.Equal("tag_enemy", enemy.tag);
        Engine.Frames(60);
        // At frame 510 it has risen 99 steps of 0.06: -6.3 + 5.94 = -0.36.
        Assert.Equal(-6.3f + 99 * 0.06f, enemy.transform.position.y, 3);
        Engine.Frames(130);
        // Precision 1 accepts a dot product within 0.05 of 1, so by frame 640 forward lies along
        // +z.
        Assert.Equal(0f, Vector3.Dot(enemy.transform.forward, Vector3.forward) - 1, 1);
        Engine.Frames(105);
        // By frame 745 one contact has cost gg 19 and the enemy is past z -10; frame 750 removes
        // it.
        Assert.Equal(100 - 19f, gg.hp, 3);
        Assert.True(enemy.transform.position.z < -10);
        Engine.Frames(5);
        Assert.False(enemy);
    }

    [Fact]
    public void Enemy6_walks_in_turns_fires_two_rings_and_walks_out()
    {
        PlayerPrefs.SetInt("sound", 1);
        var enemy = Spawn<enemy6_s>(new Vector3(0, 0, 5));
        Engine.Frame();
        // Its first frame moves it from z 5 to -22.9.
        Assert.Equal(-22.9f, enemy.transform.position.z, 3);
        Assert.True(enemy.mesh_textured.GetComponent<Renderer>().enabled);
        // After 369 frames the first ring of ten is out; by frame 439 the second ring and two
        // sound_bullet copies are out, and it has turned to y 180.
        Engine.Frames(368);
        Assert.Equal(0, Made<enemy6_s>("bullet"));
        Engine.Frame();
        Assert.Equal(10, Made<enemy6_s>("bullet"));
        Assert.True(enemy.eff2.GetComponent<ParticleEmitter>().emit);
        Engine.Frames(70);
        Assert.Equal(20, Made<enemy6_s>("bullet"));
        Assert.Equal(2, Made<enemy6_s>("sound_bullet"));
        Assert.Equal(180f, enemy.transform.eulerAngles.y, 0);
        Engine.Frames(400);
        // It walks out by frame 839 without exploding.
        Assert.False(enemy);
        Assert.Equal(0, Made<enemy6_s>("exp"));
    }

    [Fact]
    public void Enemy6_bullet_flies_level_with_gg_hits_it_takes_a_speed_and_goes()
    {
        var bullet = Spawn<enemy6_bullet_s>(new Vector3(0, 3, 6), 0.3f, "tag_bullet");
        // Facing -z from height 3 at speed 0.3.
        bullet.transform.rotation = Quaternion.Euler(0, 180, 0);
        Engine.Frame();
        // One frame drops it to height 0.
        Assert.Equal(0f, bullet.transform.position.y);
        // From z 6 at 0.3 it reaches the origin in about 20 steps, and 40 frames allow for that.
        for (int i = 0; i < 40 && bullet; i++) Engine.Frame();
        Assert.False(bullet);
        Assert.Equal(100 - 9.5f, gg.hp, 3);

        var still = Spawn<enemy6_bullet_s>(Kind(typeof(enemy6_bullet_s), "still"), new Vector3(10, 0, 0), 1);
        // still faces +x at speed 1.
        still.transform.rotation = Quaternion.Euler(0, 90, 0);
        Engine.Frame();
        still.SendMessage("set_speed", 0f);
        Engine.Frames(5);
        // 10 plus one step at speed 1 is 11, and speed 0 holds it there for 5 frames.
        Assert.Equal(11f, still.transform.position.x, 3);
        // Called directly this time; speed 3 takes it out within 5 frames.
        still.set_speed(3);
        Engine.Frames(5);
        Assert.False(still);
    }

    [Fact]
    public void Enemy7_spirals_and_after_step_100_fires_bursts_of_three_along_its_heading()
    {
        var prefab = Kind(typeof(enemy7_s));
        Quiet();
        // The shot prefab is an enemy6 bullet tagged shot, whose speed and heading are read as
        // each shot appears.
        prefab.GetComponent<enemy7_s>().bullet = Kind(typeof(enemy6_bullet_s), "shot", "shot");
        var enemy = Spawn<enemy7_s>(prefab, new Vector3(0, 0, 15));
        var shots = new System.Collections.Generic.HashSet<GameObject>();
        for (int i = 1; i <= 170; i++)
        {
            Engine.Frame();
            // HashSet.Add is true only for an unseen object, so each shot is checked once, in the
            // frame it appears.
            foreach (var shot in GameObject.FindGameObjectsWithTag("shot").Where(shots.Add))
            {
                Assert.Equal(0.6f, shot.GetComponent<enemy6_bullet_s>().speed);
                // Each shot leaves along the enemy's yaw at that frame, within 0.05 degrees.
                Assert.Equal(enemy.transform.eulerAngles.y, shot.transform.eulerAngles.y, 1);
            }
            // At frame 110 one shot is out and the yaw rounds to 220.
            if (i == 110) Assert.Equal((1, 220f), (shots.Count, (float)Math.Round(enemy.transform.eulerAngles.y)));
            // Frame 169 has three shots and frame 170 a fourth.
            if (i == 169) Assert.Equal(3, shots.Count);
        }
        Assert.Equal(4, shots.Count);
        Engine.Frames(500);
        Assert.False(enemy);
    }

    [Fact]
    public void Enemy8_faces_gg_and_swings_at_it_within_7_then_idles_when_out_of_range()
    {
        var enemy = Spawn<enemy8_s>(new Vector3(0, 0, 15));
        var anim = enemy.mesh.GetComponent<Animation>();
        // At distance 15 it idles facing 180, toward the origin, and gg keeps 100 hp.
        Engine.Frames(50);
        Assert.True(anim.IsPlaying("anim_idle"));
        Assert.Equal(180f, enemy.transform.eulerAngles.y, 0);
        Assert.Equal(100f, gg.hp);
        // Moved to distance 5, inside 7, it swings and gg loses hp.
        enemy.transform.position = new Vector3(0, 0, 5);
        Engine.Frames(50);
        Assert.True(anim.IsPlaying("anim_attack"));
        Assert.True(gg.hp < 100);
        // Back at 15 it returns to idle within 30 frames, and the next 30 frames cost gg nothing.
        enemy.transform.position = new Vector3(0, 0, 15);
        Engine.Frames(30);
        Assert.True(anim.IsPlaying("anim_idle"));
        float hp = gg.hp;
        Engine.Frames(30);
        Assert.Equal(hp, gg.hp);
    }

    [Fact]
    public void Enemy9_sweeps_away_from_its_side_and_its_laser_hurts_gg_only_while_shown()
    {
        PlayerPrefs.SetInt("sound", 1);
        var prefab = Kind(typeof(enemy9_s));
        var laser = prefab.GetComponent<enemy9_s>().laser_mesh;
        // Centred 10 back along local z with a trigger box 20 long, the laser reaches from the
        // enemy to 20 units along its -z.
        laser.transform.localPosition = new Vector3(0, 0, -10);
        var box = laser.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.size = new Vector3(2, 2, 20);
        laser.AddComponent<enemy9_laser_s>();
        Quiet();
        var enemy = Spawn<enemy9_s>(prefab, new Vector3(-5, 0, 20));
        // Through frame 49 the mesh is hidden and gg is unhurt, though the laser sound has already
        // spawned.
        Engine.Frames(49);
        Assert.False(enemy.laser_mesh.GetComponent<Renderer>().enabled);
        Assert.Equal(100f, gg.hp);
        Assert.Equal(1, Made<enemy9_s>("sound_laser"));
        // By frame 60 the laser is shown and has hurt gg; x has gone from -5 to 1, 0.1 a step.
        Engine.Frames(11);
        Assert.True(enemy.laser_mesh.GetComponent<Renderer>().enabled);
        Assert.True(gg.hp < 100);
        Assert.Equal(1f, enemy.transform.position.x, 3);
        // At 0.1 a step, -5 + 0.1 × 349 = 29.9 at frame 349; frame 350 reads 29.8, so the sweep
        // has turned back.
        Engine.Frames(289);
        Assert.NotEqual(Vector2.zero, enemy.laser_mesh.GetComponent<Renderer>().material.mainTextureOffset);
        Assert.Equal(29.9f, enemy.transform.position.x, 2);
        Engine.Frame();
        Assert.Equal(29.8f, enemy.transform.position.x, 2);
        // Still present at frame 425 and gone by 435.
        Engine.Frames(75);
        Assert.True(enemy);
        Engine.Frames(10);
        Assert.False(enemy);
    }

    [Fact]
    public void Enemy10_grows_a_following_chain_fires_rings_and_loses_a_segment_a_life()
    {
        // Parts are tagged part; hp 50 is the head's own.
        var part = Kind(typeof(enemy10_part_s), "part", "part");
        var prefab = Kind(typeof(enemy10_s));
        prefab.GetComponent<enemy10_s>().part = part;
        prefab.GetComponent<enemy10_s>().hp = 50;
        Quiet();
        var head = Spawn<enemy10_s>(prefab, new Vector3(12, 0, 10));
        // Four parts by frame 99 and no bullet; frame 100 fires a ring of ten.
        Engine.Frames(99);
        Assert.Equal(4, Count("part"));
        Assert.Equal(0, Made<enemy10_s>("bullet"));
        Engine.Frame();
        Assert.Equal(10, Made<enemy10_s>("bullet"));
        // By frame 350 the chain has 15 parts, each within 45 (15 × 3) of the head.
        Engine.Frames(250);
        var parts = GameObject.FindGameObjectsWithTag("part");
        Assert.Equal(15, parts.Length);
        Assert.All(parts, p => Assert.True(Vector3.Distance(p.transform.position, head.transform.position) < 15 * 3));
        // Damage on a part removes that part within two frames.
        parts.Last().SendMessage("set_damage", 100f);
        Engine.Frames(2);
        Assert.Equal(14, Count("part"));
        // Damage on the head also takes a part, and the head's hp stays 50.
        head.set_damage(100);
        Engine.Frames(2);
        Assert.Equal(13, Count("part"));
        Assert.Equal(50f, head.hp);
        // No part grows back in the next 60 frames.
        Engine.Frames(60);
        Assert.Equal(13, Count("part"));
        // Set onto gg, the head costs gg one 9.5 hit and loses a part.
        head.transform.position = gg.transform.position;
        Engine.Frames(20);
        Assert.Equal(12, Count("part"));
        Assert.Equal(100 - 9.5f, gg.hp, 3);
        // Twelve hits take the twelve parts left; the head survives them, and the thirteenth hit
        // kills it.
        for (int i = 0; i < 12; i++) { head.set_damage(100); Engine.Frames(2); }
        Assert.True(head);
        head.set_damage(100);
        Engine.Frames(2);
        Assert.False(head);
    }

    [Fact]
    public void Enemy10_swings_for_300_steps_then_heads_for_each_side_in_turn()
    {
        var prefab = Kind(typeof(enemy10_s));
        prefab.GetComponent<enemy10_s>().part = Kind(typeof(enemy10_part_s), "part", "part");
        Quiet();
        var head = Spawn<enemy10_s>(prefab, new Vector3(0, 0, 10));
        // hp 1e6 keeps it alive through the run.
        head.hp = 1e6f;
        // 300 frames of swinging, then the first 200-frame leg reaches x below -4 and the next x
        // above 4.
        Engine.Frames(300);
        Engine.Frames(200);
        Assert.True(head.transform.position.x < -4);
        Engine.Frames(200);
        Assert.True(head.transform.position.x > 4);
    }
}
