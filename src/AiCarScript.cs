using UnityEngine;
using System.Collections;

public class AiCarScript : MonoBehaviour {

	[HideInInspector] public int CarID;
	[HideInInspector] public TrafficController TC;
	[HideInInspector] public GameManager GM;
	[HideInInspector] public GameObject[] AIcars;
	public bool Parked;
	public GameObject DrivableCar;
	[HideInInspector] public bool Crashed;
	[HideInInspector] public GameObject ReplacedCar;
	public float Speed = 10;

	GameObject Target;
	int TargetIndex;

	// Drives from the nearest waypoint on through TC.AiCarWaypoints in index order.
	public void StartNow () {
		TargetIndex = Nearest(TC.AiCarWaypoints, transform.position);
		Target = TC.AiCarWaypoints[TargetIndex];
	}

	// The index of the waypoint nearest to Position; pedestrians use it too.
	public static int Nearest (GameObject[] Waypoints, Vector3 Position) {
		int Index = 0;
		for (int i = 1; i < Waypoints.Length; i++) {
			if (Vector3.Distance(Position, Waypoints[i].transform.position) < Vector3.Distance(Position, Waypoints[Index].transform.position)) Index = i;
		}
		return Index;
	}

	void Update () {
		if (Target == null || GM.Paused || Crashed) return;
		if (transform.position == Target.transform.position) {
			TargetIndex = (TargetIndex + 1) % TC.AiCarWaypoints.Length;
			Target = TC.AiCarWaypoints[TargetIndex];
		}
		transform.LookAt(Target.transform.position);
		transform.position = Vector3.MoveTowards(transform.position, Target.transform.position, Speed * Time.deltaTime);
	}

	public void DisableCarSwitch (bool On) {
		enabled = On;
	}

	void OnCollisionEnter (Collision other) {
		if (other.gameObject.GetComponent<PlayerCar>() != null) StartCoroutine(Crash());
	}

	// PlayerCar reads Crashed on the same hit to pay once, so it is set a frame later.
	IEnumerator Crash () {
		yield return null;
		Crashed = true;
	}

	public void ReplaceWithDrivableCar () {
		if (ReplacedCar != null) return;
		ReplacedCar = (GameObject)Instantiate(DrivableCar);
		ReplacedCar.transform.position = transform.position;
		ReplacedCar.transform.rotation = transform.rotation;
		ReplacedCar.GetComponent<PlayerCar>().GM = GM;
		ReplacedCar.SetActive(true);
		gameObject.SetActive(false);
		GM.PM.PlayerCars.Add(ReplacedCar);
	}
}
