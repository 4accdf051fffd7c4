/*
 * Draws an anchored, resolution-scaled image button with a two-layer shadowed text label through
 * immediate-mode GUI. Each Update rebuilds the layout, runs the hover and click test, and in the
 * Windows editor rebuilds save_string, which lets the designer drag or resize the button. On the
 * first Update, z_load_from_string restores the layout from save_string. FixedUpdate calls
 * z_process_anim for the entry animation and the fade-out set by anim_destroy. OnGUI draws only
 * after that animation has ticked five times. Other scripts read the pressed flag, which stays
 * true only for the Update in which the click happened.
 */
using System.Globalization;
using UnityEngine;

[System.Serializable]
public class pgs : MonoBehaviour {
	public image_settings ImageSettings = new image_settings();
	/// <summary>
	/// Loop counter shared by z_button_process and z_load_from_string, so neither loop can run
	/// inside the other.
	/// </summary>
	int cycle;
	[HideInInspector]
	public Texture2D button_image;
	/// <summary>
	/// Absolute distances from the pointer to the button centre on each axis, compared against the
	/// masked half-size.
	/// </summary>
	float coord_x;
	float coord_y;
	/// <summary>
	/// Top-left corner of the button in GUI pixels, with y growing downward, before first_offset
	/// and end_offset are added.
	/// </summary>
	float x ;
	float y ;
	float width = 0.0f;
	float height = 0.0f;
	float base_x;
	float base_y;
	/// <summary>
	/// Anchor used on the previous frame; when it differs from ImageSettings.screen_side, the
	/// offset is reset.
	/// </summary>
	TextAnchor pre_screen_side;
	float half_width;
	float half_height;
	[HideInInspector]
	public float scale = 1.0f;
	/// <summary>
	/// Set by an editor drag so the next frame re-enters the hover branch even if the pointer has
	/// already left the rect.
	/// </summary>
	bool resize;
	float mouse_x;
	float mouse_y;
	/// <summary>
	/// Pixels per base unit: Screen.height / 800, so at 1080 px high a 300x100 base_size becomes
	/// 405x135.
	/// </summary>
	float abs_size = 0.0f;
	bool x_to_centr = true;	
	bool x_to_left;		
	bool x_to_right;
	bool y_to_centr;
	bool y_to_top;		
	bool y_to_bottom;	
	
	public text_settings TextSettings = new text_settings();
	[HideInInspector]
	public GUIStyle font_shadow;
	[HideInInspector]
	public GUIStyle font_base;
	Vector2 coord_for_scale;
	string textline;
	/// <summary>
	/// Divisor for text scaling in OnGUI: at 1600 px screen height the label is drawn at 2x, and at
	/// 800 px at 1x.
	/// </summary>
	float font_size = 800;
	/// <summary>
	/// Holds the '*'-separated fields parsed from save_string; the writer emits 27 fields, indexes
	/// 0 to 26.
	/// </summary>
	string[] loaded_string = new string[30];
	/// <summary>
	/// Zero until the first Update has loaded save_string and applied the effect switches.
	/// </summary>
	int one_load = 0;

	/// <summary>
	/// Intro rotation in degrees and intro scale; both decay in z_process_anim and are ignored in
	/// OnGUI once they reach 0.1 and 1.
	/// </summary>
	float angle_eff = 1000.0f;
	float angle2;
	float angle3;
	float scale_eff = 2.0f;
	[HideInInspector]
	public float alpha;
	/// <summary>
	/// Pixel offset the button enters from; it shrinks by 10% each animation tick toward zero.
	/// </summary>
	Vector2 first_offset;
	Vector2 first_offset_cache;
	/// <summary>
	/// Animation tick counter; effects start only once it reaches 7 * vertical_number.
	/// </summary>
	int step;
	[HideInInspector]
	public int draw = 0;
	
	public effect_settings StartEffect = new effect_settings();
	
	[Header("The Save String")]
	public string save_string;
	/// <summary>
	/// Throttle counter: text pivot is recomputed every fifth call unless forced.
	/// </summary>
	int text_rel;
	/// <summary>
	/// The first 100 Updates force a pivot recompute every frame, while layout and first_offset are
	/// still changing.
	/// </summary>
	int step2;
	/// <summary>
	/// 0 means alive. Any other value fades the button and then destroys it, and 2 to 5 also slide
	/// it left, right, up or down.
	/// </summary>
	int alpha_destroy = 0;
	int move_destroy = 0;
    Vector2 end_offset;
	
