/*
 * Moves a shot forward each physics step and probes ahead with three short rays. Once any ray
 * meets an enemy-tagged collider, it gathers every enemy, sorts them by distance, damages the
 * nearest and draws a bolt to each, spawns an explosion and optional sound, then destroys itself.
 * FixedUpdate drives it all: my_ray fills the hit fields and coll_verefy turns them into the coll
 * flag that gates the strike. enemy_arr and dist_arr are parallel, so every swap must move both.
 */
using System;
using UnityEngine;
[Serializable]
public class electro_s : MonoBehaviour
{
	private GameObject[] all_enemy;
	private int i;
	private int j;
	private float a;
	private RaycastHit ray1;
	private RaycastHit ray2;
	private RaycastHit ray3;
	private float ray_length;
	private GameObject[] enemies;
	private GameObject[] enemy_arr;
	private GameObject curr_enemy;
	private float[] dist_arr;
	public GameObject lighting;
	private GameObject curr_lighting;
	public GameObject exp;
	private int coll;
	public float power;
	private int sound;
	public GameObject sound_electro_exp;
	public electro_s()
	{
		a = 1000;
		ray_length = 2;
		enemies = new GameObject[50];
		enemy_arr = new GameObject[50];
		dist_arr = new float[50];
	}

	public virtual void Start()
	{
		sound = PlayerPrefs.GetInt("sound");
		i = 0;
		while (i < 10)
		{
			dist_arr[i] = 10000;
			i++;
		}
	}

	public virtual void FixedUpdate()
	{
		// Three parallel rays at x offsets -1.3, 0 and +1.3 each reach ray_length (2) units along
		// +z, covering a 2.6-unit-wide front.
		ray1 = my_ray(transform.position, new Vector3(0, 0, 1), ray_length);
		ray2 = my_ray(transform.position + new Vector3(-1.3f, 0, 0), new Vector3(0, 0, 1), ray_length);
		ray3 = my_ray(transform.position + new Vector3(1.3f, 0, 0), new Vector3(0, 0, 1), ray_length);
		coll_verefy();
		if (coll == 1)
		{
			all_enemy = GameObject.FindGameObjectsWithTag("tag_enemy");
			for (i = 0; i < all_enemy.Length; i++)
			{
				enemy_arr[i] = all_enemy[i];
				dist_arr[i] = Vector3.Distance(transform.position, all_enemy[i].transform.position);
			}

			// Bubble sort by ascending distance, swapping enemy_arr alongside dist_arr so each
			// enemy keeps its own distance.
			i = 0;
			while (i < all_enemy.Length)
			{
				for (j = 0; j < all_enemy.Length - 1; j++)
				{
					if (dist_arr[j] > dist_arr[j + 1])
					{
						a = dist_arr[j];
						dist_arr[j] = dist_arr[j + 1];
						dist_arr[j + 1] = a;
						curr_enemy = enemy_arr[j];
						enemy_arr[j] = enemy_arr[j + 1];
						enemy_arr[j + 1] = curr_enemy;
					}
				}

				i++;
			}

			for (i = 0; i < enemy_arr.Length; i++)
			{
				if (enemy_arr[i] != null)
				{
					// Power compounds from one target to the next: each gets half the previous
					// value times a random factor in 0–4, e.g. 10 × 0.5 × 2 (random 0.5) = 10.
					power *= 0.5f;
					power *= UnityEngine.Random.value * 4;
					enemy_arr[i].SendMessage("set_damage", power);
					if (enemy_arr[i].name == "enemy3")
					{
						enemy_arr[i].SendMessage("set_no_sound");
					}

					curr_lighting = Instantiate(lighting, transform.position, Quaternion.Euler(0, 0, 0));
					curr_lighting.transform.LookAt(enemy_arr[i].transform);
					Vector3 scale = curr_lighting.transform.localScale;
					// Bolt size follows distance: an enemy 10 units away gives z scale 2 and x
					// scale 1.
					scale.z = dist_arr[i] * 0.2f;
					curr_lighting.transform.localScale = scale;
					scale = curr_lighting.transform.localScale;
					scale.x = dist_arr[i] * 0.1f;
					curr_lighting.transform.localScale = scale;
					// Stops after index 4, so at most five enemies are struck.
					if (i == 4)
					{
						break;
					}
				}
			}

			Instantiate(exp, transform.position, Quaternion.Euler(0, 0, 0));
			if (sound == 1)
			{
				Instantiate(sound_electro_exp, transform.position, Quaternion.identity);
			}

			Destroy(gameObject);
		}

		Vector3 pos = transform.position;
		pos.z += 0.45f;
		transform.position = pos;
		if (transform.position.z > 20)
		{
			Destroy(gameObject);
		}
	}

	public virtual RaycastHit my_ray(Vector3 start_pos, Vector3 dir, float dist)
	{
		RaycastHit rtn_ray;
		Physics.Raycast(start_pos, (start_pos + dir - start_pos).normalized, out rtn_ray, dist);
		return rtn_ray;
	}

	public virtual void coll_verefy()
	{
		if (ray1.collider != null && ray1.collider.tag == "tag_enemy")
		{
			coll = 1;
		}

		if (ray2.collider != null && ray2.collider.tag == "tag_enemy")
		{
			coll = 1;
		}

		if (ray3.collider != null && ray3.collider.tag == "tag_enemy")
		{
			coll = 1;
		}
	}
}
