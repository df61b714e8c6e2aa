using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;

// The scene in code: the objects, names, tags and Inspector values the scripts expect.
public static class Scene
{
    static GameManager GM;
    static GameObject[] Drv = new GameObject[10];

    static T A<T>(this GameObject g) where T : Component, new() => g.AddComponent<T>();
    static void F(object o, string f, object v) => o.GetType().GetField(f).SetValue(o, v);

    // At x,z on the ground (y 0.11), or at local x,z under p
    static GameObject O(string n, GameObject p = null, float x = 0, float z = 0)
    {
        var g = new GameObject(n);
        if (p) g.transform.parent = p.transform;
        g.transform.localPosition = new Vector3(x, p ? 0 : .11f, z);
        return g;
    }
    static GameObject M(string n, GameObject p = null) { var g = O(n, p); g.SetActive(false); return g; }
    static UILabel L(string n, GameObject p = null, string t = "") { var l = O(n, p).A<UILabel>(); l.text = t; return l; }
    static GameObject C(GameObject g, float r, string tag = "Untagged", bool t = false)
    {
        var c = g.A<Collider>(); c.radius = r; c.isTrigger = t; g.tag = tag; return g;
    }
    static GameObject T(string n, float x, float z, float r, string tag = "Untagged") => C(O(n, null, x, z), r, tag, true);

    static GameObject Car(string n, int t)
    {
        var g = C(O(n), 2);
        var c = g.A<PlayerCar>();
        c.GM = GM; c.CarType = t; c.CarReward = 10 * t;
        c.CarMerged = O("CarMerged", g); c.CarNotMerged = O("CarNotMerged", g);
        c.CarDoor = O("CarDoor", g, -1);
        var d = c.CarDoor.A<OpenCarDoor>();
        d.RotateTowards = new Vector3(0, 60, 0); d.StartAnimation = true;
        c.Waypoints = O("Waypoints", g);
        c.CWP = new GameObject[6];
        var s = "1 2A 2B 3A 3B 4".Split();
        for (int i = 0; i < 6; i++)
            c.CWP[i] = O("CWP_" + s[i], c.Waypoints, i < 3 ? -1.5f : 1.5f, i % 5 == 0 ? 0 : i % 2 == 1 ? 2.5f : -2.5f);
        g.A<RCCCarControllerV2>(); g.A<RCCCarCameraConfig>(); g.A<Rigidbody>();
        return g;
    }

    static AiCarScript Ai(string n, int t, Vector3 v)
    {
        var a = C(O(n, null, v.x, v.z), 2, "AiCar").A<AiCarScript>();
        a.DrivableCar = Drv[t];
        return a;
    }

    // A closed rectangle of waypoints, m per side, in driving order
    static GameObject[] Loop(string tag, float x0, float z0, float x1, float z1, int m)
    {
        var c = new[] { new Vector3(x0, 0, z0), new Vector3(x1, 0, z0), new Vector3(x1, 0, z1), new Vector3(x0, 0, z1) };
        var w = new GameObject[4 * m];
        for (int k = 0; k < 4 * m; k++)
        {
            var v = Vector3.Lerp(c[k / m], c[(k / m + 1) % 4], k % m / (float)m);
            (w[k] = O(tag, null, v.x, v.z)).tag = tag;
        }
        return w;
    }

    // Entrance at x,z; interior around ix,0 with its gangsters ahead of InsideSpawn
    static BuildingScript B(string n, int type, int own, float x, float z, float ix, string tag)
    {
        var b = T(n, x, z, 2, tag).A<BuildingScript>();
        b.GM = GM; b.BuildingType = type; b.OwnedBy = own;
        b.InsideSpawn = O("InsideSpawn", null, ix);
        b.OutsideSpawn = O("OutsideSpawn", null, x, z + 4);
        T("ExitBuildingArea", ix, -12, 1);
        b.Gangsters = new GameObject[type == 2 ? 0 : 3];
        for (int i = 0; i < b.Gangsters.Length; i++)
        {
            var g = b.Gangsters[i] = C(O("Gangster_" + (i + 1), null, ix + 4 * i - 4, 9), 1.5f, "EnemyGangster");
            g.transform.eulerAngles = new Vector3(0, 180, 0);
            g.A<EnemyGangster>().GM = GM;
            g.SetActive(false);
        }
        return b;
    }

