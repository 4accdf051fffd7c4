/*
 * A pickup drifts toward the scene object named gg. When gg's collider touches it, the pickup asks
 * gg for the upgrade chosen by the bonus string via SendMessage, shows the matching text through a
 * new bonus_message instance and removes itself.
 */
using UnityEngine;
[System.Serializable]
public class bonus_s : MonoBehaviour
{
	public string bonus;
	private GameObject gg;
	public GameObject bonus_got;
	public GameObject bonus_message;
	public virtual void Start()
	{
		// An object named gg must exist at Start, because FixedUpdate reads its position every
		// tick.
		gg = GameObject.Find("gg");
	}

	public virtual void FixedUpdate()
	{
		// Each tick covers 2% of the remaining gap, so the pickup slows as it nears: from 10 units
		// away it moves 0.2, then 0.196.
		this.transform.position = Vector3.Lerp(this.transform.position, gg.transform.position, 0.02f);
	}

	public virtual void OnTriggerStay(Collider coll)
	{
		if (coll.name == "gg")
		{
			// A bonus string matching none of these grants nothing, but the pickup still spawns
			// the effect and destroys itself below.
			if (this.bonus == "power")
			{
				gg.SendMessage("add_weapon_level");
				Object.Instantiate(this.bonus_message, Vector3.zero, Quaternion.identity).SendMessage("set_text", "POWER UPGRADE!");
			}
			if (this.bonus == "rocket")
			{
				gg.SendMessage("add_rocket_level");
				Object.Instantiate(this.bonus_message, Vector3.zero, Quaternion.identity).SendMessage("set_text", "ROCKETS UPGRADE!");
			}
			if (this.bonus == "laser")
			{
				gg.SendMessage("set_laser");
				Object.Instantiate(this.bonus_message, Vector3.zero, Quaternion.identity).SendMessage("set_text", "LASER!");
			}
			if (this.bonus == "electro")
			{
				gg.SendMessage("set_electro");
				Object.Instantiate(this.bonus_message, Vector3.zero, Quaternion.identity).SendMessage("set_text", "ELECTRO!");
			}
			if (this.bonus == "turbo")
			{
				gg.SendMessage("set_turbo");
				Object.Instantiate(this.bonus_message, Vector3.zero, Quaternion.identity).SendMessage("set_text", "TURBO!");
			}
			if (this.bonus == "armor")
			{
				gg.SendMessage("add_armor_lvl");
				Object.Instantiate(this.bonus_message, Vector3.zero, Quaternion.identity).SendMessage("set_text", "ARMOR UPGRADE!");
			}
			// The collect effect is removed after 2 seconds, while the pickup is destroyed at
			// once.
			Object.Destroy(Object.Instantiate(this.bonus_got, this.transform.position, Quaternion.Euler(0, 0, 0)), 2);
			Object.Destroy(this.gameObject);
		}
	}
}
