using UnityEngine;

public class RandomStartYRotation : MonoBehaviour {
	//Rotates the object in an angle from 0 to 360 on the Y axis
	void Start () {
		// Integer Random.Range gives whole degrees 0 to 359, added to the rotation already set.
		transform.Rotate (0, Random.Range(0, 360), 0);
	}
}
