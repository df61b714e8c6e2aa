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

	int TargetIndex;

	// Drives from the nearest waypoint on through TC.AiCarWaypoints in index order.
	public void StartNow () {
		TargetIndex = Nearest(TC.AiCarWaypoints, transform.position);
	}

	// The index of the waypoint nearest to Position; pedestrians use it too.
	public static int Nearest (GameObject[] Waypoints, Vector3 Position) {
		int Index = 0;
		for (int i = 1; i < Waypoints.Length; i++) {
			if (Vector3.Distance(Position, Waypoints[i].transform.position) < Vector3.Distance(Position, Waypoints[Index].transform.position)) Index = i;
		}
		return Index;
	}

	// Moves T towards Waypoints[Index], on to the next one once there; returns the index aimed at.
	// Pedestrians use it too.
	public static int Follow (Transform T, GameObject[] Waypoints, int Index, float Speed) {
		if (T.position == Waypoints[Index].transform.position) Index = (Index + 1) % Waypoints.Length;
		Vector3 P = Waypoints[Index].transform.position;
		T.LookAt(P);
		T.position = Vector3.MoveTowards(T.position, P, Speed * Time.deltaTime);
		return Index;
	}

	void Update () {
		// Started once TrafficController has set TC; parked cars never are.
		if (TC == null || Parked || GM.Paused || Crashed) return;
		TargetIndex = Follow(transform, TC.AiCarWaypoints, TargetIndex, Speed);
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
