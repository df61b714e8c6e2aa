using UnityEngine;

// The on-foot camera. It uses the car camera's target and settings, which SetCamera fills in.
public class GameCameraScript : MonoBehaviour {

	RCCCarCamera RCC;
	PlayerManager PM;

	// On foot its target is always the player
	void Awake() {
		RCC = GetComponent<RCCCarCamera>();
		PM = RCC.playerCar.GetComponent<PlayerManager>();
	}

	void LateUpdate() {
		Transform T = RCC.playerCar;
		// While following it keeps its yaw around the player, turned by the right stick (90 degrees
		// a second at full push); otherwise it swings back behind.
		float Yaw = transform.eulerAngles.y;
		if (!RCC.FollowPlayer) Yaw = Mathf.LerpAngle(Yaw, T.eulerAngles.y, 5 * Time.deltaTime);
		else Yaw += PM.Rh * 90 * Time.deltaTime;
		transform.position = T.position - Quaternion.Euler(0, Yaw, 0) * Vector3.forward * RCC.distance + Vector3.up * RCC.height;
		transform.LookAt(T.position + Vector3.up * RCC.heightOffset);
	}
}
