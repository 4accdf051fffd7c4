/*
 * Throws one burning debris piece in a random horizontal direction on a falling arc and pins it to
 * the ground once it drops below zero height. After a random lifetime it releases its flame so the
 * flame fades on its own.
 */
using UnityEngine;

[System.Serializable]
public class burned_piece_s : MonoBehaviour {

	private float grave;
	private float up;
	private float angle;
	private float speed;
	private float rand_scale;
	
	private int stop;
	private int rel;
	public GameObject my_flame;

	private int add_rel;

	public virtual void  Start (){
	
		up = 0.2f + Random.value*0.2f;
		angle = Random.value*360;
		speed = 0.05f + Random.value*0.1f;
		rand_scale =  0.1f + Random.value*0.2f;
		transform.localScale = new Vector3(rand_scale, rand_scale, rand_scale);
		
		add_rel = (int)Mathf.Ceil(Random.value*100);
	}
	
	public virtual void  FixedUpdate (){
	
		if (stop == 0){
		
			// Fall speed grows each step while lift stays fixed, so the piece rises first and then
			// sinks; with up 0.3 it turns downward after 20 steps.
			grave += 0.015f;
			Vector3 pos = transform.position;
			pos.y -= grave;
			pos.y += up;
			pos.x += Mathf.Cos(angle)*speed;
			pos.z += Mathf.Sin(angle)*speed;
			transform.position = pos;
		
		}
		
		if (transform.position.y < 0){
			stop = 1;
			Vector3 ground = transform.position;
			ground.y = 0;
			transform.position = ground;
		}
		
		rel ++;
		if (rel > 100 + add_rel){
		
			// Unparenting keeps the flame alive after this piece is destroyed.
			my_flame.transform.parent = null;
		
			my_flame.GetComponent<ParticleEmitter>().emit = false;
			Destroy(my_flame, 2);
			Destroy(gameObject);
		}
	}
}
