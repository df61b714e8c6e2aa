/*
 * Builds the whole scene inside Engine.Load and returns its GameManager. This covers managers, HUD
 * and menus, popup layouts, tutorial, mission arrow, the player with guns and combat labels,
 * cameras, buyable and drivable cars, effect and label pools, traffic on two waypoint loops,
 * props, mission triggers and buildings. Scripts are wired by setting their fields, directly or by
 * reflection through names built from strings. The static GM is set early and read by NewCar and
 * NewBuilding, and drivable car prefabs are made before traffic cars take them from DrivableCars.
 */
using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;

// The scene in code: the objects, names, tags and Inspector values the scripts expect.
public static class Scene
{
    static GameManager GM;
    /// <summary>
    /// Indexed by car type 1 to 9; slot 0 stays null.
    /// </summary>
    static GameObject[] DrivableCars = new GameObject[10];

    /// <summary>
    /// Wrapper over AddComponent that returns the new component so calls can chain.
    /// </summary>
    static T Add<T>(this GameObject obj) where T : Component, new() => obj.AddComponent<T>();
    /// <summary>
    /// Sets a public field by name. With no such field, GetField returns null and the call throws,
    /// so every built name must match a real field.
    /// </summary>
    static void SetField(object target, string field, object value) => target.GetType().GetField(field).SetValue(target, value);

    // At x,z on the ground (y 0.11), or at local x,z under parent
    static GameObject NewObject(string name, GameObject parent = null, float x = 0, float z = 0)
    {
        var obj = new GameObject(name);
        if (parent) obj.transform.parent = parent.transform;
        // Root objects sit at height 0.11, children at local height 0. The parent is set first, so
        // x and z are local to it.
        obj.transform.localPosition = new Vector3(x, parent ? 0 : .11f, z);
        return obj;
    }
    /// <summary>
    /// Menus and other objects made this way start hidden.
    /// </summary>
    static GameObject NewMenu(string name, GameObject parent = null) { var menu = NewObject(name, parent); menu.SetActive(false); return menu; }
    static UILabel NewLabel(string name, GameObject parent = null, string text = "") { var label = NewObject(name, parent).Add<UILabel>(); label.text = text; return label; }
    static GameObject AddCollider(GameObject obj, float radius, string tag = "Untagged", bool isTrigger = false)
    {
        // Returns the object, not the collider, so it nests inside NewObject and Add calls.
        var collider = obj.Add<Collider>(); collider.radius = radius; collider.isTrigger = isTrigger; obj.tag = tag; return obj;
    }
    static GameObject NewTrigger(string name, float x, float z, float radius, string tag = "Untagged") => AddCollider(NewObject(name, null, x, z), radius, tag, true);

    static GameObject NewCar(string name, int carType)
    {
        var car = AddCollider(NewObject(name), 2);
        var playerCar = car.Add<PlayerCar>();
        // Reward scales with type, so type 3 pays 30.
        playerCar.GM = GM; playerCar.CarType = carType; playerCar.CarReward = 10 * carType;
        playerCar.CarMerged = NewObject("CarMerged", car); playerCar.CarNotMerged = NewObject("CarNotMerged", car);
        // The door sits 1 unit to the car's -x side, and its animation turns it to a yaw of 60.
        playerCar.CarDoor = NewObject("CarDoor", car, -1);
        var door = playerCar.CarDoor.Add<OpenCarDoor>();
        door.RotateTowards = new Vector3(0, 60, 0); door.StartAnimation = true;
        playerCar.Waypoints = NewObject("Waypoints", car);
        playerCar.CWP = new GameObject[6];
        var waypointNames = "1 2A 2B 3A 3B 4".Split();
        // Local x,z for the six points: CWP_1 (-1.5,0), CWP_2A (-1.5,2.5), CWP_2B (-1.5,-2.5),
        // CWP_3A (1.5,2.5), CWP_3B (1.5,-2.5), CWP_4 (1.5,0). Here i<3 picks the -x side, i%5==0
        // the middle, and odd i the +z end.
        for (int i = 0; i < 6; i++)
            playerCar.CWP[i] = NewObject("CWP_" + waypointNames[i], playerCar.Waypoints, i < 3 ? -1.5f : 1.5f, i % 5 == 0 ? 0 : i % 2 == 1 ? 2.5f : -2.5f);
        car.Add<RCCCarControllerV2>(); car.Add<RCCCarCameraConfig>(); car.Add<Rigidbody>();
        return car;
    }

