/*
 * Controls a stealable car: it switches between parked and drivable states, detects parking at the
 * delivery spot for the current mission, and rewards hits on traffic and pedestrians. Trigger
 * callbacks set EnteredDeliverySpot and enable the component. Update then waits for a near stop
 * before setting GM.CarParkedInPlace and disabling itself. Collisions, matched by exact object
 * name, add money, spawn effects and save through GM.
 */
using UnityEngine;

public class PlayerCar : MonoBehaviour {

	public GameManager GM;
    public GameObject CarMerged;
    public GameObject CarNotMerged;
    public GameObject CarDoor;
    public GameObject Waypoints;
    public GameObject[] CWP;
	public int CarType;
	public int CarReward;
	
	RCCCarControllerV2 RCCcontroller;

    bool EnteredDeliverySpot;

    float CheckEstateTimer;

	void Awake () {
        // Runs before RCCcontroller is cached; with false it only disables the controller, the
        // camera config and this component, touching no GM field.
        SwitchToDrivingMode(false);

		RCCcontroller 		= GetComponent<RCCCarControllerV2>();

        enabled = false;
	}
	
	void Update () {
        CheckEstateTimer += Time.deltaTime;

        // About every 2 seconds of enabled time, asks GM.REM to recheck its items; the timer
        // pauses whenever this component is disabled.
        if (CheckEstateTimer > 2)
        {
            CheckEstateTimer = 0;
            GM.REM.CheckAllItems();
        }
        

        // Mission and car type are checked again here, not only on entry, so the state at the
        // moment of stopping decides.
        if (EnteredDeliverySpot && CarType == GM.CarTypeToSteal && GM.HasMission && RCCcontroller.speed < 1)
        {
            GM.CarParkedInPlace = true;

            GM.POPM.NewPopMenu(2, true, 0, "You are at the dealer.\nNow get out of the car to receive your payment!", null, false, string.Empty, string.Empty);

            // Disabling stops the message from repeating every frame; leaving and re-entering the
            // spot enables it again.
            enabled = false;
        }
    }
	
	public void SwitchToDrivingMode(bool Driving)
	{
		// Only entering driving mode points the game camera, rigidbody and GM.PlayerGameObject at
		// this car; leaving it does not reassign them.
		if(Driving)
		{
			GM.GameCamera.playerCar = GetComponent<Transform>();
			GM.GameCamera.playerRigid = GetComponent<Rigidbody>();

			GM.PlayerGameObject = gameObject;
		}

		GetComponent<RCCCarControllerV2>().enabled = Driving;
		GetComponent<RCCCarCameraConfig>().enabled = Driving;

		enabled = Driving;
	}
	
	public void SwitchToMergedModel(bool Merged)
	{
		CarMerged.SetActive(Merged);
		CarNotMerged.SetActive(!Merged);
	}

    public void OnTriggerEnter(Collider other)
    {
        if (other.name == "CarDeliverySpot" && GM.HasMission && CarType == GM.CarTypeToSteal)
        {
            EnteredDeliverySpot = true;
            
            // Unity sends trigger callbacks to disabled scripts too, so entering the spot can
            // restart Update after it was turned off.
            enabled = true;
        }
    }

    public void OnTriggerExit(Collider other)
    {
        if (other.name == "CarDeliverySpot")
        {
            EnteredDeliverySpot = false;

            if (GM.HasMission && CarType == GM.CarTypeToSteal)
            {
                // The parked flag is cleared only when the car matches the mission;
                // EnteredDeliverySpot is cleared either way.
                GM.CarParkedInPlace = false;

                enabled = false;
            }
        }
    }

