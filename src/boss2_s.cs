/*
 * Runs the second boss. After a 200-tick wait, a tick counter (rel) drives a 2250-tick cycle:
 * advance, single aimed shots from a fixed point, withdraw, fade in four lasers on a rotating rig
 * while slowly following gg, fade them out, fire three-way fans timed to the anim2 loop, and glide
 * back to the start. The public alpha field sets the laser tint, and the laser trigger also reads
 * it to decide whether the lasers can hurt. At hp 0 or below the laser rig is destroyed and a
 * scattered chain of explosions plays. Hits arrive through set_damage, which flashes the textured
 * mesh for two ticks.
 */
using System;
using UnityEngine;

[System.Serializable]
public class boss2_s: MonoBehaviour
{
    public float hp;

    /// <summary>
    /// Cycle tick counter; 2250 resets it to 0. Its value also sets the laser rig's yaw in degrees.
    /// </summary>
    public int rel;

    public AnimationClip anim1;

    public AnimationClip anim2;

    public AnimationClip anim3;

    public AnimationClip anim4;

    public AnimationClip anim5;

    public AnimationClip anim6;

    private string curr_anim;

    private Animation my_anim;

    public GameObject mesh;

    public GameObject bullet;

    /// <summary>
    /// Counts ticks between the single shots; one fires each time it reaches 20.
    /// </summary>
    private int bullet_rel;

    private GameObject gg;

    public GameObject laser_mesh1;

    public GameObject laser_mesh2;

    public GameObject laser_mesh3;

    public GameObject laser_mesh4;

    private Renderer laser_rend1;

    private Renderer laser_rend2;

    private Renderer laser_rend3;

    private Renderer laser_rend4;

    /// <summary>
    /// The rig holding the lasers. It is turned to yaw rel every tick and destroyed on death.
    /// </summary>
    public GameObject laser_collect;

    /// <summary>
    /// Laser tint alpha. It rises 0.01 per tick during the fade-in and falls during the fade-out.
    /// boss2_laser_trigger_s treats the lasers as harmless below 0.1.
    /// </summary>
    public float alpha;

    private Vector3 new_pos;

    private Quaternion laser_rot;

    /// <summary>
    /// Cooldown of 10 ticks between fan volleys.
    /// </summary>
    private int bullet_rel2;

    private float curr_time;

    /// <summary>
    /// Spawn position; the glide at the end of the cycle returns toward it.
    /// </summary>
    private Vector3 start_pos;

    private Texture my_texture;

    public GameObject mesh_textured;

    private Renderer my_rend;

    /// <summary>
    /// Ticks left in the hit flash, set to 2 by set_damage.
    /// </summary>
    private int return_text;

    public ParticleEmitter eff1;

    public ParticleEmitter eff2;

    public ParticleEmitter eff3;

    public ParticleEmitter eff4;

    /// <summary>
    /// Contact-damage cooldown of 30 ticks.
    /// </summary>
    private int coll_rel;

    public GameObject exp;

    /// <summary>
    /// Ticks since death; drives the explosion schedule.
    /// </summary>
    private int rel2;

    /// <summary>
    /// Ticks since the boss started. Nothing in FixedUpdate runs until it passes 200.
    /// </summary>
    private int rel3;

    private int sound;

    public GameObject sound_shot;

    public GameObject sound_laser;

    /// <summary>
    /// Counts toward the next laser sound. It starts at 25, so the first sound plays 5 ticks into
    /// the sweep and then every 30 ticks.
    /// </summary>
    private int sound_laser_rel;

    public boss2_s()
    {
        this.hp = 100;
        this.sound_laser_rel = 25;
    }

