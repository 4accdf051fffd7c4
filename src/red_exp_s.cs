/*
 * red_exp_s plays a sound if sound is enabled, sends quake 0.5 to the object named gg, spawns five
 * pieces, and destroys itself after 5 seconds. Each red_exp_piece_s picks a random upward push,
 * direction, speed and scale, then flies under growing gravity and comes to rest at y 0. After 100
 * to 200 steps it releases its flame and destroys itself.
 */
using UnityEngine;

[System.Serializable]
public class red_exp_piece_s : MonoBehaviour
{
	float grave;
	float up;
	float angle;
	float speed;
	float rand_scale;
	
	int stop;
	int rel;
	public GameObject my_flame;
	
	int add_rel;
	
	public new void Start ()
	{
		up = 0.2f+Random.value*0.2f;
		angle = Random.value*360f;
		speed = 0.05f+Random.value*0.1f;
		rand_scale = 0.3f+Random.value*0.3f;
		transform.localScale = new Vector3(rand_scale,rand_scale,rand_scale);
		add_rel = (int)Mathf.Ceil(Random.value*100);
	}
	public new void FixedUpdate ()
	{
		if (stop==0) {
			// grave grows by 0.015 per step, so the net vertical move is up minus grave. With up
			// at 0.3, a piece rises for 20 steps and then falls.
			grave+=0.015f;
			Vector3 pos = transform.position;
			pos.y = transform.position.y-grave;
			transform.position = pos;
			
			pos = transform.position;
			pos.y = transform.position.y+up;
			transform.position = pos;
			
			pos = transform.position;
			pos.x = transform.position.x+Mathf.Cos(angle)*speed;
			transform.position = pos;
			
			pos = transform.position;
			pos.z = transform.position.z+Mathf.Sin(angle)*speed;
			transform.position = pos;
			
			transform.Rotate(new Vector3(10f,10f,10f));
		}
		if (transform.position.y<0) {
			stop = 1;
			Vector3 pos = transform.position;
			pos.y = 0;
			transform.position = pos;
		}
		
		rel++;
		// add_rel is between 0 and 100, which gives each piece a different lifetime.
		if (rel>100+add_rel) {
			// Detaching the flame before the piece is destroyed keeps it from being destroyed
			// along with its parent. Turning off emission lets the existing particles fade during
			// the 2 second delay.
			my_flame.transform.parent = null;
			((ParticleEmitter)my_flame.GetComponent(typeof(ParticleEmitter))).emit = false;
			Destroy(my_flame,2.0f);
			Destroy(gameObject);
		}
	}
}
[System.Serializable]
public class red_exp_s : MonoBehaviour
{
	public GameObject piece;
	int i;
	int sound;
	
	public GameObject sound_exp;
	
	public new void Start ()
	{
		sound = PlayerPrefs.GetInt("sound");
		if (sound==1) Instantiate(sound_exp,transform.position,Quaternion.identity);
		
		// The 5 second destroy is only scheduled here, so the pieces and messages below still run
		// in this Start.
		Destroy(gameObject,5);
		for (i=0;i<5;i++)
		Instantiate(piece,transform.position,Quaternion.Euler(0f,0f,0f));
		
		GameObject.Find("gg").SendMessage("quake",0.5f);
	}
	public new void FixedUpdate ()
	{
	}
}
