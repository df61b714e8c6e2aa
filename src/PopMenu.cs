using UnityEngine;
using System.Collections;

public class PopMenu : MonoBehaviour {
	//Menu which will ask for confirmation, stores data and events using cases
	public GameManager GM;
	public bool PopOpen;
	//First Pop Up Menu Layout (Txt and image work, buttons need to be assigned on inspector)
	public GameObject Layout_1;
	public GameObject Layout_1_txt;
	public GameObject Layout_1_Image;
	public GameObject Layout_1_AcceptButton;
	public GameObject Layout_1_DeclineButton;
	public GameObject Layout_1_ContinueButton;
	
	//Second Pop Up Menu Layout (Txt and image work, buttons need to be assigned on inspector)
	public GameObject Layout_2;
	public GameObject Layout_2_txt;   
	public GameObject Layout_2_Image;
	public GameObject Layout_2_AcceptButton;
	public GameObject Layout_2_DeclineButton;
	public GameObject Layout_2_ContinueButton;

	//Third Pop Up Menu Layout (Txt and image work, buttons need to be assigned on inspector)
	public GameObject Layout_3;
	public GameObject Layout_3_txt;   
	public GameObject Layout_3_Image;
	public GameObject Layout_3_AcceptButton;
	public GameObject Layout_3_DeclineButton;
	public GameObject Layout_3_ContinueButton;
	
	//Fourth Pop Up Menu Layout (Txt and image work, buttons need to be assigned on inspector)
	public GameObject Layout_4;
	public GameObject Layout_4_txt;   
	
	//Both shops have the same button, this is for expressing Accept in the Weapon Shop and Continue in the Appartment
	public UILabel Layout_2_DeclineText;
	public UILabel Layout_2_AcceptText;
	//Place holders for variables of the current layout
	[HideInInspector]
	public UILabel Txt;
	[HideInInspector]
	public UITexture Image;
	[HideInInspector]
	public GameObject AcceptButton;
	[HideInInspector]
	public GameObject DeclineButton;
	[HideInInspector]
	public GameObject ContinueButton;
	//Type of event it's calling back
	private int AcceptCase;

	/// <summary>
	/// Case is stored as AcceptCase and decides what Accept, Decline and close do later. Empty
	/// DeclineText or AcceptText restores the default "Decline"/"Accept" labels, since those layout
	/// 2 labels keep the last text set.
	/// </summary>
	public void NewPopMenu(int Lay, bool ContinueBtn, int Case, string TXT, Texture2D Im = null, bool Timed = false, string DeclineText = "", string AcceptText = "") {
		PopOpen = true;
		GM.Paused = true;
		ChooseLayout(Lay);
		Txt.text = TXT;
		// Layout 4 borrows layout 3's image, and any layout number other than 1 to 4 keeps
		// whatever Image was chosen last.
		if(Image != null) {
			Image.mainTexture = Im;
		}
		
		AcceptCase = Case;
		//Player can not move while the menu is open
		this.gameObject.SetActive(true);
		AcceptButton.SetActive(true);
		DeclineButton.SetActive(true);
		ContinueButton.SetActive(true);	
		//Stops all the player animations
		GM.PM.TurnOffAllAnimations();
		GM.PM.TPC.m_Animator.SetBool("Idle" , true);

		// With the Continue button only Continue is shown; otherwise Accept and Decline are shown
		// and Continue is hidden.
		if(ContinueBtn) {
			AcceptButton.SetActive(false);
			DeclineButton.SetActive(false);
			ContinueButton.SetActive(true);
		} else {
			ContinueButton.SetActive(false);
		}

		if(Timed) {
			StartCoroutine(TimedPopUp());
		}
		//Resetting the game from previous modifications 
		if(DeclineText != string.Empty) {
			Layout_2_DeclineText.text = DeclineText;
		} else {
			Layout_2_DeclineText.text = "Decline";
		}

		if(AcceptText != string.Empty) {
			Layout_2_AcceptText.text = AcceptText;
		} else {
			Layout_2_AcceptText.text = "Accept";
		}
	}

	//Assigns all the variables with the values of the choosen layout
	public void ChooseLayout(int Layout) {
		Layout_1.SetActive(false);
		Layout_2.SetActive(false);
		Layout_3.SetActive(false);
		Layout_4.SetActive(false);
		if(Layout == 1) {
			Txt = Layout_1_txt.GetComponent<UILabel>();
			Image = Layout_1_Image.GetComponent<UITexture>();
			AcceptButton = Layout_1_AcceptButton;
			DeclineButton = Layout_1_DeclineButton;
			ContinueButton = Layout_1_ContinueButton;
			Layout_1.SetActive(true);
		}
		if(Layout == 2) { 
			Txt = Layout_2_txt.GetComponent<UILabel>();
			Image = Layout_2_Image.GetComponent<UITexture>();
			AcceptButton = Layout_2_AcceptButton;
			DeclineButton = Layout_2_DeclineButton;
			ContinueButton = Layout_2_ContinueButton;
			Layout_2.SetActive(true);
		}
		if(Layout == 3) {
			Txt = Layout_3_txt.GetComponent<UILabel>();
			Image = Layout_3_Image.GetComponent<UITexture>();
			AcceptButton = Layout_3_AcceptButton;
			DeclineButton = Layout_3_DeclineButton;
			ContinueButton = Layout_3_ContinueButton;
			Layout_3.SetActive(true);
		}

		if(Layout == 4) {
			Txt = Layout_4_txt.GetComponent<UILabel>();
			Layout_4.SetActive(true);
			//New Weapons
			Image = Layout_3_Image.GetComponent<UITexture>();
			AcceptButton = Layout_3_AcceptButton;
			DeclineButton = Layout_3_DeclineButton;
			ContinueButton = Layout_3_ContinueButton;
		}
	}

