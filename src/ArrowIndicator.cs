using UnityEngine;

public class ArrowIndicator : MonoBehaviour {

	public GameManager GM;
	public GameObject Arrow;
	[HideInInspector] public GameObject Target;

	// Package mission: the package, then its delivery spot once carried. Car mission: the delivery
	// spot once chosen. Otherwise nothing, and the arrow is hidden.
	public void CheckMission() {
		Target = null;
		if (GM.CurrentMissionType == 2) {
			Target = GM.HasPackage ? GM.PackageDeliverySpot : GM.TargetPackage;
		} else if (GM.CurrentMissionType == 1 && GM.CarDeliverySpot != null && GM.CarDeliverySpot.activeSelf) {
			Target = GM.CarDeliverySpot;
		}
		Arrow.SetActive(Target != null);
	}

	void Update() {
		// Re-checked each frame: the car delivery spot is chosen on getting into the car, and
		// quitting a mission does not call CheckMission.
		CheckMission();
		transform.position = GM.PlayerGameObject.transform.position + Vector3.up * 3;
		if (Target != null) {
			Vector3 T = Target.transform.position;
			transform.LookAt(new Vector3(T.x, transform.position.y, T.z));
		}
	}
}