	[HideInInspector]
	public bool pressed;
	public int depth = -1000;
	[HideInInspector]
	public float rotate = 0.0f;
	[HideInInspector]
	public int hide = 0;
	[HideInInspector]
	public int start_anim = 0;
	float koeff4x3;
	float scr_w;
	float scr_h;
	
	public void Awake() {
		draw = 0;
	}

	public void Start () {
		z_init();
	}

	public void press(){
		pressed = true;
	}

	/// <summary>
	/// pressed is cleared before processing, so it is true only during the Update in which the left
	/// button went down over the button.
	/// </summary>
	public void Update () {
		pressed = false;
		z_button_process ();
	}

	/// <summary>
	/// Animation runs at the fixed timestep; z_button_process also calls it while timeScale is 0,
	/// when FixedUpdate does not run.
	/// </summary>
	public void FixedUpdate () {
		z_process_anim ();
	}

	public void z_button_process (){
		x_to_centr = false;
		x_to_left = false;
		x_to_right = false;
		y_to_centr = false;
		y_to_top = false;
		y_to_bottom = false;
		abs_size = Screen.height / 800.0f;
		width = ImageSettings.base_size.x * abs_size;
		height = ImageSettings.base_size.y * abs_size;

        // Scales the size by the aspect ratio: at 1920x1080, koeff4x3 = 1.778 * 0.55 ≈ 0.978, so
        // 405x135 becomes about 396x132.
        if (ImageSettings.scale_4x3) {
			scr_w = Screen.width;
			scr_h = Screen.height;
			koeff4x3 = scr_w/scr_h * 0.55f;
			width *= koeff4x3;
			height *= koeff4x3;
		}

		half_width = width * 0.5f;
		half_height = height * 0.5f;

		// Changing the anchor zeroes the offset and then pulls right- and bottom-anchored buttons
		// back by one base size so they start on screen; e.g. LowerRight with base 300x100 gets
		// offset (-300, -100) without the aspect factor.
		if (pre_screen_side != ImageSettings.screen_side){
			ImageSettings.offset = Vector2.zero;
			pre_screen_side = ImageSettings.screen_side;

			if (pre_screen_side == TextAnchor.LowerRight){
				ImageSettings.offset.x -= width/abs_size;
				ImageSettings.offset.y -= height/abs_size;
			}

			if (pre_screen_side == TextAnchor.UpperRight  ||  pre_screen_side == TextAnchor.MiddleRight)
				ImageSettings.offset.x -= width/abs_size;

			if (pre_screen_side == TextAnchor.LowerLeft  ||  pre_screen_side == TextAnchor.LowerCenter)
				ImageSettings.offset.y -= height/abs_size;
		}		

		if (ImageSettings.screen_side == TextAnchor.MiddleCenter) {
			y_to_centr = true;
			x_to_centr = true;
		}

		if (ImageSettings.screen_side == TextAnchor.UpperLeft) {
			y_to_top = true;
			x_to_left = true;
		}

		if (ImageSettings.screen_side == TextAnchor.LowerRight) {
			y_to_bottom = true;
			x_to_right = true;
		}

		if (ImageSettings.screen_side == TextAnchor.UpperCenter) {
			y_to_top = true;
			x_to_centr = true;
		}

		if (ImageSettings.screen_side == TextAnchor.UpperRight) {
			y_to_top = true;
			x_to_right = true;
		}

		if (ImageSettings.screen_side == TextAnchor.MiddleLeft) {
			y_to_centr = true;
			x_to_left = true;
		}

		if (ImageSettings.screen_side == TextAnchor.MiddleRight) {
			y_to_centr = true;
			x_to_right = true;
		}

		if (ImageSettings.screen_side == TextAnchor.LowerLeft) {
			y_to_bottom = true;
			x_to_left = true;
		}

		if (ImageSettings.screen_side == TextAnchor.LowerCenter) {
			y_to_bottom = true;
			x_to_centr = true;
		}

		// Only centred axes apply koeff4x3 to the offset; edge anchors add the offset scaled by
		// abs_size alone.
		if (x_to_centr) {
			x = Screen.width/2 - half_width;
			if (ImageSettings.scale_4x3)
				x += ImageSettings.offset.x * abs_size * koeff4x3;
			else 
				x += ImageSettings.offset.x * abs_size;
		}

		if (x_to_left) {
			x = 0;
			x += ImageSettings.offset.x * abs_size;
		}

		// Right and bottom anchors start at the far screen edge, so a negative offset is what
		// keeps the button visible.
		if (x_to_right) {
			x = Screen.width;
			x += ImageSettings.offset.x * abs_size;
		}

		if (y_to_centr) {
			y = Screen.height/2 - half_height;
			if (ImageSettings.scale_4x3)
				y += ImageSettings.offset.y * abs_size * koeff4x3;
			else
				y += ImageSettings.offset.y * abs_size;
		}
		
		if (y_to_top) {
			y = 0;
			y += ImageSettings.offset.y * abs_size;
		}
		
		if (y_to_bottom) {
			y = Screen.height;
			y += ImageSettings.offset.y * abs_size;
		}

		// Stacking: vertical_number 2 moves the button down two of its own heights, and
		// horizontal_number does the same across.
		y += height * ImageSettings.vertical_number;
		x += width * ImageSettings.horizontal_number;

		mouse_x = Input.mousePosition.x;
		// Input reports y from the bottom of the screen, while GUI rects measure from the top, so
		// y is flipped.
		mouse_y = Screen.height - Input.mousePosition.y;

		coord_x = Mathf.Abs (mouse_x - (x + half_width));
		coord_y = Mathf.Abs (mouse_y - (y + half_height));

		// mask_size scales the hit area around the centre: 1 covers the full rect and 0.5 the
		// inner half. Because && binds tighter than ||, resize alone enters this branch.
		if (coord_x < half_width * ImageSettings.mask_size.x  &&  coord_y < half_height * ImageSettings.mask_size.y  ||  resize) {
			resize = false;

			// Hover draws at 1.05 and a held left button at 1.1, swapping in image2 and image3
			// when set. A button that is fading out ignores input.
			if (ImageSettings.button && alpha_destroy == 0) {
				scale = 1.05f;

				if (ImageSettings.image2 != null) button_image = ImageSettings.image2;
				if (Input.GetMouseButton(0)){
					scale = 1.1f;
					if (ImageSettings.image3 != null) button_image = ImageSettings.image3;
				}
					
				if (Input.GetMouseButtonDown(0) && draw != 0) {
					press ();
				}
			}

			// Right drag moves and middle drag resizes. Each offset is solved so the button centre
			// lands on the pointer; for a left anchor, x = offset * abs_size = mouse_x -
			// half_width.
			if (Application.platform == RuntimePlatform.WindowsEditor){
				if (Input.GetMouseButton (1) || Input.GetMouseButton (2)) {
					// Editing is refused while stacking numbers are nonzero, because the offsets
					// solved below do not include the stacking shift.
					if (ImageSettings.vertical_number != 0  ||  ImageSettings.horizontal_number != 0) {
						print("Edit not allowed! Used horizontal or Vertical ImageSettings.offset.");
					} else {
						if (Input.GetMouseButton (1)) {
						    scale = 1;
						    resize = true;
						    if (x_to_centr) ImageSettings.offset.x = (mouse_x - Screen.width / 2) / abs_size;
						    if (x_to_left) ImageSettings.offset.x = (mouse_x - half_width) / abs_size;
						    if (x_to_right) ImageSettings.offset.x = (mouse_x - Screen.width - half_width) / abs_size;
						    if (y_to_centr) ImageSettings.offset.y = (mouse_y - Screen.height / 2) / abs_size;
						    if (y_to_top) ImageSettings.offset.y = (mouse_y - half_height) / abs_size;
						    if (y_to_bottom) ImageSettings.offset.y = (mouse_y - Screen.height - half_height) / abs_size;
					    }

					    if (Input.GetMouseButton(2)) {
						    scale = 1;
						    // The new size runs from the button's top-left to the pointer,
						    // converted back to base units.
						    ImageSettings.base_size.x = (mouse_x - x) / abs_size;
						    ImageSettings.base_size.y = (mouse_y - y) / abs_size;
						    resize = true;
					    }
				    }
				}
			}
		} else {
			scale = 1;
			button_image = ImageSettings.image1;
		}

		// one_string comes first, followed by each entry of text with a newline after it.
		textline = TextSettings.one_string;
		for (cycle = 0; cycle < TextSettings.text.Length; cycle++) {
		    textline += TextSettings.text[cycle] + "\n";
		}

		//Загрузка настроек по строке
		if (one_load == 0) {
			one_load = 1;

			if (save_string != string.Empty) {
				z_load_from_string (save_string);
			}

			// Effects that are switched off start at their resting values, so the decay in
			// z_process_anim has nothing to do.
			if (!StartEffect.rotate_effect) angle_eff = 0;
			if (!StartEffect.scale_effect) scale_eff = 1;
			if (!StartEffect.alpha_effect) alpha = 1;
		}


		//Перезаписываем строку
		if (Application.platform == RuntimePlatform.WindowsEditor) {
			// Rebuilt every editor frame as 27 '*'-terminated fields, in exactly the order
			// z_load_from_string reads them. The GUI styles are refreshed too, so inspector edits
			// show at once.
			save_string = string.Empty;
			save_string = save_string + ImageSettings.base_size.x.ToString(CultureInfo.InvariantCulture) + "*";
			save_string = save_string + ImageSettings.base_size.y.ToString(CultureInfo.InvariantCulture) + "*";
		    save_string = save_string + ImageSettings.offset.x.ToString(CultureInfo.InvariantCulture) + "*";
		    save_string = save_string + ImageSettings.offset.y.ToString(CultureInfo.InvariantCulture) + "*";
			save_string = save_string + ImageSettings.screen_side + "*";
		
			save_string = save_string + TextSettings.color_text.r.ToString(CultureInfo.InvariantCulture) + "*";
			save_string = save_string + TextSettings.color_text.g.ToString(CultureInfo.InvariantCulture) + "*";
			save_string = save_string + TextSettings.color_text.b.ToString(CultureInfo.InvariantCulture) + "*";
			save_string = save_string + TextSettings.color_text.a.ToString(CultureInfo.InvariantCulture) + "*";
			save_string = save_string + TextSettings.size_text + "*";
			save_string = save_string + TextSettings.text_alignment + "*";
			save_string = save_string + TextSettings.text_offset.x.ToString(CultureInfo.InvariantCulture) + "*";
			save_string = save_string + TextSettings.text_offset.y.ToString(CultureInfo.InvariantCulture) + "*";
		
			save_string = save_string + TextSettings.color_shadow_text.r.ToString(CultureInfo.InvariantCulture) + "*";
			save_string = save_string + TextSettings.color_shadow_text.g.ToString(CultureInfo.InvariantCulture) + "*";
			save_string = save_string + TextSettings.color_shadow_text.b.ToString(CultureInfo.InvariantCulture) + "*";
			save_string = save_string + TextSettings.color_shadow_text.a.ToString(CultureInfo.InvariantCulture) + "*";
			save_string = save_string + StartEffect.rotate_effect + "*";
			save_string = save_string + StartEffect.scale_effect + "*";
			save_string = save_string + StartEffect.alpha_effect + "*";
			save_string = save_string + StartEffect.move_effect + "*";
			save_string = save_string + StartEffect.twitching_effect + "*";
			save_string = save_string + StartEffect.start_by_offset + "*";

			save_string = save_string + ImageSettings.mask_size.x.ToString(CultureInfo.InvariantCulture) + "*";
			save_string = save_string + ImageSettings.mask_size.y.ToString(CultureInfo.InvariantCulture) + "*";
			save_string = save_string + TextSettings.shadow_offset.x.ToString(CultureInfo.InvariantCulture) + "*";
			save_string = save_string + TextSettings.shadow_offset.y.ToString(CultureInfo.InvariantCulture) + "*";

			font_base.font = TextSettings.font;
			font_base.alignment = TextSettings.text_alignment;
			font_base.normal.textColor = TextSettings.color_text;
			font_base.fontSize = TextSettings.size_text;
		    font_base.contentOffset = TextSettings.text_offset;

			font_shadow.fontSize = TextSettings.size_text;
			font_shadow.font = TextSettings.font;
			// The shadow sits at text_offset plus shadow_offset. contentOffset is a Vector2
			// property, so it is copied, changed and assigned back.
			float newx = TextSettings.text_offset.x + TextSettings.shadow_offset.x;
			Vector2 tempx = font_shadow.contentOffset;
			tempx.x = newx;
			font_shadow.contentOffset = tempx;

			float newy = TextSettings.text_offset.y + TextSettings.shadow_offset.y;
			Vector2 tempy = font_shadow.contentOffset;
			tempy.y = newy;
			font_shadow.contentOffset = tempy;
			font_shadow.alignment = TextSettings.text_alignment;
			font_shadow.normal.textColor = TextSettings.color_shadow_text;
		}

		if (Time.timeScale == 0) z_process_anim ();

		// After the first 100 frames, the pivot is recomputed only every fifth frame.
		if (step2 < 100) {
			z_text_position_calc(1);
			step2++;
		}else {
			z_text_position_calc(0);
		}
	}

