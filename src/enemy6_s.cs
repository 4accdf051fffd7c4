/*
 * Runs an enemy through a fixed timeline counted in physics steps by rel. It walks forward in z,
 * turns to face 180 degrees, then charges a spinning effect while drifting back and firing two
 * rings of bullets, and finally walks back out. Start caches the animation, effect and renderer
 * components that FixedUpdate changes, so it must run before the first FixedUpdate step.
 * set_damage is called from outside: it lowers hp and blanks the texture, FixedUpdate restores the
 * texture two steps later, and the enemy is destroyed once hp reaches zero.
 */
using UnityEngine;

[System.Serializable]
public class enemy6_s : MonoBehaviour
{
	public AnimationClip anim_walk;
	public AnimationClip anim_attack;
	string curr_anim;
	int rel;
	
	Animation my_anim;
	public GameObject mesh;
	public GameObject eff;
	Renderer eff_rend;
	float alpha;
	
	public GameObject eff2;
	ParticleEmitter eff2_rend;
	
	public GameObject bullet;
	int i;
	int rel_shot;
	
	public GameObject exp;
	Texture my_texture;
	public GameObject mesh_textured;
	Renderer my_rend;
	
	public float hp;
	int return_text;//минимальное время которое будет отображаться текстура моба при уроне.
	
	public int sound;
	public GameObject sound_bullet;
	
	public new void Start ()
	{
		my_anim =(Animation) mesh.GetComponent(typeof(Animation));
		my_anim.AddClip(anim_walk,"anim_walk");
		my_anim.AddClip(anim_attack,"anim_attack");
		my_anim["anim_walk"].speed=2.0f;
		
		eff_rend = (Renderer)eff.GetComponent(typeof(Renderer));
		eff2_rend = (ParticleEmitter)eff2.GetComponent(typeof(ParticleEmitter));
		
		my_rend = (Renderer)mesh_textured.GetComponent(typeof(Renderer));
		my_texture = my_rend.material.mainTexture;
		// The mesh stays hidden until the first FixedUpdate step, which shows it only after moving
		// it to z = -23.
		my_rend.enabled = false;
		gg_s = (gg_s) GameObject.Find("gg").GetComponent("gg_s");
	}
	gg_s gg_s;
	public new void FixedUpdate ()
	{
		rel++;
		if (rel==1)
		{
			my_rend.enabled = true;
			Vector3 pos = transform.position;
			pos.z = -23;
			transform.position = pos;
		}
		// At exactly rel 320 neither this branch nor the turn below runs, so that step only
		// cross-fades the current clip.
		if (rel<320)
		{
			curr_anim = "anim_walk";
			
			Vector3 pos = transform.position;
			pos.z = transform.position.z+0.1f;
			transform.position = pos;
		}
		if (rel>320)
		transform.rotation = Quaternion.Lerp(transform.rotation,Quaternion.Euler(new Vector3(0f,180f,0f)),0.1f);
		
		// From rel 451 to 549 this window overlaps the walk-out branch below. Both z moves then
		// apply (-0.025 and -0.1, so -0.125 per step), and the later branch sets curr_anim back to
		// walk.
		if (rel>350&&rel<550)
		{
			eff.transform.Rotate(new Vector3(0f,0f,7f));
			eff_rend.material.SetColor("_TintColor",new Color(1f,1f,1f,alpha));
			eff2_rend.emit = true;
			// Starting from 0, alpha reaches about 1.0 after roughly 20 steps of the window.
			if (alpha<1.0f) alpha+=0.05f;
			curr_anim="anim_attack";
			Vector3 pos = transform.position;
			pos.z = transform.position.z-0.025f;
			transform.position = pos;
			
			// rel_shot counts only inside the window and starts at 1 when rel is 351. That puts
			// the two volleys at rel 370 (rel_shot 20) and rel 440 (rel_shot 90).
			rel_shot++;
			if (rel_shot==20)
			{
				if (gg_s.sound == 1)
				Instantiate(sound_bullet,transform.position,Quaternion.identity);
				// Ten bullets spaced 36 degrees apart make a full ring, spawned 2 units above the
				// enemy.
				for(i=0;i<10;i++)
				Instantiate(bullet,transform.position+new Vector3(0f,2f,0f),Quaternion.Euler(new Vector3(0f,36f*i,0f)));
			}
			if (rel_shot==90)
			{
				if (gg_s.sound == 1)
				Instantiate(sound_bullet,transform.position,Quaternion.identity);
				for(i=0;i<10;i++)
				Instantiate(bullet,transform.position+new Vector3(0f,2f,0f),Quaternion.Euler(new Vector3(0f,36f*i,0f)));
			}
		}
		if (rel>450)
		{
			curr_anim = "anim_walk";
			
			Vector3 pos = transform.position;
			pos.z = transform.position.z-0.1f;
			transform.position = pos;
			if (transform.position.z<-25)
			Destroy(gameObject);
		}
		
		if (hp<=0)
		{
			// Destroy takes effect at the end of the frame, so the transform can still be read to
			// place the explosion.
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
			// Blanks the texture for two FixedUpdate steps as a hit flash.
			return_text = 2;
			my_rend.material.mainTexture = null;
			hp-=value;
		}
	}
	public new void update_sound() {
		sound = PlayerPrefs.GetInt("sound");
	}
}
