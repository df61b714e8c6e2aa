using UnityEngine;

public class RandomActivate : MonoBehaviour {

	void Start () {
		//Ramdon number to randomize the chance of activating.
		int R = Random.Range(1,3);

		if(R == 1) {
			this.gameObject.SetActive(false);
		}
	}
}
