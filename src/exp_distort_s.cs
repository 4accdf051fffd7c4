/*
 * Makes the heat haze: every physics step it lowers _BumpAmt by 100 from 5000 and enlarges the
 * object, then removes itself and its parent after about 50 steps.
 */
using UnityEngine;

[System.Serializable]
public class exp_distort_s : MonoBehaviour {
	
	private int rel;
	private Renderer rend;
	private float distort = 5000;
	
	public virtual void  Start (){
		
		rend = GetComponent<Renderer>();
	}
	
	public virtual void  FixedUpdate (){
		
		if (distort > 0){
			distort -= 100;
		
		} else {
			Destroy(transform.parent.gameObject);
			Destroy(gameObject);
		}
		
		rend.material.SetFloat("_BumpAmt", distort);
		
		transform.localScale += new Vector3(1.3f, 1.3f, 1.3f);
	}
}