    public static GameManager Build()
    {
        Engine.Load(() =>
        {
            var sv = O("SaveManager").A<SaveManager>();
            var so = O("SoundManager");
            for (int i = 0; i < 3; i++) so.A<AudioSource>();
            var sm = so.A<SoundManager>();
            foreach (var f in typeof(SoundManager).GetFields())
                if (f.FieldType == typeof(AudioClip)) f.SetValue(sm, new AudioClip { name = f.Name });

            var gm = O("GameManager");
            GM = gm.A<GameManager>();
            GM.SAVE = sv; GM.SM = sm;
            GM.ALS = gm.A<AdmobLoadingScreen>();
            GM.AdmobAdCode = GM.HouseAdsCode = "ad-code";
            GM.BundleIndentifier = "com.example.game";

            // HUD and menus
            GM.MoneyLabel = L("MoneyLabel"); GM.GoldBarLabel = L("GoldBarLabel");
            GM.BlackScreen = M("BlackScreen");
            GM.HouseAdPop = O("HouseAdPop"); GM.HouseAdPop2 = O("HouseAdPop2");
            GM.WalkingControls = O("WalkingControls");
            (GM.DrivingControls = O("DrivingControls")).A<TestCarScript>();
            var cc = GM.CombatControls = M("CombatControls");
            GM.MissionInfoButton = M("MissionInfoButton");
            (GM.MiniMap = O("MiniMap")).A<UIMiniMap>();
            GM.PauseMenu = M("PauseMenu");
            GM.PauseMenuButton_MissionInfo = O("PauseMenuButton_MissionInfo", GM.PauseMenu);
            GM.PauseMenuButton_Missions = O("PauseMenuButton_Missions", GM.PauseMenu);
            GM.MissionsMenu = M("MissionsMenu");
            var sh = (GM.ShopMenu = M("ShopMenu")).A<ShopScript>();
            sh.GM = GM; sh.Tab1 = O("ShopTab1", GM.ShopMenu); sh.Tab2 = O("ShopTab2", GM.ShopMenu);
            GM.WI = (GM.WeaponsMenu = M("WeaponsMenu")).A<WeaponInformation>();
            GM.WI.GM = GM;
            foreach (var n in "Name Damage ClipSize Accuracy Price".Split()) F(GM.WI, "Weapon" + n + "Label", L(n, GM.WeaponsMenu));
            GM.SkillsMenu = M("SkillsMenu");
            foreach (var n in "Health Stamina Aiming SkillPoints Level".Split()) F(GM, "SkillMenu" + n + "Label", L(n, GM.SkillsMenu));
            GM.REM = (GM.RealEstateMenu = M("RealEstateMenu")).A<RealEstateMenu>();
            GM.REM.GM = GM; GM.REM.Tab_1 = O("EstateTab1", GM.RealEstateMenu); GM.REM.Tab_2 = O("EstateTab2", GM.RealEstateMenu);
            GM.LeveledUp = M("LeveledUp"); GM.RealEstateDoneMenu = M("RealEstateDoneMenu");
            var ee = O("EnterExitButton"); GM.EnterExitTexture = ee.A<UISprite>(); ee.A<UIButton>();

            var ls = M("LoadingScreen");
            var lsc = ls.A<LoadingScreenScript>();
            lsc.Screen_1 = O("Screen_1", ls); lsc.Screen_2 = O("Screen_2", ls);
            var h = new[] { "Missions pay money and XP.", "Buy faster cars in the garage.", "Owned buildings earn money.",
                "Running uses stamina.", "Spend skill points in the skills menu.", "Bump traffic for a dollar.",
                "Trade gold bars for money in the shop.", "Deliver the wanted car to get paid.", "Reload before a fight." };
            for (int i = 1; i < 10; i++) F(lsc, "Hint_" + i, L("Hint_" + i, ls, h[i - 1]).gameObject);
            GM.LoadingScreenLoader = ls;

            var pp = M("PopMenu");
            var pop = GM.POPM = pp.A<PopMenu>();
            pop.GM = GM;
            for (int i = 1; i < 5; i++)
            {
                var y = M("Layout_" + i, pp);
                var k = "Layout_" + i;
                F(pop, k, y); F(pop, k + "_txt", L("Text", y).gameObject);
                if (i < 4)
                {
                    F(pop, k + "_Image", O("Image", y).A<UITexture>().gameObject);
                    // Layout 4 borrows layout 3's buttons
                    foreach (var b in "Accept Decline Continue".Split()) F(pop, k + "_" + b + "Button", O(b + "Button", i < 3 ? y : pp));
                }
            }
            pop.Layout_2_DeclineText = L("Text", pop.Layout_2_DeclineButton);
            pop.Layout_2_AcceptText = L("Text", pop.Layout_2_AcceptButton);

            var tu = M("Tutorial");
            GM.TUT = tu.A<TutorialScript>();
            GM.TUT.GM = GM; GM.TUT.TutorialLabel = L("TutorialLabel", tu); GM.TUT.NextButton = O("NextButton", tu);

            var ar = O("MissionArrow");
            GM.AI = ar.A<ArrowIndicator>();
            GM.AI.GM = GM; GM.AI.Arrow = O("Arrow", ar);

            // Player, 6 units from the parked car
            var p = GM.PlayerCharacter = GM.PlayerGameObject = C(O("ThirdPersonController", null, -6), 1.5f);
            var rb = p.A<Rigidbody>();
            var pm = p.A<PlayerManager>();
            pm.GM = GM;
            (pm.TPC = p.A<ThirdPersonCharacter>()).m_Animator = p.A<Animator>();
            pm.TPU = p.A<ThirdPersonUserControl>();
            foreach (var w in "Pistol Rifle Shotgun".Split())
                for (int i = 1; i < 5; i++)
                {
                    var g = O(w + i, p);
                    O("MuzzleFlash", g).A<ParticleSystem>();
                    F(pm, w + i, g);
                }
            pm.AmmoInClipLabel = L("AmmoInClip", cc); pm.AmmoInInventoryLabel = L("AmmoInInventory", cc);
            pm.healthLabel = L("Health", cc); pm.armorLabel = L("Armor", cc);
            pm.TargetCursor = O("TargetCursor", cc);
            var st = O("StaminaBar");
            pm.UIS = st.A<UISlider>(); pm.SliderFG = O("SliderFG", st).A<UISprite>(); pm.SliderBG = O("SliderBG", st).A<UISprite>();

            GM.UICamera = O("UICamera").A<Camera>();
            var gc = O("GameCamera", null, -6, -5);
            gc.A<Camera>();
            GM.GameCamera = gc.A<RCCCarCamera>();
            GM.GameCamera.playerCar = p.transform; GM.GameCamera.playerRigid = rb;
            gc.A<GameCameraScript>();
            var mc = O("MiniMapCamera");
            mc.A<Camera>();
            var sf = mc.A<SmoothFollowCS>();
            sf.target = sf.targetToLookAt = p.transform; sf.distance = 10; sf.height = 40;

            GM.PlayerCarSpawn = O("PlayerCarSpawn");
            var pr = new[] { 40, 60, 80, 120, 160, 220, 300, 400 };
            for (int i = 1; i < 9; i++)
            {
                var g = Car("PlayerCar_" + i, i);
                g.SetActive(false);
                F(GM, "PlayerCarGO_" + i, g);
                F(GM, "CarBuyPrice_" + i, pr[i - 1]);
            }
            GM.PlayerCar = GM.PlayerCarGO_1;

            for (int i = 1; i < 10; i++)
            {
                var a = new GameObject[10];
                for (int j = 0; j < 10; j++) (a[j] = O("Impact_" + i)).A<ParticleSystem>();
                F(GM, "ImpactArray_" + i, a);
            }
            GM.PooledLabelArray = new GameObject[4];
            for (int i = 0; i < 4; i++)
            {
                var g = GM.PooledLabelArray[i] = M("PooledLabel");
                g.A<UILabel>();
                var s = g.A<PooledLabelScript>();
                s.GM = GM; s.DollarsIcon = O("DollarsIcon", g);
            }

            // Traffic: a road loop reaching 440 units out, a sidewalk loop inside it
            var tc = GM.TC = O("TrafficController").A<TrafficController>();
            tc.GM = GM; tc.LSC = lsc;
            tc.ActivateAiCarDistance = 150; tc.ActivateAiPedestrianDistance = 100;
            tc.TestPedestrian = O("TestPedestrian");
            for (int t = 1; t < 10; t++) Engine.Prefab(Drv[t] = Car("DrivableCar_" + t, t));
            var r = Loop("AiCarWaypoints", 40, 40, 440, 140, 10);
            var sw = Loop("AiPedestrianWaypoints", 50, 50, 130, 130, 6);
            for (int i = 1; i < 10; i++) Ai("TrafficCar_" + i + "(Clone)", i, r[4 * i - 4].transform.position);
            for (int i = 1; i < 4; i++) Ai("ParkedCar_" + i, i, new Vector3(20, 0, 30 + 30 * i)).Parked = true;
            for (int i = 1; i < 7; i++)
            {
                var v = sw[4 * i - 4].transform.position;
                var g = C(O("Pedestrian_" + i + "(Clone)", null, v.x, v.z), 1, "AiPedestrian");
                g.A<AiPedestrianScript>(); g.A<Animator>();
            }

            // Props
            O("Sign", null, -20, 60).A<RotationArroundY>();
            O("Fan", null, -40, 60).A<RotationArroundZ>();
            O("Tree", null, -60, 60).A<RandomStartYRotation>();
            O("Bin", null, -80, 60).A<RandomActivate>();

            // Missions
            var ms = "StealCar Package ShootoutRestaurant ShootoutBar".Split();
            for (int i = 0; i < 4; i++) T("StartMission_" + ms[i], -20 - 20 * i, 30, 2);
            for (int i = 0; i < 4; i++) T("PackageSpawn", -20 - 20 * i, -30, 2, "PackageSpawnPoint");
            for (int i = 0; i < 3; i++) T("CarDeliverySpot", -20 - 30 * i, -60, 4, "CarDeliverySpot");
            for (int i = 1; i < 13; i++)
            {
                var g = T("Package_" + i, 0, 0, 1);
                Engine.Prefab(g);
                Engine.Prefabs["MissionItems/Packages/Package_" + i] = g;
            }

            // Buildings, each interior far out at x 1000 + 100 i; the garage's at 2000
            var bt = new[] { 1, 1, 3, 3, 4, 4 };
            for (int i = 0; i < 6; i++) B("Building_" + (i + 1), bt[i], 2, -20 - 20 * i, -90, 1000 + 100 * i, "Building");
            B("GarageEntrance", 2, 1, -20, -120, 2000, "Untagged").BuildingCarSpawnPosition = O("GarageCarSpawn", null, 2000, 30);
            for (int i = 1; i < 9; i++) T("GarageBuyCar_" + i, 1980 + 5 * i, 15, 1);
        });
        return GM;
    }
}
