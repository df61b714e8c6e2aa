/*
 * Sets up AI cars and pedestrians once the scene starts, then keeps switching them on and off by
 * their distance to the player. SpawnTraffic finds tagged objects, waiting a frame between steps.
 * It hands each AI references to this controller and GM, starts the moving ones, unpauses the game
 * and launches CheckTraffic. CheckTraffic then repeats forever, handling one AI per frame.
 */
using UnityEngine;
using System.Collections;

public class TrafficController : MonoBehaviour {
		
		[HideInInspector]	public GameObject[] AiCarWaypoints;
		[HideInInspector]	public GameObject[] AiCars;
		
		[HideInInspector]	public GameObject[] AiPedestrianWaypoints;
		[HideInInspector]	public GameObject[] AiPedestrians;
		
		public GameObject TestPedestrian;

		[HideInInspector] public GameObject AiCarHolder;
		[HideInInspector] public GameObject AiPedestrianHolder;
		
		public bool SpawnAiCars = true;
		public bool SpawnAiPedestrians = true;
		
		public int ActivateAiCarDistance;
		public int ActivateAiPedestrianDistance;
		
		private float CheckAiCarTimer;
		
		public GameManager GM;
		
		public LoadingScreenScript LSC;
		
		// Use this for initialization
		void Start () {
				StartTrafficController ();
		}	
		
		public void StartTrafficController () {
				
				AiCarHolder = new GameObject();
				AiCarHolder.transform.name = "AiCarHolder";
		
				AiPedestrianHolder = new GameObject();
				AiPedestrianHolder.transform.name = "AiPedestrianHolder";
		
		
				StartCoroutine( SpawnTraffic () );
		}
	
		IEnumerator SpawnTraffic(){
				AiCarWaypoints = GameObject.FindGameObjectsWithTag ("AiCarWaypoints");
				// Each yield moves the next search to a later frame.
				yield return null;
		
				AiPedestrianWaypoints = GameObject.FindGameObjectsWithTag ("AiPedestrianWaypoints");
				yield return null;
		
				yield return null;
				AiCars = GameObject.FindGameObjectsWithTag ("AiCar");
				yield return null;
		
				if(SpawnAiCars){
						
						for (int i=0; i < AiCars.Length; i++) {
								
								// CarID is the car's index in AiCars, and every car receives the
								// same array.
								AiCars[i].GetComponent<AiCarScript>().CarID = i;
								AiCars[i].GetComponent<AiCarScript>().TC = this;
								AiCars[i].GetComponent<AiCarScript>().GM = GM;
								AiCars[i].GetComponent<AiCarScript>().AIcars = AiCars;
								
								// Parked cars get their references but are not started here.
								if(AiCars[i].GetComponent<AiCarScript>().Parked == false)
								{
										AiCars[i].GetComponent<AiCarScript>().StartNow();	
								}
								
							}
				}
				LSC.NextHint ();
				yield return null;
		
				AiPedestrians = GameObject.FindGameObjectsWithTag ("AiPedestrian");
				yield return null;
		
				if(SpawnAiPedestrians){
						
						
						for (int i=0; i < AiPedestrians.Length; i++) {
								
								AiPedestrians[i].GetComponent<AiPedestrianScript>().TC = this;
								AiPedestrians[i].GetComponent<AiPedestrianScript>().GM = GM;
								
								AiPedestrians[i].GetComponent<AiPedestrianScript>().StartNow();
							}
				}
				// The game is unpaused only after every AI has been set up.
				GM.Paused = false;
				StartCoroutine(CheckTraffic());
		
				// Five seconds later, the advertisement coroutine runs only if an object named
				// LoadingScreen still exists. The analytics hit is sent either way.
				yield return new WaitForSeconds(5f);
						
				if(GameObject.Find("LoadingScreen")){
						StartCoroutine(GM.ShowAdvertisement());
				}
				
				Analytics.gua.sendEventHit ("Start Game", "Game loaded", "Start", 20);
				
		}
		
		IEnumerator CheckTraffic(){
		float Distance = 0;
		
						for (int i=0; i < AiCars.Length; i++) {
								// Destroyed cars are skipped.
								if(AiCars[i] != null)
								{
								AiCarScript acs = AiCars[i].GetComponent<AiCarScript>();
								// Distance is measured before the yield, so the check below uses a
								// value one frame old. Example: with 50 cars and 80 pedestrians, a
								// full pass takes about 131 frames.
								Distance = Vector3.Distance(AiCars[i].transform.position, GM.PlayerGameObject.transform.position);
								yield return null;
								// The bound is inclusive: with ActivateAiCarDistance at 100, a car
								// exactly 100 away stays active. DisableCarSwitch is called only
								// when the state must change.
								if(Distance <= ActivateAiCarDistance){
										
										if(acs.enabled==false){
												acs.DisableCarSwitch(true);
										}
										
								}else{
								
										if(acs.enabled==true){
												acs.DisableCarSwitch(false);
										}
								}
								}
							}
		
		
				for (int i=0; i < AiPedestrians.Length; i++) {
						AiPedestrianScript aps = AiPedestrians[i].GetComponent<AiPedestrianScript>();
						Distance = Vector3.Distance(AiPedestrians[i].transform.position, GM.PlayerGameObject.transform.position);
						yield return null;
						if(Distance <= ActivateAiPedestrianDistance){
								
								if(aps.enabled==false && aps.Dead!=true){
										aps.DisablePedestrianSwitch(true);
								}
								
						}else{
								
								// A dead pedestrian is reset and moved only once it is out of
								// range; within range it is never re-enabled.
								if(aps.Dead ==  true)
								{
										aps.ResetPedestrian();
										aps.ResetPosition();
								}
								
								if(aps.enabled==true){
										aps.DisablePedestrianSwitch(false);
								}
						}
						
				}
				
				
				// The next pass starts a frame after this one ends.
				yield return null;
				// Each pass starts a fresh coroutine as its last step, so only one pass runs at a
				// time.
				StartCoroutine(CheckTraffic());
			}

}
