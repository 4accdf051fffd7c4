/*
 * Every physics step the object named gg stays inside this trigger, it receives quake and damage.
 * This happens only while the laser renderer is enabled, so the hidden phases of the laser do no
 * harm.
 */
using UnityEngine;

[System.Serializable]
public class enemy9_laser_s : MonoBehaviour{
	Renderer my_rend;
	GameObject gg;
	public new void Start ()
	{
		my_rend = (Renderer)GetComponent(typeof(Renderer));
		gg = GameObject.Find("gg");
	}
	public void FixedUpdate ()
	{
		
	}
	public void OnTriggerStay (Collider coll)
	{
		bool visible = true;
		if (coll.name=="gg"&&my_rend.enabled==visible)
		{
			gg.SendMessage("quake",1);
			gg.SendMessage("set_damage",1);
		}
	}
}
