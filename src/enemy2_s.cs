/*
 * Walking caster whose FixedUpdate switches between two modes. In walk mode it turns and steps
 * toward a random point on the field. In attack mode it creeps toward negative z while facing gg,
 * plays its attack clip and fires two shots in each clip cycle. After 150 attack steps it picks a
 * new walk point further down the field. It removes itself silently past z -22, and when hp
 * reaches zero it explodes and shakes the player.
 */
using UnityEngine;
using System;

public class enemy2_s : MonoBehaviour {

    public AnimationClip anim_walk;
    public AnimationClip anim_attack;
    private Animation my_anim = default (Animation);
    public GameObject mesh;
    public GameObject bullet;
    /// <summary>
    /// Counts physics steps spent in attack mode and goes back to 0 when the enemy returns to
    /// walking.
    /// </summary>
    private int rel = 0;
    private string curr_anim;
    private Vector3 target = default (Vector3);
    /// <summary>
    /// z of the next walk target. It starts at 10 and drops by up to 10 after every attack, so the
    /// walk points move toward negative z.
    /// </summary>
    private float z_offset = 10;
    private int mode = 1;
    // 1 - walk
    // 2 - attack
    private gg_s gg_s;
    private float curr_time = 0;
    /// <summary>
    /// 100-step cooldowns that stop each shot from firing again while the clip phase stays inside
    /// its window for several steps.
    /// </summary>
    private int first_bullet_rel = 0;
    private int second_bullet_rel = 0;
    public ParticleEmitter cast_eff;
    private Texture my_texture = default (Texture);
    public GameObject mesh_textured;
    private Renderer my_rend = default (Renderer);
    /// <summary>
    /// Physics steps left before the original texture is put back after a hit.
    /// </summary>
    private int return_text = 0;
    
    public float hp = 0;
    public GameObject end_exp;
    public GameObject sound_shot;
    public GameObject sound_exp;

    public virtual void Start ()
    {
        my_anim = (Animation)mesh.GetComponent(typeof(Animation));
        my_anim.AddClip(anim_walk, "anim_walk");
        my_anim.AddClip(anim_attack, "anim_attack");
        my_anim.Play();
        target = new Vector3(-20, 0.57f, z_offset);
        // The walk target's x ends up anywhere from -20 to 20.
        target.x = target.x + UnityEngine.Random.value * 40;
        this.gg_s = (gg_s)GameObject.Find("gg").GetComponent("gg_s");
        my_rend = (Renderer)mesh_textured.GetComponent(typeof(Renderer));
        // Kept so the texture blanked by set_damage can be restored.
        my_texture = my_rend.material.mainTexture;
    }

    public virtual void FixedUpdate ()
    {
        if (this.mode == 1)
        {
            cast_eff.emit = false;
            curr_anim = "anim_walk";
            transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(target - transform.position), 0.1f);            
            transform.Translate(Vector3.forward * 0.1f);
            if (Vector3.Distance(transform.position, target) < 2)
            {
                // The mode checks are separate ifs, so the attack branch also runs in this same
                // step.
                mode = 2;
            }
        }
        if (this.mode == 2)
        {
            cast_eff.emit = true;
            curr_anim = "anim_attack";
            Vector3 pos = transform.position;
            pos.z -= 0.035f;
            transform.position = pos;
            transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(this.gg_s.transform.position - transform.position), 0.1f);

            rel += 1;
            if (rel == 150)
            {
                rel = 0;
                mode = 1;
                // Example: z_offset 10 and a random value of 0.3 give a target z of 7, with x
                // between -15 and 15.
                z_offset -= UnityEngine.Random.value * 10;
                target = new Vector3(-15, 0.57f, z_offset);
                target.x = target.x + UnityEngine.Random.value * 30;
            }
        }
        if (my_anim.IsPlaying("anim_attack"))
        {
            // Phase within the current loop, for example time 2.84 over length 2 gives 1.42 % 1 =
            // 0.42, which falls inside the first shot window.
            curr_time = my_anim["anim_attack"].time/my_anim["anim_attack"].length%1;
            if(curr_time > 0.4f && curr_time < 0.45f && first_bullet_rel == 0)
            {
                first_bullet_rel = 100;
                Instantiate(bullet, transform.position, Quaternion.identity);
                if (this.gg_s.sound == 1)
                {
                    Instantiate(sound_shot, transform.position, Quaternion.identity);
                }
            }

            if(curr_time > 0.55f && curr_time < 0.6f && second_bullet_rel == 0)
            {
                second_bullet_rel = 100;
                Instantiate(bullet, transform.position, Quaternion.identity);
                if (this.gg_s.sound == 1)
                {
                    Instantiate(sound_shot, transform.position, Quaternion.identity);
                }
            }
        }
        
        if (first_bullet_rel > 0)
        {
            first_bullet_rel -= 1;
        }

        if (second_bullet_rel > 0)
        {
            second_bullet_rel -= 1;
        }

        my_anim.CrossFade(curr_anim, 0.4f);
        // Keeps only yaw, so turning toward targets at other heights never tilts the model.
        transform.rotation = Quaternion.Euler(0, transform.rotation.eulerAngles.y, 0);

        if (return_text > 0)
        {
            return_text -= 1;
            if (return_text == 0)
            {
                my_rend.material.mainTexture = my_texture;
            }
        }

        // death
        if (hp <= 0)
        {
            this.gg_s.SendMessage("quake", 0.5f);
            Instantiate(end_exp, transform.position, Quaternion.Euler(0, 0, 0));
            Destroy(this.gameObject);
        }
        if (transform.position.z < -22)
        {
            Destroy(this.gameObject);
        }
    }

    public virtual void set_damage (float value)
    {
        if (my_rend != null)
        {
            return_text = 2;
            my_rend.material.mainTexture = null;
            // Damage counts only after Start has found the renderer, and each hit blanks the
            // texture for two steps.
            hp -= value;
        }
    }

    public virtual void update_sound () {}
    public virtual void Main () {}
}
