using UnityEngine;

public class PooledLabelScript : MonoBehaviour {

	public GameManager GM;
	private UILabel UIL;
	public GameObject DollarsIcon;
	//Position of the label before it was deactivated
	public Vector3 TargetPosition;
	private int frameskip;
	//True if It's a label for an enemy, false if it's for a building
	public bool DoFollow;

	// Use this for initialization
	void Start () {
		UIL = this.GetComponent<UILabel>();
		//If not active, It hid the dollars icon
		DollarsIcon.SetActive(false);
	}
	
	// Update is called once per frame
	void LateUpdate () {
		//If following an enemy
		if(DoFollow) {
			// The label sits 2 units above the target point; the screen point is shifted by half
			// the screen so (0,0) is the screen centre, matching the local position space this
			// label is placed in.
			Vector3 ScreenPos = GM.GameCamera.GetComponent<Camera>().WorldToScreenPoint(new Vector3(TargetPosition.x, TargetPosition.y+2, TargetPosition.z));
			transform.localPosition = new Vector3(ScreenPos.x - (Screen.width / 2), ScreenPos.y - (Screen.height / 2), 0);
		}
		//It make it transparent faster than the level marker
		UIL.alpha -= 0.015f;
		//Resetting the label and going back to the unpooled state.
		if(UIL.alpha <= 0) {
			// Alpha is restored before deactivating so the next reuse from the pool starts fully
			// visible.
			UIL.alpha = 1;
			this.enabled = false;
			this.gameObject.SetActive(false);
			DollarsIcon.SetActive(false);
			DoFollow = false;
		}
	}
}