    void OnCollisionEnter(Collision other)
    {
        // Pooled traffic cars are recognised by their clone names; one not yet crashed pays 1
        // money, which is saved at once.
        if(other.gameObject.name == "TrafficCar_1(Clone)" || other.gameObject.name == "TrafficCar_2(Clone)" || other.gameObject.name == "TrafficCar_3(Clone)" || other.gameObject.name == "TrafficCar_4(Clone)" || other.gameObject.name == "TrafficCar_5(Clone)" || other.gameObject.name == "TrafficCar_6(Clone)" || other.gameObject.name == "TrafficCar_7(Clone)" || other.gameObject.name == "TrafficCar_8(Clone)" || other.gameObject.name == "TrafficCar_9(Clone)")
        {
            if(!other.gameObject.GetComponent<AiCarScript>().Crashed)
            {
                GM.SpawnPooledTextLabel(GM.PlayerGameObject.transform.position, "+1", true, false);
                GM.Money++;
                GM.UpdateMoneyLabel();
                GM.SAVE.SaveGame(false);
            }
        }
        
        if(other.gameObject.name == "TrafficCar_1(Clone)" || other.gameObject.name == "TrafficCar_2(Clone)" || other.gameObject.name == "TrafficCar_3(Clone)" || other.gameObject.name == "TrafficCar_4(Clone)" || other.gameObject.name == "TrafficCar_5(Clone)" || other.gameObject.name == "TrafficCar_6(Clone)" || other.gameObject.name == "TrafficCar_7(Clone)" || other.gameObject.name == "TrafficCar_8(Clone)" || other.gameObject.name == "TrafficCar_9(Clone)" ||
            other.gameObject.name == "ParkedCar_1" || other.gameObject.name == "ParkedCar_2" || other.gameObject.name == "ParkedCar_3" || other.gameObject.name == "ParkedCar_4" || other.gameObject.name == "ParkedCar_5" || other.gameObject.name == "ParkedCar_6" || other.gameObject.name == "ParkedCar_7" || other.gameObject.name == "ParkedCar_8" || other.gameObject.name == "ParkedCar_9")
        {
            // Impact effects appear only above speed 2, at the first contact point.
            if(RCCcontroller.speed > 2f)
            {
                ContactPoint contact = other.contacts[0];
                GM.SpawnPooledImpactEffect(contact.point, transform.position, 9);
            }
        }

        if (other.gameObject.name == "Pedestrian_1(Clone)" || other.gameObject.name == "Pedestrian_2(Clone)" || other.gameObject.name == "Pedestrian_3(Clone)" || other.gameObject.name == "Pedestrian_4(Clone)" || other.gameObject.name == "Pedestrian_5(Clone)" || other.gameObject.name == "Pedestrian_6(Clone)")
        {  
            // The hit sound plays on every pedestrian contact, even with a dead one.
            GM.SM.PlayBodyHit();
            
            AiPedestrianScript APS = other.gameObject.GetComponent<AiPedestrianScript>();

            if(!APS.Dead)
            {
                // Above speed 2, a live pedestrian is killed for 1 money; slower bumps draw one of
                // four remarks, R from 0 to 3, and leave the pedestrian idle.
                if (RCCcontroller.speed > 2f)
                {
                    GM.SpawnPooledTextLabel(GM.PlayerGameObject.transform.position, "+1", true, false);
                    GM.Money++;
                    GM.UpdateMoneyLabel();
                    GM.SAVE.SaveGame(false);

                    APS.DeathFunction();
                }
                else
                {
                    int R = Random.Range(0, 4);
                    
                    if(R == 0)
                    {
                        GM.SpawnPooledTextLabel(other.gameObject.transform.localPosition, "Hey!", false, true);
                    }
                    
                    if(R == 1)
                    {
                        GM.SpawnPooledTextLabel(other.gameObject.transform.localPosition, "Watch it!", false, true);
                    }
                    
                    if(R == 2)
                    {
                        GM.SpawnPooledTextLabel(other.gameObject.transform.localPosition, "Watch out!", false, true);
                    }
                    
                    if(R == 3)
                    {
                        GM.SpawnPooledTextLabel(other.gameObject.transform.localPosition, "Look out!", false, true);
                    }

                    APS.SetIdleForever();
                }
			}
        }
	}
}