	/// <summary>
	/// Sets the text scaling pivot at the point of the button rect that matches the text alignment;
	/// e.g. UpperRight gives (x + width, y). A value of 1 forces the recompute. end_offset is added
	/// later in OnGUI.
	/// </summary>
	public void z_text_position_calc (int value){
		text_rel++;

		if (text_rel == 5 || value == 1) {
			text_rel = 0;

			if (TextSettings.text_alignment == TextAnchor.MiddleCenter) {
				coord_for_scale.x = x + first_offset.x + half_width;
				coord_for_scale.y = y + first_offset.y + half_height;
			}
		
			if (TextSettings.text_alignment == TextAnchor.UpperLeft) {
				coord_for_scale.x = x + first_offset.x;
				coord_for_scale.y = y + first_offset.y;
			}
		
			if (TextSettings.text_alignment == TextAnchor.UpperRight) {
				coord_for_scale.x = x + first_offset.x + width;
				coord_for_scale.y = y + first_offset.y;
			}
		
			if (TextSettings.text_alignment == TextAnchor.UpperCenter) {
				coord_for_scale.x = x + first_offset.x + half_width;
				coord_for_scale.y = y + first_offset.y;
			}
		
			if (TextSettings.text_alignment == TextAnchor.MiddleLeft) {
				coord_for_scale.x = x + first_offset.x;
				coord_for_scale.y = y + first_offset.y + half_height;
			}
		
			if (TextSettings.text_alignment == TextAnchor.MiddleRight) {
				coord_for_scale.x = x + first_offset.x + width;
				coord_for_scale.y = y + first_offset.y + half_height;
			}
		
			if (TextSettings.text_alignment == TextAnchor.LowerRight) {
				coord_for_scale.x = x + first_offset.x + width;
				coord_for_scale.y = y + first_offset.y + height;
			}

			if (TextSettings.text_alignment == TextAnchor.LowerLeft) {
				coord_for_scale.x = x + first_offset.x;
				coord_for_scale.y = y + first_offset.y + height;
			}
	
			if (TextSettings.text_alignment == TextAnchor.LowerCenter) {
				coord_for_scale.x = x + first_offset.x + half_width;
				coord_for_scale.y = y + first_offset.y + height;
			}
		}
	}
	
