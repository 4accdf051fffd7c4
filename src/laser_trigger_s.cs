/*
 * Damages enemies touching the laser once per six-tick cycle, by 6 plus the player's weapon level.
 * Half the time a hit moves the cycle forward, so the next hit comes three ticks sooner.
 */
using UnityEngine;

[System.Serializable]
public class laser_trigger_s : MonoBehaviour {

	private int rel;
	private gg_s gg_s;
	
	public void  Start () {
		gg_s = GameObject.Find("gg").GetComponent("gg_s") as gg_s;
	}

	public void  FixedUpdate (){
		rel += 1;
		if (rel == 6)
			rel = 0;
	}

	public void  OnTriggerStay (Collider coll){
		if (rel == 2 && coll.tag == "tag_enemy") {
			if (Random.value > 0.5f)
				rel = 5;
			coll.SendMessage("set_damage", 6 + gg_s.weapon_level);
		}
	}
}
