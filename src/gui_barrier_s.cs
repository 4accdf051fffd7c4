/*
 * Reads the saved barrier count once at start and writes it as text to pgs every fixed step,
 * setting pgs.hide to 1 when the count is zero.
 */
using System;
using UnityEngine;

[Serializable]
public class gui_barrier_s : MonoBehaviour
{
	private pgs pgs;
	public int lvl;

	public virtual void Start()
	{
		this.pgs = (pgs)GetComponent("pgs");
		lvl = PlayerPrefs.GetInt("svi_barrier");
	}

	public virtual void FixedUpdate()
	{
		this.pgs.TextSettings.one_string = lvl.ToString();
		if (lvl == 0)
		{
			this.pgs.hide = 1;
		}
	}
}
