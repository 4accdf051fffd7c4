/*
 * Moves the player's craft on physics ticks. FixedUpdate runs firing, camera shake and
 * mouse-following movement, then counts down the shield and handles death, respawn and the damage
 * sound. Update reads mouse and number-key presses for missiles and stored items. Other objects
 * change its state through quake, set_damage and the add_/set_ bonus methods, and they share
 * counters such as barrier_rel, which blocks damage and softens shake. Upgrade levels are loaded
 * from PlayerPrefs, and item counts are written back there. Start must run before the first tick
 * because every process method uses the objects it finds by name.
 */
using UnityEngine;

[System.Serializable]
public class gg_s : MonoBehaviour {

	private int i;
	
	private Vector2 coord_2d;
	private Vector3 get_coord;
	private Vector2 mouse_coord;
	private Camera my_camera;
	
	private float angle;
	private float dist;
	private float x_diff;
	
	private GameObject engine1;
	private GameObject engine2;
	
	public GameObject bullet1;
	public GameObject bullet2;
	public GameObject bullet3;
	public GameObject bullet5;
	public GameObject bullet6;
	public GameObject bullet7;
	public GameObject bullet8;
	/// <summary>
	/// Counts fixed ticks between gun volleys. A volley fires when it reaches 7, so the gun fires
	/// on every seventh tick.
	/// </summary>
	private int bullet_rel;
	/// <summary>
	/// Selects the volley pattern in attack_process. It starts at the saved upgrade plus one, and
	/// add_weapon_level caps it at 10, so the values 1 to 10 each have a branch.
	/// </summary>
	public float weapon_level;

	public GameObject electro;
	private int electro_rel;
	public int electro_bonus;
	
	public int laser_bonus;
	private int laser_rel;
	
	public GameObject rocket;
	private rocket_s rocket_s;
	/// <summary>
	/// Number of missiles in one salvo. It starts at the saved level plus one, and add_rocket_level
	/// caps it at 10.
	/// </summary>
	public float rocket_lvl;
	
	/// <summary>
	/// Current shake strength. It decays toward zero every tick.
	/// </summary>
	private float quake_power;
	/// <summary>
	/// Camera position taken at Start. Shaking snaps back to it.
	/// </summary>
	private Vector3 cam_start;
	
	private float mouse_x_power;
	
	public float hp = 100;
	
	public GameObject laser_obj;
	
	private GameObject curr_bullet;
	
	public int turbo_bonus;
	
	private float armor_lvl;
	
	/// <summary>
	/// Missile cooldown in fixed ticks. Update fires only when it is 0 and then sets it to 1000,
	/// and attack_process counts it down.
	/// </summary>
	public float rocket_rel;
	
	public GameObject barrier;
	/// <summary>
	/// Shield ticks remaining. While it is nonzero, set_damage ignores hits and quake scales shake
	/// down.
	/// </summary>
	public int barrier_rel;
	/// <summary>
	/// Blink phase counter, used only during the shield's last 100 ticks.
	/// </summary>
	private int barrier_down;
	private gui_barrier_s gui_barrier_s;
	
	private gui_bomb_s gui_bomb_s;
	public GameObject bomb;
	
	private gui_repair_s gui_repair_s;
	public GameObject repair_eff;
	
	public GameObject bonus_message;
	
	/// <summary>
	/// Ticks since hp reached 0. While it is nonzero, attack_process fires nothing.
	/// </summary>
	private int life_rel;
	
	public GameObject exp;
	public GameObject mesh;
	
	private hp_bar_s hp_bar_s;
	
	private float armor_corr;
	
	/// <summary>
	/// Makes sure the black screen is spawned only once after the last life is lost.
	/// </summary>
	private int one_dead;
	
	public GameObject black_screen;
	public GameObject mission_failed;
	
	private float engine_lvl;
	
	public int sound;
	public GameObject sound_shot;
	public GameObject sound_rocket;
	public GameObject sound_bonus;
	public GameObject sound_electro;
	
	public float pre_hp;
	public GameObject sound_damage;
	/// <summary>
	/// Cooldown that keeps damage sounds at least 30 ticks apart.
	/// </summary>
	private int sound_damage_rel;

