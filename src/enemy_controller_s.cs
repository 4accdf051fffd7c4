/*
 * Spawns enemies from a timeline indexed by step. add_enemy stores each enemy type in slot
 * ceil(z*10). FixedUpdate advances step by one per physics tick starting at 300, and spawns
 * enemy_arr[type-1] at z 20 whenever the slot for that step is filled. A value of 0 marks an empty
 * slot, so enemy numbers start at 1.
 */
using UnityEngine;

[System.Serializable]
public class enemy_controller_s : MonoBehaviour{
	int[] enemy = new int[10000];
	Vector3[] enemy_pos = new Vector3[10000];
	int curr_enemy;
	public int step;
	public GameObject[] enemy_arr;
	
	int first_step;
	
	int i;
	
	public new void Start ()
	{
	}
	public new void FixedUpdate ()
	{
		if (first_step==0) {
			first_step = 1;
			// Before this first step runs, step is 0, which the recreators read as spawning not
			// having started.
			step=300;
		}
		step++;
		if (enemy[step]!=0)Instantiate(enemy_arr[enemy[step]-1],enemy_pos[step],Quaternion.Euler(0f,0f,0f));
	}
	
	public new void add_enemy (int enemy_number, Vector3 pos)
	{
		// For example, z 45.32 gives ceil(453.2) = 454. If that slot is taken, it tries z+1
		// through z+9, which are slots 10 apart. If all of those are taken too, the enemy is not
		// stored.
		if (enemy[(int)Mathf.Ceil(pos.z*10)]==0) {
			enemy[(int)Mathf.Ceil(pos.z*10)] = enemy_number;
			enemy_pos[(int)Mathf.Ceil(pos.z*10)] = new Vector3(pos.x,pos.y,20f);
		} else {
			for (i=1;i<10;i++)
			if (enemy[(int)Mathf.Ceil((pos.z+i)*10)]==0) {
				enemy[(int)Mathf.Ceil((pos.z+i)*10)] = enemy_number;
				enemy_pos[(int)Mathf.Ceil((pos.z+i)*10)] = new Vector3(pos.x,pos.y,20f);
				break;
			}
		}
	}
}