	//Play sound and then close the menu
	public void CloseMenu() {
		GM.SM.PlayClick();
		CloseMenuNow();
		CloseMenuChecksALL();
		CloseMenuChecksCLOSE();
	}
	
	//Close the menu and stop the coroutine  in case it was opened on a timer
	public void CloseMenuNow() {
		StopCoroutine(TimedPopUp());
		PopOpen = false;
		this.gameObject.SetActive(false);
		//Tutorial
		if(GM.TUT.GangstersKilled && GM.Tutorial && GM.TUT.AtTutorialStep == 8) {
			GM.TUT.NextStep();
		}
	}

	//Executes the desired event of the menu and then calls all the Check events
	public void Click_Accept() {
		GM.SM.PlayClick();
		// Cases 9 and 22 leave the menu open at this point; case 9 closes it itself after
		// reviving.
		if(AcceptCase != 9 && AcceptCase != 22) {
			CloseMenuNow();
		}
		if(AcceptCase == 0) {
			GM.PM.AcceptEnterBuilding();
		} else if (AcceptCase == 1) {
			GM.AcceptMission_StealCar();
		} else if (AcceptCase == 2) {
			GM.AcceptMission_Package();
		} else if(AcceptCase == 3) {
			// Opens a follow-up menu with case 6; because CloseMenuNow already ran, this reopens
			// the same object with new data.
			NewPopMenu(2, false, 6, "Would you like to the shop?\nIn the shop you can switch weapons, buy new weapons and ammunition");
		} else if (AcceptCase == 4) {
			GM.ShowWeaponMenu();
		} else if (AcceptCase == 5) {
			GM.ShowShopMenuTab_2();
		} else if (AcceptCase == 6) {
			GM.ShowWeaponMenu();
		} else if (AcceptCase == 7) {
			GM.AcceptMission_Shootout();
			//Player dead(s)
		} else if(AcceptCase == 8) {
			NewPopMenu(2, false, 9, "You can revive your character and continue the mission for a small fee.", null, false, string.Empty, "Accept ($100)");
		} else if (AcceptCase == 9) {
			Debug.Log("Revived");
            // Revive health is 95 plus 5 per Player_Health level, e.g. level 3 gives 110.
            GM.PM.PlayerHealth = 95 + GM.PM.Player_Health * 5;
			GM.Money -= 100;
			// Money is clamped at zero so a revive without enough money still succeeds.
			if(GM.Money < 0) {
				GM.Money = 0;
			}
			GM.SAVE.SaveGame(false);
			GM.UpdateMoneyLabel();
			GM.POPM.CloseMenuNow();
			GM.Paused = false;
			//Player enter building(s)
		} else if (AcceptCase == 10) {
			GM.PM.AcceptEnterBuilding();
		} else if(AcceptCase == 11) {
			GM.BuyCar(1);
		} else if(AcceptCase == 12) {
			GM.BuyCar(2);
		} else if(AcceptCase == 13) {
			GM.BuyCar(3);
		} else if(AcceptCase == 14) {
			GM.BuyCar(4);
		} else if(AcceptCase == 15) {
			GM.BuyCar(5);
		} else if(AcceptCase == 16) {
			GM.BuyCar(6);
		} else if(AcceptCase == 17) {
			GM.BuyCar(7);
		} else if(AcceptCase == 18) {
			GM.BuyCar(8);
		} else if(AcceptCase == 19) {
			GM.ShowShopMenuTab_1();
		} else if(AcceptCase == 20) {
			Application.OpenURL("market://details?id="+GM.BundleIndentifier);
		} else if(AcceptCase == 21) {
			GM.PM.ExitCurrentBuilding();
			GM.PauseGame();	
		} else if(AcceptCase == 22) {
			Debug.Log("Doubled Reward");
			PlayerPrefs.SetInt("SupersonicReward", 2);
		}

		CloseMenuChecksALL();
	}

	//Executes the desired event of the menu and then calls all the Check events, it declines the menu
	public void Click_Decline() {
		GM.SM.PlayClick();
		CloseMenuNow();
		CloseMenuChecksALL();
		CloseMenuChecksCLOSE();
	}

	//Checks for events when PopMenu is being closed with the cross (not declining)
	public void CloseMenuChecksCLOSE() {
		if(AcceptCase == 3) {
			GM.BuildingTakeOver = false;
		}
		// Closing or declining the shop, the revive offer or the revive itself counts as failing
		// the shootout, which unpauses the game.
		if(AcceptCase == 4 || AcceptCase == 8 || AcceptCase == 9) {
			GM.ShootOutFailed();
			GM.Paused = false;
		}
		if(AcceptCase == 7) {
			GM.BuildingTakeOver = false;
		}
		// Dismissing the shop question still leads to the mission question (case 7).
		if(AcceptCase == 6) {
			NewPopMenu(2, false, 7, "Do you want to enter the building and start the mission?");
		}
	}

	//Checks for events when PopMenu is being closed or accepted
	public void CloseMenuChecksALL() {
		// Cases 4, 5 and 9 keep the game paused after closing; the weapon or shop menu or the
		// revive handles unpausing. A follow-up menu opened meanwhile keeps it paused too.
		if(AcceptCase != 4 && AcceptCase != 5 && AcceptCase != 9 && !PopOpen) {
			Debug.Log("AcceptCase: " + AcceptCase);
			GM.Paused = false;	
		}
	}

	//If the PopMenu instance has a timer it calls it
	IEnumerator TimedPopUp() {
		// A timed menu closes itself after 4 seconds as if the player pressed close.
		yield return new WaitForSeconds(4);
		CloseMenu();
	}
}
