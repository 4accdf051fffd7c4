/*
 * Moves an enemy along a spiral. Each step it turns 2 degrees, moves forward along its own facing
 * and drifts toward negative z, and it is removed once z drops below -20. After 100 steps it fires
 * a three-shot burst every 60 steps, aiming each bullet along its current yaw at the height of the
 * object named gg. Damage works as in the other enemies: set_damage blanks the texture for two
 * steps, and hp at or below zero swaps the enemy for an explosion.
 */
using UnityEngine;

[System.Serializable]
public class enemy7_s : MonoBehaviour
{
	public AnimationClip anim_walk;
	public AnimationClip anim_attack;
	string curr_anim;
	int rel;
	
	Animation my_anim;
	public GameObject mesh;
	
	public GameObject bullet;
	int i;
	int rel_shot;
	
	public GameObject exp;
	Texture my_texture;
	public GameObject mesh_textured;
	Renderer my_rend;
	
	public float hp;
	int return_text;//минимальное время которое будет отображаться текстура моба при уроне.
	
	GameObject gg;
	
	int sound;
	public GameObject sound_shot;
	
	public new void Start ()
	{
		my_anim =(Animation) mesh.GetComponent(typeof(Animation));
		my_anim.AddClip(anim_walk,"anim_walk");
		my_anim.AddClip(anim_attack,"anim_attack");
		my_anim["anim_walk"].speed=2.0f;
		
		my_rend = (Renderer)mesh_textured.GetComponent(typeof(Renderer));
		my_texture = my_rend.material.mainTexture;
		curr_anim = "anim_walk";
		gg = GameObject.Find("gg");
		
		// The sound setting is read once here, and only update_sound reads it again.
		sound = PlayerPrefs.GetInt("sound");
	}
	public new void FixedUpdate ()
	{
		transform.Rotate(new Vector3(0f,2f,0f));
		transform.Translate(Vector3.forward*0.2f);
		Vector3 pos = transform.position;
		pos.z = transform.position.z-0.05f;
		transform.position = pos;
		if (transform.position.z<-20)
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
		rel++;
		if (rel>100)
		{
			rel_shot++;
			// rel_shot runs from 1 to 60 and then resets. Shots fall at 10, 20 and 30 of each
			// cycle, followed by 30 quiet steps.
			if (rel_shot==10||rel_shot==20||rel_shot==30)
			{
				if (sound==1)
				Instantiate(sound_shot,transform.position,Quaternion.identity);
				
				GameObject bullet2 = Instantiate(bullet,transform.position+new Vector3(0f,1.5f,0f),Quaternion.Euler(0,transform.rotation.eulerAngles.y,0));
				Vector3 bullet_pos = bullet2.transform.position;
				// The bullet's y is set to the y of the object named gg, so the bullet flies level
				// at that height.
				bullet_pos.y = gg.transform.position.y;
				bullet2.transform.position = bullet_pos;
				// The speed is passed by message, so it reaches whatever script on the bullet has
				// a set_speed method.
				bullet2.SendMessage("set_speed",0.6f);
			}
			if (rel_shot==60) rel_shot=0;
		}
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
