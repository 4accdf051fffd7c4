/*
 * Riser enemy that waits underground, climbs to the surface, winds up facing gg, then charges and
 * removes itself. The step counter rel2 gates everything: for the first 400 physics steps the
 * enemy only drifts toward negative z. After that, rel drives the rise (steps 1–99), the cast
 * windup (101–249) and a 100-step rush starting at step 250. It stays untagged while waiting and
 * gets tag_enemy at rel2 450. During the rush it damages gg once if it comes within 5 units. Hits
 * blank its texture and lower an integer hp.
 */
using UnityEngine;

public class enemy5_s : MonoBehaviour {
	public int hp = 0;
    public float speed = 0;
    public GameObject mesh = default (GameObject);
    public GameObject exp = default (GameObject);
    private Texture my_texture = default (Texture);
    public GameObject mesh_textured;
    private Renderer my_rend = default (Renderer);
    private int return_text = 0;
    private Animation my_anim = default (Animation);
    public AnimationClip anim_rush;
    public AnimationClip anim_cast;
    public AnimationClip anim_rise;
    /// <summary>
    /// rel is a float so that rel/50 below gives a fractional clip speed.
    /// </summary>
    private float rel = 0;
    private string curr_anim;
    private GameObject gg;
    private int rush_rel = 0;
    private int start_rush = 0;
    public GameObject start_eff;
    public GameObject rush_eff;
    private ParticleEmitter rush_eff_rend;
    private int rel2 = 0;
    private float dist = 0;
    /// <summary>
    /// Set to 1 after the first contact, so a rush damages gg at most once.
    /// </summary>
    private int one_damage = 0;

    private int sound = 0;
    public GameObject sound_rush;

    public virtual void Start ()
    {
        my_rend = (Renderer)mesh_textured.GetComponent(typeof(Renderer));
        my_texture = my_rend.material.mainTexture;
        my_anim = (Animation)mesh.GetComponent(typeof(Animation));
        
        Vector3 my_pos = transform.position;
        // Starts 6.3 units below the surface and climbs out during the rise phase.
        my_pos.y = -6.3f;
        transform.position = my_pos;
        
        my_anim.AddClip(anim_rise, "anim_rise");
        my_anim.AddClip(anim_rush, "anim_rush");
        my_anim.AddClip(anim_cast, "anim_cast");
        my_anim["anim_rush"].speed = 3;
        gg = GameObject.Find("gg");
        curr_anim = "anim_rise";
        rush_eff_rend = (ParticleEmitter) rush_eff.GetComponent(typeof(ParticleEmitter));
        Vector3 eff_pos = start_eff.transform.position;
        eff_pos.y = 0;
        start_eff.transform.position = eff_pos;
        sound = PlayerPrefs.GetInt("sound");

        // for waiting
        gameObject.tag = "Untagged";
    }

    public virtual void FixedUpdate ()
    {   
        rel2 += 1;
        if (rel2 == 450)
        {
            gameObject.tag = "tag_enemy";
        }
        // Nothing in this block runs during the first 400 steps, including the death check and the
        // texture restore.
        if (rel2 > 400)
        {
            rel += 1;
            if (rel < 100)
            {
                Vector3 eff_pos = start_eff.transform.position;
                eff_pos.y = 0;
                start_eff.transform.position = eff_pos;

                if (transform.position.y < 0)
                {
                    Vector3 rise_pos = transform.position;
                    // Climbs 0.06 per step while below zero, and the rel 1–99 window allows at
                    // most 99 such steps.
                    rise_pos.y += 0.06f;
                    transform.position = rise_pos;
                }
            }

            if (rel == 100)
            {
                Destroy(start_eff);
            }
            
            if (rel > 100 && rel < 250)
            {
                // The clip speeds up as rel grows: 101/50 is about 2 and 200/50 is 4.
                my_anim["anim_cast"].speed = rel/50;
                curr_anim = "anim_cast";
                // Faces away from gg, so the rush below, which moves along local -forward, heads
                // toward gg.
                transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(transform.position - gg.transform.position), 0.1f);
            }
            
            if (rel == 250)
            {
                start_rush = 1;
                rush_eff_rend.emit = true;
                if (sound == 1)
                {
                    // The rush sound is spawned at the world origin, not at the enemy.
                    Instantiate(sound_rush, Vector3.zero, Quaternion.identity);
                }
            }
            if (start_rush == 1)
            {
                rush_rel += 1;

                curr_anim = "anim_rush";
                transform.Translate(-Vector3.forward * 0.7f);
                if(Vector3.Distance(transform.position, gg.transform.position) < 5 && one_damage == 0)
                {   
                    one_damage = 1;
                    gg.SendMessage("quake", 1);
                    gg.SendMessage("set_damage", 10);
                } 

                // After 100 steps of 0.7 units, 70 units in all, the rush ends and the enemy is
                // destroyed.
                if (rush_rel == 100)
                {
                    rush_rel = 0;
                    start_rush = 0;
                    rel = 100;
                    curr_anim = "anim_cast";
                    Destroy(this.gameObject);
                }
            }
            
            

            // death
            if (this.hp <= 0)
            {
                Destroy(this.gameObject);
                Instantiate(exp, transform.position, transform.rotation);
            }

            if (return_text > 0)
            {
                return_text -= 1;
                if (return_text == 0)
                {
                    my_rend.material.mainTexture = my_texture;
                }
            }

            // move
            my_anim.CrossFade(curr_anim, 0.4f);
            // Keeps only yaw, so looking toward gg's height never tilts the model.
            transform.rotation = Quaternion.Euler(0, transform.rotation.eulerAngles.y, 0);
        }

        // go
        Vector3 go_pos = transform.position;
        go_pos.z -= speed;
        transform.position = go_pos;
    }

    public virtual void set_damage (float value)
    {
        if (my_rend != null)
        {
            return_text = 2;
            my_rend.material.mainTexture = null;
            // hp is an int, so fractional damage is cut off.
            this.hp = (int)(this.hp - value);
        }
    }

    public virtual void update_sound () {
        sound = PlayerPrefs.GetInt("sound");
    }
    
    public virtual void Main () {}
}
