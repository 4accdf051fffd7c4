/*
 * Runs the main explosion: on start it spawns ten debris pieces and ten streaks, then each physics
 * step spins and grows two rings and two spheres. One shared alpha fades all of them, and the
 * object is removed once that alpha drops below -3, near step 212.
 */
using UnityEngine;

[System.Serializable]
public class exp_s : MonoBehaviour {

	public GameObject ring1;
	public GameObject ring2;
	
	private Renderer rend1;
	private Renderer rend2;
	
	private int rel;
	
	private float alpha = 0.6f;
	
	public GameObject sphere1;
	public GameObject sphere2;
	private Renderer sphere1_rend;
	private Renderer sphere2_rend;
	
	public GameObject piece;
	private int i;
	
	public GameObject light_obj;
	private Light my_light;
	
	public GameObject line_ef;
	public GameObject distort;
	
	public GameObject snd_exp;
	private int sound;
	
	public virtual void  Start (){
		rend1 = ring1.GetComponent<Renderer>();
		rend2 = ring2.GetComponent<Renderer>();
		
		sphere1_rend = sphere1.GetComponent<Renderer>();
		sphere2_rend = sphere2.GetComponent<Renderer>();
		
		// Pieces and streaks get no parent, so each keeps its own lifetime after this explosion is
		// destroyed.
		i = 0;
		while (i < 10){
			Instantiate(piece, transform.position, Quaternion.identity);
			i ++;
		}
		
		i = 0;
		while (i < 10){
			Instantiate(line_ef, transform.position, Quaternion.identity);
			i ++;
		}
	}
	
	public virtual void  FixedUpdate (){
		rings_anim();
		spheres_anim();
		
		
	}
	
	//анимация кольца
	public virtual void  rings_anim (){
		ring1.transform.Rotate(0, 0, 10);
		ring2.transform.Rotate(0, 0, -10);
		
		ring1.transform.localScale += new Vector3(4, 4, 0.3f);
		ring2.transform.localScale += new Vector3(4, 4, 0.3f);
		
		// The ring tint alpha reaches zero after about 36 steps, but removal waits until it passes
		// -3.
		alpha -= 0.017f;
		
		rend1.material.SetColor("_TintColor", new Color(1, 1, 1, alpha));
		rend2.material.SetColor("_TintColor", new Color(1, 1, 1, alpha));
		
		
		if (alpha < -3)
			Destroy(gameObject);
	}
	
	//анимация сф1 и сф2
	public virtual void  spheres_anim (){
		
		sphere1.transform.localScale += new Vector3(0.7f, 0.7f, 0.7f);
		sphere2.transform.localScale += new Vector3(0.9f, 0.9f, 0.9f);
		
		sphere1.transform.Rotate(10, 10, 10);
		sphere2.transform.Rotate(-20, -20, -20);
		
		// The first sphere scales alpha by six, so it starts at 3.6 and only falls to 1 around
		// step 26.
		sphere1_rend.material.SetColor("_Color", new Color(1, 1, 1, alpha*6));
		sphere2_rend.material.SetColor("_TintColor", new Color(1, 1, 1, alpha));
		
	}
	
}