    /// <summary>
    /// Registers six clips by name on the single animated mesh and caches the four laser renderers
    /// that the fade phases tint. The emitters are looked up by the scene names boss2_eff1 to
    /// boss2_eff4, replacing any inspector values.
    /// </summary>
    public virtual void Start()
    {
        this.gg = GameObject.Find("gg");
        this.my_anim = (Animation)this.mesh.GetComponent(typeof(Animation));
        this.my_anim.AddClip(this.anim1, "anim1");
        this.my_anim.AddClip(this.anim2, "anim2");
        this.my_anim.AddClip(this.anim3, "anim3");
        this.my_anim.AddClip(this.anim4, "anim4");
        this.my_anim.AddClip(this.anim5, "anim5");
        this.my_anim.AddClip(this.anim6, "anim6");
        this.laser_rend1 = (Renderer)this.laser_mesh1.GetComponent(typeof(Renderer));
        this.laser_rend2 = (Renderer)this.laser_mesh2.GetComponent(typeof(Renderer));
        this.laser_rend3 = (Renderer)this.laser_mesh3.GetComponent(typeof(Renderer));
        this.laser_rend4 = (Renderer)this.laser_mesh4.GetComponent(typeof(Renderer));
        // anim2 runs at triple speed, so its loop windows come around three times as often.
        this.my_anim["anim2"].speed = 3;
        this.my_rend = (Renderer)this.mesh_textured.GetComponent(typeof(Renderer));
        this.my_texture = this.my_rend.material.mainTexture;
        this.start_pos = this.transform.position;
        this.eff1 = (ParticleEmitter)GameObject.Find("boss2_eff1").GetComponent(typeof(ParticleEmitter));
        this.eff2 = (ParticleEmitter)GameObject.Find("boss2_eff2").GetComponent(typeof(ParticleEmitter));
        this.eff3 = (ParticleEmitter)GameObject.Find("boss2_eff3").GetComponent(typeof(ParticleEmitter));
        this.eff4 = (ParticleEmitter)GameObject.Find("boss2_eff4").GetComponent(typeof(ParticleEmitter));
        this.sound = PlayerPrefs.GetInt("sound");
    }

