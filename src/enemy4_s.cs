/*
 * Pulsing enemy that moves toward negative z by speed each physics step while a step counter runs
 * a fixed timeline. At step 100 it fires a ring of ten shots. From then on it jitters, emits
 * particles and speeds up its idle clip. At step 800 it fires a second ring, explodes, spawns
 * attack_obj and hurts gg if gg is within 10 units. Hits blank its texture for two steps and lower
 * an integer hp, and it explodes early when hp reaches zero.
 */
using UnityEngine;
using System;

public class enemy4_s : MonoBehaviour {
	public int hp = 0;
	private int i = 0;
	private float angle = 0;
    public float speed = 0;
    public GameObject mesh = default (GameObject);
    private float pre_x = 0;
    public GameObject exp = default (GameObject);
    private Texture my_texture = default (Texture);
    public GameObject mesh_textured;
    private Renderer my_rend = default (Renderer);
    private int return_text = 0;
    public GameObject attack_obj;
    private int bullet_rel = 0;
    private Animation my_anim = default (Animation);
    private int rel = 0;
    public GameObject eff = default (GameObject);
    private ParticleEmitter my_eff = default (ParticleEmitter);
    private GameObject gg = default (GameObject);
    public GameObject bullet = default (GameObject);
    public GameObject sound_shot;
    /// <summary>
    /// Sound flag cached from PlayerPrefs, where 1 means sounds play. It is read again by
    /// update_sound.
    /// </summary>
    private int sound = 0;

	public virtual void Start ()
    {
        my_rend = (Renderer)mesh_textured.GetComponent(typeof(Renderer));
        my_texture = my_rend.material.mainTexture;
        my_anim = (Animation)mesh.GetComponent(typeof(Animation));
        my_eff = (ParticleEmitter)eff.GetComponent(typeof(ParticleEmitter));
        gg = GameObject.Find("gg");

        sound = PlayerPrefs.GetInt("sound");

	}
    
	public virtual void FixedUpdate ()
    {
        rel += 1;

        // extend
        if (rel > 100)
        {
            my_eff.emit = true;
            // Grows by 0.05 per step, so by step 800 the clip runs 35 above its starting speed.
            my_anim["Idle 01"].speed += 0.05f;
            Vector3 jitter_pos = transform.position;
            jitter_pos.x -= 0.1f;
            // The net offset is uniform between -0.1 and 0.1 on x and on z in every step.
            jitter_pos.x += UnityEngine.Random.value * 0.2f;
            jitter_pos.z -= 0.1f;
            jitter_pos.z += UnityEngine.Random.value * 0.2f;
            transform.position = jitter_pos;
        }

        // first attack
        if (rel == 100)
        {
            if (sound == 1)
            {
                Instantiate(sound_shot, transform.position, Quaternion.identity);
            }
            for (i=0; i<10; i++)
            {
                // 36 degrees times 10 shots covers the full circle. Each shot spawns 2 units up
                // and is then moved to gg's height.
                GameObject bullet_copy = Instantiate(bullet, transform.position + new Vector3(0, 2, 0), Quaternion.Euler(0, 36*i, 0));
                Vector3 bullet_pos = bullet_copy.transform.position;
                bullet_pos.y = gg.transform.position.y;
                bullet_copy.transform.position = bullet_pos;
            }
        }
        
        // second attack
        if (rel == 800)
        {
            if (sound == 1)
            {
                Instantiate(sound_shot, transform.position, Quaternion.identity);
            }
            for (i=0; i<10; i++)
            {
                GameObject bullet_copy = Instantiate(bullet, transform.position + new Vector3(0, 2, 0), Quaternion.Euler(0, 36*i, 0));
                Vector3 bullet_pos = bullet_copy.transform.position;
                bullet_pos.y = gg.transform.position.y;
                bullet_copy.transform.position = bullet_pos;
            }
            // Destroy takes effect at the end of the frame, so the explosion, attack_obj and the
            // distance check below still use this transform.
            Destroy(this.gameObject);

            Instantiate(exp, transform.position, transform.rotation);
            Instantiate(attack_obj, transform.position, Quaternion.identity);
            
            if (Vector3.Distance(transform.position, gg.transform.position) < 10)
            {
                gg.SendMessage("quake", 2);
                gg.SendMessage("set_damage", 20);
            }
        }

        // go
        Vector3 go_pos = transform.position;
        go_pos.z -= speed;
        transform.position = go_pos;

        // die
        if (this.hp <= 0)
        {
            Destroy(this.gameObject);
            // As at step 800, the explosion is placed after Destroy has been queued and still uses
            // this transform.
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
	}

    public virtual void set_damage (float value)
    {
        if (my_rend != null)
        {
            return_text = 2;
            my_rend.material.mainTexture = null;
            // hp is an int, so fractions are cut off: hp 10 hit for 2.5 becomes 7.
            this.hp = (int)(this.hp - value);
        }
    }

    public virtual void update_sound () {
        sound = PlayerPrefs.GetInt("sound");
    }

	public virtual void Main () {}
}