	public void z_process_anim (){
		// Starts each tick from the external rotate value; when twitching_effect is on, it
		// overrides this.
		angle3 = rotate;

		step++;
		// Staggers stacked rows: row 0 animates at once and row 2 waits 14 ticks.
		if (step >= 7 * ImageSettings.vertical_number){
			start_anim = 1;

			if (draw < 5) draw ++;

			// Geometric decay: angle_eff keeps 6/7 per tick, 1000 to 857 to 735, until it is at or
			// below 0.1. scale_eff keeps 29/30, 2 to 1.933, until it is at or below 1.
			if (angle_eff > 0.1f)
				angle_eff -= (angle_eff - 0) / 7.0f;

			if (scale_eff > 1.0f)
				scale_eff -= (scale_eff -0) / 30.0f;

			if (alpha_destroy == 0) {
				// Fade-in adds 0.025 per tick, reaching 1 after 40 ticks.
				if (alpha < 1.0f)
					alpha += 0.025f;
			} else {
				// Fade-out removes 0.05 per tick over about 20 ticks, sliding 20 px per tick in
				// the chosen direction. It destroys the object once alpha drops below zero.
				if (alpha > 0.0f) {
					if (alpha_destroy == 2) end_offset.x -= 20;
					if (alpha_destroy == 3) end_offset.x += 20;
					if (alpha_destroy == 4) end_offset.y -= 20;
					if (alpha_destroy == 5) end_offset.y += 20;

					alpha -= 0.05f;

					if (alpha < 0.0f) Destroy(gameObject);
				}
			}

			first_offset.x = first_offset.x - first_offset.x/10.0f;
			first_offset.y = first_offset.y - first_offset.y/10.0f;

			// The wobble of 2 * cos(angle2), between -2 and 2 degrees, runs only when the button
			// is fully faded in, has settled and is hovered at 1.05. Otherwise the angle is forced
			// to 0.
			if (StartEffect.twitching_effect){
				if (alpha >= 1.0f  &&  Mathf.Round(first_offset.x) == 0  &&  Mathf.Round(first_offset.y) == 0) {
					if (scale == 1.05f) {
						angle2 += 0.5f;
						angle3 = Mathf.Cos (angle2) * 2;
					} else angle3 = 0;
				} else angle3 = 0;
			}
		}
	}

