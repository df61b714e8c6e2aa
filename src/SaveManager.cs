/*
 * Keeps the player's progress in PlayerPrefs and copies it to and from a GameManager and its PM.
 * The GameManager is looked up lazily, by name first and then by tag, whenever SaveGame or
 * LoadGame runs with none cached. The "Money" key marks whether a save exists. LoadGame with no
 * save calls SaveGame, which seeds starting values and calls LoadGame again, and that second call
 * finds the key and reads the values back. Booleans are stored as 1 or 0.
 */
using UnityEngine;

public class SaveManager : MonoBehaviour
{
		/// <summary>
		/// Cached once found. It stays null while no GameManager is in the scene, and both public
		/// methods then retry the lookup on each call.
		/// </summary>
		private GameManager GM;
	
		
		/// <summary>
		/// Renaming the object and keeping it across scene loads lets one instance outlive level
		/// changes. The cached GM is not cleared when a scene loads.
		/// </summary>
		void Awake()
		{
				gameObject.name = "SaveManager";
				GameObject.DontDestroyOnLoad(gameObject);
		}
		
	
		/// <summary>
		/// A match by name wins over a match by tag, and Find runs twice on the winning branch.
		/// When neither lookup finds an object, only a log line is written and GM stays null.
		/// </summary>
		void CheckGameManager()
		{
				if (GameObject.Find ("GameManager")) {
						GM = GameObject.Find ("GameManager").GetComponent<GameManager> ();
				} else if (GameObject.FindGameObjectWithTag ("GameManager")) {
						GM = GameObject.FindGameObjectWithTag ("GameManager").GetComponent<GameManager> ();
				} else {
						Debug.Log ("NO GAME MANAGER FOUND, TRIED BY NAME: GameManager " +
				" AND TRIED BY TAG: GameManager");
                }
        }
	
