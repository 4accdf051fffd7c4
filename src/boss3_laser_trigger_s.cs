/*
 * Damages gg by 1 while it stays inside this laser zone, at most once every five physics steps.
 */
using UnityEngine;

public class boss3_laser_trigger_s : MonoBehaviour 
{
	int 	coll_rel;
	boss3_s 	boss3_s;
	GameObject 	gg;

	public void Start () 
	{
		gg = GameObject.Find("gg");
		boss3_s = GameObject.Find("boss3").GetComponent("boss3_s") as boss3_s;
	}

	public void FixedUpdate()
	{
		coll_rel++;
		if(coll_rel == 5)
			coll_rel = 0;
		// Holding the counter at 0 while the boss lasers are faded below 0.1 keeps it from
		// reaching 3, so faded lasers deal no damage.
		if(boss3_s.alpha < 0.1f)
			coll_rel = 0;
	}

	public void OnTriggerStay (Collider coll)
	{
		if(coll.name == "gg")
		if(coll_rel == 3)
		{
			gg.SendMessage("quake", 1);
			gg.SendMessage("set_damage", 1);
		}
	}
}
