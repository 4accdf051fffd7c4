/*
 * Runs the head of the snake-like enemy. It grows a chain of up to 15 segments at its spawn point,
 * one every 20 steps, each following the one before it and reporting to this head. It swings side
 * to side for 300 steps, then alternates between two targets every 200 steps, and fires a ring of
 * 10 bullets every 100 steps. Every lost life goes through minus_one, which stops growth and
 * removes the last segment, or the head once no segments remain.
 */
using UnityEngine;

public class enemy10_s : MonoBehaviour 
{
	public 	GameObject 	part;
	GameObject[] 	parts = new GameObject[30];
	int 	curr_part;
	int 	rel;
	Vector3 	start_pos;
	int 	rel2;
	float 	angle;
	float 	rot;
	GameObject 	gg;
	Texture 	my_texture;
	public 	GameObject 	mesh_textured;
	Renderer 	my_rend;
	int 	return_text;
	public 	float 	hp;
	int 	stop_create;
	public 	GameObject 	exp;
	float 	hp_cache;
	int 	coll_rel;
	Vector3 	target_pos;
	int 	dir_rel;
	int 	dir_rel2;
	public 	GameObject 	bullet;
	int 	bullet_rel;
	int 	i;
	int 	sound;

	public void Start () 
	{
		my_rend = mesh_textured.GetComponent (typeof (Renderer)) as Renderer;
		my_texture = my_rend.material.mainTexture;

		// start_pos is saved before the +8 z shift, and segments apply the same shift in their own
		// Start, so they appear where the head did.
		start_pos = transform.position;
		gg = GameObject.Find("gg");
		hp_cache = hp;
		transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z + 8);
	}

	public void FixedUpdate()
	{
		bullet_rel++;
		if(bullet_rel == 100)
		{
			bullet_rel = 0;
			i = 0;
			for(;i<10;i++)
			{
				GameObject pref = Instantiate(bullet, transform.position + new Vector3(0,3,0), Quaternion.Euler(0, 36*i, 0));
				// Each bullet is moved to gg's height so it travels in gg's plane.
				pref.transform.position = new Vector3(pref.transform.position.x, gg.transform.position.y, pref.transform.position.z);
			}
		}

		rel2++;
		if(rel2 < 300)
		{
			angle += 0.05f;
			rot = Mathf.Cos(angle) * 4;
			// rot swings between -4 and 4, so the yaw swings between -60 and 60 degrees.
			transform.rotation = Quaternion.Euler(0, rot * 15, 0);
			transform.Translate(-Vector3.forward * 0.1f);
		}
		else
		{
			dir_rel++;
			// For dir_rel 1 to 200 the target is (-12,0,13), for 201 to 399 it is (12,0,13), and
			// at 400 the counter resets.
			if(dir_rel > 200)
			target_pos = new Vector3(12, 0, 13);
			else
			target_pos = new Vector3(-12, 0, 13);
			if(dir_rel == 400)
				dir_rel = 0;

			// The rotation looks from the target to the head, and the head moves along -forward,
			// so it travels toward target_pos.
			transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(transform.position - target_pos), 0.06f);
			transform.Translate(-Vector3.forward * 0.1f);
		}

		if(stop_create == 0)
		{
		rel++;
		if(rel == 20)
		{
			rel = 0;
			// Only the first 15 of the 30 array slots are used.
			if(curr_part < 15)
			{
				if(curr_part == 0)
				{
				parts[curr_part] = Instantiate(part, start_pos, Quaternion.Euler(0, 0, 0)) as GameObject;
				parts[curr_part].SendMessage("set_leader", gameObject);
				parts[curr_part].SendMessage("set_head", gameObject);
				}
				else
				{
				parts[curr_part] = Instantiate(part, start_pos, Quaternion.Euler(0, 0, 0)) as GameObject;
				parts[curr_part].SendMessage("set_leader", parts[curr_part-1]);
				parts[curr_part].SendMessage("set_head", gameObject);
				}
				curr_part++;
			}
		}
		}

		if(hp <= 0)
		{
		hp = hp_cache;
		minus_one();
		Instantiate(exp, transform.position + new Vector3(0, 1, 0), Quaternion.Euler(0, 0, 0));
		}

		coll_rel++;
		if(coll_rel == 20)
		{
			coll_rel = 0;
			// Within 2 units, gg takes 5 damage and the head also loses a life.
			if(Vector3.Distance(transform.position, gg.transform.position) < 2)
			{
				gg.SendMessage("quake", 1);
				gg.SendMessage("set_damage", 5);
				hp = hp_cache;
				minus_one();
				Instantiate(exp, transform.position + new Vector3(0, 1, 0), Quaternion.Euler(0, 0, 0));
			}
		}

		if(return_text > 0)
		{
			return_text--;
			if(return_text == 0)
		     my_rend.material.mainTexture = my_texture; 
		}

	}

	public void set_damage (float value)
	{
		if(my_rend != null)
		{
			return_text = 2;
			my_rend.material.mainTexture = null;
			hp-=value;
		}
	}

	/// <summary>
	/// With 3 segments, successive calls destroy parts[2], then parts[1], then parts[0]; the fourth
	/// call destroys the head.
	/// </summary>
	public void minus_one ()
	{
		stop_create = 1;
		if(curr_part > 0)
		{
			curr_part--;
			Destroy(parts[curr_part]);
		}
		else
		Destroy(gameObject);
	}

	public void update_sound ()
	{
		sound = PlayerPrefs.GetInt("sound");
	}
}
