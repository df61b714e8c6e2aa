using UnityEngine;

public class TutorialScript : MonoBehaviour {

	public GameManager GM;
	public UILabel TutorialLabel;
	public GameObject NextButton;
	[HideInInspector] public int AtTutorialStep;
	[HideInInspector] public bool GangstersKilled;

	// Step N shows Steps[N - 1]. Steps 6 and 8 wait for the player, so Next is hidden there.
	string[] Steps = {
		"Welcome to the city!\nThis short tutorial shows you the basics.",
		"Use the left stick to walk.\nPush it all the way to run.",
		"Running uses stamina.\nWhen the bar is empty you have to walk for a while.",
		"The minimap shows the streets around you.",
		"Missions earn you money and experience.\nYou find them in the pause menu.",
		"Walk up to a car and press the car button to get in.",
		"Well done!\nNow let's take care of some gangsters.",
		"Kill all the gangsters.\nYour gun locks on to them, press fire to shoot.",
		"Great job!\nThe city is yours. Have fun!"
	};

	public void StartTutorial() {
		AtTutorialStep = 0;
		NextStep();
	}

	public void NextStep() {
		AtTutorialStep++;
		// Past the last step the tutorial ends and the missions open.
		if (AtTutorialStep > Steps.Length) {
			GM.Tutorial = false;
			gameObject.SetActive(false);
			return;
		}
		TutorialLabel.text = Steps[AtTutorialStep - 1];
		NextButton.SetActive(AtTutorialStep != 6 && AtTutorialStep != 8);
		// Going on from step 7 starts the tutorial's shootout; closing its reward popup moves on from 8.
		if (AtTutorialStep == 8) {
			GM.AcceptMission_Shootout();
		}
	}

	// Called by GameManager on getting into a car at step 6.
	public void EnteredCar() {
		NextStep();
	}
}
