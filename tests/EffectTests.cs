// Explosions and debris, the red explosion, sound objects, bubbles and moving scenery.
using System.Linq;
using UnityEngine;
using Xunit;

public class EffectTests : MissionTest
{
    /// <summary>
    /// Builds a prefab named and tagged name, with a child flame that carries a ParticleEmitter,
    /// and hands that child to the piece script T through its public my_flame field. The field is
    /// found by reflection on typeof(T), so any script with that public field fits; GetField gives
    /// null for a missing field and SetValue then throws.
    /// </summary>
    static GameObject Piece<T>(string name) where T : MonoBehaviour
    {
        var piece = Prefab(name);
        var flame = Child(piece, "flame");
        flame.AddComponent<ParticleEmitter>();
        typeof(T).GetField("my_flame").SetValue(piece.AddComponent<T>(), flame);
        return piece;
    }

    /// <summary>
    /// Each name in the loop is both the child's name and the exp_s field that stores it, so the
    /// strings must match exp_s's public fields exactly. The piece and line prefabs are hung on the
    /// script too, and the test below counts their copies after one frame.
    /// </summary>
    static GameObject Explosion()
    {
        var exp = Prefab("exp");
        var s = exp.AddComponent<exp_s>();
        foreach (var f in new[] { "ring1", "ring2", "sphere1", "sphere2" })
        {
            var part = Child(exp, f);
            part.AddComponent<Renderer>();
            typeof(exp_s).GetField(f).SetValue(s, part);
        }
        s.piece = Piece<burned_piece_s>("piece");
        s.line_ef = Prefab("line");
        // my_plane is set first because the next line reads it back to add the Renderer whose tint
        // the streak test reads.
        s.line_ef.AddComponent<exp_line_s>().my_plane = Child(s.line_ef, "plane");
        s.line_ef.GetComponent<exp_line_s>().my_plane.AddComponent<Renderer>();
        return exp;
    }

    [Fact]
    public void An_explosion_spawns_debris_and_streaks_then_spins_grows_and_fades_its_rings_and_spheres_until_step_212()
    {
        Load("scene1", () => { });
        var exp = UnityEngine.Object.Instantiate(Explosion(), new Vector3(1, 0, 2), Quaternion.identity).GetComponent<exp_s>();
        // One frame is enough for every spawn and for the first step of spin and growth checked
        // below.
        Engine.Frame();
        Assert.Equal(10, Count("piece"));
        Assert.Equal(10, Count("line"));
        Assert.Equal(new Vector3(5, 5, 1.3f), exp.ring1.transform.localScale);
        // eulerAngles stays within 0 to 360, so 350 is how a turn of -10 degrees about z reads,
        // the opposite way from ring1's 10.
        Assert.Equal(10f, exp.ring1.transform.eulerAngles.z, 3);
        Assert.Equal(350f, exp.ring2.transform.eulerAngles.z, 3);
        Assert.Equal(new Vector3(1.9f, 1.9f, 1.9f), exp.sphere2.transform.localScale);
        Engine.Frames(99);
        // After 100 frames (1 + 99) the fade has taken 0.017 a step from 0.6: 0.6 - 1.7 = -1.1,
        // and this raw number is the expected alpha.
        float alpha = 0.6f - 0.017f * 100;
        Assert.Equal(alpha, exp.ring2.GetComponent<Renderer>().material.GetColor("_TintColor").a, 3);
        Assert.Equal(alpha, exp.sphere2.GetComponent<Renderer>().material.GetColor("_TintColor").a, 3);
        // sphere1 is read on _Color, not _TintColor, and is expected at six times that value,
        // -6.6.
        Assert.Equal(alpha * 6, exp.sphere1.GetComponent<Renderer>().material.GetColor("_Color").a, 3);
        // 1 + 99 + 111 = 211 frames with the explosion still present; the 212th removes it.
        Engine.Frames(111);
        // A UnityEngine.Object converts to false once destroyed, so asserting on the reference
        // tests whether it still exists.
        Assert.True(exp);
        Engine.Frame();
        Assert.False(exp);
    }

    [Fact]
    public void A_streak_turns_and_scales_at_random_and_fades_out_in_34_steps()
    {
        Load("scene1", () => { });
        // Only line_ef is taken from the built explosion; the explosion itself is never
        // instantiated, so no debris or other streaks join the scene.
        var line = UnityEngine.Object.Instantiate(Explosion().GetComponent<exp_s>().line_ef, Vector3.zero, Quaternion.identity);
        Engine.Frame();
        // Scale and turn come from Random; the constructor seeds it with 1, yet only the range is
        // checked, so the assertion holds for any draw.
        Assert.InRange(line.transform.localScale.x, 1f, 3f);
        Assert.NotEqual(Vector3.zero, line.transform.eulerAngles);
        // After the first step the plane's tint alpha reads 0.97.
        Assert.Equal(0.97f, line.GetComponent<exp_line_s>().my_plane.GetComponent<Renderer>().material.GetColor("_TintColor").a, 3);
        // 1 + 32 = 33 frames alive, and the 34th removes the streak.
        Engine.Frames(32);
        Assert.True(line);
        Engine.Frame();
        Assert.False(line);
    }

