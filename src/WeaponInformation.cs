using UnityEngine;

/// <summary>
/// Figures of the twelve weapons, indexed by weapon number (index 0 unused): 1-4 pistols (3 and 4
/// magnums), 5-8 rifles (6-8 Tommy guns, several shots a salvo), 9-12 shotguns (several bullets a shot).
/// </summary>
public class WeaponInformation : MonoBehaviour {

	public GameManager GM;
	public UILabel WeaponNameLabel, WeaponDamageLabel, WeaponClipSizeLabel, WeaponAccuracyLabel, WeaponPriceLabel;

	public string[] Names = { "", "Pistol", "Revolver", "Magnum", "Heavy Magnum", "Carbine", "Tommy Gun", "Drum Tommy Gun", "Gold Tommy Gun", "Shotgun", "Pump Shotgun", "Double Barrel", "Combat Shotgun" };
	public int[] Damage = { 0, 1, 2, 4, 5, 3, 2, 2, 3, 2, 2, 3, 3 };
	public int[] ClipSize = { 0, 7, 6, 6, 6, 15, 20, 30, 50, 6, 8, 2, 10 };
	public int[] Accuracy = { 0, 1, 2, 2, 3, 5, 2, 3, 4, 0, 0, 1, 1 };
	public float[] Delay = { 0, 0.2f, 0.3f, 0.5f, 0.4f, 0.4f, 0.1f, 0.1f, 0.08f, 0.8f, 0.7f, 0.5f, 0.6f };
	public int[] ShotsPerSalvo = { 0, 1, 1, 1, 1, 1, 3, 4, 5, 1, 1, 1, 1 };
	public int[] BulletsPerShot = { 0, 1, 1, 1, 1, 1, 1, 1, 1, 3, 4, 5, 5 };
	public int[] Price = { 0, 0, 100, 300, 500, 400, 700, 1000, 1500, 600, 900, 1200, 2000 };

	// Shows the weapon's figures; with Equip the player also gets the weapon.
	public void SetWeaponInformation(int Weapon, bool Equip) {
		WeaponNameLabel.text = Names[Weapon];
		WeaponDamageLabel.text = Damage[Weapon].ToString();
		WeaponClipSizeLabel.text = ClipSize[Weapon].ToString();
		WeaponAccuracyLabel.text = Accuracy[Weapon].ToString();
		WeaponPriceLabel.text = "$" + Price[Weapon];
		if (Equip) {
			PlayerManager PM = GM.PM;
			PM.WeaponDamage = Damage[Weapon];
			PM.WeaponClipSize = ClipSize[Weapon];
			PM.WeaponAccuracy = Accuracy[Weapon];
			PM.WeaponDelay = Delay[Weapon];
			PM.TimesToShootPerSalvo = ShotsPerSalvo[Weapon];
			PM.BulletsPerShot = BulletsPerShot[Weapon];
			PM.WeaponPrice = Price[Weapon];
			PM.EquippedWeapon = Weapon;
		}
	}
}
