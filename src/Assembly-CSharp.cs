/*
 * Menu buttons here each read a shared pgs component on their own object, act on the frame its
 * pressed flag is set, and write their label into pgs.TextSettings.one_string. Settings live in
 * PlayerPrefs keys ("sound", "music", "screen", "resolution"), and changes are pushed to other
 * objects by SendMessage calls to update_settings or update_sound. The menu and options panels
 * replace each other by finding and destroying the "(Clone)" instances by name, so only one of
 * each exists at a time. The file also has a credits label, a rocket that homes on tagged enemies,
 * and a draggable slider whose position is saved as a 0 to 1 value.
 */
using System;
using UnityEngine;

/// <summary>
/// Closes the options panel; in the menu scene it also rebuilds the base menu, elsewhere it acts as
/// a resume button.
/// </summary>
[Serializable]
public class button_close_s : MonoBehaviour
{
	private pgs pgs;

	public GameObject base_menu;

	public GameObject gameplay_menu;

	private GameObject[] all_enemy;

	private int i;

	private int sound;

	public GameObject sound_fast;

	private int one_sound;

	public virtual void Start()
	{
		// Start must run before Update, which reads pgs every frame without a null check.
		pgs = (pgs)GetComponent("pgs");
		sound = PlayerPrefs.GetInt("sound");
	}

	public virtual void Update()
	{
		// Outside the menu scene the label is overwritten every frame, so the text set on the pgs
		// component only shows in the menu scene.
		if (Application.loadedLevelName != "scene_menu")
		{
			pgs.TextSettings.one_string = "CONTINUE";
		}
		if (pgs.pressed)
		{
			if (Application.loadedLevelName == "scene_menu")
			{
				// Time is resumed in both branches, so closing the panel after a pause restarts
				// gameplay.
				Time.timeScale = 1f;
				// The name check stops a second base menu from being created if pressed is seen on
				// more than one frame.
				if (GameObject.Find("base_menu(Clone)") == null)
				{
					Instantiate(base_menu, Vector3.zero, Quaternion.identity);
					Destroy(GameObject.Find("options_set(Clone)"));
				}
			}
			else
			{
				Time.timeScale = 1f;
				Destroy(GameObject.Find("options_set(Clone)"));
			}
		}
		// one_sound latches after the first hit, so the sound plays once per object lifetime even
		// though start_anim stays at 1; "sound" is read only in Start, so a later toggle takes
		// effect on the next load.
		if (sound == 1 && pgs.start_anim == 1 && one_sound == 0)
		{
			one_sound = 1;
			Instantiate(sound_fast, transform.position, Quaternion.identity);
		}
	}
}
/// <summary>
/// Quits the application when pressed.
/// </summary>
[Serializable]
public class button_exit_s : MonoBehaviour
{
	private pgs pgs;

	public GameObject sound_fast;

	private int sound;

	private int one_sound;

	public virtual void Start()
	{
		pgs = (pgs)GetComponent("pgs");
		sound = PlayerPrefs.GetInt("sound");
	}

	public virtual void Update()
	{
		if (pgs.pressed)
		{
			Application.Quit();
		}
		if (sound == 1 && pgs.start_anim == 1 && one_sound == 0)
		{
			one_sound = 1;
			Instantiate(sound_fast, transform.position, Quaternion.identity);
		}
	}
}
/// <summary>
/// Returns to the menu scene; it removes itself when already in that scene.
/// </summary>
[Serializable]
public class button_menu_s : MonoBehaviour
{
	private pgs pgs;

	private int sound;

	public GameObject sound_fast;

	private int one_sound;

	public virtual void Start()
	{
		sound = PlayerPrefs.GetInt("sound");
		pgs = (pgs)GetComponent("pgs");
		if (Application.loadedLevelName == "scene_menu")
		{
			// Destroying in Start means Update never runs in the menu scene.
			Destroy(gameObject);
		}
	}

	public virtual void Update()
	{
		if (pgs.pressed)
		{
			// The time scale is reset before loading because it carries over between scenes and a
			// pause would otherwise freeze the menu.
			Time.timeScale = 1f;
			Application.LoadLevel("scene_menu");
		}
		if (sound == 1 && pgs.start_anim == 1 && one_sound == 0)
		{
			one_sound = 1;
			Instantiate(sound_fast, transform.position, Quaternion.identity);
		}
	}
}
/// <summary>
/// Opens the options panel and removes the base menu, the reverse of button_close_s.
/// </summary>
[Serializable]
public class button_options_s : MonoBehaviour
{
	private pgs pgs;

