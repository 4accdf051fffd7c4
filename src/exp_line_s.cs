/*
 * Shows one randomly rotated and scaled streak whose tint alpha drops 0.03 per physics step, so it
 * removes itself after about 34 steps.
 */
using UnityEngine;

[System.Serializable]
public class exp_line_s : MonoBehaviour {

	public GameObject my_plane;
	private Renderer plane_rend;
	private float alpha = 1;
	private float rand;
	private float scale;

	public virtual void  Start (){
		
		plane_rend = my_plane.GetComponent<Renderer>();
		rand = Random.value*360;
		
		transform.Rotate(rand, rand, rand);
		
		scale = Random.value*2;
		// The random amount is added to the prefab's own scale, giving up to 2 extra.
		transform.localScale += new Vector3(scale, scale, scale);
	}
	
	public virtual void  FixedUpdate (){
		
		alpha -= 0.03f;
		plane_rend.material.SetColor("_TintColor", new Color(0.5f, 0.5f, 0.3f, alpha));
		
		if (alpha < 0)
			Destroy(gameObject);
			
	}
}
