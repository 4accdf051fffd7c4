/*
 * Runs a per-level bonus schedule. Start reads the level number once, and FixedUpdate passes it to
 * level on every physics tick. level advances tick counters and spawns one of six pickup prefabs
 * at (4, 3, 20), either at fixed counts or on a repeating random roll. Each level branch also
 * watches for the first tick when no object tagged tag_enemy is left, which on most levels must
 * come after a minimum tick count. That moment fires once: it spawns the complete prefab, raises
 * the saved highest-cleared value and adds the level's money reward in PlayerPrefs.
 */
using UnityEngine;
[System.Serializable]
public class bonus_creater_s : MonoBehaviour
{
	private pgs pgs;
	/// <summary>
	/// Main tick counter for the current level. Fixed spawn times and the completion minimum are
	/// compared against it, and levels 3 and 6 reset it every 1000 ticks.
	/// </summary>
	private int rel;
	/// <summary>
	/// Second tick counter, used by levels 7 to 10 for a repeating random spawn, so that rel can
	/// keep counting toward fixed spawn times and the completion minimum.
	/// </summary>
	private int rel2;
	public int bonus_rel;
	/// <summary>
	/// Every spawn below copies this prefab's rotation, whatever bonus it spawns, so it must be
	/// assigned even for levels that never spawn a laser.
	/// </summary>
	public GameObject bonus_laser;
	public GameObject bonus_electro;
	public GameObject bonus_turbo;
	public GameObject bonus_armor;
	public GameObject bonus_weapon;
	public GameObject bonus_rocket;
	/// <summary>
	/// Last roll from Mathf.Ceil(Random.value * n); each spawn block compares it against 1 to n
	/// with separate checks, and only one of them can match a given roll.
	/// </summary>
	private float rand;
	/// <summary>
	/// Level number read from PlayerPrefs in Start. Values outside 1 to 10 match no branch in
	/// level, so nothing spawns and the completion step never runs.
	/// </summary>
	private int scene_number;
	/// <summary>
	/// Latch set to 1 when completion fires, so the prefab, save and reward happen once per
	/// instance even though level keeps running every tick afterward.
	/// </summary>
	private int one_complete;
	public GameObject complete;
	public virtual void Start()
	{
		this.pgs = (pgs)this.GetComponent("pgs");
		// Read only once, so changing svi_scene_number later does not affect an instance that is
		// already running.
		scene_number = PlayerPrefs.GetInt("svi_scene_number");
	}

	/// <summary>
	/// Runs at the physics rate, so every counter here counts fixed steps; at Unity's default 0.02
	/// s step, 700 ticks is 14 seconds.
	/// </summary>
	public virtual void FixedUpdate()
	{
		this.level(scene_number);
	}