	public GameObject options_set;

	public GameObject sound_fast;

	private int sound;

	private int one_sound;

	public virtual void Start()
	{
		pgs = (pgs)GetComponent("pgs");
		sound = PlayerPrefs.GetInt("sound");
	}

	public virtual void Update()
	{
		// The Find check keeps a held or repeated press from stacking several option panels.
		if (pgs.pressed && GameObject.Find("options_set(Clone)") == null)
		{
			Instantiate(options_set, Vector3.zero, Quaternion.identity);
			Destroy(GameObject.Find("base_menu(Clone)"));
		}
		if (sound == 1 && pgs.start_anim == 1 && one_sound == 0)
		{
			one_sound = 1;
			Instantiate(sound_fast, transform.position, Quaternion.identity);
		}
	}
}
/// <summary>
/// Starts play by loading the missions scene.
/// </summary>
[Serializable]
public class button_play_s : MonoBehaviour
{
	private pgs pgs;

	private int sound;

	public GameObject sound_fast;

	private int one_sound;

	public virtual void Start()
	{
		pgs = (pgs)GetComponent("pgs");
		sound = PlayerPrefs.GetInt("sound");
	}

	public virtual void Update()
	{
		if (pgs.pressed)
		{
			Application.LoadLevel("scene_missions");
		}
		if (sound == 1 && pgs.start_anim == 1 && one_sound == 0)
		{
			one_sound = 1;
			Instantiate(sound_fast, transform.position, Quaternion.identity);
		}
	}
}
/// <summary>
/// Toggles the "music" preference between 0 and 1 and tells the music_controller object to reapply
/// it.
/// </summary>
[Serializable]
public class button_music_s : MonoBehaviour
{
	private int value;

	private pgs pgs;

	private int sound;

	public GameObject sound_fast;

	private int one_sound;

	public virtual void Start()
	{
		sound = PlayerPrefs.GetInt("sound");
		value = PlayerPrefs.GetInt("music");
		pgs = (pgs)GetComponent("pgs");
	}

	public virtual void Update()
	{
		if (pgs.pressed)
		{
			// Any value other than 1, including 0 for a key that was never saved, becomes 1, so
			// the first press turns music on.
			if (value == 1)
			{
				value = 0;
				PlayerPrefs.SetInt("music", value);
				// The preference is written before the message so the controller reads the new
				// value when it handles update_settings.
				GameObject.Find("music_controller").SendMessage("update_settings");
			}
			else
			{
				value = 1;
				PlayerPrefs.SetInt("music", value);
				GameObject.Find("music_controller").SendMessage("update_settings");
			}
		}
		if (value == 1)
		{
			pgs.TextSettings.one_string = "MUSIC: ON";
		}
		else
		{
			pgs.TextSettings.one_string = "MUSIC: OFF";
		}
		if (sound == 1 && pgs.start_anim == 1 && one_sound == 0)
		{
			one_sound = 1;
			Instantiate(sound_fast, transform.position, Quaternion.identity);
		}
	}
}
/// <summary>
/// Switches between a 960 by 540 window and fullscreen at the desktop resolution, saving the choice
/// under "screen".
/// </summary>
[Serializable]
public class button_screen_s : MonoBehaviour
{
	private pgs pgs;

	private int value;

	private int rel;

	private int sound;

	public GameObject sound_fast;

	private int one_sound;

	public virtual void Start()
	{
		sound = PlayerPrefs.GetInt("sound");
		pgs = (pgs)GetComponent("pgs");
		value = PlayerPrefs.GetInt("screen");
	}

