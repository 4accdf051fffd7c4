/*
 * Sets its pgs text from set_text and, on the 70th fixed tick, calls pgs.anim_destroy(3).
 */
using UnityEngine;
[System.Serializable]
public class bonus_message_s : MonoBehaviour
{
	private pgs pgs;
	private int rel;
	public virtual void Start()
	{
	}

	public virtual void FixedUpdate()
	{
		rel++;
		if (rel == 70)
		{
			this.pgs.anim_destroy(3);
		}
	}

	public virtual void set_text(System.String value)
	{
		// pgs is fetched only here, so FixedUpdate relies on set_text having run before tick 70.
		this.pgs = ((pgs)this.GetComponent("pgs"));
		this.pgs.TextSettings.one_string = value;
	}
}