		/// <summary>
		/// Writes live values only when a GameManager exists, a save already exists and
		/// FirstSaveOveride is false. With no save, or with FirstSaveOveride, every key is set to
		/// its starting value and then loaded back. A save is never reset for want of a GameManager.
		/// </summary>
		public void SaveGame (bool FirstSaveOveride= false)
		{
				// Retries the lookup on every call for as long as GM is null.
				if (GM == null) {
						CheckGameManager ();
				}
		
				// Example: with a GameManager present, a save on disk and the default argument,
				// this branch overwrites every key from the live values and resets none.
				if (GM != null && PlayerPrefs.HasKey ("Money") && FirstSaveOveride == false) {
						// Save
			
						PlayerPrefs.SetInt ("Money", GM.Money);
						PlayerPrefs.SetInt ("GoldBars", GM.GoldBars);
			
						PlayerPrefs.SetInt ("OwnedCar", GM.PM.OwnedCar);
			
						PlayerPrefs.SetInt ("EquippedWeapon", GM.PM.EquippedWeapon);
			
						// Flags are written as 1 or 0 so they fit in integer keys.
						if (GM.Weapon_2_Unlocked == true)
								PlayerPrefs.SetInt ("Weapon_2_Unlocked", 1); else
								PlayerPrefs.SetInt ("Weapon_2_Unlocked", 0);
						if (GM.Weapon_3_Unlocked == true)
								PlayerPrefs.SetInt ("Weapon_3_Unlocked", 1); else
								PlayerPrefs.SetInt ("Weapon_3_Unlocked", 0);
						if (GM.Weapon_4_Unlocked == true)
								PlayerPrefs.SetInt ("Weapon_4_Unlocked", 1); else
								PlayerPrefs.SetInt ("Weapon_4_Unlocked", 0);
						if (GM.Weapon_5_Unlocked == true)
								PlayerPrefs.SetInt ("Weapon_5_Unlocked", 1); else
								PlayerPrefs.SetInt ("Weapon_5_Unlocked", 0);
						if (GM.Weapon_6_Unlocked == true)
								PlayerPrefs.SetInt ("Weapon_6_Unlocked", 1); else
								PlayerPrefs.SetInt ("Weapon_6_Unlocked", 0);
						if (GM.Weapon_7_Unlocked == true)
								PlayerPrefs.SetInt ("Weapon_7_Unlocked", 1); else
								PlayerPrefs.SetInt ("Weapon_7_Unlocked", 0);
						if (GM.Weapon_8_Unlocked == true)
								PlayerPrefs.SetInt ("Weapon_8_Unlocked", 1); else
								PlayerPrefs.SetInt ("Weapon_8_Unlocked", 0);
						if (GM.Weapon_9_Unlocked == true)
								PlayerPrefs.SetInt ("Weapon_9_Unlocked", 1); else
								PlayerPrefs.SetInt ("Weapon_9_Unlocked", 0);
						if (GM.Weapon_10_Unlocked == true)
								PlayerPrefs.SetInt ("Weapon_10_Unlocked", 1); else
								PlayerPrefs.SetInt ("Weapon_10_Unlocked", 0);
						if (GM.Weapon_11_Unlocked == true)
								PlayerPrefs.SetInt ("Weapon_11_Unlocked", 1); else
								PlayerPrefs.SetInt ("Weapon_11_Unlocked", 0);
						if (GM.Weapon_12_Unlocked == true)
								PlayerPrefs.SetInt ("Weapon_12_Unlocked", 1); else
								PlayerPrefs.SetInt ("Weapon_12_Unlocked", 0);
			
						// These stats and the ammo below come from GM.PM, not from GM itself, so
						// PM must be set on the GameManager before saving.
						PlayerPrefs.SetInt ("Player_SkillPoints", GM.PM.Player_SkillPoints);
						PlayerPrefs.SetInt ("Player_Aiming", GM.PM.Player_Aiming);
						PlayerPrefs.SetInt ("Player_Stamina", GM.PM.Player_Stamina);
						PlayerPrefs.SetInt ("Player_Health", GM.PM.Player_Health);
						PlayerPrefs.SetInt ("Player_Experience", GM.PM.Player_Experience);
						PlayerPrefs.SetInt ("Player_Level", GM.PM.Player_Level);
			
						PlayerPrefs.SetInt ("PistolAmmo", GM.PM.PistolAmmo);
						PlayerPrefs.SetInt ("RifleAmmo", GM.PM.RifleAmmo);
						PlayerPrefs.SetInt ("ShotgunAmmo", GM.PM.ShotgunAmmo);
						PlayerPrefs.SetInt ("BodyArmor", GM.PM.BodyArmor);
				
				} else if (!PlayerPrefs.HasKey ("Money") || FirstSaveOveride) {
						// First save, save has to be setup
						PlayerPrefs.SetInt ("Money", 0);
						// Reached when no save exists or the override is set, whether or not a
						// GameManager was found. Money is reset to 0 just above, and every other
						// key follows with its starting value.
						PlayerPrefs.SetInt ("GoldBars", 0);
						// The starting values are 1 for the car, equipped weapon, aiming, stamina,
						// health and level; 30, 20 and 10 for the three ammo kinds; and 0 for the
						// rest.
						PlayerPrefs.SetInt ("OwnedCar", 1);
						PlayerPrefs.SetInt ("EquippedWeapon", 1);
						PlayerPrefs.SetInt ("Weapon_2_Unlocked", 0);
						PlayerPrefs.SetInt ("Weapon_3_Unlocked", 0);
						PlayerPrefs.SetInt ("Weapon_4_Unlocked", 0);
						PlayerPrefs.SetInt ("Weapon_5_Unlocked", 0);
						PlayerPrefs.SetInt ("Weapon_6_Unlocked", 0);
						PlayerPrefs.SetInt ("Weapon_7_Unlocked", 0);
						PlayerPrefs.SetInt ("Weapon_8_Unlocked", 0);
						PlayerPrefs.SetInt ("Weapon_9_Unlocked", 0);
						PlayerPrefs.SetInt ("Weapon_10_Unlocked", 0);
						PlayerPrefs.SetInt ("Weapon_11_Unlocked", 0);
						PlayerPrefs.SetInt ("Weapon_12_Unlocked", 0);
						PlayerPrefs.SetInt ("Player_SkillPoints", 0);
						PlayerPrefs.SetInt ("Player_Aiming", 1);
						PlayerPrefs.SetInt ("Player_Stamina", 1);
						PlayerPrefs.SetInt ("Player_Health", 1);
						PlayerPrefs.SetInt ("Player_Experience", 0);
						PlayerPrefs.SetInt ("Player_Level", 1);
						PlayerPrefs.SetInt ("PistolAmmo", 30);
						PlayerPrefs.SetInt ("RifleAmmo", 20);
						PlayerPrefs.SetInt ("ShotgunAmmo", 10);
						PlayerPrefs.SetInt ("BodyArmor", 0);
						// Pushes the fresh values into the GameManager if one exists. Because
						// Money now exists, LoadGame takes its reading branch and does not call
						// SaveGame again, which ends the back-and-forth between the two methods.
						LoadGame ();
				}
		}
	
