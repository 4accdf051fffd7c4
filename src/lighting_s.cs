/*
 * Fades a lightning bolt by lowering its tint alpha by 0.02 per physics step from 0.4, destroying
 * it after about 20 steps.
 */
using System;
using UnityEngine;
[Serializable]
public class lighting_s : MonoBehaviour
{
	public GameObject mesh;
	private Renderer my_rend;
	private float alpha;
	public GameObject eff;
	public lighting_s()
	{
		alpha = 0.4f;
	}

	public virtual void Start()
	{
		my_rend = (Renderer)mesh.GetComponent(typeof(Renderer));
		// Unparented so it outlives the bolt.
		eff.transform.parent = null;
	}

	public virtual void FixedUpdate()
	{
		my_rend.material.SetColor("_TintColor", new Color(0.3f, 0.3f, 1, alpha));
		alpha -= 0.02f;
		if (alpha <= 0)
		{
			Destroy(gameObject);
		}
	}
}