	public void  Start (){
		my_camera = GameObject.Find("camera").GetComponent(typeof(Camera)) as Camera;
		cam_start = my_camera.transform.position;
		engine1 = GameObject.Find("engine1");
		engine2 = GameObject.Find("engine2");
		gui_barrier_s = GameObject.Find("gui_barrier").GetComponent("gui_barrier_s") as gui_barrier_s;
		gui_bomb_s = GameObject.Find("gui_bomb").GetComponent("gui_bomb_s") as gui_bomb_s;
		gui_repair_s = GameObject.Find("gui_repair").GetComponent("gui_repair_s") as gui_repair_s;
		hp_bar_s = GameObject.Find("hp_bar").GetComponent("hp_bar_s") as hp_bar_s;
		// Saved levels are zero-based, so one is added. A saved 0 gives weapon_level 1, which is
		// the single bullet1 shot.
		weapon_level = PlayerPrefs.GetInt ("svi_weapon") + 1;
		rocket_lvl = PlayerPrefs.GetInt ("svi_missile") + 1;
		armor_lvl = PlayerPrefs.GetInt ("svi_armor") + 1;
		engine_lvl = PlayerPrefs.GetInt ("svi_engine") + 1;
		sound = PlayerPrefs.GetInt ("sound");
		// Starts equal to full hp, so the first tick is not heard as a hit.
		pre_hp = 100;
	}

	public void  FixedUpdate (){
		attack_process ();
		camera_quake_process ();
		move_process ();
		// A fresh shield of 500 ticks stays solid while the count is above 100, then blinks.
		// barrier_down runs 1 to 11 and then resets to 0. The shield is off for phases 1 to 4 and
		// on for phases 5 to 11, so each cycle is 11 ticks.
		if (barrier_rel > 0) {
			barrier_rel -= 1;
			if (barrier_rel > 100)
				barrier.SetActive(true);
			else {
				barrier_down += 1;
				if (barrier_down < 5)
					barrier.SetActive(false);
				else
					barrier.SetActive(true);
				if (barrier_down > 10)
					barrier_down = 0;
			}			
			// When the count reaches 0 the shield is hidden, whatever the blink phase is.
			if (barrier_rel == 0)
				barrier.SetActive(false);
		}
		// Death sequence. On tick 1 the explosion plays and the mesh hides, and mission_failed
		// appears if this was the last life. On tick 200 a life is spent and hp is restored, or,
		// with no lives left, the black screen is spawned once.
		if (hp <= 0) {
			life_rel += 1;
			if	(life_rel == 1) {
				Instantiate(exp, transform.position, exp.transform.rotation);
				mesh.SetActive (false);
				if (hp_bar_s.life == 1)
					Instantiate(mission_failed, Vector3.zero, Quaternion.identity);
			}
			if (life_rel == 200) {
				if (hp_bar_s.life > 1) {
					hp = 100;
					hp_bar_s.life -= 1;
					life_rel = 0;
					mesh.SetActive (true);
					}
				else {
					if (one_dead == 0) {
						one_dead = 1;
						Instantiate(black_screen, Vector3.zero, Quaternion.identity);
						}
					}
				}
		}
		// Any fall in hp since the previous tick plays the damage sound, rate-limited by
		// sound_damage_rel. Repair raises hp, so it never triggers the sound.
		if (sound == 1) {
			if (pre_hp > hp) {
				if (sound_damage_rel == 0) {
					sound_damage_rel = 30;
					Instantiate(sound_damage, transform.position, Quaternion.identity);
				}
			}
			pre_hp = hp;
		}
		if (sound_damage_rel > 0)
			sound_damage_rel -= 1;
	}