	/// <summary>
	/// value selects one branch, and that branch increments its counters once per call, so any
	/// extra call to level in a tick advances that level's schedule faster.
	/// </summary>
	public virtual void level(int value)
	{
		// Level 1: laser at tick 700, a random pick of turbo, rocket, weapon or armor at 2000 and
		// 3000, electro at 3500, completion possible after 4200, reward 1000.
		if (value == 1)
		{
			rel++;
			if (rel == 700)
			{
				Object.Instantiate(this.bonus_laser, new Vector3(4, 3, 20), this.bonus_laser.transform.rotation);
			}
			if (rel == 2000 || rel == 3000)
			{
				// Ceil maps Random.value into 1 to 4; for example 0.6 * 4 = 2.4 rounds up to 3,
				// which spawns the weapon bonus.
				rand = Mathf.Ceil(Random.value * 4);
				if (rand == 1)
				{
					Object.Instantiate(this.bonus_turbo, new Vector3(4, 3, 20), this.bonus_laser.transform.rotation);
				}
				if (rand == 2)
				{
					Object.Instantiate(this.bonus_rocket, new Vector3(4, 3, 20), this.bonus_laser.transform.rotation);
				}
				if (rand == 3)
				{
					Object.Instantiate(this.bonus_weapon, new Vector3(4, 3, 20), this.bonus_laser.transform.rotation);
				}
				if (rand == 4)
				{
					Object.Instantiate(this.bonus_armor, new Vector3(4, 3, 20), this.bonus_laser.transform.rotation);
				}
			}
			if (rel == 3500)
			{
				Object.Instantiate(this.bonus_electro, new Vector3(4, 3, 20), this.bonus_laser.transform.rotation);
			}
			// The conditions are tested left to right, so the tag search starts only once rel
			// passes 4200, and an enemy-free scene earlier than that does not count as cleared.
			if (rel > 4200 && GameObject.FindGameObjectsWithTag("tag_enemy").Length == 0 && one_complete == 0)
			{
				one_complete = 1;
				Object.Instantiate(complete, Vector3.zero, Quaternion.identity);
				// svi_clear only ever rises: finishing level 1 with svi_clear at 0 stores 2, while
				// finishing it with svi_clear at 5 leaves 5.
				if (PlayerPrefs.GetInt("svi_clear") < value + 1)
				{
					PlayerPrefs.SetInt("svi_clear", value + 1);
				}
				// Money is added on every completion, including replays of a level already
				// cleared, because only svi_clear is guarded by a comparison.
				PlayerPrefs.SetFloat("svi_money", PlayerPrefs.GetFloat("svi_money") + 1000);
			}
		}
		// Level 2: random upgrade at 1000 and 3000, electro at 2000, laser at 3100, completion
		// after 4100, reward 1500.
		if (value == 2)
		{
			rel++;
			if (rel == 2000)
			{
				Object.Instantiate(this.bonus_electro, new Vector3(4, 3, 20), this.bonus_laser.transform.rotation);
			}
			if (rel == 1000 || rel == 3000)
			{
				rand = Mathf.Ceil(Random.value * 4);
				if (rand == 1)
				{
					Object.Instantiate(this.bonus_turbo, new Vector3(4, 3, 20), this.bonus_laser.transform.rotation);
				}
				if (rand == 2)
				{
					Object.Instantiate(this.bonus_rocket, new Vector3(4, 3, 20), this.bonus_laser.transform.rotation);
				}
				if (rand == 3)
				{
					Object.Instantiate(this.bonus_weapon, new Vector3(4, 3, 20), this.bonus_laser.transform.rotation);
				}
				if (rand == 4)
				{
					Object.Instantiate(this.bonus_armor, new Vector3(4, 3, 20), this.bonus_laser.transform.rotation);
				}
			}
			if (rel == 3100)
			{
				Object.Instantiate(this.bonus_laser, new Vector3(4, 3, 20), this.bonus_laser.transform.rotation);
			}
			if (rel > 4100 && GameObject.FindGameObjectsWithTag("tag_enemy").Length == 0 && one_complete == 0)
			{
				one_complete = 1;
				Object.Instantiate(complete, Vector3.zero, Quaternion.identity);
				if (PlayerPrefs.GetInt("svi_clear") < value + 1)
				{
					PlayerPrefs.SetInt("svi_clear", value + 1);
				}
				PlayerPrefs.SetFloat("svi_money", PlayerPrefs.GetFloat("svi_money") + 1500);
			}
		}
		// Level 3 resets rel to 0 at 1000, so the counter cycles and a random pick from all six
		// bonuses spawns every 1000 ticks for as long as the level runs.
		if (value == 3)
		{
			rel++;
			if (rel == 1000)
			{
				rel = 0;
				// Rolls 1 to 6, so laser and electro join the four upgrades in the pool.
				rand = Mathf.Ceil(Random.value * 6);
				if (rand == 1)
				{
					Object.Instantiate(this.bonus_turbo, new Vector3(4, 3, 20), this.bonus_laser.transform.rotation);
				}
				if (rand == 2)
				{
					Object.Instantiate(this.bonus_rocket, new Vector3(4, 3, 20), this.bonus_laser.transform.rotation);
				}
				if (rand == 3)
				{
					Object.Instantiate(this.bonus_weapon, new Vector3(4, 3, 20), this.bonus_laser.transform.rotation);
				}
				if (rand == 4)
				{
					Object.Instantiate(this.bonus_armor, new Vector3(4, 3, 20), this.bonus_laser.transform.rotation);
				}
				if (rand == 5)
				{
					Object.Instantiate(this.bonus_laser, new Vector3(4, 3, 20), this.bonus_laser.transform.rotation);
				}
				if (rand == 6)
				{
					Object.Instantiate(this.bonus_electro, new Vector3(4, 3, 20), this.bonus_laser.transform.rotation);
				}
			}
			// There is no tick minimum here because rel never exceeds 1000. The level completes on
			// the first tick with no tag_enemy object, which can be the very first tick if none
			// are in the scene yet.
			if (GameObject.FindGameObjectsWithTag("tag_enemy").Length == 0 && one_complete == 0)
			{
				one_complete = 1;
				Object.Instantiate(complete, Vector3.zero, Quaternion.identity);
				if (PlayerPrefs.GetInt("svi_clear") < value + 1)
				{
					PlayerPrefs.SetInt("svi_clear", value + 1);
				}
				PlayerPrefs.SetFloat("svi_money", PlayerPrefs.GetFloat("svi_money") + 2000);
			}
		}
		// Level 4: random pick of six at 1000, 2000 and 3500, a guaranteed laser at 3000,
		// completion after 4300, reward 2500.
		if (value == 4)
		{
			rel++;
			if (rel == 1000 || rel == 2000 || rel == 3500)
			{
				rand = Mathf.Ceil(Random.value * 6);
				if (rand == 1)
				{
					Object.Instantiate(this.bonus_turbo, new Vector3(4, 3, 20), this.bonus_laser.transform.rotation);
				}
				if (rand == 2)
				{
					Object.Instantiate(this.bonus_rocket, new Vector3(4, 3, 20), this.bonus_laser.transform.rotation);
				}
				if (rand == 3)
				{
					Object.Instantiate(this.bonus_weapon, new Vector3(4, 3, 20), this.bonus_laser.transform.rotation);
				}
				if (rand == 4)
				{
					Object.Instantiate(this.bonus_armor, new Vector3(4, 3, 20), this.bonus_laser.transform.rotation);
				}
				if (rand == 5)
				{
					Object.Instantiate(this.bonus_laser, new Vector3(4, 3, 20), this.bonus_laser.transform.rotation);
				}
				if (rand == 6)
				{
					Object.Instantiate(this.bonus_electro, new Vector3(4, 3, 20), this.bonus_laser.transform.rotation);
				}
			}
			if (rel == 3000)
			{
				Object.Instantiate(this.bonus_laser, new Vector3(4, 3, 20), this.bonus_laser.transform.rotation);
			}
			if (rel > 4300 && GameObject.FindGameObjectsWithTag("tag_enemy").Length == 0 && one_complete == 0)
			{
				one_complete = 1;
				Object.Instantiate(complete, Vector3.zero, Quaternion.identity);
				if (PlayerPrefs.GetInt("svi_clear") < value + 1)
				{
					PlayerPrefs.SetInt("svi_clear", value + 1);
				}
				PlayerPrefs.SetFloat("svi_money", PlayerPrefs.GetFloat("svi_money") + 2500);
			}
		}
		// Level 5: random pick of six at every 1000 up to 4000, then laser at 4700 and 6500 and
		// electro at 8000. Completion only needs rel past 4500, and nothing stops FixedUpdate, so
		// these later spawns still fire after completion.
		if (value == 5)
		{
			rel++;
			if (rel == 1000 || rel == 2000 || rel == 3000 || rel == 4000)
			{
				rand = Mathf.Ceil(Random.value * 6);
				if (rand == 1)
				{
					Object.Instantiate(this.bonus_turbo, new Vector3(4, 3, 20), this.bonus_laser.transform.rotation);
				}
				if (rand == 2)
				{
					Object.Instantiate(this.bonus_rocket, new Vector3(4, 3, 20), this.bonus_laser.transform.rotation);
				}
				if (rand == 3)
				{
					Object.Instantiate(this.bonus_weapon, new Vector3(4, 3, 20), this.bonus_laser.transform.rotation);
				}
				if (rand == 4)
				{
					Object.Instantiate(this.bonus_armor, new Vector3(4, 3, 20), this.bonus_laser.transform.rotation);
				}
				if (rand == 5)
				{
					Object.Instantiate(this.bonus_laser, new Vector3(4, 3, 20), this.bonus_laser.transform.rotation);
				}
				if (rand == 6)
				{
					Object.Instantiate(this.bonus_electro, new Vector3(4, 3, 20), this.bonus_laser.transform.rotation);
				}
			}
			if (rel == 4700)
			{
				Object.Instantiate(this.bonus_laser, new Vector3(4, 3, 20), this.bonus_laser.transform.rotation);
			}
			if (rel == 6500)
			{
				Object.Instantiate(this.bonus_laser, new Vector3(4, 3, 20), this.bonus_laser.transform.rotation);
			}
			if (rel == 8000)
			{
				Object.Instantiate(this.bonus_electro, new Vector3(4, 3, 20), this.bonus_laser.transform.rotation);
			}
			// Reward for level 5 is 3000; across levels 1 to 9 the reward is 1000 plus 500 per
			// level above the first.
			if (rel > 4500 && GameObject.FindGameObjectsWithTag("tag_enemy").Length == 0 && one_complete == 0)
			{
				one_complete = 1;
				Object.Instantiate(complete, Vector3.zero, Quaternion.identity);
				if (PlayerPrefs.GetInt("svi_clear") < value + 1)
				{
					PlayerPrefs.SetInt("svi_clear", value + 1);
				}
				PlayerPrefs.SetFloat("svi_money", PlayerPrefs.GetFloat("svi_money") + 3000);
			}
		}
		// Level 6 works like level 3, cycling rel every 1000 ticks with no completion minimum, but
		// rolls only the four upgrades and pays 3500.
		if (value == 6)
		{
			rel++;
			if (rel == 1000)
			{
				rel = 0;
				rand = Mathf.Ceil(Random.value * 4);
				if (rand == 1)
				{
					Object.Instantiate(this.bonus_turbo, new Vector3(4, 3, 20), this.bonus_laser.transform.rotation);
				}
				if (rand == 2)
				{
					Object.Instantiate(this.bonus_rocket, new Vector3(4, 3, 20), this.bonus_laser.transform.rotation);
				}
				if (rand == 3)
				{
					Object.Instantiate(this.bonus_weapon, new Vector3(4, 3, 20), this.bonus_laser.transform.rotation);
				}
				if (rand == 4)
				{
					Object.Instantiate(this.bonus_armor, new Vector3(4, 3, 20), this.bonus_laser.transform.rotation);
				}
			}
			if (GameObject.FindGameObjectsWithTag("tag_enemy").Length == 0 && one_complete == 0)
			{
				one_complete = 1;
				Object.Instantiate(complete, Vector3.zero, Quaternion.identity);
				if (PlayerPrefs.GetInt("svi_clear") < value + 1)
				{
					PlayerPrefs.SetInt("svi_clear", value + 1);
				}
				PlayerPrefs.SetFloat("svi_money", PlayerPrefs.GetFloat("svi_money") + 3500);
			}
		}
		// Level 7 splits its counters: rel2 resets every 1000 ticks for a random upgrade, while
		// rel keeps growing for electro at 1300, laser at 3700 and completion after 5400.
		if (value == 7)
		{
			rel2++;
			rel++;
			if (rel2 == 1000)
			{
				rel2 = 0;
				rand = Mathf.Ceil(Random.value * 4);
				if (rand == 1)
				{
					Object.Instantiate(this.bonus_turbo, new Vector3(4, 3, 20), this.bonus_laser.transform.rotation);
				}
				if (rand == 2)
				{
					Object.Instantiate(this.bonus_rocket, new Vector3(4, 3, 20), this.bonus_laser.transform.rotation);
				}
				if (rand == 3)
				{
					Object.Instantiate(this.bonus_weapon, new Vector3(4, 3, 20), this.bonus_laser.transform.rotation);
				}
				if (rand == 4)
				{
					Object.Instantiate(this.bonus_armor, new Vector3(4, 3, 20), this.bonus_laser.transform.rotation);
				}
			}
			if (rel == 1300)
			{
				Object.Instantiate(this.bonus_electro, new Vector3(4, 3, 20), this.bonus_laser.transform.rotation);
			}
			if (rel == 3700)
			{
				Object.Instantiate(this.bonus_laser, new Vector3(4, 3, 20), this.bonus_laser.transform.rotation);
			}
			if (rel > 5400 && GameObject.FindGameObjectsWithTag("tag_enemy").Length == 0 && one_complete == 0)
			{
				one_complete = 1;
				Object.Instantiate(complete, Vector3.zero, Quaternion.identity);
				if (PlayerPrefs.GetInt("svi_clear") < value + 1)
				{
					PlayerPrefs.SetInt("svi_clear", value + 1);
				}
				PlayerPrefs.SetFloat("svi_money", PlayerPrefs.GetFloat("svi_money") + 4000);
			}
		}
		// Level 8 follows level 7, with laser at 1700, electro at 2100 and completion after 6900.
		// rel is incremented after the random block, which changes nothing because that block
		// reads only rel2.
		if (value == 8)
		{
			rel2++;
			if (rel2 == 1000)
			{
				rel2 = 0;
				rand = Mathf.Ceil(Random.value * 4);
				if (rand == 1)
				{
					Object.Instantiate(this.bonus_turbo, new Vector3(4, 3, 20), this.bonus_laser.transform.rotation);
				}
				if (rand == 2)
				{
					Object.Instantiate(this.bonus_rocket, new Vector3(4, 3, 20), this.bonus_laser.transform.rotation);
				}
				if (rand == 3)
				{
					Object.Instantiate(this.bonus_weapon, new Vector3(4, 3, 20), this.bonus_laser.transform.rotation);
				}
				if (rand == 4)
				{
					Object.Instantiate(this.bonus_armor, new Vector3(4, 3, 20), this.bonus_laser.transform.rotation);
				}
			}
			rel++;
			if (rel == 1700)
			{
				Object.Instantiate(this.bonus_laser, new Vector3(4, 3, 20), this.bonus_laser.transform.rotation);
			}
			if (rel == 2100)
			{
				Object.Instantiate(this.bonus_electro, new Vector3(4, 3, 20), this.bonus_laser.transform.rotation);
			}
			if (rel > 6900 && GameObject.FindGameObjectsWithTag("tag_enemy").Length == 0 && one_complete == 0)
			{
				one_complete = 1;
				Object.Instantiate(complete, Vector3.zero, Quaternion.identity);
				if (PlayerPrefs.GetInt("svi_clear") < value + 1)
				{
					PlayerPrefs.SetInt("svi_clear", value + 1);
				}
				PlayerPrefs.SetFloat("svi_money", PlayerPrefs.GetFloat("svi_money") + 4500);
			}
		}
		// Level 9 spawns a random pick of all six every 1000 ticks through rel2 and uses rel only
		// for the completion minimum of 7200; reward 5000.
		if (value == 9)
		{
			rel++;
			rel2++;
			if (rel2 == 1000)
			{
				rel2 = 0;
				rand = Mathf.Ceil(Random.value * 6);
				if (rand == 1)
				{
					Object.Instantiate(this.bonus_turbo, new Vector3(4, 3, 20), this.bonus_laser.transform.rotation);
				}
				if (rand == 2)
				{
					Object.Instantiate(this.bonus_rocket, new Vector3(4, 3, 20), this.bonus_laser.transform.rotation);
				}
				if (rand == 3)
				{
					Object.Instantiate(this.bonus_weapon, new Vector3(4, 3, 20), this.bonus_laser.transform.rotation);
				}
				if (rand == 4)
				{
					Object.Instantiate(this.bonus_armor, new Vector3(4, 3, 20), this.bonus_laser.transform.rotation);
				}
				if (rand == 5)
				{
					Object.Instantiate(this.bonus_laser, new Vector3(4, 3, 20), this.bonus_laser.transform.rotation);
				}
				if (rand == 6)
				{
					Object.Instantiate(this.bonus_electro, new Vector3(4, 3, 20), this.bonus_laser.transform.rotation);
				}
			}
			if (rel > 7200 && GameObject.FindGameObjectsWithTag("tag_enemy").Length == 0 && one_complete == 0)
			{
				one_complete = 1;
				Object.Instantiate(complete, Vector3.zero, Quaternion.identity);
				if (PlayerPrefs.GetInt("svi_clear") < value + 1)
				{
					PlayerPrefs.SetInt("svi_clear", value + 1);
				}
				PlayerPrefs.SetFloat("svi_money", PlayerPrefs.GetFloat("svi_money") + 5000);
			}
		}
		// Level 10 counts rel2 in 2000-tick cycles and, like levels 3 and 6, completes without a
		// tick minimum; it pays 6000.
		if (value == 10)
		{
			rel2++;
			if (rel2 == 2000)
			{
				rel2 = 0;
				rand = Mathf.Ceil(Random.value * 2);
				if (rand == 1)
				{
					Object.Instantiate(this.bonus_laser, new Vector3(4, 3, 20), this.bonus_laser.transform.rotation);
				}
				if (rand == 2)
				{
					Object.Instantiate(this.bonus_electro, new Vector3(4, 3, 20), this.bonus_laser.transform.rotation);
				}
			}
			if (GameObject.FindGameObjectsWithTag("tag_enemy").Length == 0 && one_complete == 0)
			{
				one_complete = 1;
				Object.Instantiate(complete, Vector3.zero, Quaternion.identity);
				if (PlayerPrefs.GetInt("svi_clear") < value + 1)
				{
					PlayerPrefs.SetInt("svi_clear", value + 1);
				}
				PlayerPrefs.SetFloat("svi_money", PlayerPrefs.GetFloat("svi_money") + 6000);
			}
		}
	}
}
