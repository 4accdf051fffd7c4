/*
 * Moves an enemy down the z axis at speed per step while weaving ±1 unit around its spawn x. It
 * banks toward its direction of travel and fires one bullet every 200 steps. set_damage lowers its
 * integer hp and flashes the texture. At 0 hp it explodes, playing a sound unless set_no_sound was
 * called.
 */
using UnityEngine;

public class enemy1_s : MonoBehaviour 
{
	public 	int 	hp;
	float 	angle;
	public 	float 	speed;
	public 	GameObject 	mesh;
	float 	pre_x;
	public 	GameObject 	exp;
	Texture 	my_texture;
	public 	GameObject 	mesh_textured;
	Renderer 	my_rend;
	int 	return_text;
	public 	GameObject 	bullet;
	public 	bool 	big;
	int 	bullet_rel;
	float 	start_pos;
	public 	GameObject 	sound_exp;
	int 	sound;
	int 	no_sound;

	public void Start () 
	{
		my_rend = mesh_textured.GetComponent (typeof (Renderer)) as Renderer;
		my_texture = my_rend.material.mainTexture;
		start_pos = transform.position.x;
		// A random start of 0 to 150 puts the first shot 50 to 200 steps in, so enemies spawned
		// together don't fire in unison.
		bullet_rel = (int)Mathf.Ceil(Random.value * 150);
		sound = PlayerPrefs.GetInt("sound");
		gameObject.name = "enemy3";
	}

	public void FixedUpdate()
	{
		angle +=0.05f;
		// With 0.05 added per step, one full weave takes about 126 steps.
		transform.position = new Vector3(start_pos + Mathf.Cos(angle) * 1, transform.position.y, transform.position.z);
		// pre_x holds last step's x, so the roll tilts toward +45 when moving toward -x and toward
		// -45 otherwise.
		if(pre_x > transform.position.x)
			transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(0, 0, 45), 0.02f);
		else
			transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(0, 0, -45), 0.02f);	
		pre_x = transform.position.x;
		transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z - speed);

		if(hp <= 0)
		{
			Destroy(gameObject); 
			// Destroy takes effect after this step, so the explosion can still read this
			// transform.
			Instantiate(exp, transform.position, transform.rotation);
			if(sound == 1 && no_sound == 0)
				Instantiate(sound_exp, transform.position, Quaternion.identity);
		}

		if(return_text > 0)
		{
			return_text--;
			if(return_text == 0)
		     my_rend.material.mainTexture = my_texture; 
		}

		bullet_rel++;
		if(bullet_rel == 200)
		{
			bullet_rel = 0;
			Instantiate(bullet, transform.position, Quaternion.Euler(0, 0, 0));
		}

		// Leaving past z -25 removes the enemy with no explosion.
		if(transform.position.z < -25)
			Destroy(gameObject);
	}

	public void set_damage (float value)
	{
		if(my_rend != null)
		{
			return_text = 2;
			my_rend.material.mainTexture = null;
			// The cast truncates the result; for example, 10 - 2.5 = 7.5 becomes 7.
			hp = (int)(hp - value);
		}
	}

	public void set_no_sound ()
	{
		no_sound = 1;
	}

	public void update_sound ()
	{
		sound = PlayerPrefs.GetInt("sound");
	}
}