	public virtual void Update()
	{
		if (pgs.pressed)
		{
			// The branch uses Screen.fullScreen, not the saved value, so it follows the real
			// window state even if the preference disagrees.
			if (Screen.fullScreen)
			{
				Screen.SetResolution(960, 540, false);
				value = 0;
				Cursor.lockState = CursorLockMode.Locked;
				PlayerPrefs.SetInt("screen", 0);
			}
			else
			{
				Screen.SetResolution(Screen.currentResolution.width, Screen.currentResolution.height, true);
				value = 1;
				Cursor.lockState = CursorLockMode.Locked;
				PlayerPrefs.SetInt("screen", 1);
			}
		}
		// Every 30 frames value is resynced from Screen.fullScreen, because the change from
		// SetResolution may not show at once and the mode can change outside this button.
		rel++;
		if (rel == 30)
		{
			rel = 0;
			if (Screen.fullScreen)
			{
				value = 1;
			}
			else
			{
				value = 0;
			}
		}
		if (Cursor.lockState == CursorLockMode.Locked)
		{
			Cursor.lockState = CursorLockMode.None;
		}
		// The label names the mode a press switches to: value 1 means fullscreen now, so it offers
		// "IN WINDOW".
		if (value == 1)
		{
			pgs.TextSettings.one_string = "IN WINDOW";
		}
		else
		{
			pgs.TextSettings.one_string = "FULLSCREEN";
		}
		if (sound == 1 && pgs.start_anim == 1 && one_sound == 0)
		{
			one_sound = 1;
			Instantiate(sound_fast, transform.position, Quaternion.identity);
		}
	}
}
/// <summary>
/// Toggles the "sound" preference and, during gameplay, tells every enemy and the gg object to
/// refresh.
/// </summary>
[Serializable]
public class button_sound_s : MonoBehaviour
{
	private pgs pgs;

	private int value;

	private int sound;

	public GameObject sound_fast;

	private int one_sound;

	private GameObject[] all_enemy;

	private int i;

	public virtual void Start()
	{
		sound = PlayerPrefs.GetInt("sound");
		pgs = (pgs)GetComponent("pgs");
		value = PlayerPrefs.GetInt("sound");
	}

	public virtual void Update()
	{
		if (pgs.pressed)
		{
			if (value == 1)
			{
				value = 0;
				PlayerPrefs.SetInt("sound", value);
			}
			else
			{
				value = 1;
				PlayerPrefs.SetInt("sound", value);
			}
			// The broadcast is skipped in the menu scene; elsewhere every "tag_enemy" object and
			// an object named gg must handle update_sound.
			if (Application.loadedLevelName != "scene_menu")
			{
				all_enemy = GameObject.FindGameObjectsWithTag("tag_enemy");
				for (i = 0; i < all_enemy.Length; i++)
				{
					all_enemy[i].SendMessage("update_sound");
				}
				GameObject.Find("gg").SendMessage("update_sound");
			}
		}
		if (value == 1)
		{
			pgs.TextSettings.one_string = "SOUND: ON";
		}
		else
		{
			pgs.TextSettings.one_string = "SOUND: OFF";
		}
		// "sound" holds the value read in Start, so this button's own click sound still follows
		// the old setting after a toggle.
		if (sound == 1 && pgs.start_anim == 1 && one_sound == 0)
		{
			one_sound = 1;
			Instantiate(sound_fast, transform.position, Quaternion.identity);
		}
	}
}
/// <summary>
/// Shows a fixed credits text, rewritten every frame.
/// </summary>
[Serializable]
public class music_by_s : MonoBehaviour
{
	private pgs pgs;

	public virtual void Start()
	{
		pgs = (pgs)GetComponent("pgs");
	}

	public virtual void Update()
	{
		pgs.TextSettings.one_string = "Music By:\nKevin MacLeod\nQuincas Moreira";
	}
}
/// <summary>
/// Rocket that flies straight along angle at first, then steers toward a random enemy and applies
/// power as damage on contact.
/// </summary>
[Serializable]
public class rocket_s : MonoBehaviour
{
	public GameObject mesh;

	private GameObject my_target;

	private GameObject[] all_enemy;

	private int rel;

	public float angle;

	private float speed;

	private int free_fly;

	public float power;

	public GameObject exp;

	private RaycastHit coll_ray;

	public rocket_s()
	{
		// Speed starts at 0.1 units per physics step and grows to about 0.3.
		speed = 0.1f;
	}

	public virtual void Start()
	{
		all_enemy = GameObject.FindGameObjectsWithTag("tag_enemy");
	}

