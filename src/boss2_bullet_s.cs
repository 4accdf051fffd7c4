/*
 * A bullet that moves along its own forward axis every physics tick while its mesh flickers in
 * scale and tumbles. It removes itself when it leaves the play area, or when it touches gg, in
 * which case it also shakes and damages gg and leaves an explosion. Spawners aim it with
 * change_dir, which points it at gg plus a yaw offset.
 */
using System;
using UnityEngine;

[System.Serializable]
public class boss2_bullet_s: MonoBehaviour
{
    private GameObject gg;

    public float speed;

    private RaycastHit coll_ray;

    public GameObject bullet_exp;

    public GameObject mesh;

    private float scale;

    public virtual void Start()
    {
        this.gg = GameObject.Find("gg");
    }

    public virtual void FixedUpdate()
    {
        // Scale is re-rolled every tick between 6 and 11.
        this.scale = 6 + UnityEngine.Random.value * 5;
        this.mesh.transform.localScale = new Vector3(this.scale, this.scale, this.scale);
        this.mesh.transform.Rotate(10, 10, 10);
        // speed is in units per tick along local forward; set_speed replaces it.
        this.transform.Translate(Vector3.forward * this.speed);
        // Play area: x within ±25 and z from -23 to 20.
        if (this.transform.position.x < -25 || this.transform.position.x > 25 || this.transform.position.z > 20 || this.transform.position.z < -23)
        {
            UnityEngine.Object.Destroy(this.gameObject);
        }
    }

    /// <summary>
    /// Casts from start_pos along dir (normalized) for dist and returns the hit, which is left at
    /// its default when nothing is hit.
    /// </summary>
    public virtual RaycastHit my_ray(Vector3 start_pos, Vector3 dir, float dist)
    {
        RaycastHit curr_ray;
        Physics.Raycast(start_pos, ((start_pos + dir) - start_pos).normalized, out curr_ray, dist);
        return curr_ray;
    }

    public virtual void OnTriggerEnter(Collider coll)
    {
        if (coll.name == "gg")
        {
            this.gg.SendMessage("quake", 1);
            this.gg.SendMessage("set_damage", 5);
            GameObject.Instantiate(this.bullet_exp, this.transform.position, Quaternion.identity);
            UnityEngine.Object.Destroy(this.gameObject);
        }
    }

    public virtual void set_speed(float value)
    {
        this.speed = value;
    }

    public virtual void del()
    {
        UnityEngine.Object.Destroy(this.gameObject);
    }

    public virtual void change_dir(int value)
    {
        this.gg = GameObject.Find("gg");
        // Aims from the current position at gg, then turns by value degrees about y. For example,
        // 45 and -45 produce the side bullets of a fan.
        this.transform.rotation = Quaternion.LookRotation(this.gg.transform.position - this.transform.position);
        this.transform.Rotate(0, value, 0);
    }
}