	public void  move_process (){
		if (hp > 0) {
			if (turbo_bonus > 0)
				turbo_bonus -= 1;
			engine1.transform.Rotate (0, 0, 5);
			engine2.transform.Rotate (0, 0, -10);
			// Mouse position is normalised to 0..1 so it can be compared directly with the ship's
			// viewport point.
			mouse_coord.x = Input.mousePosition.x / Screen.width; //0..1
			mouse_coord.y = Input.mousePosition.y / Screen.height; //0..1
			get_coord = my_camera.WorldToViewportPoint (transform.position);
			coord_2d.x = get_coord.x;
			coord_2d.y = get_coord.y;
			// The ship heads toward the cursor. Each tick it covers the viewport gap times a
			// factor, so it slows as it nears the cursor. With engine_lvl 1 the factor is 0.9 +
			// 1/12 ≈ 0.98, and turbo raises it to 2.
			angle = Mathf.Atan2(mouse_coord.y - coord_2d.y, mouse_coord.x - coord_2d.x);
			if (turbo_bonus > 0)
				dist = Vector2.Distance (mouse_coord, coord_2d) * 2;
			else
				dist = Vector2.Distance (mouse_coord, coord_2d) * (0.9f + engine_lvl / 12);
			// Viewport x drives world x and viewport y drives world z, so the ship moves on the
			// x–z plane and keeps its height.
			transform.position = new Vector3(transform.position.x + Mathf.Cos(angle) * dist, transform.position.y, transform.position.z);
			transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z + Mathf.Sin(angle) * dist);
			// The ship banks toward the cursor. A cursor 0.1 to the right gives x_diff -0.1, which
			// is a target roll of -12°, eased in at 30% per tick.
			x_diff = coord_2d.x - mouse_coord.x;
			transform.rotation = Quaternion.Lerp (transform.rotation, Quaternion.Euler (0, 0, x_diff * 120), 0.3f);
			// The camera keeps a 45° pitch and rolls slightly with ship x. At x = 18 the target
			// roll is 1.44°, approached slowly at 3% per tick.
			my_camera.transform.rotation = Quaternion.Lerp (my_camera.transform.rotation, Quaternion.Euler (45, 0, transform.position.x * 0.08f), 0.03f);
			// Clamps the ship to x from -18 to 18 and z from -21 to 12.
			if (transform.position.x < -18) {
				transform.position = new Vector3(-18, transform.position.y, transform.position.z);
			}
			if (transform.position.x > 18) {
				transform.position = new Vector3(18, transform.position.y, transform.position.z);
			}
			if (transform.position.z < -21) {
				transform.position = new Vector3(transform.position.x, transform.position.y, -21);
			}
			if (transform.position.z > 12) {
				transform.position = new Vector3(transform.position.x, transform.position.y, 12);
			}
		}
	}

	public void  Update (){
		// Presses are read in Update because GetMouseButtonDown and GetKeyDown are true only
		// during the frame of the press.
		if (Input.GetMouseButtonDown(1) && rocket_rel == 0 && hp > 0){
			rocket_rel = 1000;
			if (sound == 1)
				Instantiate(sound_rocket, transform.position, Quaternion.identity);
			// Missiles fan out by 10° each, shifted by rocket_lvl × 4.5. With rocket_lvl 3 the
			// angles are -13.5, -3.5 and 6.5.
			for (i = 0; i < rocket_lvl; i++) { 
     			rocket_s = Instantiate(rocket, transform.position, rocket.transform.rotation).GetComponent("rocket_s") as rocket_s;
     			rocket_s.angle = i*10;
     			rocket_s.angle -= rocket_lvl * 9 / 2;
     		}
   		}
   		// The shield cannot be restarted while it is running. Each use spends one stored item and
   		// saves the remaining count.
   		if (Input.GetKeyDown("1") && barrier_rel == 0) {
   			if (gui_barrier_s.lvl > 0) {
				gui_barrier_s.lvl -= 1;
   				barrier_rel = 500;
				Instantiate(bonus_message, Vector3.zero, Quaternion.identity).SendMessage("set_text", "BARRIER ACTIVATED!");
   				PlayerPrefs.SetInt ("svi_barrier", gui_barrier_s.lvl);
   			}
   		}
   		// Bombs have no cooldown. Every press spends one item while any remain.
   		if (Input.GetKeyDown("2")) {
   			if (gui_bomb_s.lvl > 0) {
				gui_bomb_s.lvl -= 1;
				Instantiate(bonus_message, Vector3.zero, Quaternion.identity).SendMessage("set_text", "EXPLOSION!");
				Instantiate(bomb, transform.position,  bomb.transform.rotation);
				PlayerPrefs.SetInt ("svi_bomb", gui_bomb_s.lvl);
   			}
   		}
   		// Repair works only below full hp and above 0, so no item is spent at 100 or on a wreck.
   		if (Input.GetKeyDown("3") && hp < 100 && hp > 0) {
   			if (gui_repair_s.lvl > 0) {
				hp = 100;
				gui_repair_s.lvl -= 1;
				Instantiate(bonus_message, Vector3.zero, Quaternion.identity).SendMessage("set_text", "REPAIR!");
				// The repair effect removes itself after 2 seconds.
				Destroy(Instantiate(repair_eff, transform.position, Quaternion.identity), 2);
	   			PlayerPrefs.SetInt ("svi_repair", gui_repair_s.lvl);
	   		}
   		}		
	}

	public void  attack_process (){
		if (life_rel == 0) {
			if (rocket_rel > 0)
				rocket_rel -= 1;
			// The normal gun fires only while neither the electric nor the laser bonus is running.
			if (electro_bonus == 0 && laser_bonus == 0) {
				bullet_rel += 1;
				if (bullet_rel == 7) {
					bullet_rel = 0;
					if (sound == 1)
						Instantiate(sound_shot, transform.position, Quaternion.identity);
					// Patterns by level: levels 1 and 2 fire one centre shot, 3 fires a parallel
					// pair, and 4 to 6 fire three shots whose side shots get ±0.05 through
					// set_values. Levels 7 and 8 fire a parallel pair, and 9 and 10 fire a
					// three-way spread with stronger prefabs. Each bullet's power is passed
					// through set_power.
					if (weapon_level == 1) {
						curr_bullet = Instantiate (bullet1, transform.position + new Vector3(0, 0, 2), Quaternion.Euler (0, 0, 0));
						curr_bullet.SendMessage("set_power", 5);
						}
					if (weapon_level == 2) {
						curr_bullet = Instantiate (bullet2, transform.position + new Vector3(0, 0, 2), Quaternion.Euler (0, 0, 0));
						curr_bullet.SendMessage("set_power", 7);
						}
					if (weapon_level == 3) {
						curr_bullet = Instantiate (bullet3, transform.position + new Vector3(-0.5f, 0, 2), Quaternion.Euler (0, 0, 0));
						curr_bullet.SendMessage("set_power", 4);
						curr_bullet = Instantiate (bullet3, transform.position + new Vector3(0.5f, 0, 2), Quaternion.Euler (0, 0, 0));
						curr_bullet.SendMessage("set_power", 4);
						}
					if (weapon_level == 4) {
						curr_bullet = Instantiate (bullet3, transform.position + new Vector3(-0.5f, 0, 2), Quaternion.Euler (0, 0, 0));
						curr_bullet.SendMessage("set_power", 3);
						curr_bullet.SendMessage("set_values", new Vector2(-0.05f, 0));
						curr_bullet = Instantiate (bullet3, transform.position + new Vector3(0, 0, 2), Quaternion.Euler (0, 0, 0));
						curr_bullet.SendMessage("set_power", 3);
						curr_bullet.SendMessage("set_values", new Vector2(0, 0));
						curr_bullet = Instantiate (bullet3, transform.position + new Vector3(0.5f, 0, 2), Quaternion.Euler (0, 0, 0));
						curr_bullet.SendMessage("set_power", 3);
						curr_bullet.SendMessage("set_values", new Vector2(0.05f, 0));
					}
					if (weapon_level == 5) {
						curr_bullet = Instantiate (bullet5, transform.position + new Vector3(-0.5f, 0, 2), Quaternion.Euler (0, 0, 0));
						curr_bullet.SendMessage("set_power", 3);
						curr_bullet.SendMessage("set_values", new Vector2(-0.05f, 0));
						curr_bullet = Instantiate (bullet5, transform.position + new Vector3(0, 0, 2), Quaternion.Euler (0, 0, 0));
						curr_bullet.SendMessage("set_power", 4);
						curr_bullet.SendMessage("set_values", new Vector2(0, 0));
						curr_bullet = Instantiate (bullet5, transform.position + new Vector3(0.5f, 0, 2), Quaternion.Euler (0, 0, 0));
						curr_bullet.SendMessage("set_power", 3);
						curr_bullet.SendMessage("set_values", new Vector2(0.05f, 0));
					}
					if (weapon_level == 6) {
						curr_bullet = Instantiate (bullet6, transform.position + new Vector3(-0.5f, 0, 2), Quaternion.Euler (0, 0, 0));
						curr_bullet.SendMessage("set_power", 3);
						curr_bullet.SendMessage("set_values", new Vector2(-0.05f, 0));
						curr_bullet = Instantiate (bullet6, transform.position + new Vector3(0, 0, 2), Quaternion.Euler (0, 0, 0));
						curr_bullet.SendMessage("set_power", 5);
						curr_bullet.SendMessage("set_values", new Vector2(0, 0));
						curr_bullet = Instantiate (bullet6, transform.position + new Vector3(0.5f, 0, 2), Quaternion.Euler (0, 0, 0));
						curr_bullet.SendMessage("set_power", 3);
						curr_bullet.SendMessage("set_values", new Vector2(0.05f, 0));
					}
					if (weapon_level == 7) {
						curr_bullet = Instantiate (bullet7, transform.position + new Vector3(-0.5f, 0, 2), Quaternion.Euler (0, 0, 0));
						curr_bullet.SendMessage("set_power", 6);
						curr_bullet.SendMessage("set_values", new Vector2(0, 0));
						curr_bullet = Instantiate (bullet7, transform.position + new Vector3(0.5f, 0, 2), Quaternion.Euler (0, 0, 0));
						curr_bullet.SendMessage("set_power", 6);
						curr_bullet.SendMessage("set_values", new Vector2(0, 0));
					}
					if (weapon_level == 8) {
						curr_bullet = Instantiate (bullet8, transform.position + new Vector3(-0.5f, 0, 2), Quaternion.Euler (0, 0, 0));
						curr_bullet.SendMessage("set_power", 7);
						curr_bullet.SendMessage("set_values", new Vector2(0, 0));
						curr_bullet = Instantiate (bullet8, transform.position + new Vector3(0.5f, 0, 2), Quaternion.Euler (0, 0, 0));
						curr_bullet.SendMessage("set_power", 7);
						curr_bullet.SendMessage("set_values", new Vector2(0, 0));
					}
					if (weapon_level == 9) {
						curr_bullet = Instantiate (bullet7, transform.position + new Vector3(-0.5f, 0, 2), Quaternion.Euler (0, 0, 0));
						curr_bullet.SendMessage("set_power", 5);
						curr_bullet.SendMessage("set_values", new Vector2(-0.05f, 0));
						curr_bullet = Instantiate (bullet7, transform.position + new Vector3(0, 0, 2), Quaternion.Euler (0, 0, 0));
						curr_bullet.SendMessage("set_power", 5);
						curr_bullet.SendMessage("set_values", new Vector2(0, 0));
						curr_bullet = Instantiate (bullet7, transform.position + new Vector3(0.5f, 0, 2), Quaternion.Euler (0, 0, 0));
						curr_bullet.SendMessage("set_power", 5);
						curr_bullet.SendMessage("set_values", new Vector2(0.05f, 0));
					}
					if (weapon_level == 10) {
						curr_bullet = Instantiate (bullet8, transform.position + new Vector3(-0.5f, 0, 2), Quaternion.Euler (0, 0, 0));
						curr_bullet.SendMessage("set_power", 6);
						curr_bullet.SendMessage("set_values", new Vector2(-0.05f, 0));
						curr_bullet = Instantiate (bullet8, transform.position + new Vector3(0, 0, 2), Quaternion.Euler (0, 0, 0));
						curr_bullet.SendMessage("set_power", 6);
						curr_bullet.SendMessage("set_values", new Vector2(0, 0));
						curr_bullet = Instantiate (bullet8, transform.position + new Vector3(0.5f, 0, 2), Quaternion.Euler (0, 0, 0));
						curr_bullet.SendMessage("set_power", 6);
						curr_bullet.SendMessage("set_values", new Vector2(0.05f, 0));
					}
				}
			}
			// electro_rel resets when it passes 20, so an electric shot fires every 21 ticks. A
			// 500-tick bonus gives 23 shots.
			if (electro_bonus > 0) {
				electro_bonus -= 1;
				electro_rel += 1;
				if (electro_rel > 20) {
					electro_rel = 0;
					Instantiate (electro, transform.position + new Vector3(0, 0, 2), electro.transform.rotation);
					if (sound == 1)
						Instantiate(sound_electro, transform.position, Quaternion.identity);
				}
			}
			// The laser object stays visible only while laser_bonus counts down. Its hits are
			// dealt by the laser's own trigger.
			if (laser_bonus == 0)
				laser_obj.SetActive (false);
			if (laser_bonus > 0) {
				laser_obj.SetActive (true);
				laser_bonus -= 1;
				laser_rel += 1;
			}
		}
	}

	/// <summary>
	/// Without a shield, the stronger of the current and incoming shake is kept, so a weak hit
	/// never cuts a strong shake short. With a shield, shake is replaced by a third of the new
	/// value, even if that is smaller.
	/// </summary>
	public void  quake (float value){
		if (barrier_rel == 0) {
			if (value > quake_power)
				quake_power = value;
			}
		else	
			quake_power = value / 3;
	}

	/// <summary>
	/// Each axis is moved by -p and then by up to +2p, which gives a random offset in [-p, p] on
	/// top of the previous position. Offsets pile up, so in about 30% of ticks the camera snaps
	/// back to cam_start.
	/// </summary>
	public void  camera_quake_process (){
		if (quake_power > 0.01f) {
			my_camera.transform.position = new Vector3(my_camera.transform.position.x - quake_power, my_camera.transform.position.y, my_camera.transform.position.z);
			my_camera.transform.position = new Vector3(my_camera.transform.position.x + Random.value * quake_power * 2, my_camera.transform.position.y, my_camera.transform.position.z);
			my_camera.transform.position = new Vector3(my_camera.transform.position.x, my_camera.transform.position.y - quake_power, my_camera.transform.position.z);
			my_camera.transform.position = new Vector3(my_camera.transform.position.x, my_camera.transform.position.y + Random.value * quake_power * 2, my_camera.transform.position.z);
			my_camera.transform.position = new Vector3(my_camera.transform.position.x, my_camera.transform.position.y, my_camera.transform.position.z - quake_power);
			my_camera.transform.position = new Vector3(my_camera.transform.position.x, my_camera.transform.position.y, my_camera.transform.position.z + Random.value * quake_power * 2);
			if (Random.value > 0.7f)
					my_camera.transform.position = cam_start;
		}
		// Shake loses 5% per tick, for example 1.0, then 0.95, then 0.9025, and movement stops
		// below 0.01.
		quake_power = Mathf.Lerp (quake_power, 0, 0.05f);
	}

	/// <summary>
	/// Hits are ignored while the shield is up. Otherwise hp falls by 2v × (1 − 0.05 × armor_lvl).
	/// A hit of 10 costs 19 at armor 1 and 10 at armor 10, the cap.
	/// </summary>
	public void  set_damage (float value){
	 	if (barrier_rel == 0) {
	 		value *= 2;
			armor_corr = armor_lvl * (value * 0.05f);
			value -= armor_corr;
			hp -= value;
		}
	 }
	 
	public void  add_weapon_level (){
		if (sound == 1)
			Instantiate(sound_bonus, transform.position, Quaternion.identity);
		if (weapon_level < 10)
			weapon_level += 1;
	}
	
	public void  add_rocket_level (){
		if (sound == 1)
			Instantiate(sound_bonus, transform.position, Quaternion.identity);
		// Clears the missile cooldown so a larger salvo can be fired at once.
		rocket_rel = 0;
		if (rocket_lvl < 10)
			rocket_lvl += 1;
	}

	public void  set_laser (){
		if (sound == 1)
			Instantiate(sound_bonus, transform.position, Quaternion.identity);
		// Laser and electric bonuses exclude each other. Taking one cancels the other and grants
		// 500 ticks.
		electro_bonus = 0;
		laser_bonus = 500;
	}
	
	public void  set_electro (){
		if (sound == 1)
			Instantiate(sound_bonus, transform.position, Quaternion.identity);
		laser_bonus = 0;
		electro_bonus = 500;
	}
	
	public void  set_turbo (){
		if (sound == 1)
			Instantiate(sound_bonus, transform.position, Quaternion.identity);
		turbo_bonus = 700;
	}
	
	public void  add_armor_lvl () {
		if (sound == 1)
			Instantiate(sound_bonus, transform.position, Quaternion.identity);
		if (armor_lvl < 10)
			armor_lvl += 1;
	}
	
	/// <summary>
	/// Re-reads the sound setting so a change takes effect without restarting.
	/// </summary>
	public void  update_sound () {
		sound = PlayerPrefs.GetInt ("sound");
	}
}