	public virtual void FixedUpdate()
	{
		rel++;
		if (free_fly == 0)
		{
			// For the first 29 physics steps the heading is held at angle, so the rocket leaves
			// straight before homing.
			if (rel < 30)
			{
				transform.rotation = Quaternion.Euler(0f, angle, 0f);
			}
			else if (my_target != null)
			{
				// Lerp by speed turns a fraction of the remaining angle each step; this fraction
				// grows with speed, so turning tightens as the rocket speeds up.
				transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(my_target.transform.position - transform.position), speed);
			}
			else
			{
				all_enemy = GameObject.FindGameObjectsWithTag("tag_enemy");
				// With no enemies left free_fly is set and never cleared, so the rocket keeps its
				// heading from then on.
				if (all_enemy.Length == 0)
				{
					free_fly = 1;
				}
				else
				{
					// The index comes from Ceil(Random.value * Length) - 1; with 4 enemies and
					// 0.6, Ceil(2.4) = 3 and the index is 2. A value of exactly 0 takes index 0.
					my_target = all_enemy[(int)Mathf.Clamp(Mathf.Ceil(UnityEngine.Random.value * all_enemy.Length) - 1, 0, all_enemy.Length - 1)];
				}
			}
		}
		if (speed < 0.3f)
		{
			// Adding 0.005 per step takes about 40 steps to go from 0.1 to 0.3.
			speed += 0.005f;
		}
		transform.Translate(Vector3.forward * speed);
		mesh.transform.Rotate(6f, 0f, 0f);
		coll_ray = my_ray(transform.position, transform.forward, 2f);
		// A ray 2 units ahead hits any enemy, not only the target, and damages whatever it
		// strikes.
		if (coll_ray.collider != null && coll_ray.collider.tag == "tag_enemy")
		{
			coll_ray.collider.SendMessage("set_damage", power);
			UnityEngine.Object.Destroy(gameObject);
			// The explosion is destroyed 2 seconds after it spawns.
			UnityEngine.Object.Destroy(UnityEngine.Object.Instantiate(exp, transform.position, transform.rotation), 2f);
		}
		// The distance test covers a target the ray misses, for example one whose collider is off
		// the flight line.
		if (my_target != null)
		{
			if (Vector3.Distance(transform.position, my_target.transform.position) < 0.3f)
			{
				my_target.SendMessage("set_damage", power);
				UnityEngine.Object.Destroy(gameObject);
				UnityEngine.Object.Destroy(UnityEngine.Object.Instantiate(exp, transform.position, transform.rotation), 2f);
			}
		}
	}

	public virtual RaycastHit my_ray(Vector3 start_pos, Vector3 dir, float dist)
	{
		RaycastHit result;
		// (start_pos + dir - start_pos) reduces to dir, so the ray is cast along the normalized
		// direction from start_pos.
		Physics.Raycast(start_pos, (start_pos + dir - start_pos).normalized, out result, dist);
		return result;
	}
}
/// <summary>
/// Slider drawn with OnGUI whose thumb can be dragged along a horizontal or vertical track; its
/// position is saved as "resolution" from 0 to 1.
/// </summary>
[Serializable]
public class resolution_slider_s : MonoBehaviour
{
	public Texture2D slide_back_horizontal;

	public Texture2D slide_back_vertical;

	public Texture2D slide_button;

	public bool vertical;

	public float x_koeff;

	public float y_koeff;

	public float width_koeff;

	public float height_koeff;

	private float x;

	private float y;

	private float width;

	private float height;

	private float button_x;

	private float button_y;

	private float button_width;

	private float button_height;

	public float value;

	private int me_enabled;

	private float mouse_x;

	private float mouse_y;

	private float min_x;

	private float max_x;

	private float min_y;

	private float max_y;

	public GUIStyle font;

	private float font_size;

	private int rel;

	private int step;

	public Vector2[] scr_text;

	public resolution_slider_s()
	{
		vertical = true;
		scr_text = new Vector2[10];
	}

