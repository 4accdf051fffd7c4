/*
 * Spins its object 5 degrees about each axis every physics step.
 */
using UnityEngine;

[System.Serializable]
public class electro_round_eff_s : MonoBehaviour{
	public new void Start ()
	{
	}
	public new void FixedUpdate ()
	{
		transform.Rotate(new Vector3(5f,5f,5f));
	}
}
