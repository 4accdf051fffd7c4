/*
 * A boss bullet moves along its local forward by speed each physics tick, with its mesh rescaled
 * at random every tick. It is destroyed when it leaves the x and z bounds or touches gg, which it
 * shakes and damages by 5.
 */
using UnityEngine;
[System.Serializable]
public class boss1_bullet_s : MonoBehaviour
{
	private GameObject gg;
	public float speed;
	private RaycastHit coll_ray;
	public GameObject bullet_exp;
	public GameObject mesh;
	private float scale;
	public virtual void Start()
	{
	}

	public virtual void FixedUpdate()
	{
		// Scale is rerolled between 6 and 11 on every tick.
		scale = 6 + Random.value * 5;
		mesh.transform.localScale = new Vector3(scale, scale, scale);
		this.transform.Translate(Vector3.forward * speed);
		if (this.transform.position.x < -25 || this.transform.position.x > 25 || this.transform.position.z > 20 || this.transform.position.z < -23)
		{
			Object.Destroy(this.gameObject);
		}
	}

	public virtual RaycastHit my_ray(Vector3 start_pos, Vector3 dir, float dist)
	{
		RaycastHit ret;
		ret = new RaycastHit();
		Physics.Raycast(start_pos, (start_pos + dir - start_pos).normalized, out ret, dist);
		return ret;
	}

	public virtual void OnTriggerEnter(Collider coll)
	{
		if (coll.name == "gg")
		{
			// gg is assigned only in change_dir, so change_dir must have run before the bullet
			// reaches gg.
			gg.SendMessage("quake", 1);
			gg.SendMessage("set_damage", 5);
			Object.Instantiate(bullet_exp, this.transform.position, Quaternion.identity);
			Object.Destroy(this.gameObject);
		}
	}

	public virtual void set_speed(float value)
	{
		this.speed = value;
	}

	public virtual void del()
	{
		Object.Destroy(this.gameObject);
	}

	public virtual void change_dir(int value)
	{
		gg = GameObject.Find("gg");
		// Aims straight at gg, then turns by value degrees about Y, so 0 fires directly at gg.
		transform.rotation = Quaternion.LookRotation(gg.transform.position - this.transform.position);
		this.transform.Rotate(0, value, 0);
	}
}
