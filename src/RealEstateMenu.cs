/*
 * Switches the real estate menu's tabs and, once per ProductionPeriod, pays ProductionPerBuilding
 * for each building owned by 1, then saves and shows a notice.
 */
using UnityEngine;

public class RealEstateMenu : MonoBehaviour {

	public GameManager GM;
	public GameObject Tab_1, Tab_2;
	public int ProductionPerBuilding = 10;
	public float ProductionPeriod = 30;
	float LastProduction;

	public void SelectTab_1() {
		Tab_1.SetActive(true);
		Tab_2.SetActive(false);
	}

	// Called every 2 s; once a period each building the player owns produces money.
	public void CheckAllItems() {
		// LastProduction starts at 0, so the first payout comes at Time.time 30. A period with
		// nothing owned still resets the timer.
		if (Time.time - LastProduction < ProductionPeriod) return;
		LastProduction = Time.time;
		int Earned = 0;
		foreach (GameObject B in GM.BuildingArray) {
			if (B.GetComponent<BuildingScript>().OwnedBy == 1) Earned += ProductionPerBuilding;
		}
		if (Earned > 0) {
			GM.Money += Earned;
			GM.SAVE.SaveGame(false);
			GM.UpdateMoneyLabel();
			GM.RealEstateDoneMenu.SetActive(true);
		}
	}
}
