/*
 * Runs the first boss as a tick counter (rel) that counts FixedUpdate calls through a 2000-tick
 * cycle: a slow advance, a pause, a bullet spread timed to the anim2 loop, an accelerating spin
 * that sprays bullet2, a retreat, two charges along gg's x column, and a snap back to the start.
 * Both animated meshes always get the same clip name, so they stay in step. set_damage starts a
 * hit flash by clearing the textured mesh's texture, and FixedUpdate puts the texture back two
 * ticks later. Once hp is 0 or below the cycle stops for good and a scattered chain of explosions
 * plays instead. Contact, shots and charges send quake and set_damage messages to gg, and sounds
 * spawn only while the stored sound setting is 1.
 */
using System;
using UnityEngine;

[System.Serializable]
public class boss1_s: MonoBehaviour
{
    public AnimationClip anim1;

    public AnimationClip anim2;

    public AnimationClip anim3;

    public AnimationClip anim4;

    private Animation my_anim;

    private Animation my_anim2;

    public GameObject mesh;

    public float hp;

    /// <summary>
    /// Cycle tick counter. Each alive FixedUpdate adds one, and tick 2000 resets it to 0, so every
    /// attack phase below is a range of this value.
    /// </summary>
    private int rel;

    /// <summary>
    /// Clip name cross-faded on both meshes at the end of each alive tick. Ticks that fall exactly
    /// on a phase boundary (400, 500, 700 and so on) match no range and keep the previous name.
    /// </summary>
    private string curr_anim;

    public GameObject bullet;

    /// <summary>
    /// Fire toggle for the spin phase. It is 0 or -1 between ticks, and a shot fires only when the
    /// increment brings it to 1.
    /// </summary>
    private int rel2;

    private GameObject gg;

    /// <summary>
    /// Cooldown in ticks that lets the anim2 spread fire only once while the clip is inside its
    /// firing window.
    /// </summary>
    private int bullet_rel;

    private float curr_time;

    /// <summary>
    /// Start overwrites this with the emitter on the scene object boss1_eff1, so an inspector value
    /// does not survive.
    /// </summary>
    public ParticleEmitter eff1_rend;

    public ParticleEmitter eff2_rend;

    public GameObject bullet2;

    /// <summary>
    /// Yaw in degrees added each spin tick. It grows by 0.05 from 0 up to about 10 and is reset to
    /// 0 at tick 2000.
    /// </summary>
    private float rot_speed;

    /// <summary>
    /// Position captured in Start; the cycle snaps back to it at tick 2000.
    /// </summary>
    private Vector3 start_coord;

    private int rel3;

    private Texture my_texture;

    public GameObject mesh_textured;

    private Renderer my_rend;

    /// <summary>
    /// Ticks left until the hit flash ends. set_damage sets it to 2.
    /// </summary>
    private int return_text;

    /// <summary>
    /// Contact-damage cooldown: 50 ticks must pass between hits on gg.
    /// </summary>
    private int coll_rel;

    public GameObject mesh2;

    private Renderer second_rend;

    /// <summary>
    /// Vertical texture scroll of second_mesh. It grows by 0.1 each alive tick and is never
    /// wrapped.
    /// </summary>
    private float offset;

    public GameObject second_mesh;

    /// <summary>
    /// Becomes 1 once the death clip has started, so it is not restarted every tick.
    /// </summary>
    private int one_anim;

    public GameObject red_exp;

    /// <summary>
    /// Ticks since death; the explosion schedule reads it.
    /// </summary>
    private int rel_exp;

    private int sound;

    public GameObject sound_shot;

    public GameObject sound_shot2;

    public GameObject sound_rush;

