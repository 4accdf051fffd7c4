/*
 * Scrolls the laser texture sideways by 0.0714 per physics step and wraps it back to 0 once it
 * passes 1, giving a 15-step loop.
 */
using UnityEngine;

public class boss3_laser_s : MonoBehaviour 
{
	Renderer rend;
	float offset;
	public 	GameObject mesh;
	
	public void Start () 
	{
		rend = mesh.GetComponent (typeof (Renderer)) as Renderer;
	}

	public void FixedUpdate()
	{
		offset+=0.0714f;
		if(offset > 1)
		offset = 0;

		rend.material.mainTextureOffset = new Vector2(offset, 0);
	}
}
