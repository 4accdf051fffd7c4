/*
 * Projectile that turns toward the object named gg once when it starts, then flies straight and
 * spins two child meshes every physics step. Because the aim is fixed at spawn, it does not follow
 * the player afterwards. It destroys itself when it leaves the play area. When it touches gg, it
 * sends quake and set_damage messages, leaves an explosion and removes itself.
 */
using UnityEngine;

public class enemy2_bullet_s : MonoBehaviour {
    public GameObject mesh1;
    public GameObject mesh2;
    private GameObject gg;
    public float speed = 0;
    private RaycastHit coll_ray = new RaycastHit ();
    public GameObject bullet_exp;
    
    public virtual void Start ()
    {
        gg = GameObject.Find("gg");
        transform.LookAt(gg.transform);
    }

    public virtual void FixedUpdate ()
    {
        // Speed is a distance per physics step, because it is not scaled by time.
        transform.Translate(Vector3.forward * speed);
        mesh1.transform.Rotate(10, 10, 10);
        mesh2.transform.Rotate(-5, -5, -5);
        if (transform.position.x < -20 || transform.position.x > 20 || transform.position.z > 20 || transform.position.z < -23)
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
        // The null check ignores contacts that arrive before Start has found gg.
        if (coll.name == "gg" && gg != null)
        {
            gg.SendMessage("quake", 1);
            gg.SendMessage("set_damage", 5);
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
