/*
 * Placed in the level, it registers its enemy number and position with the controller and then
 * destroys its own object. If the controller's step is already nonzero, it removes only this
 * script component and leaves its object in place.
 */
using UnityEngine;

[System.Serializable]
public class enemy_recreator_s : MonoBehaviour{
	enemy_controller_s enemy_controller_s;
	public int enemy_number;
	public new void Start ()
	{
		enemy_controller_s =(enemy_controller_s) GameObject.Find("enemy_controller").GetComponent("enemy_controller_s");
		if (enemy_controller_s.step!=0) Destroy(this);
		else {
			enemy_controller_s.add_enemy(enemy_number,transform.position);
			Destroy(gameObject);
		}
	}
}
