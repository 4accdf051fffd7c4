/*
 * When pgs.pressed is set and no options_set copy exists, stops game time, spawns options_set and
 * removes mission_start.
 */
using System;
using UnityEngine;

[Serializable]
public class pause_s : MonoBehaviour
{
	private pgs pgs;
	public GameObject options_set;

	public virtual void Start()
	{
		this.pgs = (pgs)GetComponent("pgs");
	}

	public virtual void Update()
	{
		// Instantiate names copies with a "(Clone)" suffix, so this lookup stops a second menu
		// from opening while one is already up.
		if (this.pgs.pressed && GameObject.Find("options_set(Clone)") == null)
		{
			Time.timeScale = 0;
			Instantiate(options_set, Vector3.zero, Quaternion.identity);
			if (GameObject.Find("mission_start") != null)
			{
				Destroy(GameObject.Find("mission_start"));
			}
		}
	}
}
