/*
 * Drives the third boss through a looping attack cycle counted in physics steps. It fires aimed
 * bullets from five points, then ring volleys, then five lasers that fade in, sweep and fade out.
 * For its first 1000 steps it only rises slowly while shaking gg. Once hp reaches 0 it spawns
 * staggered explosions instead. set_damage lowers hp and blanks the texture for two steps as a hit
 * flash, and boss3_laser_trigger_s reads the public alpha to decide whether the lasers hurt.
 */
using UnityEngine;

public class boss3_s : MonoBehaviour 
{
	public 	float 	hp = 100;
	GameObject 	gg;
	Renderer 	second_rend;
	float 	offset;
	public 	GameObject 	bullet;
	GameObject[] 	all_bullets_point;
	int 	i;
	int 	rel;
	public 	GameObject 	bullet_point1;
	public 	GameObject 	bullet_point2;
	public 	GameObject 	bullet_point3;
	public 	GameObject 	bullet_point4;
	public 	GameObject 	bullet_point5;
	public 	GameObject 	bullet2;
	public 	GameObject 	laser_collect;
	public 	float 	alpha;
	Renderer 	laser_rend1;
	Renderer 	laser_rend2;
	Renderer 	laser_rend3;
	Renderer 	laser_rend4;
	Renderer 	laser_rend5;
	ParticleEmitter 	eff1;
	ParticleEmitter 	eff2;
	ParticleEmitter 	eff3;
	ParticleEmitter 	eff4;
	ParticleEmitter 	eff5;
	public 	GameObject 	laser_mesh1;
	public 	GameObject 	laser_mesh2;
	public 	GameObject 	laser_mesh3;
	public 	GameObject 	laser_mesh4;
	public 	GameObject 	laser_mesh5;
	int 	rel2;
	int 	coll_rel;
	public 	GameObject 	exp;
	Texture 	my_texture;
	public 	GameObject 	mesh_textured;
	Renderer 	my_rend;
	int 	return_text;
	int 	rel3;
	int 	sound;
	public 	GameObject 	sound_shot;
	public 	GameObject 	sound_laser;
	int 	sound_laser_rel;

	public void Start () 
	{
		gg = GameObject.Find("gg");
		second_rend = GameObject.Find("boss3_second_mesh").GetComponent (typeof (Renderer)) as Renderer;
		laser_rend1 = laser_mesh1.GetComponent (typeof (Renderer)) as Renderer;
		laser_rend2 = laser_mesh2.GetComponent (typeof (Renderer)) as Renderer;
		laser_rend3 = laser_mesh3.GetComponent (typeof (Renderer)) as Renderer;
		laser_rend4 = laser_mesh4.GetComponent (typeof (Renderer)) as Renderer;
		laser_rend5 = laser_mesh5.GetComponent (typeof (Renderer)) as Renderer;
		eff1 = GameObject.Find("boss3_eff1").GetComponent (typeof (ParticleEmitter)) as ParticleEmitter;
		eff2 = GameObject.Find("boss3_eff2").GetComponent (typeof (ParticleEmitter)) as ParticleEmitter;
		eff3 = GameObject.Find("boss3_eff3").GetComponent (typeof (ParticleEmitter)) as ParticleEmitter;
		eff4 = GameObject.Find("boss3_eff4").GetComponent (typeof (ParticleEmitter)) as ParticleEmitter;
		eff5 = GameObject.Find("boss3_eff5").GetComponent (typeof (ParticleEmitter)) as ParticleEmitter;
		my_rend = mesh_textured.GetComponent (typeof (Renderer)) as Renderer;
		my_texture = my_rend.material.mainTexture;
		// Starting rel at 250 means the first aimed shot at 300 comes 50 steps into the active
		// phase.
		rel = 250;
		sound = PlayerPrefs.GetInt("sound");
	}
	