    /// <summary>
    /// Registers the four clips under fixed names on both meshes so FixedUpdate can cross-fade them
    /// by name. Both mesh and mesh2 must carry an Animation component.
    /// </summary>
    public virtual void Start()
    {
        this.my_anim = (Animation)this.mesh.GetComponent(typeof(Animation));
        this.my_anim.AddClip(this.anim1, "anim1");
        this.my_anim.AddClip(this.anim2, "anim2");
        this.my_anim.AddClip(this.anim3, "anim3");
        this.my_anim.AddClip(this.anim4, "anim4");
        this.my_anim2 = (Animation)this.mesh2.GetComponent(typeof(Animation));
        this.my_anim2.AddClip(this.anim1, "anim1");
        this.my_anim2.AddClip(this.anim2, "anim2");
        this.my_anim2.AddClip(this.anim3, "anim3");
        this.my_anim2.AddClip(this.anim4, "anim4");
        // anim3 plays at half speed and the death clip anim4 at 0.3, on both meshes.
        this.my_anim["anim3"].speed = 0.5F;
        this.my_anim2["anim3"].speed = 0.5F;
        this.my_anim["anim4"].speed = 0.3F;
        this.my_anim2["anim4"].speed = 0.3F;
        this.my_anim.Play();
        this.my_anim2.Play();
        // gg is looked up by name once. Aiming, the charge columns, contact checks and damage
        // messages all depend on it.
        this.gg = GameObject.Find("gg");
        this.eff1_rend = (ParticleEmitter)GameObject.Find("boss1_eff1").GetComponent(typeof(ParticleEmitter));
        this.eff2_rend = (ParticleEmitter)GameObject.Find("boss1_eff2").GetComponent(typeof(ParticleEmitter));
        this.start_coord = this.transform.position;
        this.my_rend = (Renderer)this.mesh_textured.GetComponent(typeof(Renderer));
        // Keeps the textured mesh's texture so the hit flash, which sets mainTexture to null, can
        // restore it.
        this.my_texture = this.my_rend.material.mainTexture;
        this.second_rend = (Renderer)this.second_mesh.GetComponent(typeof(Renderer));
        this.sound = PlayerPrefs.GetInt("sound");
    }

