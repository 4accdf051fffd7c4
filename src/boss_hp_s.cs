/*
 * Chooses a boss by scene name (scene3, scene6 or scene10) and shows its hp as one of the textures
 * in frames through pgs.ImageSettings.image1. It also writes rotate 90 and alpha 0.85 to pgs every
 * frame. In any other scene boss_number stays 0, and only those two writes happen.
 */
using System;
using UnityEngine;

[Serializable]
public class boss_hp_s : MonoBehaviour
{
	public Texture2D[] frames;
	public int curr_frame;
	private pgs pgs;
	private boss1_s boss1_s;
	private boss2_s boss2_s;
	private boss3_s boss3_s;
	private int boss_number;

	public virtual void Start()
	{
		this.pgs = (pgs)GetComponent("pgs");
		if (Application.loadedLevelName == "scene3")
		{
			this.boss1_s = (boss1_s)GameObject.Find("boss1").GetComponent("boss1_s");
			boss_number = 1;
		}
		if (Application.loadedLevelName == "scene6")
		{
			this.boss2_s = (boss2_s)GameObject.Find("boss2").GetComponent("boss2_s");
			boss_number = 2;
		}
		if (Application.loadedLevelName == "scene10")
		{
			this.boss3_s = (boss3_s)GameObject.Find("boss3").GetComponent("boss3_s");
			boss_number = 3;
		}
	}

	/// <summary>
	/// For the chosen boss, hp exactly 100 shows frames[11], hp of 0 or less shows frames[0], and
	/// other values show frames[Ceil(hp / 11)], so frames needs at least 12 entries.
	/// </summary>
	public virtual void Update()
	{
		if (boss_number == 1)
		{
			if (this.boss1_s.hp == 100)
			{
				this.pgs.ImageSettings.image1 = frames[11];
			}
			else
			{
				if (this.boss1_s.hp <= 0)
				{
					this.pgs.ImageSettings.image1 = frames[0];
				}
				else
				{
					this.pgs.ImageSettings.image1 = frames[(int)Mathf.Ceil(this.boss1_s.hp / 11)];
				}
			}
		}
		if (boss_number == 2)
		{
			if (this.boss2_s.hp == 100)
			{
				this.pgs.ImageSettings.image1 = frames[11];
			}
			else
			{
				if (this.boss2_s.hp <= 0)
				{
					this.pgs.ImageSettings.image1 = frames[0];
				}
				else
				{
					this.pgs.ImageSettings.image1 = frames[(int)Mathf.Ceil(this.boss2_s.hp / 11)];
				}
			}
		}
		if (boss_number == 3)
		{
			if (this.boss3_s.hp == 100)
			{
				this.pgs.ImageSettings.image1 = frames[11];
			}
			else
			{
				if (this.boss3_s.hp <= 0)
				{
					this.pgs.ImageSettings.image1 = frames[0];
				}
				else
				{
					this.pgs.ImageSettings.image1 = frames[(int)Mathf.Ceil(this.boss3_s.hp / 11)];
				}
			}
		}
		this.pgs.rotate = 90;
		this.pgs.alpha = 0.85f;
	}
}
