/*
 * Animates the laser beam. It pins the beam's rotation, scrolls the texture offset by 0.1 per
 * fixed tick and, when sound is on, spawns a laser sound every 30 ticks.
 */
using UnityEngine;

[System.Serializable]
public class laser_beem_s : MonoBehaviour {

	private Renderer my_rend;
	private float offset;
	private float alpha;
	
	private int sound;
	public GameObject sound_laser;
	private int rel;
	
	public void  Start (){
		my_rend = (Renderer)GetComponent(typeof(Renderer));
		sound = PlayerPrefs.GetInt ("sound");
	}

	public void  FixedUpdate (){
		if (sound == 1) {
			rel += 1;
			if (rel == 30) {
				rel = 0;
				Instantiate(sound_laser, transform.position, Quaternion.identity);
			}
		}
		transform.rotation = Quaternion.Euler (90, 90, 0);
		offset += 0.1f;
		my_rend.material.mainTextureOffset = new Vector2(offset, 0);
		alpha = Random.value * 0.3f;
	}
}