    [Fact]
    public void The_haze_lowers_its_bump_from_5000_grows_and_takes_its_parent_after_50_steps()
    {
        GameObject holder = null, haze = null;
        Load("scene1", () =>
        {
            holder = new GameObject("holder");
            haze = Child(holder, "haze");
            haze.AddComponent<Renderer>();
            haze.AddComponent<exp_distort_s>();
        });
        Engine.Frames(10);
        // 5000 less 10 steps gives 4000, so the bump falls by 100 a step.
        Assert.Equal(4000f, haze.GetComponent<Renderer>().material.GetFloat("_BumpAmt"));
        Assert.Equal(14f, haze.transform.localScale.x, 3);
        // After 10 + 40 = 50 frames holder still exists; the 51st destroys it.
        Engine.Frames(40);
        Assert.True(holder);
        Engine.Frame();
        Assert.False(holder);
        // haze goes with holder because destroying a GameObject destroys its children.
        Assert.False(haze);
    }

    [Theory]
    [InlineData(typeof(burned_piece_s))]
    [InlineData(typeof(red_exp_piece_s))]
    public void A_piece_flies_an_arc_rests_on_the_ground_then_lets_its_flame_go(System.Type type)
    {
        Load("scene1", () => { });
        // Piece<T> needs its type at compile time, so the Theory's Type picks between the two
        // closed calls.
        var piece = UnityEngine.Object.Instantiate(type == typeof(burned_piece_s) ? Piece<burned_piece_s>("piece") : Piece<red_exp_piece_s>("piece"),
            new Vector3(0, 1, 0), Quaternion.identity);
        // flame is the only child Piece adds, hence index 0; the reference is kept so it can be
        // checked after the piece is gone.
        var flame = piece.transform.GetChild(0).gameObject;
        Engine.Frames(3);
        // Spawned at height 1, the piece is above that after 3 frames, so its arc starts upward.
        Assert.True(piece.transform.position.y > 1);
        // Removing the height leaves the horizontal offset from the spawn point at the origin;
        // more than 0.1 means the piece also moved sideways.
        Vector3 flat = piece.transform.position - new Vector3(0, piece.transform.position.y, 0);
        Assert.True(flat.magnitude > 0.1f);
        Engine.Frames(97);
        // By frame 100 it lies exactly at y 0.
        Assert.Equal(0f, piece.transform.position.y);
        Vector3 rest = piece.transform.position;
        // Runs at most 100 more frames and stops early once the piece is destroyed; while it
        // exists its position must equal the resting point exactly.
        for (int i = 0; i < 100 && piece; i++) { Engine.Frame(); if (piece) Assert.Equal(rest, piece.transform.position); }
        Assert.False(piece);
        // The flame outlives the piece: it is left at the scene root with emit off, and is removed
        // within 100 further frames.
        Assert.True(flame);
        Assert.Null(flame.transform.parent);
        Assert.False(flame.GetComponent<ParticleEmitter>().emit);
        Engine.Frames(100);
        Assert.False(flame);
    }

    [Fact]
    public void A_red_explosion_sounds_shakes_gg_spawns_five_pieces_and_goes_after_5_seconds()
    {
        // Sound is on so the explosion's sound_exp copy is made.
        PlayerPrefs.SetInt("sound", 1);
        var red = Prefab("red_exp");
        var s = red.AddComponent<red_exp_s>();
        s.piece = Piece<red_exp_piece_s>("piece");
        s.sound_exp = Prefab("sound_exp");
        // The mouse sits at the middle of the 1280 x 720 screen before the mission builds.
        MouseAt(640, 360);
        Mission("scene3", () => UnityEngine.Object.Instantiate(red, new Vector3(5, 0, 5), Quaternion.identity));
        Engine.Frame();
        Assert.Equal(1, Count("sound_exp"));
        Assert.Equal(5, Count("piece"));
        // 0.5 × 0.95 = 0.475 is the least quake_power accepted after the first frame.
        Assert.True(Get<float>(gg, "quake_power") >= 0.5f * 0.95f);
        // 1 + 249 = 250 frames with the copy still present; the 251st removes it.
        Engine.Frames(249);
        Assert.Equal(1, Count("red_exp"));
        Engine.Frame();
        Assert.Equal(0, Count("red_exp"));
    }