    static AiCarScript NewTrafficCar(string name, int carType, Vector3 position)
    {
        // Tagged AiCar, with a radius 2 solid collider.
        var aiCar = AddCollider(NewObject(name, null, position.x, position.z), 2, "AiCar").Add<AiCarScript>();
        // The prefab that ReplaceWithDrivableCar instantiates, so DrivableCars must already hold
        // this type.
        aiCar.DrivableCar = DrivableCars[carType];
        return aiCar;
    }

    // A closed rectangle of waypoints, perSide to a side, in driving order
    static GameObject[] NewWaypointLoop(string tag, float x0, float z0, float x1, float z1, int perSide)
    {
        // Side s runs from corners[s] to corners[s+1], and the fourth side wraps back to the first
        // corner.
        var corners = new[] { new Vector3(x0, 0, z0), new Vector3(x1, 0, z0), new Vector3(x1, 0, z1), new Vector3(x0, 0, z1) };
        var waypoints = new GameObject[4 * perSide];
        for (int k = 0; k < 4 * perSide; k++)
        {
            // The fraction along a side is k%perSide/perSide, so each corner appears once. With 10
            // per side on the road loop, k 5 is (240,40) and k 15 is (440,90). Each point is named
            // and tagged with tag, at ground height.
            var position = Vector3.Lerp(corners[k / perSide], corners[(k / perSide + 1) % 4], k % perSide / (float)perSide);
            (waypoints[k] = NewObject(tag, null, position.x, position.z)).tag = tag;
        }
        return waypoints;
    }

    // Entrance at x,z; interior around interiorX,0 with its gangsters ahead of InsideSpawn
    static BuildingScript NewBuilding(string name, int type, int ownedBy, float x, float z, float interiorX, string tag)
    {
        // The entrance is a radius 2 trigger carrying the given tag.
        var building = NewTrigger(name, x, z, 2, tag).Add<BuildingScript>();
        building.GM = GM; building.BuildingType = type; building.OwnedBy = ownedBy;
        // InsideSpawn is at (interiorX, 0), and OutsideSpawn is 4 units in +z from the entrance.
        building.InsideSpawn = NewObject("InsideSpawn", null, interiorX);
        building.OutsideSpawn = NewObject("OutsideSpawn", null, x, z + 4);
        // The exit trigger is 12 units in -z from InsideSpawn. It is not stored on the building.
        NewTrigger("ExitBuildingArea", interiorX, -12, 1);
        // The garage, type 2, gets no gangsters; every other type gets three.
        building.Gangsters = new GameObject[type == 2 ? 0 : 3];
        for (int i = 0; i < building.Gangsters.Length; i++)
        {
            // Gangsters stand at interiorX -4, +0 and +4, 9 units ahead of InsideSpawn. A yaw of
            // 180 has them face back towards it.
            var gangster = building.Gangsters[i] = AddCollider(NewObject("Gangster_" + (i + 1), null, interiorX + 4 * i - 4, 9), 1.5f, "EnemyGangster");
            gangster.transform.eulerAngles = new Vector3(0, 180, 0);
            gangster.Add<EnemyGangster>().GM = GM;
            // Hidden until EnterBuilding shows them for a shootout.
            gangster.SetActive(false);
        }
        return building;
    }