		public void LoadGame ()
		{
				if (GM == null) {
						CheckGameManager ();
				}
	
				// Trace: on first launch no key exists, so SaveGame(false) seeds the defaults and
				// calls LoadGame, which now finds Money and copies the defaults into GM.
				if (!PlayerPrefs.HasKey ("Money")) {
						SaveGame (false);
				} else {
						// With a save on disk but no GameManager, the call returns without reading
						// anything.
						if (GM != null) {
								GM.Money = PlayerPrefs.GetInt ("Money");
								GM.GoldBars = PlayerPrefs.GetInt ("GoldBars");
				
				
								GM.PM.OwnedCar = PlayerPrefs.GetInt ("OwnedCar");
				
				
								GM.PM.EquippedWeapon = PlayerPrefs.GetInt ("EquippedWeapon");
				
								// Only a stored 1 gives true; 0 or any other number gives false.
								if (PlayerPrefs.GetInt ("Weapon_2_Unlocked") == 1)
										GM.Weapon_2_Unlocked = true; else
										GM.Weapon_2_Unlocked = false;
								if (PlayerPrefs.GetInt ("Weapon_3_Unlocked") == 1)
										GM.Weapon_3_Unlocked = true; else
										GM.Weapon_3_Unlocked = false;
								if (PlayerPrefs.GetInt ("Weapon_4_Unlocked") == 1)
										GM.Weapon_4_Unlocked = true; else
										GM.Weapon_4_Unlocked = false;
								if (PlayerPrefs.GetInt ("Weapon_5_Unlocked") == 1)
										GM.Weapon_5_Unlocked = true; else
										GM.Weapon_5_Unlocked = false;
								if (PlayerPrefs.GetInt ("Weapon_6_Unlocked") == 1)
										GM.Weapon_6_Unlocked = true; else
										GM.Weapon_6_Unlocked = false;
								if (PlayerPrefs.GetInt ("Weapon_7_Unlocked") == 1)
										GM.Weapon_7_Unlocked = true; else
										GM.Weapon_7_Unlocked = false;
								if (PlayerPrefs.GetInt ("Weapon_8_Unlocked") == 1)
										GM.Weapon_8_Unlocked = true; else
										GM.Weapon_8_Unlocked = false;
								if (PlayerPrefs.GetInt ("Weapon_9_Unlocked") == 1)
										GM.Weapon_9_Unlocked = true; else
										GM.Weapon_9_Unlocked = false;
								if (PlayerPrefs.GetInt ("Weapon_10_Unlocked") == 1)
										GM.Weapon_10_Unlocked = true; else
										GM.Weapon_10_Unlocked = false;
								if (PlayerPrefs.GetInt ("Weapon_11_Unlocked") == 1)
										GM.Weapon_11_Unlocked = true; else
										GM.Weapon_11_Unlocked = false;
								if (PlayerPrefs.GetInt ("Weapon_12_Unlocked") == 1)
										GM.Weapon_12_Unlocked = true; else
										GM.Weapon_12_Unlocked = false;
				
								// PlayerPrefs.GetInt returns 0 for a missing key, so a key that is
								// absent while Money exists loads as 0.
								GM.PM.Player_SkillPoints = PlayerPrefs.GetInt ("Player_SkillPoints");
								GM.PM.Player_Aiming = PlayerPrefs.GetInt ("Player_Aiming");
								GM.PM.Player_Stamina = PlayerPrefs.GetInt ("Player_Stamina");
								GM.PM.Player_Health = PlayerPrefs.GetInt ("Player_Health");
								GM.PM.Player_Experience = PlayerPrefs.GetInt ("Player_Experience");
								GM.PM.Player_Level = PlayerPrefs.GetInt ("Player_Level");
				
								GM.PM.PistolAmmo = PlayerPrefs.GetInt ("PistolAmmo");
								GM.PM.RifleAmmo = PlayerPrefs.GetInt ("RifleAmmo");
								GM.PM.ShotgunAmmo = PlayerPrefs.GetInt ("ShotgunAmmo");
								GM.PM.BodyArmor = PlayerPrefs.GetInt ("BodyArmor");
						}
				}
		}
}