    public virtual void FixedUpdate()
    {
        if (this.hp <= 0)
        {
            if (this.one_anim == 0)
            {
                this.one_anim = 1;
                this.curr_anim = "anim4";
                this.my_anim.CrossFade(this.curr_anim, 0F);
                this.my_anim2.CrossFade(this.curr_anim, 0F);
            }
            this.rel_exp++;
            // Eight explosions, at death ticks 1, 20, 30, 50, 80, 100, 120 and 140.
            if (this.rel_exp == 1 || this.rel_exp == 20 || this.rel_exp == 30 || this.rel_exp == 50 || this.rel_exp == 80 || this.rel_exp == 100 || this.rel_exp == 120 || this.rel_exp == 140)
            {
                // Each explosion spawns at the boss position minus (5, 0, 5) and is then shifted
                // by 0 to 10 on x and z, so it lands within 5 units of the boss on both axes. For
                // example, random values 0.3 and 0.8 give an offset of (-2, 0, 3).
                GameObject my_exp = GameObject.Instantiate(this.red_exp, this.transform.position - new Vector3(5F, 0, 5F), Quaternion.identity);
                my_exp.transform.position = my_exp.transform.position + new Vector3(UnityEngine.Random.value * 10, 0, UnityEngine.Random.value * 10);
            }
            // Tick 300 clears the tag. The boss object itself is not destroyed in this branch.
            if (this.rel_exp == 300)
            {
                this.gameObject.tag = "Untagged";
            }
        }
        else
        {
            this.rel++;
            // Ticks 1 to 399: creeps toward -z at 0.05 per tick, about 20 units in all, with eff1
            // emitting.
            if (this.rel < 400)
            {
                this.eff1_rend.emit = true;
                this.curr_anim = "anim1";
                Vector3 pos = this.transform.position;
                pos.z = this.transform.position.z - 0.05F;
                this.transform.position = pos;
            }
            // Ticks 401 to 499: holds still, plays anim3, and turns eff1 off.
            if (this.rel > 400 && this.rel < 500)
            {
                this.eff1_rend.emit = false;
                this.curr_anim = "anim3";
            }
            if (this.rel > 500 && this.rel < 700)
            {
                this.eff2_rend.emit = true;
                this.curr_anim = "anim2";
                // Gives the fraction of the current anim2 loop: time divided by length, modulo 1.
                // For example, time 3.65 s on a 1 s clip gives 0.65, which is inside the 0.6 to
                // 0.7 window.
                this.curr_time = (this.my_anim["anim2"].time / this.my_anim["anim2"].length) % 1;
                if (this.curr_time > 0.6F && this.curr_time < 0.7F && this.bullet_rel == 0)
                {
                    // The window spans several ticks, so the 50-tick cooldown allows a single
                    // volley per pass.
                    this.bullet_rel = 50;
                    if (this.sound == 1)
                    {
                        GameObject.Instantiate(this.sound_shot, this.transform.position, Quaternion.identity);
                    }
                    // Bullets spawn 4 units above the boss. change_dir gives each one its yaw
                    // offset of 0, 45 or -45 degrees.
                    GameObject my_bullet = GameObject.Instantiate(this.bullet, this.transform.position + new Vector3(0, 4, 0), Quaternion.identity);
                    my_bullet.SendMessage("change_dir", 0);
                    // Random.value lies in [0, 1], so this adds the two side bullets on nearly
                    // every volley.
                    if (UnityEngine.Random.value > 0)
                    {
                        my_bullet = GameObject.Instantiate(this.bullet, this.transform.position + new Vector3(0, 4, 0), Quaternion.identity);
                        my_bullet.SendMessage("change_dir", 45);
                        my_bullet = GameObject.Instantiate(this.bullet, this.transform.position + new Vector3(0, 4, 0), Quaternion.identity);
                        my_bullet.SendMessage("change_dir", -45);
                    }
                }
            }
            // Ticks 701 to 1199: spins faster and faster. rot_speed rises 0.05 per tick while
            // under 10, which takes about 200 ticks (until about tick 900). anim1 speed follows at
            // rot_speed/3 and tops out near 3.3.
            if (this.rel > 700 && this.rel < 1200)
            {
                this.curr_anim = "anim1";
                this.eff1_rend.emit = true;
                this.eff2_rend.emit = false;
                this.transform.Rotate(0, this.rot_speed, 0);
                if (this.rot_speed < 10)
                {
                    this.my_anim["anim1"].speed = this.rot_speed / 3;
                    this.my_anim2["anim1"].speed = this.rot_speed / 3;
                    this.rot_speed += 0.05F;
                }
            }
            if (this.rel > 900 && this.rel < 1200)
            {
                this.eff1_rend.emit = false;
                this.rel2++;
                // Toggle: from 0 the increment reaches 1 and a shot fires. If the reset
                // picks -1, the next tick only reaches 0 and no shot fires, and the tick after
                // that fires. So shots come every tick or every other tick at random.
                if (this.rel2 == 1)
                {
                    this.rel2 = 0;
                    if (UnityEngine.Random.value > 0.5F)
                    {
                        this.rel2 = -1;
                    }
                    GameObject.Instantiate(this.bullet2, this.transform.position, this.transform.rotation);
                    // The shot sound plays for about half of these shots.
                    if (this.sound == 1 && UnityEngine.Random.value > 0.5F)
                    {
                        GameObject.Instantiate(this.sound_shot2, this.transform.position, Quaternion.identity);
                    }
                }
            }
            // Ticks 1201 to 1249: anim1 speed drops 0.1 per tick while above 1 (about 3.3 falls to
            // about 1 in roughly 23 ticks), and the rotation eases toward yaw 0.
            if (this.rel > 1200 && this.rel < 1250)
            {
                if (this.my_anim["anim1"].speed > 1)
                {
                    this.my_anim["anim1"].speed = this.my_anim["anim1"].speed - 0.1F;
                    this.my_anim2["anim1"].speed = this.my_anim2["anim1"].speed - 0.1F;
                }
                this.transform.rotation = Quaternion.Lerp(this.transform.rotation, Quaternion.Euler(0, 0, 0), 0.05F);
            }
            // Ticks 1251 to 1599: turns toward yaw 180 and backs off along +z at 0.1 per tick,
            // about 35 units.
            if (this.rel > 1250 && this.rel < 1600)
            {
                this.transform.rotation = Quaternion.Lerp(this.transform.rotation, Quaternion.Euler(0, 180, 0), 0.05F);
                Vector3 pos = this.transform.position;
                pos.z = this.transform.position.z + 0.1F;
                this.transform.position = pos;
            }
            // Tick 1600 lines the boss up with gg's x position before the charge.
            if (this.rel == 1600)
            {
                Vector3 pos = this.transform.position;
                pos.x = this.gg.transform.position.x;
                this.transform.position = pos;
                if (this.sound == 1)
                {
                    GameObject.Instantiate(this.sound_rush, this.transform.position, Quaternion.identity);
                }
            }
            // Ticks 1601 to 1699: charges toward -z at 1.5 per tick, about 148 units over 99
            // ticks, with anim1 at speed 3.
            if (this.rel > 1600 && this.rel < 1700)
            {
                this.transform.rotation = Quaternion.Euler(0, 0, 0);
                Vector3 pos = this.transform.position;
                pos.z = this.transform.position.z - 1.5F;
                this.transform.position = pos;
                this.my_anim["anim1"].speed = 3;
                this.my_anim2["anim1"].speed = 3;
            }
            // Tick 1700 re-aligns x with gg for the return pass.
            if (this.rel == 1700)
            {
                Vector3 pos = this.transform.position;
                pos.x = this.gg.transform.position.x;
                this.transform.position = pos;
            }
            if (this.rel == 1750 && this.sound == 1)
            {
                GameObject.Instantiate(this.sound_rush, this.transform.position, Quaternion.identity);
            }
            // From tick 1701 until the reset at 2000, the boss faces yaw 180 and moves toward +z
            // at 1.5 per tick.
            if (this.rel > 1700)
            {
                this.transform.rotation = Quaternion.Euler(0, 180, 0);
                Vector3 pos = this.transform.position;
                pos.z = this.transform.position.z + 1.5F;
                this.transform.position = pos;
                this.my_anim["anim1"].speed = 3;
                this.my_anim2["anim1"].speed = 3;
            }
            // Four three-way volleys, 10 ticks apart, during the return pass. Unlike the earlier
            // spread, these ignore animation timing and the cooldown.
            if (this.rel == 1950 || this.rel == 1960 || this.rel == 1970 || this.rel == 1980)
            {
                GameObject my_bullet = GameObject.Instantiate(this.bullet, this.transform.position + new Vector3(0, 4, 0), Quaternion.identity);
                my_bullet.SendMessage("change_dir", 0);
                my_bullet = GameObject.Instantiate(this.bullet, this.transform.position + new Vector3(0, 4, 0), Quaternion.identity);
                my_bullet.SendMessage("change_dir", 45);
                my_bullet = GameObject.Instantiate(this.bullet, this.transform.position + new Vector3(0, 4, 0), Quaternion.identity);
                my_bullet.SendMessage("change_dir", -45);
            }
            // End of cycle: resets spin, rotation, position and animation speed, so the next tick
            // starts again at rel 1.
            if (this.rel == 2000)
            {
                this.rot_speed = 0;
                this.transform.rotation = Quaternion.Euler(0, 0, 0);
                this.transform.position = this.start_coord;
                this.my_anim["anim1"].speed = 1;
                this.my_anim2["anim1"].speed = 1;
                this.rel = 0;
            }
            if (this.bullet_rel > 0)
            {
                this.bullet_rel--;
            }
            this.my_anim.CrossFade(this.curr_anim, 0.4F);
            this.my_anim2.CrossFade(this.curr_anim, 0.4F);
            if (this.hp <= 0)
            {
                this.gg.SendMessage("quake", 0.5F);
                UnityEngine.Object.Destroy(this.gameObject);
            }
            // Contact: within 3 units of gg, with the cooldown clear, sends quake 0.8 and
            // set_damage 10, then waits 50 ticks.
            if (Vector3.Distance(this.transform.position, this.gg.transform.position) < 3 && this.coll_rel == 0)
            {
                this.coll_rel = 50;
                this.gg.SendMessage("quake", 0.8F);
                this.gg.SendMessage("set_damage", 10);
            }
            if (this.coll_rel > 0)
            {
                this.coll_rel--;
            }
            this.offset += 0.1F;
            this.second_rend.material.mainTextureOffset = new Vector2(0, this.offset);
        }
        // This runs in both the alive and the dead branch, so the flash from the hit that drops hp
        // to 0 still ends.
        if (this.return_text > 0)
        {
            this.return_text--;
            if (this.return_text == 0)
            {
                this.my_rend.material.mainTexture = this.my_texture;
            }
        }
    }

    /// <summary>
    /// Hit handler that takes a damage amount. It is ignored once hp is 0 or below. Otherwise it
    /// clears the texture for two ticks as a flash and subtracts value × 0.025, so a hit of 10
    /// costs 0.25 hp.
    /// </summary>
    public virtual void set_damage(float value)
    {
        if (this.hp > 0 && this.my_rend != null)
        {
            this.return_text = 2;
            this.my_rend.material.mainTexture = null;
            this.hp -= value * 0.025F;
        }
    }

    /// <summary>
    /// Re-reads the sound setting, so later shots and rush sounds follow a change made while the
    /// boss exists.
    /// </summary>
    public virtual void update_sound()
    {
        this.sound = PlayerPrefs.GetInt("sound");
    }
}