	public void FixedUpdate()
	{
		if(hp > 0)
		{
			rel2++;
			// The intro effect object is removed once; the active phase begins on the next step,
			// 1001.
			if(rel2 == 1000)
			 Destroy(GameObject.Find("boss3_eff_round"));

			if(rel2 > 1000)
			{
			offset +=0.1f;
			second_rend.material.mainTextureOffset = new Vector2(0, offset);
			// Turning is only applied before the laser phase. The boss faces gg only when gg is
			// below z -5, and otherwise turns toward yaw -180.
			if(rel < 2000)
			if(gg.transform.position.z < -5)
			transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(gg.transform.position - transform.position), 0.1f);
			else
			transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(0, -180, 0), 0.1f);
			
			rel++;
			// Each of the five points fires one bullet, 20 steps apart.
			if(rel == 300)
				Instantiate(bullet, bullet_point1.transform.position, Quaternion.Euler(0, 0, 0));
			if(rel == 320)
				Instantiate(bullet, bullet_point2.transform.position, Quaternion.Euler(0, 0, 0));
			if(rel == 340)
				Instantiate(bullet, bullet_point3.transform.position, Quaternion.Euler(0, 0, 0));
			if(rel == 360)
				Instantiate(bullet, bullet_point4.transform.position, Quaternion.Euler(0, 0, 0));
			if(rel == 380)
				Instantiate(bullet, bullet_point5.transform.position, Quaternion.Euler(0, 0, 0));
			// Six ring volleys are fired, 50 steps apart.
			if(rel == 800 ||
			rel == 850 ||
			rel == 900 ||
			rel == 950 ||
			rel == 1000 ||
			rel == 1050)
			{
				if(sound == 1)
					 Instantiate(sound_shot, transform.position, Quaternion.identity);
				i = 0;
				// 20 bullets at 18-degree spacing cover 360 degrees, and each gets an extra random
				// 0 to 20 degree turn so the rings don't repeat exactly.
				for(;i<20;i++)
				{
					GameObject pref = Instantiate(bullet2, transform.position 
					+ new Vector3(0,2,0),Quaternion.Euler(0, 18 * i, 0));
					pref.transform.Rotate(0, Random.value * 20, 0);
				}
			}
			// Jumping from 1200 to 1950 skips idle steps, so the laser fade starts 50 steps later.
			if(rel == 1200)
				rel = 1950;
			if(rel > 2000 && rel < 2050)
			{
				// Over steps 2001 to 2049, 49 increments of 0.01 bring alpha to about 0.49.
				if(alpha < 1)
					alpha+=0.01f;

				laser_rend1.material.SetColor("_TintColor", new Color(1, 1, 1, alpha));
				laser_rend2.material.SetColor("_TintColor", new Color(1, 1, 1, alpha));
				laser_rend3.material.SetColor("_TintColor", new Color(1, 1, 1, alpha));
				laser_rend4.material.SetColor("_TintColor", new Color(1, 1, 1, alpha));
				laser_rend5.material.SetColor("_TintColor", new Color(1, 1, 1, alpha));
				eff1.emit = true;
				eff2.emit = true;
				eff3.emit = true;
				eff4.emit = true;
				eff5.emit = true;
			}
			// A small lerp factor of 0.006 makes the lasers sweep slowly toward yaw -270, then
			// -90, then -270 again.
			if(rel > 2050 && rel < 2200)
				transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(0, -270, 0), 0.006f);
			if(rel > 2200 && rel < 2500)
				transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(0, -90, 0), 0.006f);
			if(rel > 2500 && rel < 2700)
				transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(0, -270, 0), 0.006f);

			if(rel > 2700 && rel < 2750)
			{
				// 49 decrements bring alpha back to about 0, which is below the trigger's 0.1
				// threshold, so the lasers stop hurting.
				if(alpha > 0)
					alpha-=0.01f;
				
				laser_rend1.material.SetColor("_TintColor", new Color(1, 1, 1, alpha));
				laser_rend2.material.SetColor("_TintColor", new Color(1, 1, 1, alpha));
				laser_rend3.material.SetColor("_TintColor", new Color(1, 1, 1, alpha));
				laser_rend4.material.SetColor("_TintColor", new Color(1, 1, 1, alpha));
				laser_rend5.material.SetColor("_TintColor", new Color(1, 1, 1, alpha));
				eff1.emit = false;
				eff2.emit = false;
				eff3.emit = false;
				eff4.emit = false;
				eff5.emit = false;
			}
			if(rel > 2000 && rel < 2700)
			if(sound == 1)
			{
				// The laser sound repeats every 30 steps while the lasers are active. The counter
				// is not reset between cycles, so the timing carries over.
				sound_laser_rel++;
				if(sound_laser_rel == 30)
				{
					sound_laser_rel = 0;
					Instantiate(sound_laser, transform.position, Quaternion.identity);
				}
			}
			// Looping back to 220 rather than 250 gives later cycles 80 steps before the aimed
			// shots.
			if(rel == 2800)
				rel = 220;
			}
			else
			{
				gg.SendMessage("quake", 0.2f);
				// During the intro the boss rises 0.01 per step.
				transform.position = new Vector3(transform.position.x, transform.position.y + 0.01f, transform.position.z);
			}

			coll_rel++;
			// Contact damage is checked only every 20 steps, so a touch costs at most 10 hp per 20
			// steps.
			if(coll_rel == 20)
			{
				coll_rel = 0;
				if(Vector3.Distance(transform.position, gg.transform.position) < 3)
				{
					gg.SendMessage("quake", 1);
					gg.SendMessage("set_damage", 10);
				}
			}
		}
		else
		{
			// rel3 is still 0 on the first death step, so laser_collect is destroyed on the second
			// step.
			if(rel3 == 1)
				Destroy(laser_collect);
			rel3++;
			// Seven explosions go off 20 steps apart. Each is shifted by -10 and then by a random
			// 0 to 20 on x and z, so it lands within ±10 of the boss.
			if(	rel3 == 20 ||
				rel3 == 40 ||
				rel3 == 60 ||
				rel3 == 80 ||
				rel3 == 100 ||
				rel3 == 120 ||
				rel3 == 140)
			{
				GameObject pref = Instantiate(exp, transform.position, Quaternion.Euler(0, 0, 0));
				pref.transform.position = pref.transform.position - new Vector3(10,0,10);
				pref.transform.position = pref.transform.position + new Vector3(Random.value*20,0,Random.value*20);
			}
			if(rel3 == 350)
				gameObject.tag = "Untagged";
		}

		// This countdown runs outside the hp check, so a hit flash still ends after death.
		if(return_text > 0)
		{
			return_text--;
			if(return_text == 0)
		     my_rend.material.mainTexture = my_texture; 
		}

	}

	public void set_damage (float value)
	{
		// Hits are ignored once hp is 0 or below.
		if(hp > 0)
		if(my_rend != null)
		{
			return_text = 2;
			my_rend.material.mainTexture = null;
			// Damage is scaled by 0.0065; for example, a value of 10 removes 0.065, so 100 hp
			// takes about 1539 such hits.
			hp-=value * 0.0065f;
		}
	}

	public void update_sound ()
	{
		sound = PlayerPrefs.GetInt("sound");
	}
}
