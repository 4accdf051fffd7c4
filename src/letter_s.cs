/*
 * Rocks the object about its X axis between -20 and 20 degrees, advancing the cosine phase by 0.1
 * radian each fixed tick.
 */
using UnityEngine;
[System.Serializable]
public class letter_s : MonoBehaviour
{
	private float angle;
	private float rot;
	public virtual void Start()
	{
	}

	public virtual void FixedUpdate()
	{
		angle += 0.1f;
		rot = Mathf.Cos(angle) * 20;
		transform.rotation = Quaternion.Euler(rot, 0, 0);
	}
}