	/// <summary>
	/// Splits on '*': each '*' stores the text gathered since the previous one, so text after the
	/// last '*' is dropped. The first field is concatenated onto null, which yields a plain string.
	/// </summary>
	public void z_load_from_string (string value){
		string simb = null;
		string newsimb = null;
		int num = 0;
		for (cycle = 0; cycle < value.Length; cycle++) {
			newsimb = value.Substring (cycle, 1);
			
			if (newsimb != "*") {
				simb = simb + newsimb;
			}else{
				loaded_string[num] = simb;
				simb = string.Empty;
				num++;
			}
		}

		// Sizes are rounded up to whole base units, so 300.4 loads as 301.
		ImageSettings.base_size.x = Mathf.Ceil(float.Parse (loaded_string[0], CultureInfo.InvariantCulture));
		ImageSettings.base_size.y = Mathf.Ceil(float.Parse (loaded_string[1], CultureInfo.InvariantCulture));
		ImageSettings.offset.x = float.Parse (loaded_string[2], CultureInfo.InvariantCulture);
		ImageSettings.offset.y = float.Parse (loaded_string[3], CultureInfo.InvariantCulture);
		// Matches the names TextAnchor.ToString writes into the save string; an unrecognised name
		// leaves the anchor unchanged.
		if (loaded_string[4] == "MiddleCenter")
			ImageSettings.screen_side = TextAnchor.MiddleCenter;
		if (loaded_string[4] == "MiddleLeft")
			ImageSettings.screen_side = TextAnchor.MiddleLeft;
		if (loaded_string[4] == "MiddleRight")
			ImageSettings.screen_side = TextAnchor.MiddleRight;
		if (loaded_string[4] == "LowerCenter")
			ImageSettings.screen_side = TextAnchor.LowerCenter;
		if (loaded_string[4] == "LowerLeft")
			ImageSettings.screen_side = TextAnchor.LowerLeft;
		if (loaded_string[4] == "LowerRight")
			ImageSettings.screen_side = TextAnchor.LowerRight;
		if (loaded_string[4] == "UpperCenter")
			ImageSettings.screen_side = TextAnchor.UpperCenter;
		if (loaded_string[4] == "UpperLeft")
			ImageSettings.screen_side = TextAnchor.UpperLeft;
		if (loaded_string[4] == "UpperRight")
			ImageSettings.screen_side = TextAnchor.UpperRight;

		TextSettings.color_text.r = float.Parse(loaded_string[5], CultureInfo.InvariantCulture);
		TextSettings.color_text.g = float.Parse(loaded_string[6], CultureInfo.InvariantCulture);
		TextSettings.color_text.b = float.Parse(loaded_string[7], CultureInfo.InvariantCulture);
		TextSettings.color_text.a = float.Parse(loaded_string[8], CultureInfo.InvariantCulture);
		TextSettings.size_text = (int)float.Parse(loaded_string[9], CultureInfo.InvariantCulture);

		if (loaded_string[10] == "MiddleCenter")
			TextSettings.text_alignment = TextAnchor.MiddleCenter;
		if (loaded_string[10] == "MiddleLeft")
			TextSettings.text_alignment = TextAnchor.MiddleLeft;
		if (loaded_string[10] == "MiddleRight")
			TextSettings.text_alignment = TextAnchor.MiddleRight;
		if (loaded_string[10] == "LowerCenter")
			TextSettings.text_alignment = TextAnchor.LowerCenter;
		if (loaded_string[10] == "LowerLeft")
			TextSettings.text_alignment = TextAnchor.LowerLeft;
		if (loaded_string[10] == "LowerRight")
			TextSettings.text_alignment = TextAnchor.LowerRight;
		if (loaded_string[10] == "UpperCenter")
			TextSettings.text_alignment = TextAnchor.UpperCenter;
		if (loaded_string[10] == "UpperLeft")
			TextSettings.text_alignment = TextAnchor.UpperLeft;
		if (loaded_string[10] == "UpperRight")
			TextSettings.text_alignment = TextAnchor.UpperRight;

		TextSettings.text_offset.x = float.Parse(loaded_string[11], CultureInfo.InvariantCulture);
		TextSettings.text_offset.y = float.Parse(loaded_string[12], CultureInfo.InvariantCulture);

		TextSettings.color_shadow_text.r = float.Parse(loaded_string[13], CultureInfo.InvariantCulture);
		TextSettings.color_shadow_text.g = float.Parse(loaded_string[14], CultureInfo.InvariantCulture);
		TextSettings.color_shadow_text.b = float.Parse(loaded_string[15], CultureInfo.InvariantCulture);
		TextSettings.color_shadow_text.a = float.Parse(loaded_string[16], CultureInfo.InvariantCulture);

		// Every flag is cleared first, then set only for an exact "True", which is how
		// bool.ToString writes it.
		StartEffect.rotate_effect = false;
		StartEffect.scale_effect = false;
		StartEffect.alpha_effect = false;
		StartEffect.move_effect = false;
		StartEffect.twitching_effect = false;
		StartEffect.start_by_offset = false;

		if (loaded_string[17] == "True")  StartEffect.rotate_effect = true;
		if (loaded_string[18] == "True")  StartEffect.scale_effect = true;
		if (loaded_string[19] == "True")  StartEffect.alpha_effect = true;
		if (loaded_string[20] == "True")  StartEffect.move_effect = true;
		if (loaded_string[21] == "True")  StartEffect.twitching_effect = true;

		// Without start_by_offset the row delay is skipped. For vertical_number 2, step becomes
		// 39, which passes the gate of 14 on the first tick. For 0, step is -2, so the animation
		// starts on the second tick.
		if (loaded_string [22] == "True") {
			StartEffect.start_by_offset = true;
		} else {
			step = 20 * ImageSettings.vertical_number - 1;
			if (ImageSettings.vertical_number == 0) step = -2;
		}

		ImageSettings.mask_size.x = float.Parse (loaded_string [23], CultureInfo.InvariantCulture);
		ImageSettings.mask_size.y = float.Parse (loaded_string [24], CultureInfo.InvariantCulture);

		TextSettings.shadow_offset.x = float.Parse (loaded_string [25], CultureInfo.InvariantCulture);
		TextSettings.shadow_offset.y = float.Parse (loaded_string [26], CultureInfo.InvariantCulture);
		
		// Recording the loaded anchor stops the anchor-change reset in z_button_process from
		// wiping the loaded offset.
		pre_screen_side = ImageSettings.screen_side;

		font_base.font = TextSettings.font;
		font_base.alignment = TextSettings.text_alignment;
		font_base.normal.textColor = TextSettings.color_text;
		font_base.fontSize = TextSettings.size_text;
		font_base.contentOffset = TextSettings.text_offset;

		font_shadow.fontSize = TextSettings.size_text;
		font_shadow.font = TextSettings.font;
		float newx = TextSettings.text_offset.x + TextSettings.shadow_offset.x;
		Vector2 tempx = font_shadow.contentOffset;
		tempx.x = newx;
		font_shadow.contentOffset = tempx;

		float newy = TextSettings.text_offset.y + TextSettings.shadow_offset.y;
		Vector2 tempy = font_shadow.contentOffset;
		tempy.y = newy;
		font_shadow.contentOffset = tempy;
		font_shadow.alignment = TextSettings.text_alignment;
		font_shadow.normal.textColor = TextSettings.color_shadow_text;

		// Move-in starts the button beyond its anchored edge; e.g. MiddleLeft with offset.x 20 and
		// base width 300 starts at -320 px, which then decays.
		if (StartEffect.move_effect){
			if (ImageSettings.screen_side == TextAnchor.LowerLeft  ||  ImageSettings.screen_side == TextAnchor.MiddleLeft) 
				first_offset.x = -(ImageSettings.offset.x + ImageSettings.base_size.x);

			if (ImageSettings.screen_side == TextAnchor.LowerRight  ||  ImageSettings.screen_side == TextAnchor.MiddleRight) 
				first_offset.x = Mathf.Abs(ImageSettings.offset.x) + ImageSettings.base_size.x;

			if (ImageSettings.screen_side == TextAnchor.LowerCenter  ||  ImageSettings.screen_side == TextAnchor.MiddleCenter)
				first_offset.y = Screen.height + ImageSettings.offset.y;

			if (ImageSettings.screen_side == TextAnchor.UpperCenter  ||  ImageSettings.screen_side == TextAnchor.UpperLeft  ||  ImageSettings.screen_side == TextAnchor.UpperRight) {
				first_offset.y = -(ImageSettings.offset.y + ImageSettings.base_size.y);
				// Upper anchors also shift up by the stacked rows, using the height computed
				// earlier in the same Update.
				first_offset.y = first_offset.y - (height * ImageSettings.vertical_number);
			}
		}

		// Forces the pivot and the normal image right away so the first drawn frame is correct.
		z_text_position_calc(1);

		button_image = ImageSettings.image1;
	}

