/*
 * Moves the shield onto the object named gg each physics step and spins its two meshes at
 * different rates. Each frame it points the light straight down.
 */
using UnityEngine;

[System.Serializable]
public class barrier_s : MonoBehaviour {
    public GameObject mesh1;
    public GameObject mesh2;
    public GameObject my_light;
	private GameObject gg;
	
	public virtual void  Start (){
		gg = GameObject.Find("gg");
	}
	
	public virtual void  FixedUpdate (){
		transform.position = gg.transform.position;

		mesh1.transform.Rotate(10, 10, 10);
		mesh2.transform.Rotate(4, 4, 4);
	}
	
    public virtual void Update() {
        my_light.transform.rotation = Quaternion.Euler(90, 0, 0);
    }
}
