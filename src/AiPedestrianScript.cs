using UnityEngine;

public class AiPedestrianScript : MonoBehaviour {

	[HideInInspector] public TrafficController TC;
	[HideInInspector] public GameManager GM;
	[HideInInspector] public bool Dead;
	public float Speed = 1.5f;

	Vector3 StartPosition;
	int TargetIndex;
	bool Idle;
	float WaitTimer;

	void Start () {
		StartPosition = transform.position;
	}

	// Walks from the nearest waypoint on through TC.AiPedestrianWaypoints in index order.
	public void StartNow () {
		TargetIndex = AiCarScript.Nearest(TC.AiPedestrianWaypoints, transform.position);
	}

	void Update () {
		// Started once TrafficController has set TC.
		if (TC == null || GM.Paused || Dead || Idle) return;
		// A bump stops it for a moment.
		if (WaitTimer > 0) { WaitTimer -= Time.deltaTime; return; }
		TargetIndex = AiCarScript.Follow(transform, TC.AiPedestrianWaypoints, TargetIndex, Speed);
	}

	public void DeathFunction () {
		Dead = true;
		// Lies down.
		transform.Rotate(90, 0, 0);
	}

	public void ResetPedestrian () {
		Dead = false;
		Idle = false;
		transform.rotation = Quaternion.identity;
	}

	public void ResetPosition () {
		transform.position = StartPosition;
	}

	public void DisablePedestrianSwitch (bool On) {
		enabled = On;
	}

	public void SetIdleForever () {
		Idle = true;
	}

	public void CollisionDetected () {
		WaitTimer = 2;
	}
}