    /// <summary>
    /// Cases: time -1 leaves del_sound_s's default, which the first case expects to end on step 50;
    /// time 10 ends on step 10; time 0 keeps the object through 1000 steps.
    /// </summary>
    [Theory]
    [InlineData(50, -1)]
    [InlineData(10, 10)]
    [InlineData(1000, 0)]
    public void A_sound_object_removes_itself_after_its_time_in_steps(int steps, int time)
    {
        Load("scene1", () =>
        {
            var sound = new GameObject("sound");
            sound.tag = "sound";
            var del = sound.AddComponent<del_sound_s>();
            // Only non-negative times are written, so -1 keeps the field's own default.
            if (time >= 0) del.time = time;
        });
        // steps - 1 frames leave the object in place; the next frame is the one that should remove
        // it.
        Engine.Frames(steps - 1);
        Assert.Equal(1, Count("sound"));
        Engine.Frame();
        Assert.Equal(time == 0 ? 1 : 0, Count("sound"));
    }

    [Fact]
    public void Bubbles_rise_every_150_steps_across_the_field_and_drift_until_z_minus_10()
    {
        var bubble = Prefab("bubble");
        bubble.AddComponent<bubbles_s>();
        // The controller's bubbles field is the bubble prefab, whose copies are counted by the tag
        // bubble.
        Load("scene1", () => new GameObject("bubbles").AddComponent<bubbles_controller_s>().bubbles = bubble);
        // No bubble in the first 149 frames; the 150th spawns the first.
        Engine.Frames(149);
        Assert.Equal(0, Count("bubble"));
        Engine.Frame();
        var first = GameObject.FindGameObjectsWithTag("bubble").Single();
        Assert.InRange(first.transform.position.x, -15f, 15f);
        // The first bubble starts at height 0.5 and z 30, with x drawn between -15 and 15.
        Assert.Equal((0.5f, 30f), (first.transform.position.y, first.transform.position.z));
        Engine.Frames(1450);
        // By frame 1600, spawns at 150, 300, ..., 1500 make ten, and the first, at z -6.25, has
        // not yet left.
        Assert.Equal(10, Count("bubble"));
        // The first bubble moves 0.025 a step: 30 - 0.025 × 1450 = -6.25.
        Assert.Equal(30 - 0.025f * 1450, first.transform.position.z, 2);
        Engine.Frames(160);
        // 160 more steps would bring it to -6.25 - 4 = -10.25, past -10, and it is gone.
        Assert.False(first);
    }

    [Fact]
    public void The_scenery_drifts_scrolls_and_spins()
    {
        GameObject tubes = null, sand = null, water = null, round = null;
        Load("scene1", () =>
        {
            tubes = new GameObject("tubes");
            tubes.AddComponent<tubes_s>();
            sand = new GameObject("sand");
            sand.AddComponent<Renderer>();
            sand.AddComponent<sand_s>();
            water = new GameObject("water");
            water.AddComponent<Renderer>();
            var offset = water.AddComponent<offset_texture_s>();
            offset.speed1 = 0.01f;
            offset.speed2 = -0.02f;
            round = new GameObject("round");
            round.AddComponent<electro_round_eff_s>();
        });
        Engine.Frames(10);
        // -0.1 after 10 frames is 0.01 a step toward -z.
        Assert.Equal(-0.1f, tubes.transform.position.z, 4);
        // The sand texture scrolls 0.0005 a step in y.
        Assert.Equal(-0.005f, sand.GetComponent<Renderer>().material.mainTextureOffset.y, 5);
        var scrolled = water.GetComponent<Renderer>().material.mainTextureOffset;
        // 10 steps of speed1 0.01 and speed2 -0.02 give (0.1, -0.2); rounding to four places hides
        // the float sum's drift.
        Assert.Equal((0.1f, -0.2f), ((float)System.Math.Round(scrolled.x, 4), (float)System.Math.Round(scrolled.y, 4)));
        Engine.Frames(62);
        var rotation = Quaternion.identity;
        // Multiplying on the right applies each 5-degree turn in the object's own axes; 72 turns
        // match the 10 + 62 frames run.
        for (int i = 0; i < 72; i++) rotation = rotation * Quaternion.Euler(5, 5, 5);
        // Comparing two axes pins the whole orientation within 0.001 and avoids comparing
        // quaternions, where q and -q are the same rotation.
        Assert.True((rotation * Vector3.forward - round.transform.forward).magnitude < 1e-3f);
        Assert.True((rotation * Vector3.up - round.transform.rotation * Vector3.up).magnitude < 1e-3f);
    }
}