    public static GameManager Build()
    {
        Engine.Load(() =>
        {
            var saveManager = NewObject("SaveManager").Add<SaveManager>();
            var soundManagerObject = NewObject("SoundManager");
            // Three audio sources are added before SoundManager.
            for (int i = 0; i < 3; i++) soundManagerObject.Add<AudioSource>();
            var soundManager = soundManagerObject.Add<SoundManager>();
            // Every public AudioClip field of SoundManager gets its own clip, named after the
            // field.
            foreach (var field in typeof(SoundManager).GetFields())
                if (field.FieldType == typeof(AudioClip)) field.SetValue(soundManager, new AudioClip { name = field.Name });

            var gameManagerObject = NewObject("GameManager");
            GM = gameManagerObject.Add<GameManager>();
            GM.SAVE = saveManager; GM.SM = soundManager;
            GM.ALS = gameManagerObject.Add<AdmobLoadingScreen>();
            GM.AdmobAdCode = GM.HouseAdsCode = "ad-code";
            GM.BundleIndentifier = "com.example.game";

            // HUD and menus
            GM.MoneyLabel = NewLabel("MoneyLabel"); GM.GoldBarLabel = NewLabel("GoldBarLabel");
            GM.BlackScreen = NewMenu("BlackScreen");
            GM.HouseAdPop = NewObject("HouseAdPop"); GM.HouseAdPop2 = NewObject("HouseAdPop2");
            GM.WalkingControls = NewObject("WalkingControls");
            (GM.DrivingControls = NewObject("DrivingControls")).Add<TestCarScript>();
            // CombatControls starts hidden. The ammo, health and armor labels and the target
            // cursor are placed under it later, so they show only with it.
            var combatControls = GM.CombatControls = NewMenu("CombatControls");
            GM.MissionInfoButton = NewMenu("MissionInfoButton");
            (GM.MiniMap = NewObject("MiniMap")).Add<UIMiniMap>();
            GM.PauseMenu = NewMenu("PauseMenu");
            GM.PauseMenuButton_MissionInfo = NewObject("PauseMenuButton_MissionInfo", GM.PauseMenu);
            GM.PauseMenuButton_Missions = NewObject("PauseMenuButton_Missions", GM.PauseMenu);
            GM.MissionsMenu = NewMenu("MissionsMenu");
            var shop = (GM.ShopMenu = NewMenu("ShopMenu")).Add<ShopScript>();
            // The tabs are children of the shop, so they hide with it.
            shop.GM = GM; shop.Tab1 = NewObject("ShopTab1", GM.ShopMenu); shop.Tab2 = NewObject("ShopTab2", GM.ShopMenu);
            GM.WI = (GM.WeaponsMenu = NewMenu("WeaponsMenu")).Add<WeaponInformation>();
            GM.WI.GM = GM;
            // Fills WeaponNameLabel, WeaponDamageLabel, WeaponClipSizeLabel, WeaponAccuracyLabel
            // and WeaponPriceLabel with labels named Name, Damage and so on. As children of
            // WeaponsMenu, they are listed by the show command.
            foreach (var stat in "Name Damage ClipSize Accuracy Price".Split()) SetField(GM.WI, "Weapon" + stat + "Label", NewLabel(stat, GM.WeaponsMenu));
            GM.SkillsMenu = NewMenu("SkillsMenu");
            // The same for SkillMenuHealthLabel through SkillMenuLevelLabel on GameManager, under
            // SkillsMenu.
            foreach (var skill in "Health Stamina Aiming SkillPoints Level".Split()) SetField(GM, "SkillMenu" + skill + "Label", NewLabel(skill, GM.SkillsMenu));
            GM.REM = (GM.RealEstateMenu = NewMenu("RealEstateMenu")).Add<RealEstateMenu>();
            GM.REM.GM = GM; GM.REM.Tab_1 = NewObject("EstateTab1", GM.RealEstateMenu); GM.REM.Tab_2 = NewObject("EstateTab2", GM.RealEstateMenu);
            GM.LeveledUp = NewMenu("LeveledUp"); GM.RealEstateDoneMenu = NewMenu("RealEstateDoneMenu");
            // The enter/exit button starts visible, and its sprite is held as EnterExitTexture.
            var enterExitButton = NewObject("EnterExitButton"); GM.EnterExitTexture = enterExitButton.Add<UISprite>(); enterExitButton.Add<UIButton>();

            var loadingScreen = NewMenu("LoadingScreen");
            var loadingScreenScript = loadingScreen.Add<LoadingScreenScript>();
            loadingScreenScript.Screen_1 = NewObject("Screen_1", loadingScreen); loadingScreenScript.Screen_2 = NewObject("Screen_2", loadingScreen);
            var hints = new[] { "Missions pay money and XP.", "Buy faster cars in the garage.", "Owned buildings earn money.",
                "Running uses stamina.", "Spend skill points in the skills menu.", "Bump traffic for a dollar.",
                "Trade gold bars for money in the shop.", "Deliver the wanted car to get paid.", "Reload before a fight." };
            // Hint_1 to Hint_9 take hints[0] to hints[8] as their text.
            for (int i = 1; i < 10; i++) SetField(loadingScreenScript, "Hint_" + i, NewLabel("Hint_" + i, loadingScreen, hints[i - 1]).gameObject);
            GM.LoadingScreenLoader = loadingScreen;

            var popMenuObject = NewMenu("PopMenu");
            var popMenu = GM.POPM = popMenuObject.Add<PopMenu>();
            popMenu.GM = GM;
            // Layout_1 to Layout_4 start hidden, and each has a Text label stored in Layout_i_txt.
            for (int i = 1; i < 5; i++)
            {
                var layoutName = "Layout_" + i;
                var layout = NewMenu(layoutName, popMenuObject);
                SetField(popMenu, layoutName, layout); SetField(popMenu, layoutName + "_txt", NewLabel("Text", layout).gameObject);
                // Only layouts 1 to 3 get an image and Accept, Decline and Continue buttons.
                // Layout 3's buttons hang from the PopMenu itself, not from Layout_3, so hiding
                // Layout_3 leaves them in place.
                if (i < 4)
                {
                    SetField(popMenu, layoutName + "_Image", NewObject("Image", layout).Add<UITexture>().gameObject);
                    // Layout 4 borrows layout 3's buttons
                    foreach (var button in "Accept Decline Continue".Split()) SetField(popMenu, layoutName + "_" + button + "Button", NewObject(button + "Button", i < 3 ? layout : popMenuObject));
                }
            }
            // Only layout 2's Accept and Decline buttons get a child Text label.
            popMenu.Layout_2_DeclineText = NewLabel("Text", popMenu.Layout_2_DeclineButton);
            popMenu.Layout_2_AcceptText = NewLabel("Text", popMenu.Layout_2_AcceptButton);

            var tutorial = NewMenu("Tutorial");
            GM.TUT = tutorial.Add<TutorialScript>();
            // The tutorial starts hidden, with its label and next button as children.
            GM.TUT.GM = GM; GM.TUT.TutorialLabel = NewLabel("TutorialLabel", tutorial); GM.TUT.NextButton = NewObject("NextButton", tutorial);

            var missionArrow = NewObject("MissionArrow");
            GM.AI = missionArrow.Add<ArrowIndicator>();
            // The arrow is a child of MissionArrow, which ArrowIndicator keeps 3 units above the
            // player and turns towards the target.
            GM.AI.GM = GM; GM.AI.Arrow = NewObject("Arrow", missionArrow);

            // Player, 6 units from the parked car
            var player = GM.PlayerCharacter = GM.PlayerGameObject = AddCollider(NewObject("ThirdPersonController", null, -6), 1.5f);
            var playerRigidbody = player.Add<Rigidbody>();
            var playerManager = player.Add<PlayerManager>();
            playerManager.GM = GM;
            (playerManager.TPC = player.Add<ThirdPersonCharacter>()).m_Animator = player.Add<Animator>();
            playerManager.TPU = player.Add<ThirdPersonUserControl>();
            // Makes twelve guns, Pistol1 to Shotgun4. Each is a child of the player with a
            // MuzzleFlash particle system, set into the PlayerManager field of the same name.
            foreach (var weapon in "Pistol Rifle Shotgun".Split())
                for (int i = 1; i < 5; i++)
                {
                    var gun = NewObject(weapon + i, player);
                    NewObject("MuzzleFlash", gun).Add<ParticleSystem>();
                    SetField(playerManager, weapon + i, gun);
                }
            playerManager.AmmoInClipLabel = NewLabel("AmmoInClip", combatControls); playerManager.AmmoInInventoryLabel = NewLabel("AmmoInInventory", combatControls);
            playerManager.healthLabel = NewLabel("Health", combatControls); playerManager.armorLabel = NewLabel("Armor", combatControls);
            playerManager.TargetCursor = NewObject("TargetCursor", combatControls);
            var staminaBar = NewObject("StaminaBar");
            // The stamina bar is a root object with foreground and background sprites.
            playerManager.UIS = staminaBar.Add<UISlider>(); playerManager.SliderFG = NewObject("SliderFG", staminaBar).Add<UISprite>(); playerManager.SliderBG = NewObject("SliderBG", staminaBar).Add<UISprite>();

            GM.UICamera = NewObject("UICamera").Add<Camera>();
            // Starts 5 units behind the player in z.
            var gameCamera = NewObject("GameCamera", null, -6, -5);
            gameCamera.Add<Camera>();
            GM.GameCamera = gameCamera.Add<RCCCarCamera>();
            // Set before GameCameraScript is added, because its Awake takes the PlayerManager from
            // this target.
            GM.GameCamera.playerCar = player.transform; GM.GameCamera.playerRigid = playerRigidbody;
            gameCamera.Add<GameCameraScript>();
            var miniMapCamera = NewObject("MiniMapCamera");
            miniMapCamera.Add<Camera>();
            var smoothFollow = miniMapCamera.Add<SmoothFollowCS>();
            // The minimap camera follows and looks at the player from 40 up and 10 back.
            smoothFollow.target = smoothFollow.targetToLookAt = player.transform; smoothFollow.distance = 10; smoothFollow.height = 40;

            GM.PlayerCarSpawn = NewObject("PlayerCarSpawn");
            var carPrices = new[] { 40, 60, 80, 120, 160, 220, 300, 400 };
            // Creates hidden PlayerCar_1 to PlayerCar_8, stored in PlayerCarGO_i, each with price
            // CarBuyPrice_i. For example, type 4 costs 120 and rewards 40.
            for (int i = 1; i < 9; i++)
            {
                var car = NewCar("PlayerCar_" + i, i);
                car.SetActive(false);
                SetField(GM, "PlayerCarGO_" + i, car);
                SetField(GM, "CarBuyPrice_" + i, carPrices[i - 1]);
            }
            // The first car is the starting one.
            GM.PlayerCar = GM.PlayerCarGO_1;

            // ImpactArray_1 to ImpactArray_9 each hold ten particle objects named Impact_i.
            for (int i = 1; i < 10; i++)
            {
                var impacts = new GameObject[10];
                for (int j = 0; j < 10; j++) (impacts[j] = NewObject("Impact_" + i)).Add<ParticleSystem>();
                SetField(GM, "ImpactArray_" + i, impacts);
            }
            // Four hidden pooled labels, each with a DollarsIcon child; the show command prints
            // the active ones.
            GM.PooledLabelArray = new GameObject[4];
            for (int i = 0; i < 4; i++)
            {
                var pooledLabel = GM.PooledLabelArray[i] = NewMenu("PooledLabel");
                pooledLabel.Add<UILabel>();
                var pooledLabelScript = pooledLabel.Add<PooledLabelScript>();
                pooledLabelScript.GM = GM; pooledLabelScript.DollarsIcon = NewObject("DollarsIcon", pooledLabel);
            }

            // Traffic: a road loop reaching 440 units out, a sidewalk loop inside it
            var trafficController = GM.TC = NewObject("TrafficController").Add<TrafficController>();
            trafficController.GM = GM; trafficController.LSC = loadingScreenScript;
            // Activation distances are 150 for cars and 100 for pedestrians.
            trafficController.ActivateAiCarDistance = 150; trafficController.ActivateAiPedestrianDistance = 100;
            trafficController.TestPedestrian = NewObject("TestPedestrian");
            // DrivableCar_1 to DrivableCar_9 are registered as prefabs and kept in DrivableCars
            // before any traffic car takes one.
            for (int carType = 1; carType < 10; carType++) Engine.Prefab(DrivableCars[carType] = NewCar("DrivableCar_" + carType, carType));
            // Road corners are (40,40) and (440,140), 10 per side, making 40 waypoints. Sidewalk
            // corners are (50,50) and (130,130), 6 per side, making 24.
            var roadWaypoints = NewWaypointLoop("AiCarWaypoints", 40, 40, 440, 140, 10);
            var sidewalkWaypoints = NewWaypointLoop("AiPedestrianWaypoints", 50, 50, 130, 130, 6);
            // Traffic car i starts on road waypoint 4i-4. Car 1 is at (40,40); car 9 takes index
            // 32, on the fourth side at (40,120).
            for (int i = 1; i < 10; i++) NewTrafficCar("TrafficCar_" + i + "(Clone)", i, roadWaypoints[4 * i - 4].transform.position);
            // Three parked cars at x 20, z 60, 90 and 120. Parked stops AiCarScript from driving
            // them.
            for (int i = 1; i < 4; i++) NewTrafficCar("ParkedCar_" + i, i, new Vector3(20, 0, 30 + 30 * i)).Parked = true;
            for (int i = 1; i < 7; i++)
            {
                // Pedestrian i stands on sidewalk waypoint 4i-4, indices 0 to 20. Its TC is not
                // set here.
                var position = sidewalkWaypoints[4 * i - 4].transform.position;
                var pedestrian = AddCollider(NewObject("Pedestrian_" + i + "(Clone)", null, position.x, position.z), 1, "AiPedestrian");
                pedestrian.Add<AiPedestrianScript>(); pedestrian.Add<Animator>();
            }

            // Props
            NewObject("Sign", null, -20, 60).Add<RotationArroundY>();
            NewObject("Fan", null, -40, 60).Add<RotationArroundZ>();
            NewObject("Tree", null, -60, 60).Add<RandomStartYRotation>();
            NewObject("Bin", null, -80, 60).Add<RandomActivate>();

            // Missions
            var missionNames = "StealCar Package ShootoutRestaurant ShootoutBar".Split();
            // Mission start triggers stand 20 apart along z 30, from StealCar at x -20 to
            // ShootoutBar at x -80.
            for (int i = 0; i < 4; i++) NewTrigger("StartMission_" + missionNames[i], -20 - 20 * i, 30, 2);
            // Four package spawn points along z -30 and three radius 4 car delivery spots along z
            // -60, found by their tags.
            for (int i = 0; i < 4; i++) NewTrigger("PackageSpawn", -20 - 20 * i, -30, 2, "PackageSpawnPoint");
            for (int i = 0; i < 3; i++) NewTrigger("CarDeliverySpot", -20 - 30 * i, -60, 4, "CarDeliverySpot");
            for (int i = 1; i < 13; i++)
            {
                // Package_1 to Package_12 are built at the origin as prefabs. Each is also entered
                // in Engine.Prefabs under its MissionItems/Packages path.
                var package = NewTrigger("Package_" + i, 0, 0, 1);
                Engine.Prefab(package);
                Engine.Prefabs["MissionItems/Packages/Package_" + i] = package;
            }

            // Buildings, each interior far out at x 1000 + 100 i; the garage's at 2000, its bought cars parked outside its entrance
            var buildingTypes = new[] { 1, 1, 3, 3, 4, 4 };
            // Six buildings of types 1, 1, 3, 3, 4 and 4, all owned by 2. Entrances are 20 apart
            // along z -90, from x -20 to -120, with interiors at x 1000 to 1500.
            for (int i = 0; i < 6; i++) NewBuilding("Building_" + (i + 1), buildingTypes[i], 2, -20 - 20 * i, -90, 1000 + 100 * i, "Building");
            // The garage is type 2, owned by the player (1), with no gangsters.
            NewBuilding("GarageEntrance", 2, 1, -20, -120, 2000, "Untagged").BuildingCarSpawnPosition = NewObject("GarageCarSpawn", null, -12, -116);
            // GarageBuyCar_1 to GarageBuyCar_8 stand at x 1985 to 2020, z 15, inside the garage
            // interior ahead of its InsideSpawn.
            for (int i = 1; i < 9; i++) NewTrigger("GarageBuyCar_" + i, 1980 + 5 * i, 15, 1);
        });
        // GM was assigned while Load ran the builder.
        return GM;
    }
}
