/*
 * A laser enemy that sweeps sideways across the field and back while drifting toward negative z,
 * pulsing a laser mesh on and off. dir is chosen once in Start from the side it spawned on. rel2
 * counts steps for the sweep, rel cycles for the laser pulse, and offset scrolls the laser
 * texture. Damage and death follow the same pattern as the other enemies.
 */
using UnityEngine;

[System.Serializable]
public class enemy9_s : MonoBehaviour
{
	public AnimationClip anim_walk;
	string curr_anim;
	int rel;
	
	Animation my_anim;
	public GameObject mesh;
	
	int i;
	
	public GameObject exp;
	Texture my_texture;
	public GameObject mesh_textured;
	Renderer my_rend;
	
	public float hp;
	int return_text;//минимальное время которое будет отображаться текстура моба при уроне.
	
	GameObject gg;
	float dist;
	
	float curr_time;
	int anim_finished;
	public GameObject laser_mesh;
	Renderer laser_rend;
	float offset;
	
	int dir;
	
	int rel2;
	
	int sound;
	public GameObject sound_laser;
	
	public new void Start ()
	{
		my_anim =(Animation) mesh.GetComponent(typeof(Animation));
		my_anim.AddClip(anim_walk,"anim_walk");
		my_anim["anim_walk"].speed=2.0f;
		
		my_rend = (Renderer)mesh_textured.GetComponent(typeof(Renderer));
		my_texture = my_rend.material.mainTexture;
		gg = GameObject.Find("gg");
		
		curr_anim = "anim_walk";
		
		laser_rend = (Renderer)laser_mesh.GetComponent(typeof(Renderer));
		
		// An enemy spawned at negative x gets dir 1 and moves toward +x first. Any other x gives
		// dir 2, which moves toward -x first.
		if (transform.position.x<0) dir=1;
		else dir=2;
		
		sound = PlayerPrefs.GetInt("sound");
	}
	public new void FixedUpdate ()
	{
		rel2++;
		// offset wraps every 15 steps. After 14 steps it is 0.9996, still not above 1, and step 15
		// takes it to 1.071, which resets it to 0.
		offset+=0.0714f;
		if (offset>1) offset=0;
		laser_rend.material.mainTextureOffset = new Vector2(offset,0);
		
		Vector3 pos = transform.position;
		pos.z = transform.position.z-0.1f;
		transform.position = pos;
		
		if (dir==1) {
			// For rel2 below 350 the enemy moves outward, then it reverses. It is removed once it
			// passes x 30 on the dir 1 side.
			if (rel2<350) {
				pos = transform.position;
				pos.x = transform.position.x+0.1f;
				transform.position = pos;
			} else {
				pos = transform.position;
				pos.x = transform.position.x-0.1f;
				transform.position = pos;
			}
			if (transform.position.x>30)
			Destroy(gameObject);
		}
		
		if (dir==2) {
			if (rel2<350) {
				pos = transform.position;
				pos.x = transform.position.x-0.1f;
				transform.position = pos;
			} else {
				pos = transform.position;
				pos.x = transform.position.x+0.1f;
				transform.position = pos;
			}
			if (transform.position.x<-30)
			Destroy(gameObject);
		}
		
		rel++;
		// rel takes the values 1 to 100 before resetting. The laser is hidden for rel 1 to 49 and
		// shown for rel 50 to 100. The sound plays at rel 10 of each cycle, during the hidden
		// phase.
		if (rel==10) if (sound==1) Instantiate(sound_laser,transform.position,Quaternion.identity);
		if (rel<50) laser_rend.enabled = false;
		else laser_rend.enabled = true;
		if (rel==100) rel=0;
		
		
		
		// This z limit removes the enemy whatever its dir.
		if (transform.position.z<-23)
		Destroy(gameObject);
		
		if (hp<=0)
		{
			Destroy(this.gameObject);
			Instantiate(exp,transform.position,transform.rotation);
		}
		
		if (return_text>0) {
			return_text--;
			if (return_text==0) my_rend.material.mainTexture = my_texture;
		}
		
		my_anim.CrossFade(curr_anim);
	}
	public new void set_damage(float value) {
		if (my_rend!=null) {
			return_text = 2;
			my_rend.material.mainTexture = null;
			hp-=value;
		}
	}
	public new void update_sound() {
		sound = PlayerPrefs.GetInt("sound");
	}
}
