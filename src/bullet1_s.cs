/*
 * Moves a bullet forward in z by speed and sideways by side each step, and removes it past z 18.
 * Each step it casts a 2 unit ray along its forward axis, starting 5 units back in z. When the ray
 * hits a collider tagged tag_enemy, it sends set_damage with power and replaces itself with an
 * explosion. set_values and set_power let other objects set side and power.
 */
using UnityEngine;

[System.Serializable]
public class bullet1_s : MonoBehaviour{
	public float speed = 0.5f;
	public float side;
	
	public float power;
	
	RaycastHit coll_ray;
	public GameObject exp;
	public new void Start ()
	{
	}
	public new void FixedUpdate ()
	{
		Vector3 pos = transform.position;
		pos.z = transform.position.z+speed;
		transform.position = pos;
		
		pos = transform.position;
		pos.x = transform.position.x+side;
		transform.position = pos;
		
		if (transform.position.z>18)
		Destroy(gameObject);
		
		coll_ray = my_ray(transform.position-new Vector3(0f,0f,5f),transform.forward,2.0f);
		if ((coll_ray.collider!=null) && (coll_ray.collider.tag=="tag_enemy")) {
			coll_ray.collider.SendMessage("set_damage",power);
			Destroy(gameObject);
			Instantiate(exp,transform.position,transform.rotation);
		}
	}
	public new void set_values (Vector2 value)
	{
		side = value.x;
	}
	public RaycastHit my_ray (Vector3 start_pos, Vector3 dir, float dist)
	{
		RaycastHit hit = new RaycastHit();
		// start_pos+dir-start_pos reduces to dir, so the ray runs along dir normalized, for at
		// most dist units.
		Physics.Raycast(start_pos,(start_pos+dir-start_pos).normalized,out hit,dist);
		return hit;
	}
	public new void set_power (float value)
	{
		power = value;
	}
}
