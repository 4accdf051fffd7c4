/*
 * A melee enemy that drifts toward negative z while turning to face the object named gg, and
 * attacks it when within 7 units. Damage is sent only during the middle part of the attack clip.
 * Once the target leaves range, the idle clip comes back only after the current attack has played
 * past 90 percent.
 */
using UnityEngine;

[System.Serializable]
public class enemy8_s : MonoBehaviour
{
	public AnimationClip anim_idle;
	public AnimationClip anim_attack;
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
	
	public new void Start ()
	{
		my_anim =(Animation) mesh.GetComponent(typeof(Animation));
		my_anim.AddClip(anim_idle,"anim_idle");
		my_anim.AddClip(anim_attack,"anim_attack");
		my_anim["anim_attack"].speed=2.0f;
		
		my_rend = (Renderer)mesh_textured.GetComponent(typeof(Renderer));
		my_texture = my_rend.material.mainTexture;
		gg = GameObject.Find("gg");
		
		curr_anim = "anim_idle";
	}
	public new void FixedUpdate ()
	{
		Vector3 pos = transform.position;
		pos.z = transform.position.z-0.025f;
		transform.position = pos;
		if (transform.position.z<-20)
		Destroy(gameObject);
		
		transform.rotation = Quaternion.Lerp(transform.rotation,Quaternion.LookRotation(gg.transform.position-transform.position),0.3f);
		// Keeping only the yaw after the lerp stops the enemy from tilting when the target is
		// higher or lower than it.
		transform.rotation = Quaternion.Euler(0,transform.rotation.eulerAngles.y,0f);
		
		dist = Vector3.Distance(transform.position, gg.transform.position);
		
		if (my_anim.IsPlaying("anim_attack")) {
			// time / length % 1 gives the progress within the current loop. For example, time 2.6
			// with length 1.0 gives 0.6.
			curr_time = my_anim["anim_attack"].time / my_anim["anim_attack"].length % 1;
			// The 0.35 to 0.45 window can cover several fixed steps, and quake and damage are sent
			// on each of them.
			if (curr_time>0.35f&&curr_time<0.45f) {
				if (dist<7) {
					gg.SendMessage("quake",1);
					gg.SendMessage("set_damage",1);
				}
			}
			if (curr_time>0.9f) {
				anim_finished = 1;
			}
		}
		
		// anim_finished is cleared on every in-range step. If the target leaves range mid-swing,
		// the attack keeps playing until its progress passes 0.9.
		if (dist<7) {
			anim_finished = 0;
			curr_anim = "anim_attack";
		} else {
			if (anim_finished==1) {
				curr_anim = "anim_idle";
			}
		}
		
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
	}
}