	public virtual void Start()
	{
		// A missing key yields 0, which puts the thumb at the start of the track.
		value = PlayerPrefs.GetFloat("resolution");
		scr_text[0] = new Vector2(800f, 600f);
		scr_text[1] = new Vector2(1024f, 768f);
		scr_text[2] = new Vector2(1152f, 864f);
		scr_text[3] = new Vector2(1280f, 720f);
		scr_text[4] = new Vector2(1280f, 768f);
		scr_text[5] = new Vector2(1280f, 800f);
		scr_text[6] = new Vector2(1360f, 768f);
		scr_text[7] = new Vector2(1366f, 768f);
		scr_text[8] = new Vector2(1600f, 900f);
		scr_text[9] = new Vector2(1900f, 1200f);
	}

	public virtual void Update()
	{
		if (step < 10)
		{
			step++;
		}
		// x uses width from the previous frame, since width is only computed below, so on the
		// first frame the track is not centered yet.
		x = Screen.width / 2 - width / 2f;
		y = Screen.height * y_koeff;
		if (!vertical)
		{
			width = Screen.height * width_koeff;
			height = Screen.height * height_koeff;
			button_y = y;
			button_width = width * 0.13f;
			button_height = button_width;
			min_x = x;
			max_x = x + width;
			// The thumb moves over track length minus its own size: min_x 100, max_x 300,
			// button_width 26 and value 0.5 give 100 + 174 * 0.5 = 187.
			button_x = min_x + (max_x - button_width - min_x) * value;
		}
		else
		{
			width = Screen.width * height_koeff;
			height = Screen.height * width_koeff;
			button_x = x;
			button_height = height * 0.13f;
			button_width = button_height;
			min_y = y;
			max_y = y + height;
			min_x = x;
			max_x = x + width;
			button_y = min_y + (max_y - button_height - min_y) * value;
		}
		// Input.mousePosition has y up from the bottom while GUI rects have y down from the top,
		// so y is flipped with Screen.height before testing the track.
		if (Input.mousePosition.x > min_x && Input.mousePosition.x < max_x && Screen.height - Input.mousePosition.y > y && Screen.height - Input.mousePosition.y < y + height && Input.GetMouseButtonDown(0))
		{
			me_enabled = 1;
		}
		// Dragging continues while me_enabled is 1, even if the pointer leaves the track, until
		// the button is released.
		if (me_enabled == 1)
		{
			if (!vertical)
			{
				// The thumb is centered under the pointer and clamped so it stays fully inside the
				// track.
				mouse_x = Input.mousePosition.x - button_width / 2f;
				if (mouse_x < min_x)
				{
					mouse_x = min_x;
				}
				if (mouse_x > max_x - button_width)
				{
					mouse_x = max_x - button_width;
				}
				button_x = mouse_x;
			}
			else
			{
				mouse_y = Screen.height - Input.mousePosition.y - button_height / 2f;
				if (mouse_y < min_y)
				{
					mouse_y = min_y;
				}
				if (mouse_y > max_y - button_height)
				{
					mouse_y = max_y - button_height;
				}
				button_y = mouse_y;
			}
		}
		if (Input.GetMouseButtonUp(0))
		{
			me_enabled = 0;
		}
		// The position is turned back into a fraction and rounded to two decimals by the "#.##"
		// format, for example 0.456 becomes "0.46".
		string text = !vertical ? ((button_x - min_x) / (max_x - button_width - min_x)).ToString("#.##") : ((button_y - min_y) / (max_y - button_height - min_y)).ToString("#.##");
		// "#.##" prints zero as an empty string, so it is replaced with "0" before parsing.
		if (text == string.Empty)
		{
			text = "0";
		}
		value = float.Parse(text);
		PlayerPrefs.SetFloat("resolution", value);
	}

	public virtual void OnGUI()
	{
		// A low depth draws this GUI on top of GUI with higher depth values.
		GUI.depth = -1100;
		if (!vertical)
		{
			GUI.DrawTexture(new Rect(x, y, width, height), slide_back_vertical);
		}
		else
		{
			GUI.DrawTexture(new Rect(x, y, width, height), slide_back_horizontal);
		}
		GUI.DrawTexture(new Rect(button_x, button_y, button_width, button_height), slide_button);
		// The scale is set after drawing, so it does not affect the textures drawn above in this
		// call.
		GUIUtility.ScaleAroundPivot(new Vector2(Screen.height / font_size, Screen.height / font_size), new Vector2(x + width / 2f, y - height / 2f));
	}
}