    public virtual void FixedUpdate()
    {
        this.rel3++;
        if (this.rel3 > 200)
        {
            if (this.hp > 0)
            {
                this.rel++;
                // Ticks 1 to 149: advances toward -z at 0.5 per tick, about 74.5 units. Ticks 150
                // to 200 hold still.
                if (this.rel < 150)
                {
                    Vector3 pos = this.transform.position;
                    pos.z = this.transform.position.z - 0.5F;
                    this.transform.position = pos;
                    this.curr_anim = "anim1";
                }
                // Ticks 201 to 599: one shot every 20 ticks, about 20 in all. Each spawns at the
                // fixed world point (0, 2.35, -22) and is aimed with change_dir 0.
                if (this.rel > 200 && this.rel < 600)
                {
                    this.bullet_rel++;
                    if (this.bullet_rel == 20)
                    {
                        this.bullet_rel = 0;
                        GameObject my_bullet = GameObject.Instantiate(this.bullet, new Vector3(0, 2.35F, -22), Quaternion.LookRotation(this.transform.position - this.gg.transform.position));
                        my_bullet.SendMessage("change_dir", 0);
                        if (this.sound == 1)
                        {
                            GameObject.Instantiate(this.sound_shot, this.transform.position, Quaternion.identity);
                        }
                    }
                }
                // Ticks 701 to 776: moves back toward +z at 0.5 per tick, about 37.5 units, facing
                // yaw 0.
                if (this.rel > 700 && this.rel < 777)
                {
                    Vector3 pos = this.transform.position;
                    pos.z = this.transform.position.z + 0.5F;
                    this.transform.position = pos;
                    this.transform.rotation = Quaternion.Euler(0, 0, 0);
                }
                // Ticks 778 to 899: turns toward yaw 180.
                if (this.rel > 777 && this.rel < 900)
                {
                    this.curr_anim = "anim4";
                    this.transform.rotation = Quaternion.Lerp(this.transform.rotation, Quaternion.Euler(0, 180, 0), 0.1F);
                }
                // Ticks 901 to 929: fade-in. alpha rises 0.01 per tick, ending near 0.29, and
                // passes 0.1 around the tenth tick, when the laser trigger starts to deal damage.
                // The tint goes to each laser through the _TintColor shader property.
                if (this.rel > 900 && this.rel < 930)
                {
                    this.curr_anim = "anim2";
                    if (this.alpha < 1)
                    {
                        this.alpha += 0.01F;
                    }
                    this.laser_rend1.material.SetColor("_TintColor", new Color(1, 1, 1, this.alpha));
                    this.laser_rend2.material.SetColor("_TintColor", new Color(1, 1, 1, this.alpha));
                    this.laser_rend3.material.SetColor("_TintColor", new Color(1, 1, 1, this.alpha));
                    this.laser_rend4.material.SetColor("_TintColor", new Color(1, 1, 1, this.alpha));
                    this.eff1.emit = true;
                    this.eff2.emit = true;
                    this.eff3.emit = true;
                    this.eff4.emit = true;
                }
                // Ticks 931 to 1699: turns 5% of the way toward gg each tick and moves forward
                // 0.06 per tick, so the boss slowly closes in while the lasers sweep.
                if (this.rel > 930 && this.rel < 1700)
                {
                    if (this.sound == 1)
                    {
                        this.sound_laser_rel++;
                        if (this.sound_laser_rel == 30)
                        {
                            this.sound_laser_rel = 0;
                            GameObject.Instantiate(this.sound_laser, this.transform.position, Quaternion.identity);
                        }
                    }
                    this.curr_anim = "anim5";
                    this.transform.rotation = Quaternion.Lerp(this.transform.rotation, Quaternion.LookRotation(this.gg.transform.position - this.transform.position), 0.05F);
                    this.transform.Translate(Vector3.forward * 0.06F);
                }
                // Ticks 1701 to 1749: fade-out at 0.01 per tick, which stops once alpha is 0 or
                // below; the emitters are switched off.
                if (this.rel > 1700 && this.rel < 1750)
                {
                    this.curr_anim = "anim4";
                    if (this.alpha > 0)
                    {
                        this.alpha -= 0.01F;
                    }
                    this.laser_rend1.material.SetColor("_TintColor", new Color(1, 1, 1, this.alpha));
                    this.laser_rend2.material.SetColor("_TintColor", new Color(1, 1, 1, this.alpha));
                    this.laser_rend3.material.SetColor("_TintColor", new Color(1, 1, 1, this.alpha));
                    this.laser_rend4.material.SetColor("_TintColor", new Color(1, 1, 1, this.alpha));
                    this.eff1.emit = false;
                    this.eff2.emit = false;
                    this.eff3.emit = false;
                    this.eff4.emit = false;
                }
                if (this.rel > 1750 && this.rel < 2200)
                {
                    this.curr_anim = "anim2";
                    this.transform.rotation = Quaternion.Lerp(this.transform.rotation, Quaternion.LookRotation(this.gg.transform.position - this.transform.position), 0.2F);
                    // Fraction of the current anim2 loop. For example, time 1.35 s on a 1 s clip
                    // gives 0.35, which is inside the first window. Volleys fire in 0.3 to 0.4 and
                    // in 0.6 to 0.7, so twice per loop, and the 10-tick cooldown allows one volley
                    // per window.
                    this.curr_time = (this.my_anim["anim2"].time / this.my_anim["anim2"].length) % 1;
                    if ((this.curr_time > 0.3F && this.curr_time < 0.4F || this.curr_time > 0.6F && this.curr_time < 0.7F) && this.bullet_rel2 == 0)
                    {
                        this.bullet_rel2 = 10;
                        if (this.sound == 1)
                        {
                            GameObject.Instantiate(this.sound_shot, this.transform.position, Quaternion.identity);
                        }
                        // Each fan bullet spawns at the boss with its rotation, and change_dir
                        // gives the offsets 45, -45 and 0.
                        GameObject my_bullet = GameObject.Instantiate(this.bullet, this.transform.position, this.transform.rotation);
                        my_bullet.SendMessage("change_dir", 45);
                        my_bullet = GameObject.Instantiate(this.bullet, this.transform.position, this.transform.rotation);
                        my_bullet.SendMessage("change_dir", -45);
                        my_bullet = GameObject.Instantiate(this.bullet, this.transform.position, this.transform.rotation);
                        my_bullet.SendMessage("change_dir", 0);
                    }
                }
                // Ticks 2201 to 2249: each tick covers 5% of the remaining distance to start_pos,
                // so 49 ticks close about 92% of the gap (1 − 0.95^49 ≈ 0.92).
                if (this.rel > 2200 && this.rel < 2250)
                {
                    this.curr_anim = "anim1";
                    this.transform.position = Vector3.Lerp(this.transform.position, this.start_pos, 0.05F);
                }
                // The next cycle starts facing yaw -180.
                if (this.rel == 2250)
                {
                    this.rel = 0;
                    this.transform.rotation = Quaternion.Euler(0, -180, 0);
                }
                // The rotation is flattened to yaw only every tick, so the LookRotation lerps
                // toward gg never tilt the boss. The height is fixed at 4.23.
                this.transform.rotation = Quaternion.Euler(0, this.transform.rotation.eulerAngles.y, 0);
                if (this.bullet_rel2 > 0)
                {
                    this.bullet_rel2--;
                }
                Vector3 height_pos = this.transform.position;
                height_pos.y = 4.23F;
                this.transform.position = height_pos;
                // The rig's yaw equals rel in degrees: it turns one degree per tick in world space
                // regardless of the boss's facing (for example 90° at tick 90) and starts again
                // from 0 each cycle.
                this.laser_rot = Quaternion.Euler(0, this.rel, 0);
                this.laser_collect.transform.rotation = this.laser_rot;
                // Contact: within 5 units of gg, with the cooldown clear, sends quake 1 and
                // set_damage 5, then waits 30 ticks.
                if (Vector3.Distance(this.transform.position, this.gg.transform.position) < 5 && this.coll_rel == 0)
                {
                    this.coll_rel = 30;
                    this.gg.SendMessage("quake", 1);
                    this.gg.SendMessage("set_damage", 5);
                }
                if (this.coll_rel > 0)
                {
                    this.coll_rel--;
                }
                this.my_anim.CrossFade(this.curr_anim, 0.4F);
            }
            else
            {
                this.rel2++;
                this.curr_anim = "anim6";
                // On the first death tick the laser rig is removed and anim6 is cross-faded in,
                // just once.
                if (this.rel2 == 1)
                {
                    UnityEngine.Object.Destroy(this.laser_collect);
                    this.my_anim.CrossFade(this.curr_anim);
                }
                // Seven explosions, 20 ticks apart (ticks 20 to 140). Each lands within 5 units of
                // the boss on x and z.
                if (this.rel2 == 20 || this.rel2 == 40 || this.rel2 == 60 || this.rel2 == 80 || this.rel2 == 100 || this.rel2 == 120 || this.rel2 == 140)
                {
                    GameObject my_exp = GameObject.Instantiate(this.exp, this.transform.position, Quaternion.Euler(0, 0, 0));
                    my_exp.transform.position = my_exp.transform.position - new Vector3(5F, 0, 5F);
                    my_exp.transform.position = my_exp.transform.position + new Vector3(UnityEngine.Random.value * 10, 0, UnityEngine.Random.value * 10);
                }
                // Tick 350 clears the tag; the object is not destroyed here.
                if (this.rel2 == 350)
                {
                    this.gameObject.tag = "Untagged";
                }
            }
            // This sits inside the 200-tick wait, so a flash started before the wait ends lasts
            // until it ends.
            if (this.return_text > 0)
            {
                this.return_text--;
                if (this.return_text == 0)
                {
                    this.my_rend.material.mainTexture = this.my_texture;
                }
            }
        }
    }

    /// <summary>
    /// Ignored at hp 0 or below. Otherwise it flashes for two ticks and subtracts value × 0.04, so
    /// a hit of 25 costs 1 hp and the default 100 hp takes 2500 in total.
    /// </summary>
    public virtual void set_damage(float value)
    {
        if (this.hp > 0 && this.my_rend != null)
        {
            this.return_text = 2;
            this.my_rend.material.mainTexture = null;
            this.hp -= value * 0.04F;
        }
    }

    /// <summary>
    /// Re-reads the sound setting, so later shot and laser sounds follow a change made while the
    /// boss exists.
    /// </summary>
    public virtual void update_sound()
    {
        this.sound = PlayerPrefs.GetInt("sound");
    }
}
