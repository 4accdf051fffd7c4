/*
 * Bomb that follows gg while it grows and spins. On its 20th physics step it sends set_damage 500
 * to every tag_enemy object and del to every tag_bullet object.
 */
using UnityEngine;

[System.Serializable]
public class bomb_s : MonoBehaviour {

	public GameObject mesh;
	private Renderer rend;
	private int rel;
	private float alpha = 0.5f;
	 
	private GameObject gg;
	
	private GameObject[] all_enemy;
	private GameObject[] all_bullets;
	private int i;
	
	public virtual void  Start (){
		rend = mesh.GetComponent<Renderer>();
		
		gg = GameObject.Find("gg");
	}
	
	public virtual void  FixedUpdate (){
		transform.position = gg.transform.position;
		
		mesh.transform.localScale += new Vector3(0.3f, 0.3f, 0.3f);
		transform.Rotate(0, 0, 15);
		
		rel ++;
		if (rel > 50 ){
			
			alpha -= 0.02f;
			// Fading starts after step 50, and from 0.5 alpha passes -2 after 126 steps, near step
			// 176.
			if (alpha < -2)
				Destroy(gameObject);
			
			rend.material.SetColor("_TintColor", new Color(1, 1, 1, alpha));
		}
			
		if (rel == 20){
			// Tags are searched only once, so objects that appear after step 20 are not hit.
			all_enemy = GameObject.FindGameObjectsWithTag("tag_enemy");
			
			
			i = 0;
			while (i < all_enemy.Length){
				all_enemy[i].SendMessage("set_damage", 500);
				i ++;
			}
			
			all_bullets = GameObject.FindGameObjectsWithTag("tag_bullet");
			
			i = 0;
			while (i < all_bullets.Length){
				all_bullets[i].SendMessage("del");
				i ++;
			}
		}
	}
}
