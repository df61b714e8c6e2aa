/*
 * Shows one of two loading screens, picked at random on Awake, plus one of nine hints; NextHint
 * hides all hints, then enables a random one.
 */
using UnityEngine;

public class LoadingScreenScript : MonoBehaviour {

	public GameObject Screen_1;
	public GameObject Screen_2;
	public GameObject Hint_1;
	public GameObject Hint_2;
	public GameObject Hint_3;
	public GameObject Hint_4;
	public GameObject Hint_5;
	public GameObject Hint_6;
	public GameObject Hint_7;
	public GameObject Hint_8;
	public GameObject Hint_9;
	
	void Awake () {
		
		int R = Random.Range (0, 2);
		
		if (R == 0) {
			Screen_1.SetActive (true);
			Screen_2.SetActive (false);
		} else {
			Screen_1.SetActive (false);
			Screen_2.SetActive (true);
		}
		
		NextHint ();
	}
	
	public void NextHint () {
		
		HintsOff ();
		
		// The int overload excludes the maximum, so R runs 1 to 9, one value per Hint field.
		int R = Random.Range(1, 10);
		
		// Reflection finds the public field named Hint_ plus R, e.g. R = 4 reads Hint_4.
		GameObject NewHint = (GameObject) this.GetType().GetField( "Hint_" + R ).GetValue(this);
		NewHint.SetActive (true);
	}
	
	void HintsOff () {
		Hint_1.SetActive (false);
		Hint_2.SetActive (false);
		Hint_3.SetActive (false);
		Hint_4.SetActive (false);
		Hint_5.SetActive (false);
		Hint_6.SetActive (false);
		Hint_7.SetActive (false);
		Hint_8.SetActive (false);
		Hint_9.SetActive (false);
	}
}
