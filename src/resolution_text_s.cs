/*
 * Draws a picture-and-text label that shows a resolution read from the slider component on the
 * object named "resolution_slider", as "Resolution:WxH". Each Update recomputes the label's
 * rectangle from screen_side, offset and base_size, scaled by Screen.height/800. It also handles
 * hover and press, and in the Windows editor lets the right mouse button move the label and the
 * middle button resize it. On the first Update, z_load_from_string applies the layout kept in
 * save_string. In the editor that string is rebuilt every frame in the same field order.
 * FixedUpdate, or Update when time is paused, eases the intro effects toward rest, and OnGUI draws
 * once draw reaches 2.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class resolution_text_s:MonoBehaviour {
	[Header("Image Settings")]
	public Texture2D image1;
	public Texture2D image2;
	public Texture2D image3;
	/// <summary>
	/// Shared loop counter, also used by z_load_from_string.
	/// </summary>
	int cycle;
	Texture2D button_image;
	float coord_x;
	float coord_y;
	float x;
	float y;
	float width;
	float height;
	float base_x;
	float base_y;
	public Vector2 base_size;
	float half_width;
	float half_height;
	/// <summary>
	/// Hover multiplier: 1 idle, 1.05 hovered, 1.1 held; OnGUI scales the image and text by it.
	/// </summary>
	float scale=1;
	/// <summary>
	/// Set while an editor drag runs, so the hover branch stays active on the next frame even if
	/// the cursor has left the rectangle.
	/// </summary>
	bool resize;
	float mouse_x;
	float mouse_y;
	float abs_size;
	bool x_to_centr;
	bool x_to_left;
	bool x_to_right;
	bool y_to_centr;
	bool y_to_top;
	bool y_to_bottom;
	public Vector2 offset;
	public TextAnchor screen_side=TextAnchor.MiddleCenter;
	TextAnchor pre_screen_side;
	public int vertical_number;
	public int horizontal_number;
	public bool button=true;
	public Vector2 mask_size=new Vector2(1,1);
	[Header("Text Settings")]
	public string one_string;
	public string[] text;
	[HideInInspector]
	public GUIStyle font_shadow;
	[HideInInspector]
	public GUIStyle font_base;
	string textline;
	float font_size=800;
	/// <summary>
	/// Holds the '*'-separated fields of save_string; the format uses 27 of the 30 slots.
	/// </summary>
	string[] loaded_string=new string[30];
	int one_load;
	/// <summary>
	/// Starting rotate-in angle in degrees; z_process_anim decays it toward zero.
	/// </summary>
	float angle_eff=1000;
	float angle2;
	float angle3;
	float scale_eff=2;
	float alpha;
	Vector2 first_offset;
	int step;
	/// <summary>
	/// Counts up to 2 once the row delay has passed; OnGUI draws and a_press fires only after it
	/// leaves 0.
	/// </summary>
	int draw;
	public Font font;
	public Color color_text=new Color(1,1,1,1);
	public Color color_shadow_text=new Color(0,0,0,1);
	public int size_text=25;
	public TextAnchor text_alignment=TextAnchor.MiddleCenter;
	public Vector2 text_offset;
	public Vector2 shadow_offset=new Vector2(2,2);
	Vector2 coord_for_scale;
	[Header("Effect On Start")]
	public bool rotate_effect;
	public bool scale_effect;
	public bool alpha_effect;
	public bool move_effect;
	public bool twitching_effect;
	public bool start_by_offset;
	[Header("The Save String")]
	public string save_string;
	int text_rel;
	int step2;
	resolution_slider_s my_slider;
	public string graph_text;
	public virtual void Start(){
		// Needs an active object named "resolution_slider" with a resolution_slider_s component,
		// or the cast or GetComponent call fails.
		my_slider= (resolution_slider_s) GameObject.Find("resolution_slider").GetComponent("resolution_slider_s");
		// Resets the rectangle and base_size to defaults, so base_size set in the inspector is
		// replaced until save_string is loaded.
		z_init ();
	}

	public virtual void a_press(){
		print("press "+gameObject.name);
		
	}
	public virtual void Update(){
		// Slider value times 9 is rounded up to pick the entry, e.g. value 0.5 gives 4.5, then
		// index 5; that entry's x and y form the text.
		one_string="Resolution:"+my_slider.scr_text[(int) Mathf.Ceil(my_slider.value*9)].x+"x"+my_slider.scr_text[(int) Mathf.Ceil(my_slider.value*9)].y;
		z_button_process ();
	}

	public virtual void FixedUpdate(){
		z_process_anim ();
	}
	
	public virtual void z_button_process(){
		x_to_centr=false;
		x_to_left=false;
		x_to_right=false;
		y_to_centr=false;
		y_to_top=false;
		y_to_bottom=false;
		// All sizes are stored in units of an 800-pixel-high screen, e.g. at height 1080 abs_size
		// is 1.35 and base width 300 draws 405 pixels wide.
		abs_size=Screen.height/800f;
		width=base_size.x*abs_size;
		height=base_size.y*abs_size;
		half_width=width*0.5f;

		half_height=height*0.5f;
		// When the anchor side changes, offset is reset, and right and lower sides are pulled in
		// by one label size so it stays on screen, e.g. LowerRight with 300x100 gives offset
		// (-300,-100).
		if (pre_screen_side!=screen_side) {
			offset=Vector2.zero;
			pre_screen_side=screen_side;
			if (pre_screen_side==TextAnchor.LowerRight) {offset.x-=width/abs_size;offset.y-=height/abs_size;}
			if (pre_screen_side==TextAnchor.UpperRight || pre_screen_side==TextAnchor.MiddleRight) offset.x-=width/abs_size;
			if (pre_screen_side==TextAnchor.LowerLeft || pre_screen_side==TextAnchor.LowerCenter) offset.y-=height/abs_size;
		}
		if (screen_side==TextAnchor.MiddleCenter) {y_to_centr=true;x_to_centr=true;}
		if (screen_side==TextAnchor.UpperLeft) {y_to_top=true;x_to_left=true;}
		if (screen_side==TextAnchor.LowerRight) {y_to_bottom=true;x_to_right=true;}
		if (screen_side==TextAnchor.UpperCenter) {y_to_top=true;x_to_centr=true;}
		if (screen_side==TextAnchor.UpperRight) {y_to_top=true;x_to_right=true;}
		if (screen_side==TextAnchor.MiddleLeft) {y_to_centr=true;x_to_left=true;}
		if (screen_side==TextAnchor.MiddleRight) {y_to_centr=true;x_to_right=true;}
		if (screen_side==TextAnchor.LowerLeft) {y_to_bottom=true;x_to_left=true;}
		if (screen_side==TextAnchor.LowerCenter) {y_to_bottom=true;x_to_centr=true;}

		if (x_to_centr) {x=Screen.width/2-half_width;x+=offset.x*abs_size;}
		if (x_to_left) {x=0;x+=offset.x*abs_size;}
		if (x_to_right) {x=Screen.width;x+=offset.x*abs_size;}
		
		if (y_to_centr) {y=Screen.height/2-half_height;y+=offset.y*abs_size;}
		if (y_to_top) {y=0;y+=offset.y*abs_size;}
		if (y_to_bottom) {y=Screen.height;y+=offset.y*abs_size;}
		// vertical_number and horizontal_number step the label by whole label sizes, placing it in
		// a row or column of similar labels.
		y+=height*vertical_number;
		x+=width*horizontal_number;
		mouse_x=Input.mousePosition.x;
		// Input.mousePosition counts y from the bottom while GUI counts from the top, so y is
		// flipped here.
		mouse_y=Screen.height-Input.mousePosition.y;
		coord_x=Mathf.Abs(mouse_x-(x+half_width));
		coord_y=Mathf.Abs(mouse_y-(y+half_height));

		// Hit test against the centre: the cursor is inside when its distance is below half the
		// size times mask_size, so mask_size widens or narrows the hover area.
		if (coord_x<half_width*mask_size.x && coord_y<half_height*mask_size.y|| resize){
			
			resize=false;
			if (button==true) {
				scale=1.05f;
				if (image2!=null) button_image=image2;
				if (Input.GetMouseButton(0)) {
					scale=1.1f;
					
					if (image3!=null) button_image=image3;
				}
				// Only a fresh click counts, and only after the intro has started drawing.
				if (Input.GetMouseButtonDown(0) && draw!=0) a_press();
			}
			// Editing works only in the Windows editor and is refused for labels placed by row or
			// column numbers.
			if (Application.platform==RuntimePlatform.WindowsEditor) if (Input.GetMouseButton(1) || Input.GetMouseButton(2)) if (vertical_number!=0 || horizontal_number!=0) print("Edit not allowed! Used horizontal or Vertical offset."); else {
				if (Input.GetMouseButton(1)) {scale=1;resize=true;
					// Each formula sets offset so that the computed x equals mouse_x minus
					// half_width, centring the label on the cursor for any anchor.
					if (x_to_centr) offset.x=(mouse_x-Screen.width/2)/abs_size;
					if (x_to_left) offset.x=(mouse_x-(half_width))/abs_size;
					if (x_to_right) offset.x=(mouse_x-Screen.width-(half_width))/abs_size;
					if (y_to_centr) offset.y=(mouse_y-Screen.height/2)/abs_size;
					if (y_to_top) offset.y=(mouse_y-(half_height))/abs_size;
					if (y_to_bottom) offset.y=(mouse_y-Screen.height-(half_height))/abs_size;
				}
				if (Input.GetMouseButton(2)) {scale=1;
					
					// The bottom-right corner follows the cursor, with the top-left fixed.
					base_size.x=(mouse_x-x)/abs_size;
					base_size.y=(mouse_y-y)/abs_size;
					resize=true;
				}
			}
		} else { 
			
			scale=1; 
			button_image=image1;
		}
		textline=one_string;
		// Each text entry is added after one_string with a trailing newline; one_string itself
		// gets none.
		for (cycle=0;cycle<text.Length;cycle++) textline+=text[cycle]+"\n";
		// Runs once, on the first Update. Loading happens first, so the effect flags read from
		// save_string decide which effects start at their rest values.
		if (one_load==0) {one_load=1;

			if (save_string!= string.Empty) z_load_from_string(save_string);
			if (rotate_effect==false) angle_eff=0;
			if (scale_effect==false) scale_eff=1;
			if (alpha_effect==false) alpha=1;}
		// The fields are written in the exact order z_load_from_string reads them, each ending in
		// '*'. The styles are refreshed so inspector edits show at once.
		if (Application.platform==RuntimePlatform.WindowsEditor) {
			save_string=string.Empty;
			save_string+=base_size.x+"*";
			save_string+=base_size.y+"*";
			save_string+=offset.x+"*";
			save_string+=offset.y+"*";
			save_string+=screen_side+"*";
			save_string+=color_text.r+"*";
			save_string+=color_text.g+"*";
			save_string+=color_text.b+"*";
			save_string+=color_text.a+"*";
			save_string+=size_text+"*";
			save_string+=text_alignment+"*";
			save_string+=text_offset.x+"*";
			save_string+=text_offset.y+"*";
			save_string+=color_shadow_text.r+"*";
			save_string+=color_shadow_text.g+"*";
			save_string+=color_shadow_text.b+"*";
			save_string+=color_shadow_text.a+"*";
			save_string+=rotate_effect+"*";
			save_string+=scale_effect+"*";
			save_string+=alpha_effect+"*";
			save_string+=move_effect+"*";
			save_string+=twitching_effect+"*";
			save_string+=start_by_offset+"*";
			save_string+=mask_size.x+"*";
			save_string+=mask_size.y+"*";
			save_string+=shadow_offset.x+"*";
			save_string+=shadow_offset.y+"*";

			font_base.font=font;
			font_base.alignment=text_alignment;
			font_base.normal.textColor=color_text;
			font_base.fontSize=size_text;
			font_base.contentOffset=text_offset;
			
			font_shadow.fontSize=size_text;
			font_shadow.font=font;
			
			// The shadow is drawn at text_offset plus shadow_offset, set one axis at a time.
			float buf=text_offset.x+shadow_offset.x;
			Vector2 buf_vect=font_shadow.contentOffset;
			font_shadow.contentOffset=buf_vect=new Vector2 (buf,buf_vect.y);
			
			buf=text_offset.y+shadow_offset.y;
			buf_vect=font_shadow.contentOffset;
			font_shadow.contentOffset=buf_vect=new Vector2 (buf_vect.x,buf);
			
			font_shadow.alignment=text_alignment;
			font_shadow.normal.textColor=color_shadow_text;
		}

		// FixedUpdate does not run while timeScale is 0, so the animation is driven from here
		// instead.
		if (Time.timeScale==0) z_process_anim();
		// For the first 100 frames the text pivot is recomputed every frame, while the move effect
		// settles, and after that every 20th frame.
		if (step2<100) {z_text_position_calc(1);step2++;} else z_text_position_calc(0);

	}
	/// <summary>
	/// Sets the pivot used to scale the text to the point of the label box that matches
	/// text_alignment, including the move-in offset. With value 1 it updates at once; otherwise
	/// only when the counter reaches 20.
	/// </summary>
	public virtual void z_text_position_calc(int value){
		text_rel++;
		if (text_rel==20 || value==1) {
			text_rel=0;
			if (text_alignment==TextAnchor.MiddleCenter) {
				
				coord_for_scale.x=x+first_offset.x+half_width;
				coord_for_scale.y=y+first_offset.y+half_height;
			};
			if (text_alignment==TextAnchor.UpperLeft) {
				
				coord_for_scale.x=x+first_offset.x;
				coord_for_scale.y=y+first_offset.y;
			};
			if (text_alignment==TextAnchor.UpperRight) {
				
				coord_for_scale.x=x+first_offset.x+width;
				coord_for_scale.y=y+first_offset.y;
			};
			if (text_alignment==TextAnchor.UpperCenter) {
				coord_for_scale.x=x+first_offset.x+half_width;
				coord_for_scale.y=y+first_offset.y;

			};
			if (text_alignment==TextAnchor.MiddleLeft) {
				
				coord_for_scale.x=x+first_offset.x;
				coord_for_scale.y=y+first_offset.y+half_height;
			};
			if (text_alignment==TextAnchor.MiddleRight) {
				coord_for_scale.x=x+first_offset.x+width;
				coord_for_scale.y=y+first_offset.y+half_height;
			};
			if (text_alignment==TextAnchor.LowerRight) {
				
				coord_for_scale.x=x+first_offset.x+width;
				coord_for_scale.y=y+first_offset.y+height;
			};
			if (text_alignment==TextAnchor.LowerLeft) {
				
				coord_for_scale.x=x+first_offset.x;
				coord_for_scale.y=y+first_offset.y+height;
			};
			if (text_alignment==TextAnchor.LowerCenter) {
				
				coord_for_scale.x=x+first_offset.x+half_width;
				coord_for_scale.y=y+first_offset.y+height;
			};
		}
	}
	public virtual void z_process_anim(){

		step++;
		
		// Labels further down a column start later: row n waits 10*n ticks.
		if (step>=10*vertical_number) {
			
			
			if (draw<2) draw++;
			// Each tick removes a tenth of the angle, e.g. 1000, 900, 810, until it is 0.1 or
			// below.
			if (angle_eff>0.1f) angle_eff-=(angle_eff-0)/10;
			// Scale shrinks by a thirtieth of itself, e.g. 2 to about 1.933, until it reaches 1.
			if (scale_eff>1) scale_eff-=(scale_eff-0)/30;
			// Fades in 0.015 per tick, about 67 ticks from 0 to 1.
			if (alpha<1) alpha+=0.015f;
			first_offset.x-=first_offset.x/15;
			first_offset.y-=first_offset.y/15;
			// Wobbles by up to 2 degrees only while hovered and not held, when scale is exactly
			// 1.05.
			if (twitching_effect) if (scale==1.05f) {
				angle2+=0.5f;
				angle3=Mathf.Cos(angle2)*2;
				
			} else angle3=0;
		}

	}

	/// <summary>
	/// Splits value on '*' and applies the fields by position. A field is stored only when its '*'
	/// is reached, so trailing text without one is dropped.
	/// </summary>
	public virtual void z_load_from_string(string value){
		
		
		string buff=null;
		string a;
		int n=0;
		for (cycle=0;cycle<value.Length;cycle++) {
			a=value.Substring(cycle,1);
			if (a!="*") {
				
				buff+=a;
			} else
			{
				loaded_string[n]= buff;
				buff=string.Empty;
				n++;
			}
		}

		// Sizes are rounded up to whole units.
		base_size.x=Mathf.Ceil(UnityBuiltins.parseFloat(loaded_string[0]));
		base_size.y=Mathf.Ceil(UnityBuiltins.parseFloat(loaded_string[1]));
		
		offset.x=UnityBuiltins.parseFloat(loaded_string[2]);
		offset.y=UnityBuiltins.parseFloat(loaded_string[3]);
		// Names that match no anchor leave screen_side unchanged.
		if (loaded_string[4]== "MiddleCenter") screen_side=TextAnchor.MiddleCenter;
		if (loaded_string[4]== "MiddleLeft") screen_side=TextAnchor.MiddleLeft;
		if (loaded_string[4]== "MiddleRight") screen_side=TextAnchor.MiddleRight;
		if (loaded_string[4]== "LowerCenter") screen_side=TextAnchor.LowerCenter;
		if (loaded_string[4]== "LowerLeft") screen_side=TextAnchor.LowerLeft;
		if (loaded_string[4]== "LowerRight") screen_side=TextAnchor.LowerRight;
		if (loaded_string[4]== "UpperCenter") screen_side=TextAnchor.UpperCenter;
		if (loaded_string[4]== "UpperLeft") screen_side=TextAnchor.UpperLeft;
		if (loaded_string[4]== "UpperRight") screen_side=TextAnchor.UpperRight;

		color_text.r=UnityBuiltins.parseFloat(loaded_string[5]);
		color_text.g=UnityBuiltins.parseFloat(loaded_string[6]);
		color_text.b=UnityBuiltins.parseFloat(loaded_string[7]);
		color_text.a=UnityBuiltins.parseFloat(loaded_string[8]);

		size_text= (int) UnityBuiltins.parseFloat(loaded_string[9]);
		if (loaded_string[10]== "MiddleCenter") text_alignment=TextAnchor.MiddleCenter;
		if (loaded_string[10]== "MiddleLeft") text_alignment=TextAnchor.MiddleLeft;
		if (loaded_string[10]== "MiddleRight") text_alignment=TextAnchor.MiddleRight;
		if (loaded_string[10]== "LowerCenter") text_alignment=TextAnchor.LowerCenter;
		if (loaded_string[10]== "LowerLeft") text_alignment=TextAnchor.LowerLeft;
		if (loaded_string[10]== "LowerRight") text_alignment=TextAnchor.LowerRight;
		if (loaded_string[10]== "UpperCenter") text_alignment=TextAnchor.UpperCenter;
		if (loaded_string[10]== "UpperLeft") text_alignment=TextAnchor.UpperLeft;
		if (loaded_string[10]== "UpperRight") text_alignment=TextAnchor.UpperRight;

		text_offset.x=UnityBuiltins.parseFloat(loaded_string[11]);
		text_offset.y=UnityBuiltins.parseFloat(loaded_string[12]);

		color_shadow_text.r=UnityBuiltins.parseFloat(loaded_string[13]);
		color_shadow_text.g=UnityBuiltins.parseFloat(loaded_string[14]);
		color_shadow_text.b=UnityBuiltins.parseFloat(loaded_string[15]);
		color_shadow_text.a=UnityBuiltins.parseFloat(loaded_string[16]);
		
		rotate_effect=false;
		
		scale_effect=false;
		
		alpha_effect=false;
		
		move_effect=false;
		
		twitching_effect=false;
		
		start_by_offset=false;
		
		if (loaded_string[17]=="True") rotate_effect=true;
		if (loaded_string[18]=="True") scale_effect=true;
		if (loaded_string[19]=="True") alpha_effect=true;
		if (loaded_string[20]=="True") move_effect=true;
		if (loaded_string[21]=="True") twitching_effect=true;
		// Without start_by_offset, step is set at or past the row threshold so the intro starts
		// without the row delay. With row 0, step -2 reaches 0 after two ticks.
		if (loaded_string[22]=="True") start_by_offset=true; else {  
			step=20*vertical_number-1;
			if (vertical_number==0) step=-2;
		}
		mask_size.x=UnityBuiltins.parseFloat(loaded_string[23]);
		mask_size.y=UnityBuiltins.parseFloat(loaded_string[24]);
		
		shadow_offset.x=UnityBuiltins.parseFloat(loaded_string[25]);
		shadow_offset.y=UnityBuiltins.parseFloat(loaded_string[26]);
		// Keeps the next z_button_process from treating the loaded side as a change and clearing
		// the loaded offset.
		pre_screen_side=screen_side;
		font_base.font=font;
		font_base.alignment=text_alignment;
		font_base.normal.textColor=color_text;
		font_base.fontSize=size_text;
		font_base.contentOffset=text_offset;
		
		font_shadow.fontSize=size_text;
		font_shadow.font=font;
		
		float buf=text_offset.x+shadow_offset.x;
		Vector2 buf_vect=font_shadow.contentOffset;
		font_shadow.contentOffset=buf_vect=new Vector2 (buf,buf_vect.y);
		
		buf=text_offset.y+shadow_offset.y;
		buf_vect=font_shadow.contentOffset;
		font_shadow.contentOffset=buf_vect=new Vector2 (buf_vect.x,buf);
		
		font_shadow.alignment=text_alignment;
		font_shadow.normal.textColor=color_shadow_text;
		
		// Places the label off-screen on its anchored side. z_process_anim then shrinks
		// first_offset by a fifteenth per tick, so it slides in.
		if (move_effect)
		{

			if (screen_side==TextAnchor.LowerLeft || screen_side==TextAnchor.MiddleLeft) first_offset.x=-(offset.x+base_size.x);
			if (screen_side==TextAnchor.LowerRight || screen_side==TextAnchor.MiddleRight) first_offset.x=Mathf.Abs(offset.x)+base_size.x;
			if (screen_side==TextAnchor.LowerCenter || screen_side==TextAnchor.MiddleCenter) first_offset.y=Screen.height+offset.y;
			if (screen_side==TextAnchor.UpperCenter || screen_side==TextAnchor.UpperLeft || screen_side==TextAnchor.UpperRight) {first_offset.y=-(offset.y+base_size.y);

				first_offset.y-=height*vertical_number;

			}
			
		}
		z_text_position_calc(1);
		button_image=image1;
	}

	/// <summary>
	/// The transforms accumulate in the GUI matrix in order: wobble, rotate-in, scale-in, hover
	/// scale, then text scale. The text is therefore also scaled by the hover value.
	/// </summary>
	public virtual void OnGUI(){
		if (draw==2) {
			
			// A low depth draws this GUI above others with higher depth.
			GUI.depth= -1000;
			if (alpha>0) GUI.color=new Color (1,1,1,alpha);
			if (angle3!=0) GUIUtility.RotateAroundPivot (angle3, new Vector2(x+half_width,y+half_height));

			if (angle_eff>0.1f) GUIUtility.RotateAroundPivot (-angle_eff, new Vector2(x+half_width,y+half_height));
			
			
			if (scale_eff>1) GUIUtility.ScaleAroundPivot (new Vector2(scale_eff,scale_eff), new Vector2(x+half_width,y+half_height));
			if (button_image!=null) {

				GUIUtility.ScaleAroundPivot (new Vector2(scale,scale), new Vector2(x+half_width,y+half_height));
				GUI.DrawTexture(new Rect(x+first_offset.x,y+first_offset.y,width,height),button_image);}
			if (textline!=string.Empty) {
				// Font sizes are meant for an 800-pixel-high screen and scale from the alignment
				// pivot. The shadow is drawn first so the main text lies over it.
				GUIUtility.ScaleAroundPivot (new Vector2(Screen.height/font_size,Screen.height/font_size), new Vector2(coord_for_scale.x,coord_for_scale.y));
				GUI.Label(new Rect(x+first_offset.x,y+first_offset.y,width,height),textline,font_shadow);
				GUI.Label(new Rect(x+first_offset.x,y+first_offset.y,width,height),textline,font_base);}
		}
	}
	public virtual void z_init(){
		x=100;
		y=100;
		width=300;
		height=100;
		base_x=x;
		base_y=y;
		base_size.x=width;
		base_size.y=height;
		// Falls back to the arial_black font in Resources when none is assigned.
		if (font==null) font=(Font) Resources.Load("arial_black");

	}

}
