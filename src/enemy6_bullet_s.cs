/*
 * Projectile that moves along its own facing by speed every physics step, held at gg's height,
 * spinning its mesh and flickering in scale. It destroys itself beyond x ±25, past z 20 or below z
 * -23. When it touches gg, it shakes and damages the player and leaves an explosion. set_speed
 * lets other code change its speed after it spawns.
 */
using UnityEngine;
using System;

public class enemy6_bullet_s : MonoBehaviour {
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
    }

    public virtual void FixedUpdate ()
    {
        Vector3 pos = transform.position;
        // Copies gg's height every step, so the shot stays level with the player.
        pos.y = this.gg_s.transform.position.y;
        transform.position = pos;
        scale = 0.6f + UnityEngine.Random.value * 0.4f;
        mesh.transform.localScale = new Vector3(scale, scale, scale);
        transform.Translate(Vector3.forward * speed);
        // The spin turns only the mesh, so it never changes the flight direction.
        mesh.transform.Rotate(0, 10, 0);

        if (transform.position.x < -25 || transform.position.x > 25 || transform.position.z > 20 || transform.position.z < -23)
        { 
            Destroy(this.gameObject);
        }
    }

    public virtual RaycastHit my_ray (Vector3 start_pos, Vector3 dir, float dist)
    {
        RaycastHit coll_ray = new RaycastHit();
        Physics.Raycast (start_pos, (start_pos + dir - start_pos).normalized, out coll_ray, dist);
        return coll_ray;
    }

    public virtual void OnTriggerEnter (Collider coll)
    {
        if (coll.name == "gg")
        {
            // If a contact arrives before gg_s is cached, it only looks up gg_s; that contact does
            // no damage and the shot survives.
            if (this.gg_s == null)
            {
                this.gg_s = (gg_s)GameObject.Find("gg").GetComponent("gg_s");
            }
            else
            {
                this.gg_s.SendMessage("quake", 1);
                this.gg_s.SendMessage("set_damage", 5);
                Instantiate(bullet_exp, transform.position, Quaternion.identity);
                Destroy(this.gameObject);
            }
        }
    }

    public virtual void set_speed (float value)
    {
        this.speed = value;
    }

    public virtual void del ()
    {
        Destroy(this.gameObject);
    }

    public virtual void Main () {}
}
