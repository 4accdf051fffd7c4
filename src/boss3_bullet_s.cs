/*
 * Moves a spinning projectile forward every physics step. After a random delay of 100 to 200 steps
 * it switches to a fixed speed and turns toward the object named gg until its step counter reaches
 * 400, then flies straight on. It damages gg on contact and destroys itself once it leaves the
 * play area. Other scripts can change its speed, re-aim it or remove it through set_speed,
 * change_dir and del.
 */
using UnityEngine;

public class boss3_bullet_s : MonoBehaviour 
{
	GameObject 	gg;
	public 	float 	speed;
	RaycastHit 	coll_ray;
	public 	GameObject 	bullet_exp;
	public 	GameObject 	mesh;
	public 	GameObject 	mesh2;
	float 	scale;
	int 	rand;
	int 	rel;
	int 	sound;
	public 	GameObject 	sound_create;
	public 	GameObject 	sound_start;
	public 	GameObject 	sound_shot;

	public void Start () 
	{
		gg = GameObject.Find("gg");
		// Random.value lies in 0..1, so Ceil gives 0..100 and rand is 100..200; for example 0.37
		// gives 100 + 37 = 137.
		rand = (int)(100 + Mathf.Ceil(Random.value*100));
		sound = PlayerPrefs.GetInt("sound");
		if(sound == 1)
			Instantiate(sound_create, transform.position, Quaternion.identity);
	}

	public void FixedUpdate()
	{
		rel++;
		// Equality means this start sound plays exactly once, on the step the delay ends.
		if(rel == rand && sound == 1)
			Instantiate(sound_start, transform.position, Quaternion.identity);
		if(rel > rand)
		{
		speed = 0.6f;
		// Homing stops at step 400, after which the bullet keeps its last heading.
		if(rel < 400)
			transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(gg.transform.position - transform.position), 0.1f);
		}
		// The scale is re-rolled every step between 6 and 11, so the mesh flickers in size.
		scale  = 6 + Random.value * 5;

		mesh.transform.localScale = new Vector3(scale, scale, scale);

		mesh.transform.Rotate(10, 10, 10);
		mesh2.transform.Rotate(-10, -10, -10);
		
		transform.Translate(Vector3.forward * speed);


		if(transform.position.x < -25 ||
					transform.position.x > 25 ||
					transform.position.z > 20 ||
					transform.position.z < -23)
			Destroy(gameObject);
	}

	public RaycastHit my_ray (Vector3 start_pos, Vector3 dir, float dist)
	{
		RaycastHit hit;
		// start_pos + dir - start_pos is just dir, so the ray follows dir normalized; when nothing
		// is hit the returned hit keeps its default values.
		Physics.Raycast(start_pos, 
		(start_pos + dir - start_pos).normalized, out hit, dist);
		return hit;
	}

	public void OnTriggerEnter (Collider coll)
	{
		// When the cached gg reference is null, this contact only re-fetches it and deals no
		// damage.
		if(coll.name == "gg")
		if(gg != null)
		{
			gg.SendMessage("quake", 1);
			gg.SendMessage("set_damage", 5);
			Instantiate(bullet_exp, transform.position, Quaternion.identity);
			Destroy(gameObject);
		}
		else
        gg = GameObject.Find("gg");
	}

	public void set_speed (float value)
	{
		speed = value;
	}

	public void del ()
	{
		Destroy(gameObject);
	}

	public void change_dir (int value)
	{
		gg = GameObject.Find("gg");
		transform.rotation = Quaternion.LookRotation(gg.transform.position - transform.position);
		transform.Rotate(0, value, 0);
	}
}