	public void OnGUI () {
		// Transforms add up in GUI.matrix in order: twitch rotation, intro rotation, intro scale,
		// then hover scale. Text scaling is applied on top of all of them.
		if (draw == 5 && hide == 0) {
			GUI.depth = depth;
			if (alpha > 0.0f) GUI.color = new Color (1, 1, 1, alpha);

			if (angle3 != 0)
				GUIUtility.RotateAroundPivot (angle3, new Vector2 (x + half_width, y + half_height));
			if (angle_eff > 0.1f)
				GUIUtility.RotateAroundPivot (-angle_eff, new Vector2 (x + half_width, y + half_height));
			if (scale_eff > 1)
				GUIUtility.ScaleAroundPivot (new Vector2 (scale_eff, scale_eff), new Vector2 (x + half_width, y + half_height));

			if (button_image != null) {
				GUIUtility.ScaleAroundPivot (new Vector2 (scale, scale), new Vector2 (x + half_width, y + half_height));
				GUI.DrawTexture (new Rect (x + first_offset.x + end_offset.x, 
				                          y + first_offset.y + end_offset.y, 
				                          width, height), button_image);
			}

			// The shadow label is drawn first so the base text covers it.
			if (textline != string.Empty) {
				GUIUtility.ScaleAroundPivot (new Vector2 (Screen.height / font_size, Screen.height / font_size), 
				               new Vector2 (coord_for_scale.x + end_offset.x, coord_for_scale.y + end_offset.y));

				GUI.Label (new Rect (x + first_offset.x + end_offset.x, 
				                           y + first_offset.y + end_offset.y, 
				                           width, height), textline, font_shadow);
					
				GUI.Label (new Rect (x + first_offset.x + end_offset.x, 
				                           y + first_offset.y + end_offset.y, 
				                           width, height), textline, font_base);
			}
		}
	}

	public void z_init(){		
		// Every Start resets base_size to 300x100. A nonempty save_string then overwrites it on
		// the first Update.
		x = 100;
		y = 100;
		width = 300;
		height = 100;
		base_x = x;
		base_y = y;
		ImageSettings.base_size.x = width;
		ImageSettings.base_size.y = height;
		// Without an assigned font, a font named arial_black is loaded from a Resources folder.
		if (TextSettings.font == null) TextSettings.font = Resources.Load ("arial_black") as Font;
	}

	/// <summary>
	/// Value codes match alpha_destroy: 0 cancels a fade, any other value fades out, and 2 to 5
	/// also slide left, right, up or down.
	/// </summary>
	public void anim_destroy(int value){
		alpha_destroy = value;
	}
}
