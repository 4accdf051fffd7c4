/*
 * One body segment of a snake-like enemy. Each step it turns toward its leader and moves 0.15
 * forward when farther than a random 0 to 2 units, so the chain trails loosely. set_leader and
 * set_head must be called before its first FixedUpdate. When its hp runs out it reports to the
 * head through minus_one, and the head removes the last segment.
 */
using UnityEngine;

public class enemy10_part_s : MonoBehaviour 
{
	GameObject 	target;
	Texture 	my_texture;
	public 	GameObject 	mesh_textured;
	Renderer 	my_rend;
	int 	return_text;
	public 	float 	hp;
	GameObject 	head;
	public 	GameObject 	exp;
	float 	hp_cache;
	float 	dist;

	public void Start () 
	{
		my_rend = mesh_textured.GetComponent (typeof (Renderer)) as Renderer;
		my_texture = my_rend.material.mainTexture;
		hp_cache = hp;
		transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z + 8);
	}

	public void FixedUpdate()
	{
		transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(target.transform.position - transform.position), 0.2f);
		if(Vector3.Distance(transform.position, target.transform.position) > dist)
		transform.Translate(Vector3.forward * 0.15f);
		// dist is rolled after the check, so each step uses the value from the step before.
		dist = Random.value * 2;

		if(return_text > 0)
		{
			return_text--;
			if(return_text == 0)
		     my_rend.material.mainTexture = my_texture; 
		}

		if(hp <= 0)
		{
		// Resetting hp makes each depletion send exactly one minus_one.
		hp = hp_cache;
		head.SendMessage("minus_one");
		Instantiate(exp, transform.position + new Vector3(0, 1, 0), Quaternion.Euler(0, 0, 0));
		}
	}

	public void set_leader (GameObject value)
	{
		target = value;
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
	
	public void set_head (GameObject value)
	{
		head = value;
	}
}
