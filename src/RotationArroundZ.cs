/*
 * Start raises sk from 50 to a random whole number between 50 and 99.
 */
using UnityEngine;

public class RotationArroundZ : MonoBehaviour {
	
	private int skip = 0;
	private int sk = 50;
	
	void Start () {
		sk += UnityEngine.Random.Range (0,50);
	}
	
}
