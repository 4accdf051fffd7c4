/*
 * Draws a screen-anchored image-and-text panel with OnGUI that can also act as a button. Update
 * runs z_button_process, which works out position and size from the anchor and the screen height,
 * hit-tests the mouse, swaps the images, and in the Windows editor lets the mouse move and resize
 * the panel while it writes every setting into save_string. On the first frame that string is
 * parsed back by z_load_from_string. FixedUpdate, or Update while time is frozen, runs
 * z_process_anim, which eases the intro effects toward rest. OnGUI draws only once the draw
 * counter has reached 2.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class slider_text_s : MonoBehaviour
{
	[HeaderAttribute("Image Settings")]
	public Texture2D image1;
	public Texture2D image2;
	public Texture2D image3;
	private int cycle;
	private Texture2D button_image;
	private float coord_x;
	private float coord_y;
	private float x;
	private float y;
	private float width;
	private float height;
	private float base_x;
	private float base_y;
	/// <summary>
	/// Size in reference units for an 800-pixel-high screen; z_button_process multiplies it by
	/// Screen.height / 800 every frame.
	/// </summary>
	public Vector2 base_size;
	private float half_width;
	private float half_height;
	private float scale;
	private bool resize;
	private float mouse_x;
	private float mouse_y;
	private float abs_size;
	private bool x_to_centr;
	private bool x_to_left;
	private bool x_to_right;
	private bool y_to_centr;
	private bool y_to_top;
	private bool y_to_bottom;
	/// <summary>
	/// Offset from the anchor point, in the same reference units as base_size.
	/// </summary>
	public Vector2 offset;
	public TextAnchor screen_side;
	/// <summary>
	/// Last anchor seen; when screen_side differs from it, offset is reset so the panel snaps back
	/// inside the new corner.
	/// </summary>
	private TextAnchor pre_screen_side;
	/// <summary>
	/// Grid position in whole panel heights; it also delays this panel's intro by 10 animation
	/// steps per row.
	/// </summary>
	public int vertical_number;
	public int horizontal_number;
	public bool button;
	/// <summary>
	/// Multiplies the half-size used for hit-testing, so 0.5 makes only the middle half of the
	/// panel clickable.
	/// </summary>
	public Vector2 mask_size;
	[HeaderAttribute("Text Settings")]
	public string one_string;
	public string[] text;
	[HideInInspector]
	public GUIStyle font_shadow;
	[HideInInspector]
	public GUIStyle font_base;
	private string textline;
	private float font_size;
	private string[] loaded_string;
	private int one_load;
	private float angle_eff;
	private float angle2;
	private float angle3;
	private float scale_eff;
	private float alpha;
	private Vector2 first_offset;
	private int step;
	private int draw;
	public Font font;
	public Color color_text;
	public Color color_shadow_text;
	public int size_text;
	public TextAnchor text_alignment;
	public Vector2 text_offset;
	public Vector2 shadow_offset;
	private Vector2 coord_for_scale;
	[HeaderAttribute("Effect On Start")]
	public bool rotate_effect;
	public bool scale_effect;
	public bool alpha_effect;
	public bool move_effect;
	public bool twitching_effect;
	public bool start_by_offset;
	[HeaderAttribute("The Save String")]
	public string save_string;
	private int text_rel;
	private int step2;

	public slider_text_s()
	{
		// Defaults: angle_eff 1000 and scale_eff 2 are the intro's starting rotation and zoom, and
		// font_size 800 is the reference screen height used to scale the text.
		this.scale = 1;
		this.screen_side = TextAnchor.MiddleCenter;
		this.button = true;
		this.mask_size = new Vector2(1, 1);
		this.font_size = 800;
		this.loaded_string = new string[30];
		this.angle_eff = 1000;
		this.scale_eff = 2;
		this.color_text = new Color(1, 1, 1, 1);
		this.color_shadow_text = new Color(0, 0, 0, 1);
		this.size_text = 25;
		this.text_alignment = TextAnchor.MiddleCenter;
		this.shadow_offset = new Vector2(2, 2);
	}

	public virtual void Start()
	{
		z_init();
	}

	public virtual void a_press()
	{
		print("press " + gameObject.name);
	}

	public virtual void Update()
	{
		z_button_process();
	}

	public virtual void FixedUpdate()
	{
		z_process_anim();
	}

	public virtual void z_button_process()
	{
		x_to_centr = false;
		x_to_left = false;
		x_to_right = false;
		y_to_centr = false;
		y_to_top = false;
		y_to_bottom = false;
		// Example: on a 1080-pixel-high screen abs_size is 1.35, so a base_size of 300x100 becomes
		// 405x135 pixels.
		abs_size = Screen.height / 800f;
		width = base_size.x * abs_size;
		height = base_size.y * abs_size;
		half_width = width * 0.5f;
		half_height = height * 0.5f;
		if (pre_screen_side != screen_side)
		{
			// Offset is reset so the panel's far edge sits on the corner: with LowerRight, x =
			// Screen.width - width. On the first frame this happens before the saved string is
			// loaded, and the loaded offset then replaces it.
			offset = Vector2.zero;
			pre_screen_side = screen_side;
			if (pre_screen_side == TextAnchor.LowerRight)
			{
				offset.x -= width / abs_size;
				offset.y -= height / abs_size;
			}
			if (pre_screen_side == TextAnchor.UpperRight || pre_screen_side == TextAnchor.MiddleRight)
			{
				offset.x -= width / abs_size;
			}
			if (pre_screen_side == TextAnchor.LowerLeft || pre_screen_side == TextAnchor.LowerCenter)
			{
				offset.y -= height / abs_size;
			}
		}
		// Each of the nine anchors sets exactly one horizontal flag and one vertical flag.
		if (screen_side == TextAnchor.MiddleCenter)
		{
			y_to_centr = true;
			x_to_centr = true;
		}
		if (screen_side == TextAnchor.UpperLeft)
		{
			y_to_top = true;
			x_to_left = true;
		}
		if (screen_side == TextAnchor.LowerRight)
		{
			y_to_bottom = true;
			x_to_right = true;
		}
		if (screen_side == TextAnchor.UpperCenter)
		{
			y_to_top = true;
			x_to_centr = true;
		}
		if (screen_side == TextAnchor.UpperRight)
		{
			y_to_top = true;
			x_to_right = true;
		}
		if (screen_side == TextAnchor.MiddleLeft)
		{
			y_to_centr = true;
			x_to_left = true;
		}
		if (screen_side == TextAnchor.MiddleRight)
		{
			y_to_centr = true;
			x_to_right = true;
		}
		if (screen_side == TextAnchor.LowerLeft)
		{
			y_to_bottom = true;
			x_to_left = true;
		}
		if (screen_side == TextAnchor.LowerCenter)
		{
			y_to_bottom = true;
			x_to_centr = true;
		}
		if (x_to_centr)
		{
			x = Screen.width / 2 - half_width;
			x += offset.x * abs_size;
		}
		if (x_to_left)
		{
			x = 0;
			x += offset.x * abs_size;
		}
		if (x_to_right)
		{
			// Right and bottom anchors start at the screen edge, so their offset is normally
			// negative to bring the panel back on screen.
			x = Screen.width;
			x += offset.x * abs_size;
		}
		if (y_to_centr)
		{
			y = Screen.height / 2 - half_height;
			y += offset.y * abs_size;
		}
		if (y_to_top)
		{
			y = 0;
			y += offset.y * abs_size;
		}
		if (y_to_bottom)
		{
			y = Screen.height;
			y += offset.y * abs_size;
		}
		y += height * vertical_number;
		x += width * horizontal_number;
		mouse_x = Input.mousePosition.x;
		// Input.mousePosition counts y from the bottom, while GUI rectangles count from the top,
		// so y is flipped.
		mouse_y = Screen.height - Input.mousePosition.y;
		coord_x = Mathf.Abs(mouse_x - (x + half_width));
		coord_y = Mathf.Abs(mouse_y - (y + half_height));
		// The hit test measures the distance from the panel centre against the masked half-size.
		// While resize is set, the branch stays active during an editor drag even when the pointer
		// leaves the box.
		if ((coord_x < half_width * mask_size.x && coord_y < half_height * mask_size.y) || resize)
		{
			resize = false;
			if (button)
			{
				// Hover gives scale 1.05 with image2 and holding the button gives 1.1 with image3.
				// The twitch effect in z_process_anim checks for exactly 1.05.
				scale = 1.05f;
				if (image2 != null)
				{
					button_image = image2;
				}
				if (Input.GetMouseButton(0))
				{
					scale = 1.1f;
					if (image3 != null)
					{
						button_image = image3;
					}
				}
				// Clicks are ignored until the animation has made at least one draw step.
				if (Input.GetMouseButtonDown(0) && (draw != 0))
				{
					a_press();
				}
			}
			// Editing in the editor: the right button drags the panel, and the middle button sets
			// its size.
			if (Application.platform == RuntimePlatform.WindowsEditor)
			{
				if (Input.GetMouseButton(1) || Input.GetMouseButton(2))
				{
					// Dragging is refused for grid-placed panels, because the offset maths below
					// does not account for the grid shift.
					if (vertical_number != 0 || horizontal_number != 0)
					{
						print("Edit not allowed! Used horizontal or Vertical offset.");
					}
					else
					{
						if (Input.GetMouseButton(1))
						{
							scale = 1;
							resize = true;
							if (x_to_centr)
							{
								// Each formula inverts the positioning above, so the panel centre
								// lands on the pointer. For a centred x, x = W/2 - half_width +
								// offset*abs_size, which becomes mouse_x - half_width.
								offset.x = (mouse_x - Screen.width / 2) / abs_size;
							}
							if (x_to_left)
							{
								offset.x = (mouse_x - half_width) / abs_size;
							}
							if (x_to_right)
							{
								offset.x = (mouse_x - Screen.width - half_width) / abs_size;
							}
							if (y_to_centr)
							{
								offset.y = (mouse_y - Screen.height / 2) / abs_size;
							}
							if (y_to_top)
							{
								offset.y = (mouse_y - half_height) / abs_size;
							}
							if (y_to_bottom)
							{
								offset.y = (mouse_y - Screen.height - half_height) / abs_size;
							}
						}
						if (Input.GetMouseButton(2))
						{
							scale = 1;
							// The lower-right corner follows the pointer, and the size is stored
							// back in reference units.
							base_size.x = (mouse_x - x) / abs_size;
							base_size.y = (mouse_y - y) / abs_size;
							resize = true;
						}
					}
				}
			}
		}
		else
		{
			scale = 1;
			button_image = image1;
		}
		// The full label is one_string followed by each text entry, with a newline after each
		// entry.
		textline = one_string;
		for (cycle = 0; cycle < text.Length; cycle++)
		{
			textline = textline + (text[cycle] + "\n");
		}
		// Runs once, on the first Update, which comes after z_init has overwritten base_size, so
		// the saved size is restored here. Effects that are switched off start at their resting
		// values.
		if (one_load == 0)
		{
			one_load = 1;
			if (save_string != string.Empty)
			{
				z_load_from_string(save_string);
			}
			if (!rotate_effect)
			{
				angle_eff = 0;
			}
			if (!scale_effect)
			{
				scale_eff = 1;
			}
			if (!alpha_effect)
			{
				alpha = 1;
			}
		}
		if (Application.platform == RuntimePlatform.WindowsEditor)
		{
			// Field order 0–26 must match the indices read in z_load_from_string. Enums are
			// written by name and bools as True or False. Every field ends in '*' because the
			// parser stores a field only when it meets '*'.
			save_string = string.Empty;
			save_string = save_string + (base_size.x.ToString() + "*");
			save_string = save_string + (base_size.y.ToString() + "*");
			save_string = save_string + (offset.x.ToString() + "*");
			save_string = save_string + (offset.y.ToString() + "*");
			save_string = save_string + (screen_side + "*");
			save_string = save_string + (color_text.r + "*");
			save_string = save_string + (color_text.g + "*");
			save_string = save_string + (color_text.b + "*");
			save_string = save_string + (color_text.a + "*");
			save_string = save_string + (size_text + "*");
			save_string = save_string + (text_alignment + "*");
			save_string = save_string + (text_offset.x + "*");
			save_string = save_string + (text_offset.y + "*");
			save_string = save_string + (color_shadow_text.r + "*");
			save_string = save_string + (color_shadow_text.g + "*");
			save_string = save_string + (color_shadow_text.b + "*");
			save_string = save_string + (color_shadow_text.a + "*");
			save_string = save_string + (rotate_effect + "*");
			save_string = save_string + (scale_effect + "*");
			save_string = save_string + (alpha_effect + "*");
			save_string = save_string + (move_effect + "*");
			save_string = save_string + (twitching_effect + "*");
			save_string = save_string + (start_by_offset + "*");
			save_string = save_string + (mask_size.x + "*");
			save_string = save_string + (mask_size.y + "*");
			save_string = save_string + (shadow_offset.x + "*");
			save_string = save_string + (shadow_offset.y + "*");
			// Styles are re-applied every editor frame so Inspector changes show at once.
			font_base.font = font;
			font_base.alignment = text_alignment;
			font_base.normal.textColor = color_text;
			font_base.fontSize = size_text;
			font_base.contentOffset = text_offset;
			font_shadow.fontSize = size_text;
			font_shadow.font = font;
			Vector2 shadow_content = font_shadow.contentOffset;
			shadow_content.x = text_offset.x + shadow_offset.x;
			font_shadow.contentOffset = shadow_content;
			shadow_content = font_shadow.contentOffset;
			shadow_content.y = text_offset.y + shadow_offset.y;
			font_shadow.contentOffset = shadow_content;
			font_shadow.alignment = text_alignment;
			font_shadow.normal.textColor = color_shadow_text;
		}
		// FixedUpdate does not run while Time.timeScale is 0, so the animation is advanced from
		// here when paused.
		if (Time.timeScale == 0)
		{
			z_process_anim();
		}
		// For the first 100 frames the text pivot is recomputed every frame while the slide-in
		// offset is changing quickly. After that, it is recomputed only on every 20th call.
		if (step2 < 100)
		{
			z_text_position_calc(1);
			step2++;
		}
		else
		{
			z_text_position_calc(0);
		}
	}

	/// <summary>
	/// Sets coord_for_scale, the pivot for the text scaling in OnGUI, to the point on the panel box
	/// that matches text_alignment, including the current slide-in offset. A value of 1 forces a
	/// recalculation; otherwise it happens every 20th call.
	/// </summary>
	public virtual void z_text_position_calc(int value)
	{
		text_rel++;
		if (text_rel == 20 || value == 1)
		{
			text_rel = 0;
			if (text_alignment == TextAnchor.MiddleCenter)
			{
				coord_for_scale.x = x + first_offset.x + half_width;
				coord_for_scale.y = y + first_offset.y + half_height;
			}
			if (text_alignment == TextAnchor.UpperLeft)
			{
				coord_for_scale.x = x + first_offset.x;
				coord_for_scale.y = y + first_offset.y;
			}
			if (text_alignment == TextAnchor.UpperRight)
			{
				coord_for_scale.x = x + first_offset.x + width;
				coord_for_scale.y = y + first_offset.y;
			}
			if (text_alignment == TextAnchor.UpperCenter)
			{
				coord_for_scale.x = x + first_offset.x + half_width;
				coord_for_scale.y = y + first_offset.y;
			}
			if (text_alignment == TextAnchor.MiddleLeft)
			{
				coord_for_scale.x = x + first_offset.x;
				coord_for_scale.y = y + first_offset.y + half_height;
			}
			if (text_alignment == TextAnchor.MiddleRight)
			{
				coord_for_scale.x = x + first_offset.x + width;
				coord_for_scale.y = y + first_offset.y + half_height;
			}
			if (text_alignment == TextAnchor.LowerRight)
			{
				coord_for_scale.x = x + first_offset.x + width;
				coord_for_scale.y = y + first_offset.y + height;
			}
			if (text_alignment == TextAnchor.LowerLeft)
			{
				coord_for_scale.x = x + first_offset.x;
				coord_for_scale.y = y + first_offset.y + height;
			}
			if (text_alignment == TextAnchor.LowerCenter)
			{
				coord_for_scale.x = x + first_offset.x + half_width;
				coord_for_scale.y = y + first_offset.y + height;
			}
		}
	}

	/// <summary>
	/// Each step does the following: draw rises to 2, angle_eff loses 10% (1000 takes 88 steps to
	/// reach 0.1 or less), scale_eff loses 1/30 (2 takes 21 steps to reach 1 or less), alpha gains
	/// 0.015, and first_offset loses 1/15. For example, vertical_number 3 waits until step 30.
	/// </summary>
	public virtual void z_process_anim()
	{
		step++;
		if (step >= 10 * vertical_number)
		{
			if (draw < 2)
			{
				draw++;
			}
			if (angle_eff > 0.1f)
			{
				angle_eff -= (angle_eff - 0) / 10;
			}
			if (scale_eff > 1)
			{
				scale_eff -= (scale_eff - 0) / 30;
			}
			if (alpha < 1)
			{
				alpha += 0.015f;
			}
			first_offset.x = first_offset.x - (first_offset.x / 15);
			first_offset.y = first_offset.y - (first_offset.y / 15);
			if (twitching_effect)
			{
				// While the panel is hovered but not pressed, angle3 swings between -2 and 2
				// degrees by cosine; otherwise it is 0.
				if (scale == 1.05f)
				{
					angle2 += 0.5f;
					angle3 = Mathf.Cos(angle2) * 2;
				}
				else
				{
					angle3 = 0;
				}
			}
		}
	}

	/// <summary>
	/// Splits the string on '*' into loaded_string; any characters after the last '*' are dropped.
	/// It then parses the fields in the order z_button_process writes them. Sizes are rounded up,
	/// unknown anchor names leave the field unchanged, and a flag is true only for the exact text
	/// "True".
	/// </summary>
	public virtual void z_load_from_string(string value)
	{
		string str = null;
		string one_char = null;
		int i = 0;
		for (cycle = 0; cycle < value.Length; cycle++)
		{
			one_char = value.Substring(cycle, 1);
			if (one_char != "*")
			{
				str = str + one_char;
			}
			else
			{
				loaded_string[i] = str;
				str = string.Empty;
				i++;
			}
		}
		base_size.x = Mathf.Ceil(UnityBuiltins.parseFloat(loaded_string[0]));
		base_size.y = Mathf.Ceil(UnityBuiltins.parseFloat(loaded_string[1]));
		offset.x = UnityBuiltins.parseFloat(loaded_string[2]);
		offset.y = UnityBuiltins.parseFloat(loaded_string[3]);
		if (loaded_string[4] == "MiddleCenter")
		{
			screen_side = TextAnchor.MiddleCenter;
		}
		if (loaded_string[4] == "MiddleLeft")
		{
			screen_side = TextAnchor.MiddleLeft;
		}
		if (loaded_string[4] == "MiddleRight")
		{
			screen_side = TextAnchor.MiddleRight;
		}
		if (loaded_string[4] == "LowerCenter")
		{
			screen_side = TextAnchor.LowerCenter;
		}
		if (loaded_string[4] == "LowerLeft")
		{
			screen_side = TextAnchor.LowerLeft;
		}
		if (loaded_string[4] == "LowerRight")
		{
			screen_side = TextAnchor.LowerRight;
		}
		if (loaded_string[4] == "UpperCenter")
		{
			screen_side = TextAnchor.UpperCenter;
		}
		if (loaded_string[4] == "UpperLeft")
		{
			screen_side = TextAnchor.UpperLeft;
		}
		if (loaded_string[4] == "UpperRight")
		{
			screen_side = TextAnchor.UpperRight;
		}
		color_text.r = UnityBuiltins.parseFloat(loaded_string[5]);
		color_text.g = UnityBuiltins.parseFloat(loaded_string[6]);
		color_text.b = UnityBuiltins.parseFloat(loaded_string[7]);
		color_text.a = UnityBuiltins.parseFloat(loaded_string[8]);
		size_text = (int)UnityBuiltins.parseFloat(loaded_string[9]);
		if (loaded_string[10] == "MiddleCenter")
		{
			text_alignment = TextAnchor.MiddleCenter;
		}
		if (loaded_string[10] == "MiddleLeft")
		{
			text_alignment = TextAnchor.MiddleLeft;
		}
		if (loaded_string[10] == "MiddleRight")
		{
			text_alignment = TextAnchor.MiddleRight;
		}
		if (loaded_string[10] == "LowerCenter")
		{
			text_alignment = TextAnchor.LowerCenter;
		}
		if (loaded_string[10] == "LowerLeft")
		{
			text_alignment = TextAnchor.LowerLeft;
		}
		if (loaded_string[10] == "LowerRight")
		{
			text_alignment = TextAnchor.LowerRight;
		}
		if (loaded_string[10] == "UpperCenter")
		{
			text_alignment = TextAnchor.UpperCenter;
		}
		if (loaded_string[10] == "UpperLeft")
		{
			text_alignment = TextAnchor.UpperLeft;
		}
		if (loaded_string[10] == "UpperRight")
		{
			text_alignment = TextAnchor.UpperRight;
		}
		text_offset.x = UnityBuiltins.parseFloat(loaded_string[11]);
		text_offset.y = UnityBuiltins.parseFloat(loaded_string[12]);
		color_shadow_text.r = UnityBuiltins.parseFloat(loaded_string[13]);
		color_shadow_text.g = UnityBuiltins.parseFloat(loaded_string[14]);
		color_shadow_text.b = UnityBuiltins.parseFloat(loaded_string[15]);
		color_shadow_text.a = UnityBuiltins.parseFloat(loaded_string[16]);
		rotate_effect = false;
		scale_effect = false;
		alpha_effect = false;
		move_effect = false;
		twitching_effect = false;
		start_by_offset = false;
		if (loaded_string[17] == "True")
		{
			rotate_effect = true;
		}
		if (loaded_string[18] == "True")
		{
			scale_effect = true;
		}
		if (loaded_string[19] == "True")
		{
			alpha_effect = true;
		}
		if (loaded_string[20] == "True")
		{
			move_effect = true;
		}
		if (loaded_string[21] == "True")
		{
			twitching_effect = true;
		}
		if (loaded_string[22] == "True")
		{
			start_by_offset = true;
		}
		else
		{
			// Without start_by_offset, step is preset so that the next animation step already
			// passes the 10-per-row wait. With vertical_number 0 it starts at -2, giving one step
			// of delay.
			step = 20 * vertical_number - 1;
			if (vertical_number == 0)
			{
				step = -2;
			}
		}
		mask_size.x = UnityBuiltins.parseFloat(loaded_string[23]);
		mask_size.y = UnityBuiltins.parseFloat(loaded_string[24]);
		shadow_offset.x = UnityBuiltins.parseFloat(loaded_string[25]);
		shadow_offset.y = UnityBuiltins.parseFloat(loaded_string[26]);
		// Marks the loaded anchor as current so the next frame does not reset the loaded offset.
		pre_screen_side = screen_side;
		font_base.font = font;
		font_base.alignment = text_alignment;
		font_base.normal.textColor = color_text;
		font_base.fontSize = size_text;
		font_base.contentOffset = text_offset;
		font_shadow.fontSize = size_text;
		font_shadow.font = font;
		Vector2 shadow_content = font_shadow.contentOffset;
		shadow_content.x = text_offset.x + shadow_offset.x;
		font_shadow.contentOffset = shadow_content;
		shadow_content = font_shadow.contentOffset;
		shadow_content.y = text_offset.y + shadow_offset.y;
		font_shadow.contentOffset = shadow_content;
		font_shadow.alignment = text_alignment;
		font_shadow.normal.textColor = color_shadow_text;
		// Sets the starting displacement off the anchored side. first_offset then decays by 1/15
		// per step, which slides the panel in.
		if (move_effect)
		{
			if (screen_side == TextAnchor.LowerLeft || screen_side == TextAnchor.MiddleLeft)
			{
				first_offset.x = -(offset.x + base_size.x);
			}
			if (screen_side == TextAnchor.LowerRight || screen_side == TextAnchor.MiddleRight)
			{
				first_offset.x = Mathf.Abs(offset.x) + base_size.x;
			}
			if (screen_side == TextAnchor.LowerCenter || screen_side == TextAnchor.MiddleCenter)
			{
				first_offset.y = Screen.height + offset.y;
			}
			if (screen_side == TextAnchor.UpperCenter || screen_side == TextAnchor.UpperLeft || screen_side == TextAnchor.UpperRight)
			{
				first_offset.y = -(offset.y + base_size.y);
				first_offset.y = first_offset.y - (height * vertical_number);
			}
		}
		z_text_position_calc(1);
		button_image = image1;
	}

	/// <summary>
	/// The rotation and scale calls stack onto the GUI matrix around the panel centre: twitch,
	/// intro rotation, intro zoom, then hover scale. The text is then scaled by Screen.height / 800
	/// around coord_for_scale. The shadow label is drawn first so the main text covers it.
	/// </summary>
	public virtual void OnGUI()
	{
		if (draw == 2)
		{
			GUI.depth = -1000;
			if (alpha > 0)
			{
				GUI.color = new Color(1, 1, 1, alpha);
			}
			if (angle3 != 0)
			{
				GUIUtility.RotateAroundPivot(angle3, new Vector2(x + half_width, y + half_height));
			}
			if (angle_eff > 0.1f)
			{
				GUIUtility.RotateAroundPivot(-angle_eff, new Vector2(x + half_width, y + half_height));
			}
			if (scale_eff > 1)
			{
				GUIUtility.ScaleAroundPivot(new Vector2(scale_eff, scale_eff), new Vector2(x + half_width, y + half_height));
			}
			if (button_image != null)
			{
				GUIUtility.ScaleAroundPivot(new Vector2(scale, scale), new Vector2(x + half_width, y + half_height));
				GUI.DrawTexture(new Rect(x + first_offset.x, y + first_offset.y, width, height), button_image);
			}
			if (textline != string.Empty)
			{
				GUIUtility.ScaleAroundPivot(new Vector2(Screen.height / font_size, Screen.height / font_size), new Vector2(coord_for_scale.x, coord_for_scale.y));
				GUI.Label(new Rect(x + first_offset.x, y + first_offset.y, width, height), textline, font_shadow);
				GUI.Label(new Rect(x + first_offset.x, y + first_offset.y, width, height), textline, font_base);
			}
		}
	}

	/// <summary>
	/// Sets a 300x100 placeholder box, which the saved string replaces on the first Update. If no
	/// font is assigned, it loads "arial_black" from Resources.
	/// </summary>
	public virtual void z_init()
	{
		x = 100;
		y = 100;
		width = 300;
		height = 100;
		base_x = x;
		base_y = y;
		base_size.x = width;
		base_size.y = height;
		if (font == null)
		{
			font = (Font)Resources.Load("arial_black");
		}
	}
}
