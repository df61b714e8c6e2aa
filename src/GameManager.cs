/*
 * Coordinates a single play session. On start it loads saved progress, decides whether to run the
 * tutorial, hides mission markers and places the owned car. It then keeps one set of flags
 * (Paused, HasMission, CurrentMissionType, IsInsideBuilding) that the menu toggles, mission
 * methods and vehicle transitions read and write. A mission has three steps: a StartMission_
 * method shows an offer popup, an AcceptMission_ method sets up type 1 (steal car), 2 (package) or
 * 3 (shootout), and then FinishMission pays out and clears the state or a failure method clears it
 * without pay. EnterExitVehicle either queues walking waypoints toward a car or starts
 * ExitVehicle; the EnterVehicle and ExitVehicle coroutines swap controls, camera mode and
 * PlayerGameObject a frame apart. Money, XP and skill changes are written through SAVE.SaveGame
 * where they change, and small round-robin pools supply floating text labels and impact particles.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class GameManager : MonoBehaviour
{
    public SaveManager SAVE;
    public SoundManager SM;
    public TutorialScript TUT;
    public AdmobLoadingScreen ALS;
    public string AdmobAdCode;
    public string HouseAdsCode;
    public string BundleIndentifier;
    public GameObject PlayerCharacter;
    /// <summary>
    /// The car the player owns. Start and BuyCar pick it from PlayerCarGO_1..8 by PM.OwnedCar, and
    /// EnterExitVehicle first checks whether the player stands within 3 units of it.
    /// </summary>
    public GameObject PlayerCar;
    /// <summary>
    /// What the player currently controls: EnterVehicle sets it to the entered car and
    /// ExitVehicle/ExitCarNOW set it back to PlayerCharacter. Driving code reads RCCCarControllerV2
    /// and PlayerCar components from it, so those reads need the car to be set here.
    /// </summary>
    public GameObject PlayerGameObject;
    public GameObject LoadingScreenLoader;
    public GameObject BlackScreen;
    public GameObject HouseAdPop;
    public GameObject HouseAdPop2;
    public GameObject WalkingControls;
    public GameObject DrivingControls;
    public GameObject CombatControls;
    public GameObject MissionInfoButton;
    public GameObject MiniMap;
    public GameObject PauseMenu;
    public GameObject MissionsMenu;
    public GameObject ShopMenu;
    public GameObject WeaponsMenu;
    public GameObject SkillsMenu;
    public GameObject RealEstateMenu;
    public GameObject PauseMenuButton_MissionInfo;
    public GameObject PauseMenuButton_Missions;
    public GameObject LeveledUp;
    public GameObject RealEstateDoneMenu;
    public GameObject PlayerCarGO_1;
    public GameObject PlayerCarGO_2;
    public GameObject PlayerCarGO_3;
    public GameObject PlayerCarGO_4;
    public GameObject PlayerCarGO_5;
    public GameObject PlayerCarGO_6;
    public GameObject PlayerCarGO_7;
    public GameObject PlayerCarGO_8;
    /// <summary>
    /// Start puts the owned car at this object's position and rotation when the scene begins.
    /// </summary>
    public GameObject PlayerCarSpawn;
    public Camera UICamera;
    public RCCCarCamera GameCamera;
    public TrafficController TC;
    public PopMenu POPM;
    public WeaponInformation WI;
    public ArrowIndicator AI;
    public RealEstateMenu REM;
    /// <summary>
    /// Starts true and is flipped by PauseGame and set directly by each menu toggle. PauseGame uses
    /// it to decide whether to open or close the pause menu, so menus that change it also change
    /// what the next PauseGame call does.
    /// </summary>
    public bool Paused = true;
    public bool HasMission = false;
    public bool CombatMode = false;
    public bool IsInsideBuilding = false;
    /// <summary>
    /// While a steal-car mission (type 1) is active, leaving the car with this set makes
    /// ExitVehicle call FinishMission. FinishMission clears it again.
    /// </summary>
    public bool CarParkedInPlace = false;
    public bool HasPackage = false;
    public bool IsDrivingMissionCar = false;
    public bool Tutorial = false;
    [HideInInspector]
    public PlayerManager PM;
    public int Money = 0;
    public int GoldBars = 0;
    /// <summary>
    /// 0 means no mission, 1 steal car, 2 package delivery, 3 shootout. FinishMission, QuitMission
    /// and ShowMissionInfo branch on this value.
    /// </summary>
    public int CurrentMissionType = 0;
    /// <summary>
    /// Drawn from 1 to 9 when a steal mission is offered. It selects the render image and is
    /// compared with PlayerCar.CarType when a car is entered.
    /// </summary>
    public int CarTypeToSteal = 0;
    public int GangstersToKill = 0;
    /// <summary>
    /// BuyCar charges CarBuyPrice_N for PlayerCarGO_N and only when Money is at least this value.
    /// </summary>
    public int CarBuyPrice_1;
    public int CarBuyPrice_2;
    public int CarBuyPrice_3;
    public int CarBuyPrice_4;
    public int CarBuyPrice_5;
    public int CarBuyPrice_6;
    public int CarBuyPrice_7;
    public int CarBuyPrice_8;
    [HideInInspector]
    public GameObject TargetPackage;
    [HideInInspector]
    public GameObject PackageDeliverySpot;
    [HideInInspector]
    public GameObject CarDeliverySpot;
    [HideInInspector]
    public GameObject[] CarDeliverySpotArray;
    [HideInInspector]
    public GameObject[] PackageSpawnArray;
    [HideInInspector]
    public GameObject[] BuildingArray;
    [HideInInspector]
    public bool PistolUnlocked = true;
    [HideInInspector]
    public bool Weapon_1_Unlocked = true;
    [HideInInspector]
    public bool Weapon_2_Unlocked = false;
    [HideInInspector]
    public bool Weapon_3_Unlocked = false;
    [HideInInspector]
    public bool Weapon_4_Unlocked = false;
    [HideInInspector]
    public bool Weapon_5_Unlocked = false;
    [HideInInspector]
    public bool Weapon_6_Unlocked = false;
    [HideInInspector]
    public bool Weapon_7_Unlocked = false;
    [HideInInspector]
    public bool Weapon_8_Unlocked = false;
    [HideInInspector]
    public bool Weapon_9_Unlocked = false;
    [HideInInspector]
    public bool Weapon_10_Unlocked = false;
    [HideInInspector]
    public bool Weapon_11_Unlocked = false;
    [HideInInspector]
    public bool Weapon_12_Unlocked = false;
    /// <summary>
    /// When set, AcceptMission_Shootout keeps the already assigned PM.CurrentBuilding instead of
    /// drawing a random one, and FinishMission pays the takeover bonus. ShootOutFailed clears it.
    /// </summary>
    public bool BuildingTakeOver;
    public UILabel MoneyLabel;
    public UILabel GoldBarLabel;
    public UILabel SkillMenuHealthLabel;
    public UILabel SkillMenuStaminaLabel;
    public UILabel SkillMenuAimingLabel;
    public UILabel SkillMenuSkillPointsLabel;
    public UILabel SkillMenuLevelLabel;
    public UISprite EnterExitTexture;
    /// <summary>
    /// The three mission texts are shared by the offer popups in the StartMission_ methods and by
    /// ShowMissionInfo, so one edit here changes both.
    /// </summary>
    string StealCarMissionInfo = "Steal this type of car and deliver it to me, once i have it you will be rewarded!";
    string PackageMissionInfo = @"Hello

Someone stole my package, I need you to get it back and deliver it for me.
Once you have delivered the package I will reward you.";
    string ShootoutMissionInfo = "We have found a gangster hideout from another family, Can you take care of it?";
    UnityStandardAssets.Characters.ThirdPerson.ThirdPersonCharacter TPC;
    UnityStandardAssets.Characters.ThirdPerson.ThirdPersonUserControl TPU;
    /// <summary>
    /// Impact pools are fetched by field name in SpawnPooledImpactEffect ("ImpactArray_" plus the
    /// type number), so these names must stay as they are. Each array is indexed 0 to 9 and needs
    /// at least 10 entries, each with a ParticleSystem.
    /// </summary>
    public GameObject[] ImpactArray_1;
    public GameObject[] ImpactArray_2;
    public GameObject[] ImpactArray_3;
    public GameObject[] ImpactArray_4;
    public GameObject[] ImpactArray_5;
    public GameObject[] ImpactArray_6;
    public GameObject[] ImpactArray_7;
    public GameObject[] ImpactArray_8;
    public GameObject[] ImpactArray_9;
    /// <summary>
    /// Cycled through indices 0 to 3 by SpawnPooledTextLabel, so it needs at least 4 entries, each
    /// with UILabel and PooledLabelScript components.
    /// </summary>
    public GameObject[] PooledLabelArray;
    /// <summary>
    /// Starting above the wrap limit makes the first spawn reset the counter to 0, so pools begin
    /// at their first entry.
    /// </summary>
    int ImpactUsed_1 = 100;
    int ImpactUsed_2 = 100;
    int ImpactUsed_3 = 100;
    int ImpactUsed_4 = 100;
    int ImpactUsed_5 = 100;
    int ImpactUsed_6 = 100;
    int ImpactUsed_7 = 100;
    int ImpactUsed_8 = 100;
    int ImpactUsed_9 = 100;
    int PooledLabelUsed = 100;
    /// <summary>
    /// Copied from the car being left in ExitVehicle and paid out as both money and XP by
    /// FinishMission for a steal mission.
    /// </summary>
    int MissionCarReward = 0;
    /// <summary>
    /// The loading screen is switched on in Awake, before any Start runs, so the scene setup below
    /// happens behind it.
    /// </summary>
    void Awake()
    {
        LoadingScreenLoader.SetActive(true);
    }
    void Start()
    {
        transform.name = "GameManager";
        TPC = PlayerCharacter.GetComponent<UnityStandardAssets.Characters.ThirdPerson.ThirdPersonCharacter>();
        TPU = PlayerCharacter.GetComponent<UnityStandardAssets.Characters.ThirdPerson.ThirdPersonUserControl>();
        PM = PlayerCharacter.GetComponent<PlayerManager>();
        REM = RealEstateMenu.GetComponent<RealEstateMenu>();

        // A missing "Money" key is read as a first launch and starts the tutorial. The check runs
        // before SAVE.LoadGame.
        if (!PlayerPrefs.HasKey("Money"))
        {
            Debug.Log("Starting tutorial!");
            Tutorial = true;
            TUT.gameObject.SetActive(true);
            TUT.StartTutorial();
        }
        SAVE.LoadGame();
        // Player variables are applied only after LoadGame has run.
        PM.SetPlayerVars();
        WalkingControls.SetActive(true);
        DrivingControls.SetActive(false);
        CombatControls.SetActive(false);
        MissionInfoButton.SetActive(false);
        SetCamera(1);

        // FindGameObjectsWithTag returns only active objects, so spawn points, delivery spots and
        // buildings must be active in the scene to be collected here. The spots are then hidden
        // until a mission shows one.
        PackageSpawnArray = GameObject.FindGameObjectsWithTag("PackageSpawnPoint");
        CarDeliverySpotArray = GameObject.FindGameObjectsWithTag("CarDeliverySpot");
        BuildingArray = GameObject.FindGameObjectsWithTag("Building");
        for (int i = 0; i < PackageSpawnArray.Length; i++)
        {
            if (PackageSpawnArray[i].activeSelf == true) { PackageSpawnArray[i].SetActive(false); }
        }
        for (int i = 0; i < CarDeliverySpotArray.Length; i++)
        {
            if (CarDeliverySpotArray[i].activeSelf == true) { CarDeliverySpotArray[i].SetActive(false); }
        }

        // Shows the loaded Money and GoldBars on screen once at startup.
        UpdateMoneyLabel();
        MiniMap.GetComponent<UIMiniMap>().target = PlayerCharacter.transform;
        // OwnedCar values 1 to 8 pick a car. Any other value leaves PlayerCar at whatever was
        // assigned in the Inspector, and that object is what gets moved to the spawn.
        if (PM.OwnedCar == 1) { PlayerCar = PlayerCarGO_1; }
        if (PM.OwnedCar == 2) { PlayerCar = PlayerCarGO_2; }
        if (PM.OwnedCar == 3) { PlayerCar = PlayerCarGO_3; }
        if (PM.OwnedCar == 4) { PlayerCar = PlayerCarGO_4; }
        if (PM.OwnedCar == 5) { PlayerCar = PlayerCarGO_5; }
        if (PM.OwnedCar == 6) { PlayerCar = PlayerCarGO_6; }
        if (PM.OwnedCar == 7) { PlayerCar = PlayerCarGO_7; }
        if (PM.OwnedCar == 8) { PlayerCar = PlayerCarGO_8; }

        PlayerCar.transform.position = PlayerCarSpawn.transform.position;
        PlayerCar.transform.eulerAngles = PlayerCarSpawn.transform.eulerAngles;
        PlayerCar.SetActive(true);
    }
    /// <summary>
    /// Handles the back key and the idle mission reminder each frame.
    /// </summary>
    void Update()
    {

        // Escape first closes an open popup. Otherwise it closes whichever menu is open through
        // that menu's own toggle and then calls PauseGame. For example, with the missions menu
        // open and Paused true, ShowMissionsMenu sets Paused to false and hides the menu, and
        // PauseGame then sets Paused true and shows the pause menu. With nothing open, PauseGame
        // alone toggles the pause menu.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (POPM.PopOpen)
            {
                POPM.CloseMenu();
            }
            else
            {
                if (MissionsMenu.activeSelf)
                {
                    ShowMissionsMenu();
                    PauseGame();
                }
                else if (ShopMenu.GetComponent<ShopScript>().Tab1.activeInHierarchy)
                {
                    ShowShopMenuTab_1();
                    PauseGame();
                }
                else if (ShopMenu.GetComponent<ShopScript>().Tab2.activeInHierarchy)
                {
                    ShowShopMenuTab_2();
                    PauseGame();
                }
                else if (RealEstateMenu.activeSelf)
                {
                    ShowRealEstateMenu();
                    PauseGame();
                }
                else if (SkillsMenu.activeSelf)
                {
                    ShowSkillsMenu();
                    PauseGame();
                }
                else
                {
                    PauseGame();
                }
            }

        }

        // Outside the tutorial, time without a mission adds up here. After more than 300 seconds a
        // reminder popup appears and the timer restarts. Accepting any mission also resets it to
        // 0.
        if (!HasMission)
        {
            if (!Tutorial)
            {
                CheckLastMissionTime += Time.deltaTime;
                if (CheckLastMissionTime > 300)
                {
                    CheckLastMissionTime = 0;
                    POPM.NewPopMenu(4, true, 0, "Try doing missions.\nYou will make good money!", null);
                }
            }
        }
    }
    /// <summary>
    /// Seconds since the last reminder or mission acceptance, read and reset by Update and by the
    /// AcceptMission_ methods.
    /// </summary>
    float CheckLastMissionTime;
    /// <summary>
    /// Adds dot separators every three digits, counting from the right, for values of 4 to 9
    /// characters. Shorter and longer strings are shown unchanged. For Money 1234567 (7
    /// characters), inserting at 1 gives "1.234567" and inserting at 5 then gives "1.234.567". The
    /// gold bar count is shown without separators.
    /// </summary>
    public void UpdateMoneyLabel()
    {
        string value = Money.ToString();
        if (value.Length == 4)
        {
            value = value.Insert(1, ".");
        }
        else if (value.Length == 5)
        {
            value = value.Insert(2, ".");
        }
        else if (value.Length == 6)
        {
            value = value.Insert(3, ".");
        }
        else if (value.Length == 7)
        {
            value = value.Insert(1, ".");
            value = value.Insert(5, ".");
        }
        else if (value.Length == 8)
        {
            value = value.Insert(2, ".");
            value = value.Insert(6, ".");
        }
        else if (value.Length == 9)
        {
            value = value.Insert(3, ".");
            value = value.Insert(7, ".");
        }
        MoneyLabel.text = value;
        GoldBarLabel.text = GoldBars.ToString();
    }
    /// <summary>
    /// Mode 1 is the on-foot view (GameCameraScript drives, distance 5, and animations reset to
    /// idle). Mode 2 is the driving view (RCCCarCamera drives, distance 7). Modes 3 and 4 share a
    /// close view (distance 3, height offset 1.5) and differ only in which of the two camera
    /// scripts is enabled. Any other value changes nothing.
    /// </summary>
    public void SetCamera(int Mode)
    {
        if (Mode == 1)
        {
            GameCamera.distance = 5;
            GameCamera.height = 2.5f;
            GameCamera.heightOffset = 1;
            // Entering mode 1 also returns the character to its idle animation.
            SetAnimations();
            GameCamera.enabled = false;
            GameCamera.GetComponent<GameCameraScript>().enabled = true;
        }
        if (Mode == 2)
        {
            GameCamera.distance = 7f;
            GameCamera.height = 2.5f;
            GameCamera.heightOffset = 0;
            GameCamera.enabled = true;
            GameCamera.GetComponent<GameCameraScript>().enabled = false;
        }
        if (Mode == 3)
        {
            GameCamera.distance = 3;
            GameCamera.height = 2.5f;
            GameCamera.heightOffset = 1.5f;
            GameCamera.enabled = false;
            GameCamera.GetComponent<GameCameraScript>().enabled = true;
        }
        if (Mode == 4)
        {
            GameCamera.distance = 3;
            GameCamera.height = 2.5f;
            GameCamera.heightOffset = 1.5f;
            GameCamera.enabled = true;
            GameCamera.GetComponent<GameCameraScript>().enabled = false;
        }
    }
    /// <summary>
    /// Clears all animation states on the player before setting idle, so only the idle state stays
    /// on.
    /// </summary>
    public void SetAnimations()
    {
        PM.TurnOffAllAnimations();
        PM.SetIdle();
    }
    /// <summary>
    /// The single enter/exit button. In the tutorial it does nothing before step 6, and it is
    /// ignored while an enter/exit animation plays or the player is already walking waypoints.
    /// PlayerMovementMode 1 (on foot) looks for a car to walk to, and mode 2 (driving) leaves the
    /// car.
    /// </summary>
    public void EnterExitVehicle()
    {
        SM.PlayClick();
        if (!Tutorial || TUT.AtTutorialStep >= 6)
        {
            if (!PM.PlayingEnterExitCarAnimation && !TPU.WalkingWaypoints)
            {
                if (PM.PlayerMovementMode == 1)
                {
                    // Candidates are tried in order: the owned car within 3 units, then the
                    // nearest car in PM.PlayerCars within 2 horizontal units, then the nearest AI
                    // traffic car within 3 horizontal units. If none is found, the press does
                    // nothing.
                    if (Vector3.Distance(PlayerCar.transform.position, PlayerCharacter.transform.position) <= 3)
                    {
                        SetPlayerWaypoints(PlayerCar);
                    }
                    else
                    {
                        GameObject FoundPlayerCar = GetClosestObject(null, PM.PlayerCars);
                        if (FoundPlayerCar != null)
                        {
                            SetPlayerWaypoints(FoundPlayerCar);
                        }
                        else
                        {
                            GameObject FoundAiCar = GetClosestObject(TC.AiCars);
                            if (FoundAiCar != null)
                            {
                                // An AI car is first swapped for a drivable copy, and the player
                                // walks to that copy (ReplacedCar), not to the traffic car.
                                FoundAiCar.GetComponent<AiCarScript>().ReplaceWithDrivableCar();
                                SetPlayerWaypoints(FoundAiCar.GetComponent<AiCarScript>().ReplacedCar);
                            }
                        }
                    }
                }
                else if (PM.PlayerMovementMode == 2)
                {
                    // Leaving is allowed only when the car is almost still, below a speed of 0.2.
                    // The controller is disabled before ExitVehicle starts, so the car takes no
                    // more input.
                    if (PlayerGameObject.GetComponent<RCCCarControllerV2>().speed < 0.2)
                    {
                        PlayerGameObject.GetComponent<RCCCarControllerV2>().enabled = false;
                        StartCoroutine(ExitVehicle());
                    }
                }
            }
        }
    }
    /// <summary>
    /// Plans the walk to a car's door from its CWP waypoints. It finds the CWP entry closest to the
    /// player on the horizontal plane within 3 units, then reads the end of that entry's name to
    /// choose a route. A name ending in "1", or a player within 1 unit of CWP_1, skips walking and
    /// starts EnterVehicle at once. Otherwise waypoints are appended to TPU.PlayerWaypoints and
    /// walking starts. The closest-waypoint result is used without a null check, so a CWP entry
    /// must lie within 3 units.
    /// </summary>
    public void SetPlayerWaypoints(GameObject GO)
    {
        bool SkipWaypoints = false;
        GameObject WaypointParent = GO.GetComponent<PlayerCar>().Waypoints;
        GameObject ClosestCarWP = GetClosestObject(GO.GetComponent<PlayerCar>().CWP);
        // CWP_1 is checked first, so a name ending in "1" never reaches the suffix tests below.
        if (ClosestCarWP.name.Substring(ClosestCarWP.name.Length - 1, 1) == "1" || Vector3.Distance(WaypointParent.transform.Find("CWP_1").position, PlayerCharacter.transform.position) < 1)
        {
            SkipWaypoints = true;
            PM.TurnOffAllAnimations();
            TPC.m_Animator.SetBool("Idle", true);
            StartCoroutine(EnterVehicle(GO));
        }
        else if (ClosestCarWP.name.Substring(ClosestCarWP.name.Length - 2, 2) == "2A")
        {
            TPU.PlayerWaypoints.Add(WaypointParent.transform.Find("CWP_1").gameObject);
            TPU.PlayerWaypoints.Add(WaypointParent.transform.Find("CWP_2A").gameObject);
        }
        else if (ClosestCarWP.name.Substring(ClosestCarWP.name.Length - 2, 2) == "2B")
        {
            TPU.PlayerWaypoints.Add(WaypointParent.transform.Find("CWP_1").gameObject);
            TPU.PlayerWaypoints.Add(WaypointParent.transform.Find("CWP_2B").gameObject);
        }
        else if (ClosestCarWP.name.Substring(ClosestCarWP.name.Length - 2, 2) == "3A")
        {
            TPU.PlayerWaypoints.Add(WaypointParent.transform.Find("CWP_1").gameObject);
            TPU.PlayerWaypoints.Add(WaypointParent.transform.Find("CWP_2A").gameObject);
            TPU.PlayerWaypoints.Add(WaypointParent.transform.Find("CWP_3A").gameObject);
        }
        else if (ClosestCarWP.name.Substring(ClosestCarWP.name.Length - 2, 2) == "3B")
        {
            TPU.PlayerWaypoints.Add(WaypointParent.transform.Find("CWP_1").gameObject);
            TPU.PlayerWaypoints.Add(WaypointParent.transform.Find("CWP_2B").gameObject);
            TPU.PlayerWaypoints.Add(WaypointParent.transform.Find("CWP_3B").gameObject);
        }
        else if (ClosestCarWP.name.Substring(ClosestCarWP.name.Length - 1, 1) == "4")
        {
            float DistA = Vector3.Distance(WaypointParent.transform.Find("CWP_3A").position, PlayerCharacter.transform.position);
            float DistB = Vector3.Distance(WaypointParent.transform.Find("CWP_3B").position, PlayerCharacter.transform.position);
            if (DistB < DistA) // Choose path B
            {
                TPU.PlayerWaypoints.Add(WaypointParent.transform.Find("CWP_1").gameObject);
                TPU.PlayerWaypoints.Add(WaypointParent.transform.Find("CWP_2B").gameObject);
                TPU.PlayerWaypoints.Add(WaypointParent.transform.Find("CWP_3B").gameObject);
            }
            else // Choose path A
            {
                TPU.PlayerWaypoints.Add(WaypointParent.transform.Find("CWP_1").gameObject);
                TPU.PlayerWaypoints.Add(WaypointParent.transform.Find("CWP_2A").gameObject);
                TPU.PlayerWaypoints.Add(WaypointParent.transform.Find("CWP_3A").gameObject);
            }
            TPU.PlayerWaypoints.Add(ClosestCarWP);
        }
        // This also runs when no suffix matched. In that case walking mode and the walk animation
        // start with no waypoints appended.
        if (!SkipWaypoints)
        {
            TPU.WalkingWaypoints = true;
            PM.TurnOffAllAnimations();
            TPC.m_Animator.SetBool("Walk", true);
        }
    }
    /// <summary>
    /// Only presents the offer. The random car type and its render are shown in the popup, and
    /// mission state does not change until AcceptMission_StealCar. Nothing happens during the
    /// tutorial.
    /// </summary>
    public void StartMission_StealCar()
    {
        SM.PlayClick();
        if (!Tutorial)
        {
            MissionsMenu.SetActive(false);
            // The int overload of Random.Range excludes its upper bound, so the type is 1 to 9,
            // and a resource "Cars/Renders/Car_N_Render" must exist for each.
            CarTypeToSteal = UnityEngine.Random.Range(1, 10);
            POPM.NewPopMenu(1, false, 1, StealCarMissionInfo, (Texture2D)Instantiate(Resources.Load("Cars/Renders/Car_" + CarTypeToSteal + "_Render", typeof(Texture2D))));
        }
    }
    public void StartMission_Package()
    {
        SM.PlayClick();
        if (!Tutorial)
        {
            MissionsMenu.SetActive(false);
            POPM.NewPopMenu(2, false, 2, PackageMissionInfo, null);
        }
    }
    /// <summary>
    /// The popup text depends on BuildingTakeOver. Both variants pass the same popup id 3.
    /// </summary>
    public void StartMission_Shootout()
    {
        SM.PlayClick();
        if (!Tutorial)
        {
            MissionsMenu.SetActive(false);
            if (BuildingTakeOver)
            {
                POPM.NewPopMenu(2, false, 3, "This building is guarded by an enemy family.\nDo you want to attack and take over this building?", null);
            }
            else
            {
                POPM.NewPopMenu(2, false, 3, ShootoutMissionInfo, null);
            }
        }
    }
    /// <summary>
    /// Each AcceptMission_ method starts the ad sequence, records a start event, marks a mission
    /// active and resets the reminder timer. The steal-car version needs no world setup, because
    /// its delivery spot is picked later in EnterVehicle once the right car is entered.
    /// </summary>
    public void AcceptMission_StealCar()
    {
        StartCoroutine(ShowAdvertisement());
        Analytics.gua.sendEventHit("Missions", "Car Robbery", "Start", 0);
        HasMission = true;
        CheckLastMissionTime = 0;
        CurrentMissionType = 1;
        AI.CheckMission();
        MissionInfoButton.SetActive(true);
    }
    /// <summary>
    /// One spawn point is drawn at random. A random package prefab (Package_1 to Package_12) is
    /// placed 1 unit above it, and the same point is activated as PackageDeliverySpot.
    /// PackageSpawnArray must not be empty, because Random.Range(0, 0) returns 0 and indexing an
    /// empty array throws.
    /// </summary>
    public void AcceptMission_Package()
    {
        StartCoroutine(ShowAdvertisement());
        Analytics.gua.sendEventHit("Missions", "PackageDelivery", "Start", 0);
        HasMission = true;
        CheckLastMissionTime = 0;
        CurrentMissionType = 2;
        int SpawnRandom = UnityEngine.Random.Range(0, PackageSpawnArray.Length);
        GameObject NewPackage = (GameObject)Instantiate(Resources.Load("MissionItems/Packages/Package_" + UnityEngine.Random.Range(1, 13), typeof(GameObject)));
        NewPackage.transform.position = PackageSpawnArray[SpawnRandom].transform.position;
        NewPackage.transform.Translate(Vector3.up);
        PackageDeliverySpot = PackageSpawnArray[SpawnRandom];
        PackageDeliverySpot.SetActive(true);
        TargetPackage = NewPackage;
        AI.CheckMission();
        MissionInfoButton.SetActive(true);
    }
    /// <summary>
    /// Shootouts happen on foot inside a building, so a driving player is pulled out of the car
    /// first. Health is reset from the Health skill, for example Player_Health 3 gives 95 + 3 * 5 =
    /// 110.
    /// </summary>
    public void AcceptMission_Shootout()
    {
        StartCoroutine(ShowAdvertisement());
        Analytics.gua.sendEventHit("Missions", "Shootout", "Start", 0);
        if (PM.PlayerMovementMode == 2)
        {
            ExitCarNOW();
        }
        CheckLastMissionTime = 0;
        HasMission = true;
        IsInsideBuilding = true;
        CurrentMissionType = 3;
        PM.PlayerHealth = 95 + (PM.Player_Health * 5);
        // For a takeover, PM.CurrentBuilding must already be set before this call. Otherwise a
        // category is drawn (1 uses BuildingType 1, 2 uses type 3, 3 uses type 4) and then a
        // random building from that category. The drawn category must hold at least one building,
        // or the list index throws.
        if (!BuildingTakeOver)
        {
            int RandomAttackBuilding = UnityEngine.Random.Range(1, 4);
            int RandomID = 0;
            List<GameObject> DeliveryCarParkings = new List<GameObject>();
            List<GameObject> AmmuBarn = new List<GameObject>();
            List<GameObject> HalloweenBuildings = new List<GameObject>();
            for (int Index = 0; Index < BuildingArray.Length; Index++)
            {
                if (BuildingArray[Index].GetComponent<BuildingScript>().BuildingType == 1) { HalloweenBuildings.Add(BuildingArray[Index]); }
                if (BuildingArray[Index].GetComponent<BuildingScript>().BuildingType == 3) { DeliveryCarParkings.Add(BuildingArray[Index]); }
                if (BuildingArray[Index].GetComponent<BuildingScript>().BuildingType == 4) { AmmuBarn.Add(BuildingArray[Index]); }
            }
            // The index is drawn from, and used in, the chosen category's list
            List<GameObject> AttackBuildings = HalloweenBuildings;
            if (RandomAttackBuilding == 2) { AttackBuildings = DeliveryCarParkings; }
            if (RandomAttackBuilding == 3) { AttackBuildings = AmmuBarn; }
            RandomID = UnityEngine.Random.Range(0, AttackBuildings.Count);
            Debug.Log("Building Type: " + RandomAttackBuilding + " | Random building ID; " + RandomID);
            PM.CurrentBuilding = AttackBuildings[RandomID].GetComponent<BuildingScript>();
        }
        PM.CurrentBuilding.EnterBuilding(true);
        MissionInfoButton.SetActive(true);
        EnterExitTexture.gameObject.SetActive(false);

        // Re-equipping the current weapon on entering the building. FinishMission later switches
        // to weapon 0.
        PM.SwitchWeapon(PM.EquippedWeapon);
    }
    /// <summary>
    /// Clears steal-mission state without payment. CarDeliverySpot may never have been set if no
    /// matching car was entered, and the try block absorbs that case.
    /// </summary>
    public void StealCarMissionFailed()
    {
        Analytics.gua.sendEventHit("Missions", "Car Robbery", "Failed", 0);
        HasMission = false;
        IsInsideBuilding = false;
        CurrentMissionType = 0;
        try { CarDeliverySpot.SetActive(false); } catch { }
        MissionInfoButton.SetActive(false);
        PM.CanEnterExitBuilding = false;
    }
    /// <summary>
    /// Clears package state and destroys the spawned package. The spot hidden here is the same
    /// object the package spawned on.
    /// </summary>
    public void PackageMissionFailed()
    {
        Analytics.gua.sendEventHit("Missions", "PackageDelivery", "Failed", 0);
        HasMission = false;
        IsInsideBuilding = false;
        HasPackage = false;
        CurrentMissionType = 0;
        MissionInfoButton.SetActive(false);
        PM.CanEnterExitBuilding = false;
        PackageDeliverySpot.SetActive(false);
        Destroy(TargetPackage);
    }
    /// <summary>
    /// Clears shootout state and makes the current building run its exit, so PM.CurrentBuilding
    /// must still be set.
    /// </summary>
    public void ShootOutFailed()
    {
        Analytics.gua.sendEventHit("Missions", "Shootout", "Failed", 0);
        IsInsideBuilding = false;
        PM.CanEnterExitBuilding = false;
        HasMission = false;
        PM.LockOnTarget = false;
        CurrentMissionType = 0;
        MissionInfoButton.SetActive(false);
        BuildingTakeOver = false;
        PM.CurrentBuilding.ExitBuilding();
    }
    /// <summary>
    /// Pays out the active mission and clears all mission flags. The order matters: the rating
    /// counter rises before AskForRating reads it, the payout popup opens before the rating popup,
    /// and XP is added before the level check at the end.
    /// </summary>
    public void FinishMission()
    {
        StartCoroutine(ShowAdvertisement());
        // AskForRating fires once this counter reaches 7 and resets it to 0, so the prompt comes
        // every seventh finished mission outside the tutorial.
        PlayerPrefs.SetInt("AskForRating", PlayerPrefs.GetInt("AskForRating") + 1);

        SM.PlayEarnedMoney();

        // For a car delivery, money and XP both equal the reward read from the car in ExitVehicle.
        // For example, a CarReward of 40 gives $40 and 40 XP. The amount is also stored under
        // "DoubleReward".
        if (CurrentMissionType == 1)
        {
            Analytics.gua.sendEventHit("Missions", "Car Robbery", "Finish", 20);
            CarDeliverySpot.SetActive(false);
            POPM.NewPopMenu(2, true, 22, "Nice car!\nHere is your payment!\nReward: $" + MissionCarReward, null);
            POPM.AcceptButton.SetActive(false);
            POPM.DeclineButton.SetActive(false);
            PM.Player_Experience += MissionCarReward;
            SpawnPooledTextLabel(PlayerGameObject.transform.position, "+" + MissionCarReward + "XP", false, false);
            Money += MissionCarReward;
            PlayerPrefs.SetInt("DoubleReward", MissionCarReward);
            SAVE.SaveGame(false);
            UpdateMoneyLabel();
        }
        if (CurrentMissionType == 2)
        {
            Analytics.gua.sendEventHit("Missions", "PackageDelivery", "Finish", 20);
            PackageDeliverySpot.SetActive(false);
            HasPackage = false;
            // Random.Range(0, 5) yields 0 to 4, so a gold bar is added in one of five package
            // deliveries. Money and XP are 15 either way.
            if (UnityEngine.Random.Range(0, 5) == 1)
            {
                GoldBars += 1;
                POPM.NewPopMenu(2, true, 22, "Good job!\nHere is your reward, we added a nice bonus to it!\nReward: $15 + 1 Goldbar!", null);
                POPM.AcceptButton.SetActive(false);
                POPM.DeclineButton.SetActive(false);
            }
            else
            {
                POPM.NewPopMenu(2, true, 22, "Good job!\nHere is the money i promised you!\nReward: $15", null);
                POPM.AcceptButton.SetActive(false);
                POPM.DeclineButton.SetActive(false);
            }
            PM.Player_Experience += 15;
            SpawnPooledTextLabel(PlayerGameObject.transform.position, "+15XP", false, false);
            Money += 15;
            PlayerPrefs.SetInt("DoubleReward", 15);
            SAVE.SaveGame(false);
            UpdateMoneyLabel();
        }
        // Shootouts pay $15 for a takeover or $30 otherwise, always give 30 XP, and mark the
        // tutorial kill goal when in the tutorial. Unlike the other two types, no floating XP
        // label is spawned here.
        if (CurrentMissionType == 3)
        {
            
            Analytics.gua.sendEventHit("Missions", "Shootout", "Finish", 20);
            if (Tutorial)
                TUT.GangstersKilled = true;
            if (BuildingTakeOver)
            {
                POPM.NewPopMenu(2, true, 22, "Well done!\nThe building is now owned by you.\nYour real estate production has increased.\nHere is a small bonus: $15", null);
                POPM.AcceptButton.SetActive(false);
                POPM.DeclineButton.SetActive(false);
                Money += 15;
            }
            else
            {
                POPM.NewPopMenu(2, true, 22, "Well done!\nThat will teach them a lesson!\nReward: $30", null);
                POPM.AcceptButton.SetActive(false);
                POPM.DeclineButton.SetActive(false);
                Money += 30;
            }
            PlayerPrefs.SetInt("DoubleReward", BuildingTakeOver ? 15 : 30);
            PM.Player_Experience += 30;
            SAVE.SaveGame(false);
            PM.SwitchWeapon(0);
            PM.LockOnTarget = false;
            UpdateMoneyLabel();
            PM.TurnOffAllAnimations();
        }
        CarParkedInPlace = false;
        HasMission = false;
        HasPackage = false;
        CurrentMissionType = 0;
        AI.CheckMission();
        MissionInfoButton.SetActive(false);
        // Asked after the payout popup, which would otherwise replace it.
        AskForRating();

        // Levelling needs experience strictly above level times 25. At level 2, 50 XP is not
        // enough and 51 is. LevelUp resets experience to 0, so any excess is dropped, and only one
        // level can be gained per finish.
        if (PM.Player_Experience > PM.Player_Level * 25)
        {
            LevelUp();
        }
    }
    /// <summary>
    /// IDs 1 to 8 each have an identical branch for their own car and price. An ID outside 1 to 8,
    /// or too little money, shows the shop prompt instead. The money label is refreshed in every
    /// case.
    /// </summary>
    public void BuyCar(int ID)
    {
        if (ID == 1 && Money >= CarBuyPrice_1)
        {
            Money -= CarBuyPrice_1;
            PM.OwnedCar = 1;
            SAVE.SaveGame(false);
            // The new car is placed at the current building's car spawn (turned 90 degrees and
            // lifted 1.5 units) when that building has one, and otherwise takes the old car's
            // place. The old car is hidden and moved far off the map. PM.CurrentBuilding must be
            // set for this check.
            PlayerCar.SetActive(false);
            if (PM.CurrentBuilding.BuildingCarSpawnPosition != null)
            {
                PlayerCarGO_1.transform.position = PM.CurrentBuilding.BuildingCarSpawnPosition.transform.position;
                PlayerCarGO_1.transform.eulerAngles = PM.CurrentBuilding.BuildingCarSpawnPosition.transform.eulerAngles;
                PlayerCarGO_1.transform.Rotate(0, 90, 0);
                PlayerCarGO_1.transform.Translate(Vector3.up * 1.5f);
            }
            else
            {
                PlayerCarGO_1.transform.position = PlayerCar.transform.position;
                PlayerCarGO_1.transform.eulerAngles = PlayerCar.transform.eulerAngles;
            }
            PlayerCar.transform.position = new Vector3(-10000, 0, 0);
            SM.PlayBuyItem();
            PlayerCar = PlayerCarGO_1;
            PlayerCar.SetActive(true);
            POPM.NewPopMenu(2, true, 0, "You purchased a car, it is parked outside.", null);

            Analytics.gua.sendEventHit("Buy Car", "Car " + ID, "Bought", 0);
        }
        else if (ID == 2 && Money >= CarBuyPrice_2)
        {
            Money -= CarBuyPrice_2;
            PM.OwnedCar = 2;
            SAVE.SaveGame(false);
            PlayerCar.SetActive(false);
            if (PM.CurrentBuilding.BuildingCarSpawnPosition != null)
            {
                PlayerCarGO_2.transform.position = PM.CurrentBuilding.BuildingCarSpawnPosition.transform.position;
                PlayerCarGO_2.transform.eulerAngles = PM.CurrentBuilding.BuildingCarSpawnPosition.transform.eulerAngles;
                PlayerCarGO_2.transform.Rotate(0, 90, 0);
                PlayerCarGO_2.transform.Translate(Vector3.up * 1.5f);
            }
            else
            {
                PlayerCarGO_2.transform.position = PlayerCar.transform.position;
                PlayerCarGO_2.transform.eulerAngles = PlayerCar.transform.eulerAngles;
            }
            PlayerCar.transform.position = new Vector3(-10000, 0, 0);
            SM.PlayBuyItem();
            PlayerCar = PlayerCarGO_2;
            PlayerCar.SetActive(true);
            POPM.NewPopMenu(2, true, 0, "You purchased a car, it is parked outside.", null);
            Analytics.gua.sendEventHit("Buy Car", "Car " + ID, "Bought", 0);
        }
        else if (ID == 3 && Money >= CarBuyPrice_3)
        {
            Money -= CarBuyPrice_3;
            PM.OwnedCar = 3;
            SAVE.SaveGame(false);
            PlayerCar.SetActive(false);
            if (PM.CurrentBuilding.BuildingCarSpawnPosition != null)
            {
                PlayerCarGO_3.transform.position = PM.CurrentBuilding.BuildingCarSpawnPosition.transform.position;
                PlayerCarGO_3.transform.eulerAngles = PM.CurrentBuilding.BuildingCarSpawnPosition.transform.eulerAngles;
                PlayerCarGO_3.transform.Rotate(0, 90, 0);
                PlayerCarGO_3.transform.Translate(Vector3.up * 1.5f);
            }
            else
            {
                PlayerCarGO_3.transform.position = PlayerCar.transform.position;
                PlayerCarGO_3.transform.eulerAngles = PlayerCar.transform.eulerAngles;
            }
            PlayerCar.transform.position = new Vector3(-10000, 0, 0);
            SM.PlayBuyItem();
            PlayerCar = PlayerCarGO_3;
            PlayerCar.SetActive(true);
            POPM.NewPopMenu(2, true, 0, "You purchased a car, it is parked outside.", null);
            Analytics.gua.sendEventHit("Buy Car", "Car " + ID, "Bought", 0);
        }
        else if (ID == 4 && Money >= CarBuyPrice_4)
        {
            Money -= CarBuyPrice_4;
            PM.OwnedCar = 4;
            SAVE.SaveGame(false);
            PlayerCar.SetActive(false);
            if (PM.CurrentBuilding.BuildingCarSpawnPosition != null)
            {
                PlayerCarGO_4.transform.position = PM.CurrentBuilding.BuildingCarSpawnPosition.transform.position;
                PlayerCarGO_4.transform.eulerAngles = PM.CurrentBuilding.BuildingCarSpawnPosition.transform.eulerAngles;
                PlayerCarGO_4.transform.Rotate(0, 90, 0);
                PlayerCarGO_4.transform.Translate(Vector3.up * 1.5f);
            }
            else
            {
                PlayerCarGO_4.transform.position = PlayerCar.transform.position;
                PlayerCarGO_4.transform.eulerAngles = PlayerCar.transform.eulerAngles;
            }
            PlayerCar.transform.position = new Vector3(-10000, 0, 0);
            SM.PlayBuyItem();
            PlayerCar = PlayerCarGO_4;
            PlayerCar.SetActive(true);
            POPM.NewPopMenu(2, true, 0, "You purchased a car, it is parked outside.", null);
            Analytics.gua.sendEventHit("Buy Car", "Car " + ID, "Bought", 0);
        }
        else if (ID == 5 && Money >= CarBuyPrice_5)
        {
            Money -= CarBuyPrice_5;
            PM.OwnedCar = 5;
            SAVE.SaveGame(false);
            PlayerCar.SetActive(false);
            if (PM.CurrentBuilding.BuildingCarSpawnPosition != null)
            {
                PlayerCarGO_5.transform.position = PM.CurrentBuilding.BuildingCarSpawnPosition.transform.position;
                PlayerCarGO_5.transform.eulerAngles = PM.CurrentBuilding.BuildingCarSpawnPosition.transform.eulerAngles;
                PlayerCarGO_5.transform.Rotate(0, 90, 0);
                PlayerCarGO_5.transform.Translate(Vector3.up * 1.5f);
            }
            else
            {
                PlayerCarGO_5.transform.position = PlayerCar.transform.position;
                PlayerCarGO_5.transform.eulerAngles = PlayerCar.transform.eulerAngles;
            }
            PlayerCar.transform.position = new Vector3(-10000, 0, 0);
            SM.PlayBuyItem();
            PlayerCar = PlayerCarGO_5;
            PlayerCar.SetActive(true);
            POPM.NewPopMenu(2, true, 0, "You purchased a car, it is parked outside.", null);
            Analytics.gua.sendEventHit("Buy Car", "Car " + ID, "Bought", 0);
        }
        else if (ID == 6 && Money >= CarBuyPrice_6)
        {
            Money -= CarBuyPrice_6;
            PM.OwnedCar = 6;
            SAVE.SaveGame(false);
            PlayerCar.SetActive(false);
            if (PM.CurrentBuilding.BuildingCarSpawnPosition != null)
            {
                PlayerCarGO_6.transform.position = PM.CurrentBuilding.BuildingCarSpawnPosition.transform.position;
                PlayerCarGO_6.transform.eulerAngles = PM.CurrentBuilding.BuildingCarSpawnPosition.transform.eulerAngles;
                PlayerCarGO_6.transform.Rotate(0, 90, 0);
                PlayerCarGO_6.transform.Translate(Vector3.up * 1.5f);
            }
            else
            {
                PlayerCarGO_6.transform.position = PlayerCar.transform.position;
                PlayerCarGO_6.transform.eulerAngles = PlayerCar.transform.eulerAngles;
            }
            PlayerCar.transform.position = new Vector3(-10000, 0, 0);
            SM.PlayBuyItem();
            PlayerCar = PlayerCarGO_6;
            PlayerCar.SetActive(true);
            POPM.NewPopMenu(2, true, 0, "You purchased a car, it is parked outside.", null);
            Analytics.gua.sendEventHit("Buy Car", "Car " + ID, "Bought", 0);
        }
        else if (ID == 7 && Money >= CarBuyPrice_7)
        {
            Money -= CarBuyPrice_7;
            PM.OwnedCar = 7;
            SAVE.SaveGame(false);
            PlayerCar.SetActive(false);
            if (PM.CurrentBuilding.BuildingCarSpawnPosition != null)
            {
                PlayerCarGO_7.transform.position = PM.CurrentBuilding.BuildingCarSpawnPosition.transform.position;
                PlayerCarGO_7.transform.eulerAngles = PM.CurrentBuilding.BuildingCarSpawnPosition.transform.eulerAngles;
                PlayerCarGO_7.transform.Rotate(0, 90, 0);
                PlayerCarGO_7.transform.Translate(Vector3.up * 1.5f);
            }
            else
            {
                PlayerCarGO_7.transform.position = PlayerCar.transform.position;
                PlayerCarGO_7.transform.eulerAngles = PlayerCar.transform.eulerAngles;
            }
            PlayerCar.transform.position = new Vector3(-10000, 0, 0);
            SM.PlayBuyItem();
            PlayerCar = PlayerCarGO_7;
            PlayerCar.SetActive(true);
            POPM.NewPopMenu(2, true, 0, "You purchased a car, it is parked outside.", null);
            Analytics.gua.sendEventHit("Buy Car", "Car " + ID, "Bought", 0);
        }
        else if (ID == 8 && Money >= CarBuyPrice_8)
        {
            Money -= CarBuyPrice_8;
            PM.OwnedCar = 8;
            SAVE.SaveGame(false);
            PlayerCar.SetActive(false);
            if (PM.CurrentBuilding.BuildingCarSpawnPosition != null)
            {
                PlayerCarGO_8.transform.position = PM.CurrentBuilding.BuildingCarSpawnPosition.transform.position;
                PlayerCarGO_8.transform.eulerAngles = PM.CurrentBuilding.BuildingCarSpawnPosition.transform.eulerAngles;
                PlayerCarGO_8.transform.Rotate(0, 90, 0);
                PlayerCarGO_8.transform.Translate(Vector3.up * 1.5f);
            }
            else
            {
                PlayerCarGO_8.transform.position = PlayerCar.transform.position;
                PlayerCarGO_8.transform.eulerAngles = PlayerCar.transform.eulerAngles;
            }
            PlayerCar.transform.position = new Vector3(-10000, 0, 0);
            SM.PlayBuyItem();
            PlayerCar = PlayerCarGO_8;
            PlayerCar.SetActive(true);
            POPM.NewPopMenu(2, true, 0, "You purchased a car, it is parked outside.", null);
            Analytics.gua.sendEventHit("Buy Car", "Car " + ID, "Bought", 0);
        }
        else
        {
            POPM.NewPopMenu(2, false, 5, "You do not have enough money.\nWould you like to go to the shop?", null);
        }
        UpdateMoneyLabel();
    }
    /// <summary>
    /// Abandons the active mission through the matching failure method and then toggles pause. Type
    /// 0 only toggles pause. Does nothing during the tutorial.
    /// </summary>
    public void QuitMission()
    {
        SM.PlayClick();
        if (!Tutorial)
        {
            if (CurrentMissionType == 1) { StealCarMissionFailed(); }
            if (CurrentMissionType == 2) { PackageMissionFailed(); }
            if (CurrentMissionType == 3) { ShootOutFailed(); }
            PauseGame();
        }
    }
    /// <summary>
    /// Closes the other menus and shows the active mission's text again. For a steal mission the
    /// car render is loaded again on each call.
    /// </summary>
    public void ShowMissionInfo()
    {
        SM.PlayClick();
        if (HasMission)
        {
            PauseMenu.SetActive(false);
            WeaponsMenu.SetActive(false);
            RealEstateMenu.SetActive(false);
            SkillsMenu.SetActive(false);
            if (CurrentMissionType == 1) { POPM.NewPopMenu(1, true, 1, StealCarMissionInfo, (Texture2D)Instantiate(Resources.Load("Cars/Renders/Car_" + CarTypeToSteal + "_Render", typeof(Texture2D)))); }
            else if (CurrentMissionType == 2) { POPM.NewPopMenu(2, true, 0, PackageMissionInfo, null); }
            else if (CurrentMissionType == 3) { POPM.NewPopMenu(2, true, 0, ShootoutMissionInfo, null); }
        }
    }
    /// <summary>
    /// Toggles the pause menu. On opening, the pause menu offers mission info when a mission is
    /// active and the missions list otherwise, and the other menus are closed.
    /// </summary>
    public void PauseGame()
    {
        SM.PlayClick();
        if (Paused)
        {
            Paused = false;
            PauseMenu.SetActive(false);
        }
        else
        {
            Paused = true;
            PauseMenu.SetActive(true);
            if (HasMission)
            {
                PauseMenuButton_MissionInfo.SetActive(true);
                PauseMenuButton_Missions.SetActive(false);
            }
            else
            {
                PauseMenuButton_MissionInfo.SetActive(false);
                PauseMenuButton_Missions.SetActive(true);
            }
            WeaponsMenu.SetActive(false);
            RealEstateMenu.SetActive(false);
            SkillsMenu.SetActive(false);
            MissionsMenu.SetActive(false);
        }
    }
    /// <summary>
    /// Opening pauses the game and hides the minimap. Closing resumes, applies the equipped
    /// weapon's information, and, when the player is outside a building, asks whether to enter and
    /// start the mission and shows the minimap again.
    /// </summary>
    public void ShowWeaponMenu()
    {
        SM.PlayClick();
        if (WeaponsMenu.activeSelf)
        {
            Paused = false;
            WeaponsMenu.SetActive(false);
            WI.SetWeaponInformation(PM.EquippedWeapon, true);
            if (!IsInsideBuilding)
            {
                POPM.NewPopMenu(2, false, 7, "Do you want to enter the building and start the mission?", null);
            }
            if (!IsInsideBuilding)
                MiniMap.SetActive(true);
        }
        else
        {
            Paused = true;
            WeaponsMenu.SetActive(true);
            MiniMap.SetActive(false);
        }
    }
    /// <summary>
    /// Closing the shop resumes play. The minimap comes back only outside buildings, a rule shared
    /// by the other menu toggles.
    /// </summary>
    public void CloseShop()
    {
        SM.PlayClick();
        Paused = false;
        ShopMenu.SetActive(false);
        if (!IsInsideBuilding)
            MiniMap.SetActive(true);
    }
    /// <summary>
    /// Opens the shop on the first tab or, when the shop is already open on either tab, closes it.
    /// ShowShopMenuTab_2 works the same way with the second tab.
    /// </summary>
    public void ShowShopMenuTab_1()
    {
        SM.PlayClick();
        if (!ShopMenu.activeSelf)
        {
            Analytics.gua.sendEventHit("Shop", "Open", "Gold bars for real money", 0);
            Paused = true;
            PauseMenu.SetActive(false);
            ShopMenu.SetActive(true);
            WeaponsMenu.SetActive(false);
            RealEstateMenu.SetActive(false);
            ShopMenu.GetComponent<ShopScript>().Tab1.SetActive(true);
            ShopMenu.GetComponent<ShopScript>().Tab2.SetActive(false);
            MiniMap.SetActive(false);
        }
        else
        {
            Paused = false;
            ShopMenu.SetActive(false);
            if (!IsInsideBuilding)
                MiniMap.SetActive(true);
        }
    }
    public void ShowShopMenuTab_2()
    {
        SM.PlayClick();
        if (!ShopMenu.activeSelf)
        {
            Analytics.gua.sendEventHit("Shop", "Open", "money for gold bars", 0);
            Paused = true;
            PauseMenu.SetActive(false);
            ShopMenu.SetActive(true);
            WeaponsMenu.SetActive(false);
            RealEstateMenu.SetActive(false);
            ShopMenu.GetComponent<ShopScript>().Tab1.SetActive(false);
            ShopMenu.GetComponent<ShopScript>().Tab2.SetActive(true);
            MiniMap.SetActive(false);
        }
        else
        {
            Paused = false;
            ShopMenu.SetActive(false);
            if (!IsInsideBuilding)
                MiniMap.SetActive(true);
        }
    }
    /// <summary>
    /// Opening refreshes the skill labels and hides the level-up notice, so the notice disappears
    /// once the player has seen the skills menu.
    /// </summary>
    public void ShowSkillsMenu()
    {
        SM.PlayClick();
        if (!SkillsMenu.activeSelf)
        {
            Paused = true;
            PauseMenu.SetActive(false);
            SkillsMenu.SetActive(true);
            UpdateSkillsMenu();
            LeveledUp.SetActive(false);
        }
        else
        {
            Paused = false;
            SkillsMenu.SetActive(false);
        }
    }
    /// <summary>
    /// Inside a building the missions list is not opened. The player is instead asked to leave the
    /// building.
    /// </summary>
    public void ShowMissionsMenu()
    {
        SM.PlayClick();
        if (IsInsideBuilding)
        {
            POPM.NewPopMenu(2, false, 21, "Please leave the building to choose another mission.\nWould you like to exit the building?", null);
        }
        else
        {
            if (!MissionsMenu.activeSelf)
            {
                Paused = true;
                PauseMenu.SetActive(false);
                MissionsMenu.SetActive(true);
                MiniMap.SetActive(false);
            }
            else
            {
                Paused = false;
                MissionsMenu.SetActive(false);
                if (!IsInsideBuilding)
                    MiniMap.SetActive(true);
            }
        }
    }
    /// <summary>
    /// Locked during the tutorial. Opening always starts on the first tab and hides the "done"
    /// panel.
    /// </summary>
    public void ShowRealEstateMenu()
    {
        SM.PlayClick();
        if (!Tutorial)
        {
            if (!RealEstateMenu.activeSelf)
            {
                Analytics.gua.sendEventHit("Real Estate", "Open", "Open the Real Estate menu", 0);
                Paused = true;
                PauseMenu.SetActive(false);
                MissionsMenu.SetActive(false);
                RealEstateMenu.SetActive(true);
                RealEstateMenu.GetComponent<RealEstateMenu>().SelectTab_1();
                MiniMap.SetActive(false);
                RealEstateDoneMenu.SetActive(false);
            }
            else
            {
                Paused = false;
                RealEstateMenu.SetActive(false);
                if (!IsInsideBuilding)
                    MiniMap.SetActive(true);
            }
        }
    }
    /// <summary>
    /// Each level grants 2 skill points and resets experience to 0. The notice stays visible until
    /// the skills menu is opened.
    /// </summary>
    public void LevelUp()
    {
        SM.PlayLevelUp();
        PM.Player_Experience = 0;
        PM.Player_Level++;
        PM.Player_SkillPoints += 2;
        SAVE.SaveGame(false);
        LeveledUp.SetActive(true);
    }
    public void UpdateSkillsMenu()
    {
        SkillMenuHealthLabel.text = PM.Player_Health.ToString();
        SkillMenuStaminaLabel.text = PM.Player_Stamina.ToString();
        SkillMenuAimingLabel.text = PM.Player_Aiming.ToString();
        SkillMenuSkillPointsLabel.text = PM.Player_SkillPoints.ToString();
        SkillMenuLevelLabel.text = PM.Player_Level.ToString();
    }
    /// <summary>
    /// Each upgrade spends one skill point and saves. With no points left, only the labels refresh.
    /// </summary>
    public void UpgradeHealth()
    {
        SM.PlayClick();
        if (PM.Player_SkillPoints > 0)
        {
            PM.Player_SkillPoints -= 1;
            PM.Player_Health += 1;
            SAVE.SaveGame(false);
        }
        UpdateSkillsMenu();
    }
    public void UpgradeStamina()
    {
        SM.PlayClick();
        if (PM.Player_SkillPoints > 0)
        {
            PM.Player_SkillPoints -= 1;
            PM.Player_Stamina += 1;
            SAVE.SaveGame(false);
            // Stamina is the only skill that re-applies player variables at once. Health is
            // applied when a shootout starts in AcceptMission_Shootout.
            PM.SetPlayerVars();
        }
        UpdateSkillsMenu();
    }
    public void UpgradeAiming()
    {
        SM.PlayClick();
        if (PM.Player_SkillPoints > 0)
        {
            PM.Player_SkillPoints -= 1;
            PM.Player_Aiming += 1;
            SAVE.SaveGame(false);
        }
        UpdateSkillsMenu();
    }
    /// <summary>
    /// Shows text near a world position using a ring of 4 pooled labels: the counter wraps from
    /// above 3 back to 0, so the fifth call reuses the first label. The point 2 units above POS is
    /// projected to screen space and shifted by half the screen size, giving coordinates centred on
    /// the screen.
    /// </summary>
    public void SpawnPooledTextLabel(Vector3 POS, string TXT, bool ShowDollarIcon, bool FOLLOW)
    {
        if (PooledLabelUsed > 3)
        {
            PooledLabelUsed = 0;
        }
        Vector3 ScreenPos = GameCamera.GetComponent<Camera>().WorldToScreenPoint(new Vector3(POS.x, POS.y + 2, POS.z));
        PooledLabelArray[PooledLabelUsed].transform.localPosition = new Vector3(ScreenPos.x - (Screen.width / 2), ScreenPos.y - (Screen.height / 2), 0);
        PooledLabelArray[PooledLabelUsed].GetComponent<UILabel>().text = TXT;
        PooledLabelArray[PooledLabelUsed].SetActive(true);
        // The dollar icon is only switched on here, never off.
        if (ShowDollarIcon)
        {
            PooledLabelArray[PooledLabelUsed].GetComponent<PooledLabelScript>().DollarsIcon.SetActive(true);
        }
        PooledLabelArray[PooledLabelUsed].GetComponent<PooledLabelScript>().enabled = true;
        PooledLabelArray[PooledLabelUsed].GetComponent<PooledLabelScript>().TargetPosition = POS;
        PooledLabelArray[PooledLabelUsed].GetComponent<PooledLabelScript>().DoFollow = FOLLOW;
        PooledLabelUsed++;
    }
    /// <summary>
    /// Plays a pooled particle effect at POS facing LookPOS, with type 1 to 9 selecting the pool.
    /// Type must be 1 to 9, because the field lookup by name returns null for any other value. Each
    /// pool's counter wraps after index 9, so 10 effects per type cycle.
    /// </summary>
    public void SpawnPooledImpactEffect(Vector3 POS, Vector3 LookPOS, int Type)
    {
        // All nine counters are wrapped on every call, not only the one for the requested type.
        if (ImpactUsed_1 > 9) { ImpactUsed_1 = 0; }
        if (ImpactUsed_2 > 9) { ImpactUsed_2 = 0; }
        if (ImpactUsed_3 > 9) { ImpactUsed_3 = 0; }
        if (ImpactUsed_4 > 9) { ImpactUsed_4 = 0; }
        if (ImpactUsed_5 > 9) { ImpactUsed_5 = 0; }
        if (ImpactUsed_6 > 9) { ImpactUsed_6 = 0; }
        if (ImpactUsed_7 > 9) { ImpactUsed_7 = 0; }
        if (ImpactUsed_8 > 9) { ImpactUsed_8 = 0; }
        if (ImpactUsed_9 > 9) { ImpactUsed_9 = 0; }
        GameObject[] CurrentArray = (GameObject[])this.GetType().GetField("ImpactArray_" + Type).GetValue(this);
        if (Type == 1) { CurrentArray[ImpactUsed_1].transform.position = POS; CurrentArray[ImpactUsed_1].transform.LookAt(LookPOS); CurrentArray[ImpactUsed_1].GetComponent<ParticleSystem>().Play(); ImpactUsed_1++; }
        if (Type == 2) { CurrentArray[ImpactUsed_2].transform.position = POS; CurrentArray[ImpactUsed_2].transform.LookAt(LookPOS); CurrentArray[ImpactUsed_2].GetComponent<ParticleSystem>().Play(); ImpactUsed_2++; }
        if (Type == 3) { CurrentArray[ImpactUsed_3].transform.position = POS; CurrentArray[ImpactUsed_3].transform.LookAt(LookPOS); CurrentArray[ImpactUsed_3].GetComponent<ParticleSystem>().Play(); ImpactUsed_3++; }
        if (Type == 4) { CurrentArray[ImpactUsed_4].transform.position = POS; CurrentArray[ImpactUsed_4].transform.LookAt(LookPOS); CurrentArray[ImpactUsed_4].GetComponent<ParticleSystem>().Play(); ImpactUsed_4++; }
        if (Type == 5) { CurrentArray[ImpactUsed_5].transform.position = POS; CurrentArray[ImpactUsed_5].transform.LookAt(LookPOS); CurrentArray[ImpactUsed_5].GetComponent<ParticleSystem>().Play(); ImpactUsed_5++; }
        if (Type == 6) { CurrentArray[ImpactUsed_6].transform.position = POS; CurrentArray[ImpactUsed_6].transform.LookAt(LookPOS); CurrentArray[ImpactUsed_6].GetComponent<ParticleSystem>().Play(); ImpactUsed_6++; }
        if (Type == 7) { CurrentArray[ImpactUsed_7].transform.position = POS; CurrentArray[ImpactUsed_7].transform.LookAt(LookPOS); CurrentArray[ImpactUsed_7].GetComponent<ParticleSystem>().Play(); ImpactUsed_7++; }
        if (Type == 8) { CurrentArray[ImpactUsed_8].transform.position = POS; CurrentArray[ImpactUsed_8].transform.LookAt(LookPOS); CurrentArray[ImpactUsed_8].GetComponent<ParticleSystem>().Play(); ImpactUsed_8++; }
        if (Type == 9) { CurrentArray[ImpactUsed_9].transform.position = POS; CurrentArray[ImpactUsed_9].transform.LookAt(LookPOS); CurrentArray[ImpactUsed_9].GetComponent<ParticleSystem>().Play(); ImpactUsed_9++; }
    }
    /// <summary>
    /// Returns the nearest object to the player on the horizontal plane, because each object is
    /// compared at its own height. Only objects within 3 units (array) or 2 units (list) count, and
    /// null is returned when none qualify. If an array is given, the list is ignored. Null array
    /// entries are skipped; list entries are not checked for null.
    /// </summary>
    GameObject GetClosestObject(GameObject[] ObjectsArray = null, List<GameObject> ObjectsList = null)
    {
        float distance = Mathf.Infinity;
        GameObject closestObject = null;
        if (ObjectsArray != null)
        {
            foreach (GameObject go in ObjectsArray)
            {
                if (go != null)
                {
                    Vector3 diff = go.transform.position - new Vector3(PlayerCharacter.transform.position.x, go.transform.position.y, PlayerCharacter.transform.position.z);
                    float currentDistance = diff.sqrMagnitude;
                    if (Vector3.Distance(go.transform.position, new Vector3(PlayerCharacter.transform.position.x, go.transform.position.y, PlayerCharacter.transform.position.z)) < 3)
                    {
                        if (currentDistance < distance)
                        {
                            closestObject = go;
                            distance = currentDistance;
                        }
                    }
                }
            }
        }
        else if (ObjectsList != null)
        {
            foreach (GameObject go in ObjectsList)
            {
                Vector3 diff = go.transform.position - new Vector3(PlayerCharacter.transform.position.x, go.transform.position.y, PlayerCharacter.transform.position.z);
                float currentDistance = diff.sqrMagnitude;
                if (Vector3.Distance(go.transform.position, new Vector3(PlayerCharacter.transform.position.x, go.transform.position.y, PlayerCharacter.transform.position.z)) < 2)
                {
                    if (currentDistance < distance)
                    {
                        closestObject = go;
                        distance = currentDistance;
                    }
                }
            }
        }
        return closestObject;
    }
    /// <summary>
    /// Seats the player in a car. The character is moved beside the car, 2 units to its left and
    /// 0.597 down, turned 90 degrees, and parented to the car for one frame while the camera
    /// switches to driving mode. After the frame the character is unparented and hidden, controls
    /// switch to driving, and PlayerGameObject becomes the car.
    /// </summary>
    IEnumerator EnterVehicle(GameObject GO)
    {
        Debug.Log("Enter Vehicle ENUM");
        // An AI car passed in directly is swapped for its drivable replacement, so the code below
        // always works with the car that has the PlayerCar component.
        if (GO.GetComponent<PlayerCar>() == null)
        {
            GO = GO.GetComponent<AiCarScript>().ReplacedCar;
        }
        GameCamera.FollowPlayer = false;
        PM.PlayingEnterExitCarAnimation = true;
        PM.TurnOffAllAnimations();
        PlayerCharacter.transform.position = GO.transform.position;
        PlayerCharacter.transform.rotation = Quaternion.Euler(0, GO.transform.eulerAngles.y, 0);
        PlayerCharacter.transform.Translate(Vector3.left * 2);
        PlayerCharacter.transform.Translate(Vector3.up * -0.597f);
        PlayerCharacter.transform.rotation = Quaternion.Euler(0, GO.transform.eulerAngles.y + 90, 0);
        PlayerCharacter.transform.parent = GO.transform;
        GameCamera.playerCar = GO.GetComponent<Transform>();
        GameCamera.playerRigid = GO.GetComponent<Rigidbody>();
        SetCamera(2);
        SM.PlayEnterCar();
        yield return new WaitForEndOfFrame();
        PlayerCharacter.transform.parent = null;
        PM.PlayingEnterExitCarAnimation = false;
        PM.PlayerMovementMode = 2;
        PlayerGameObject = GO;
        WalkingControls.SetActive(false);
        DrivingControls.SetActive(true);
        if (GO.GetComponent<PlayerCar>() != null)
        {
            GO.GetComponent<PlayerCar>().SwitchToDrivingMode(true);
        }
        PlayerCharacter.SetActive(false);
        EnterExitTexture.spriteName = "getOut";
        EnterExitTexture.GetComponent<UIButton>().normalSprite = "getOut";
        // Tutorial step 6 is the car-entry step, and entering a car there moves the tutorial on.
        if (Tutorial)
        {
            if (TUT.AtTutorialStep == 6)
            {
                TUT.EnteredCar();
            }
        }
        // Entering a car of the requested type during a steal mission hides the spot shown before,
        // if any, then picks one random delivery spot and shows it.
        if (CurrentMissionType == 1 && CarTypeToSteal == PlayerGameObject.GetComponent<PlayerCar>().CarType)
        {
            IsDrivingMissionCar = true;
            POPM.NewPopMenu(2, true, 0, "Well done!\nYou got the car i want.\nNow drive it to the delivery area to get paid!", null);
            try { CarDeliverySpot.SetActive(false); } catch { }
            CarDeliverySpot = CarDeliverySpotArray[UnityEngine.Random.Range(0, CarDeliverySpotArray.Length)];
            CarDeliverySpot.SetActive(true);
        }
        // The minimap follows the car while driving and is returned to the character on exit.
        MiniMap.GetComponent<UIMiniMap>().target = PlayerGameObject.transform;
    }
    /// <summary>
    /// Reverses EnterVehicle. The character is re-shown beside the car, and the car's reward is
    /// copied into MissionCarReward before PlayerGameObject switches back to the character. After
    /// one frame, camera mode 1, the car's controller, camera config and PlayerCar scripts are
    /// disabled, and walking controls return.
    /// </summary>
    IEnumerator ExitVehicle()
    {
        Debug.Log("Exit Vehicle ENUM");
        PM.PlayerMovementMode = 1;
        WalkingControls.SetActive(true);
        DrivingControls.SetActive(false);
        PlayerCharacter.SetActive(true);
        PlayerCharacter.transform.position = PlayerGameObject.transform.position;
        PlayerCharacter.transform.rotation = Quaternion.Euler(0, PlayerGameObject.transform.eulerAngles.y, 0);
        PlayerCharacter.transform.Translate(Vector3.left * 2);
        PlayerCharacter.transform.Translate(Vector3.up * -0.597f);
        PlayerCharacter.transform.rotation = Quaternion.Euler(0, PlayerGameObject.transform.eulerAngles.y + 90, 0);
        PlayerGameObject.GetComponent<PlayerCar>().SwitchToMergedModel(false);
        MissionCarReward = PlayerGameObject.GetComponent<PlayerCar>().CarReward;
        SM.PlayEnterCar();
        yield return new WaitForEndOfFrame();
        PM.PlayingEnterExitCarAnimation = false;
        GameCamera.playerCar = PlayerCharacter.GetComponent<Transform>();
        GameCamera.playerRigid = PlayerCharacter.GetComponent<Rigidbody>();
        SetCamera(1);
        PlayerGameObject.GetComponent<RCCCarControllerV2>().enabled = false;
        PlayerGameObject.GetComponent<RCCCarCameraConfig>().enabled = false;
        PlayerGameObject.GetComponent<PlayerCar>().enabled = false;
        PM.SetCorrectYPosition();
        GameCamera.FollowPlayer = true;
        IsDrivingMissionCar = false;
        PlayerGameObject = PlayerCharacter;
        EnterExitTexture.spriteName = "getIn";
        EnterExitTexture.GetComponent<UIButton>().normalSprite = "getIn";
        // A steal mission finishes when the player steps out with the car parked in place.
        // FinishMission then pays the MissionCarReward captured above.
        if (CurrentMissionType == 1 && CarParkedInPlace)
        {
            FinishMission();
        }
        MiniMap.GetComponent<UIMiniMap>().target = PlayerCharacter.transform;
    }
    /// <summary>
    /// Same teardown as ExitVehicle but immediate, with no frame wait. The character is not moved
    /// beside the car, no reward is captured and no mission is finished. AcceptMission_Shootout
    /// uses it before moving the player into a building.
    /// </summary>
    public void ExitCarNOW() // Used for forced exit
    {
        PM.PlayerMovementMode = 1;
        WalkingControls.SetActive(true);
        DrivingControls.SetActive(false);
        PlayerCharacter.SetActive(true);
        PM.TurnOffAllAnimations();
        GameCamera.playerCar = PlayerCharacter.GetComponent<Transform>();
        GameCamera.playerRigid = PlayerCharacter.GetComponent<Rigidbody>();
        SetCamera(1);
        PlayerGameObject.GetComponent<RCCCarControllerV2>().enabled = false;
        PlayerGameObject.GetComponent<RCCCarCameraConfig>().enabled = false;
        PlayerGameObject.GetComponent<PlayerCar>().enabled = false;
        PM.SetCorrectYPosition();
        GameCamera.FollowPlayer = true;
        IsDrivingMissionCar = false;
        PlayerGameObject = PlayerCharacter;
        EnterExitTexture.spriteName = "getIn";
        EnterExitTexture.GetComponent<UIButton>().normalSprite = "getIn";
        MiniMap.GetComponent<UIMiniMap>().target = PlayerCharacter.transform;
    }
    /// <summary>
    /// Opens the store app link first and falls back to the web page if OpenURL throws.
    /// </summary>
    public void MoreGames()
    {
        try
        {
            Application.OpenURL("market://search?q=pub:WelbeVel");
        }
        catch
        {
            Application.OpenURL("https://play.google.com/store/apps/developer?id=WelbeVel");
        }
    }
    public void QuitGame()
    {
        Application.Quit();
    }
    public void AskForRating()
    {
        if (!Tutorial)
        {
            if (PlayerPrefs.GetInt("AskForRating") >= 7)
            {
                PlayerPrefs.SetInt("AskForRating", 0);
                POPM.NewPopMenu(3, false, 20, "Hello,\nAre you enjoying the game?\nIf that is the case would you like to rate this game?\nIt only takes a moment!", null);
            }
        }
    }
    /// <summary>
    /// The 50 money bonus is paid only once, guarded by a PlayerPrefs flag set on the first call.
    /// The page opens on every call.
    /// </summary>
    public void OpenFacebook()
    {
        Application.OpenURL("https://www.facebook.com/WelbeVel");
        if (PlayerPrefs.GetInt("OpenedFacebook") == 0)
        {
            PlayerPrefs.SetInt("OpenedFacebook", 1);
            Money += 50;
            SM.PlayMissionFinish();
            SAVE.SaveGame(false);
            UpdateMoneyLabel();
        }
    }
    public void ShowMiniMap()
    {
        MiniMap.SetActive(true);
    }
    public void CloseMiniMap()
    {
        MiniMap.SetActive(false);
    }
    public void ShowLoadingScreen()
    {
        LoadingScreenLoader.SetActive(true);
    }
    public void ShowBlackScreen()
    {
        BlackScreen.SetActive(true);
    }
    public void CloseLoadingScreen()
    {
        LoadingScreenLoader.SetActive(false);
    }
    public void CloseBlackScreen()
    {
        BlackScreen.SetActive(false);
    }
    public void EnableHouseAd()
    {
        HouseAdPop.SetActive(true);
        HouseAdPop2.SetActive(true);
    }
    public void DisableHouseAd()
    {
        HouseAdPop.SetActive(false);
        HouseAdPop2.SetActive(false);
    }
    /// <summary>
    /// The full sequence takes 3.5 seconds. The loading screen shows for 1.5 s, then the black
    /// screen covers it for 0.5 s before it closes. An ad is then requested unless "DisableAds" is
    /// 1, and any exception from that request is ignored. After a further 1.5 s the house ads,
    /// minimap and view are restored.
    /// </summary>
    public IEnumerator ShowAdvertisement()
    {
        CloseMiniMap();
        DisableHouseAd();
        ShowLoadingScreen();
        // WaitForSeconds uses scaled time, so these delays stretch or stop if Time.timeScale
        // changes.
        yield return new WaitForSeconds(1.5f);
        ShowBlackScreen();
        yield return new WaitForSeconds(0.5f);
        CloseLoadingScreen();
        try
        {
            if (PlayerPrefs.GetInt("DisableAds") != 1)
            {
                AdsHandler.Instance.LoadAd();
            }
        }
        catch { }
        yield return new WaitForSeconds(1.5f);
        EnableHouseAd();
        ShowMiniMap();
        CloseBlackScreen();
    }
}
