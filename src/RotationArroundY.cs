/*
 * Spins the object one degree about its Y axis on every rendered frame.
 */
using UnityEngine;

public class RotationArroundY : MonoBehaviour {
	
	void Update () {
		transform.Rotate(0,1,0);
	}
	
}
