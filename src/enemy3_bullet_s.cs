/*
 * Projectile that faces the object named gg once at spawn, then flies straight at a fixed speed
 * per physics step. It plays a shot sound at spawn when the player's sound flag is 1. Its mesh is
 * rescaled at random every step so it flickers. When it touches gg, it shakes and damages the
 * player, spawns an explosion and removes itself.
 */
using UnityEngine;
using System;

public class enemy3_bullet_s : MonoBehaviour {
    private gg_s gg_s;
    public float speed = 0;
    private RaycastHit coll_ray = new RaycastHit ();
    public GameObject bullet_exp;
    public GameObject mesh = default (GameObject);
    private float scale = 0;
    public GameObject sound_shot;

    public virtual void Start ()
    {
        this.gg_s = (gg_s)GameObject.Find("gg").GetComponent("gg_s");
        transform.LookAt(this.gg_s.transform);
        if (this.gg_s.sound == 1)
        {
            Instantiate(sound_shot, transform.position, Quaternion.identity);
        }
    }

    public virtual void FixedUpdate ()
    {
        // Draws a new random scale between 0.6 and 1.0 every step.
        scale = 0.6f + UnityEngine.Random.value * 0.4f;
        mesh.transform.localScale = new Vector3(scale, scale, scale);
        transform.Translate(Vector3.forward * speed);
    }

    public virtual RaycastHit my_ray (Vector3 start_pos, Vector3 dir, float dist)
    {
        RaycastHit coll_ray = new RaycastHit();
        Physics.Raycast (start_pos, (start_pos + dir - start_pos).normalized, out coll_ray, dist);
        return coll_ray;
    }

    public virtual void OnTriggerEnter (Collider coll)
    {
        // The null check ignores contacts that arrive before Start has cached gg_s.
        if (coll.name == "gg"  && this.gg_s != null)
        {
            this.gg_s.SendMessage("quake", 1);
            this.gg_s.SendMessage("set_damage", 5);
            Instantiate(bullet_exp, transform.position, Quaternion.identity);
            Destroy(this.gameObject);
        }
    }

    public virtual void del ()
    {
        Destroy(this.gameObject);
    }

    public virtual void Main () {}
}
