/*
 * Counts FixedUpdate calls and loads the scene "scene_missions" on the 100th one.
 */
using System;
using UnityEngine;

[Serializable]
public class black_screen_s : MonoBehaviour
{
	private pgs pgs;
	private int rel;

	public virtual void Start()
	{
		this.pgs = (pgs)GetComponent("pgs");
	}

	public virtual void FixedUpdate()
	{
		rel++;
		if (rel == 100)
		{
			Application.LoadLevel("scene_missions");
		}
	}
}
