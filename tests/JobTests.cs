/*
 * Plays the game through one fact per part of play by sending typed commands (goto, click, key,
 * stick, frames) through Run, then checks the objects, popup texts and saved preferences that
 * result. Each fact starts from the fresh world that GameTest builds. Most facts first call Saved,
 * so the tutorial is off and the start's loading and ad sequence has already passed. Timings are
 * given as frame counts: with the stub's fixed 0.02 s step, 50 frames make one second. Case reads
 * the popup's private AcceptCase field by reflection, so the numbers compared with it are the
 * popup's own case codes.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// One test for each part of play, played as the start builds the game.
public class JobTests : GameTest
{
    /// <summary>
    /// On a first launch with no save, the tutorial is on and the pistol starts with 30 rounds. The
    /// game is paused on its first frame and runs again within 20 frames (0.4 s).
    /// </summary>
    [Fact]
    public void StartAndLoading()
    {
        Run("frames 1");
        var ls = GM.LoadingScreenLoader.GetComponent<LoadingScreenScript>();
        Assert.NotEqual(ls.Screen_1.activeSelf, ls.Screen_2.activeSelf);
        // Exactly one loading hint object may be shown.
        Assert.Single(Engine.Objects, o => o.name.StartsWith("Hint_") && o.activeSelf);
        // The third AudioSource on the sound manager is the music, and it must loop at full
        // volume.
        var music = GM.SM.GetComponents<AudioSource>()[2];
        Assert.True(music.clip.name == "MusicSound" && music.loop && music.volume == 1);
        Assert.True(GM.Tutorial && GM.TUT.gameObject.activeSelf);
        Assert.Equal(30, Pref("PistolAmmo"));
        Assert.True(GM.Paused);
        Run("frames 20");
        Assert.False(GM.Paused);
        Assert.True(GM.LoadingScreenLoader.activeSelf && GM.MiniMap.activeSelf);
        // 5 s after the traffic is up: loading screen, then black screen, ad request, HUD back
        Run("frames 280");
        // After 301 frames in all (6.02 s), the minimap is hidden and neither ad popup nor the
        // black screen is up. Forty frames later the black screen covers the view. After 120 more
        // frames, it and the loading screen are gone, the minimap and both house ad popups are
        // shown, and an ad request has been logged.
        Assert.False(GM.MiniMap.activeSelf || GM.HouseAdPop.activeSelf || GM.BlackScreen.activeSelf);
        Run("frames 40");
        Assert.True(GM.BlackScreen.activeSelf);
        Run("frames 120");
        Assert.False(GM.LoadingScreenLoader.activeSelf || GM.BlackScreen.activeSelf);
        Assert.True(GM.MiniMap.activeSelf && GM.HouseAdPop.activeSelf && GM.HouseAdPop2.activeSelf);
        Assert.Contains("Ad requested", Out.ToString());
        Assert.Contains("Start Game / Game loaded", Out.ToString());
    }

    /// <summary>
    /// Saved stores the gold, car and level keys, and the OpenFacebook click then pays $50 into the
    /// save. The relaunch must read all of them back: 4 bars in the label, car 3 active in place of
    /// car 1, and level 2. The pistol ammo was never stored, so it falls back to 30.
    /// </summary>
    [Fact]
    public void SaveAndLoad()
    {
        Saved("GoldBars", 4, "OwnedCar", 3, "Player_Level", 2);
        Run("click GameManager OpenFacebook");
        Launch();
        Run("frames 1");
        Assert.False(GM.Tutorial || GM.TUT.gameObject.activeSelf);
        Assert.Equal("50", GM.MoneyLabel.text);
        Assert.Equal("4", GM.GoldBarLabel.text);
        Assert.Same(GM.PlayerCarGO_3, GM.PlayerCar);
        Assert.True(GM.PlayerCarGO_3.activeSelf && !GM.PlayerCarGO_1.activeSelf);
        Assert.Equal(2, PM.Player_Level);
        Assert.Equal(30, PM.PistolAmmo);
        // A save with no GameManager about (another scene) leaves the stored progress alone
        var save = GM.SAVE;
        Object.Destroy(GM.gameObject);
        save.SaveGame();
        Assert.Equal(50, Pref("Money"));
    }

    /// <summary>
    /// Each submenu opened from the pause menu hides that menu, and Escape returns to it while the
    /// game stays paused.
    /// </summary>
    [Fact]
    public void PauseAndMenus()
    {
        Saved();
        Run("click GameManager PauseGame");
        Assert.True(GM.Paused && GM.PauseMenu.activeSelf && GM.PauseMenuButton_Missions.activeSelf);
        Assert.False(GM.PauseMenuButton_MissionInfo.activeSelf);
        foreach (var m in new[] { "MissionsMenu", "SkillsMenu", "RealEstateMenu" })
        {
            Run("click GameManager Show" + m);
            // Obj(m) counts as true only when a GameObject with that name is found, so the submenu
            // must be findable while open and gone after Escape.
            Assert.True(Obj(m) && !GM.PauseMenu.activeSelf);
            // Escape shuts the submenu and the pause menu comes back
            Run("key Escape");
            Assert.True(!Obj(m) && GM.PauseMenu.activeSelf && GM.Paused);
        }
        // The real estate menu opens on its first tab, after the second was shown
        GM.REM.Tab_1.SetActive(false);
        GM.REM.Tab_2.SetActive(true);
        Run("click GameManager ShowRealEstateMenu");
        Assert.True(GM.REM.Tab_1.activeSelf && !GM.REM.Tab_2.activeSelf);
        // The first Escape closes the real estate menu, and the second closes the pause menu
        // itself, which unpauses the game.
        Run("key Escape", "key Escape");
        Assert.False(GM.Paused || GM.PauseMenu.activeSelf || GM.ShopMenu.activeSelf);
        // An open popup takes Escape first
        Run("goto StartMission_Package", "key Escape");
        Assert.False(Pop.PopOpen || GM.Paused || GM.PauseMenu.activeSelf);
        // Opening the shop's second tab straight from play also pauses the game, and Escape from
        // the shop lands in the pause menu rather than back in play.
        Run("click GameManager ShowShopMenuTab_2");
        Assert.True(GM.ShopMenu.activeSelf && GM.Paused);
        Run("key Escape");
        Assert.True(!GM.ShopMenu.activeSelf && GM.PauseMenu.activeSelf);
        // A closed shop no longer counts as an open submenu
        Run("key Escape");
        Assert.False(GM.ShopMenu.activeSelf || GM.Paused);
    }

    /// <summary>
    /// Case 1 is the steal-car offer, shown on layout 1 with a render of car type t; the game picks
    /// t, and the test reads it from CarTypeToSteal.
    /// </summary>
    [Fact]
    public void StealCarMission()
    {
        Saved();
        Run("goto StartMission_StealCar");
        int t = GM.CarTypeToSteal;
        Assert.Equal(1, Case);
        Assert.True(Pop.Layout_1.activeSelf);
        Assert.StartsWith("Car_" + t + "_Render", Pop.Image.mainTexture.name);
        Run("click PopMenu Click_Accept");
        Assert.True(GM.HasMission && GM.CurrentMissionType == 1 && GM.MissionInfoButton.activeSelf);
        // Type 1 is the player's own starting car, so in that case the player gets into
        // PlayerCar_1 instead of a traffic clone. The 200 frames (4 s) cover the walk into the
        // car.
        Run("goto " + (t == 1 ? "PlayerCar_1" : "TrafficCar_" + t + "(Clone)"), "click GameManager EnterExitVehicle", "frames 200");
        Assert.Equal(t, GM.PlayerGameObject.GetComponent<PlayerCar>().CarType);
        Assert.StartsWith("Well done!\nYou got the car i want.", Pop.Txt.text);
        // Out and back in: a new spot, the old one hidden
        var car = GM.PlayerGameObject.name;
        // Leaving and re-entering the stolen car must leave only one active object named
        // CarDeliverySpot.
        Run("click PopMenu CloseMenu", "click GameManager EnterExitVehicle", "frames 1", "goto " + car, "click GameManager EnterExitVehicle", "frames 1");
        Assert.Single(Engine.Objects, o => o.name == "CarDeliverySpot" && o.activeSelf);
        Assert.True(GM.CarDeliverySpot.activeSelf);
        Run("click PopMenu CloseMenu", "frames 1");
        // Once the popup closes, the guide arrow's target is the delivery spot.
        Assert.Same(GM.CarDeliverySpot, GM.AI.Target);
        Run("goto CarDeliverySpot", "frames 1");
        Assert.True(GM.CarParkedInPlace);
        Assert.StartsWith("You are at the dealer.", Pop.Txt.text);
        Run("click PopMenu CloseMenu", "click GameManager EnterExitVehicle", "frames 1");
        Assert.Equal(1, PM.PlayerMovementMode);
        // As a worked example, car type 3 pays $30, which is saved at once. Since 30 exceeds 25,
        // the test expects experience back at 0, while types 1 and 2 leave experience equal to the
        // $10 or $20 reward.
        Assert.Equal("Nice car!\nHere is your payment!\nReward: $" + 10 * t, Pop.Txt.text);
        Assert.Equal(10 * t, GM.Money);
        Assert.Equal(10 * t, Pref("Money"));
        Assert.Equal(10 * t > 25 ? 0 : 10 * t, PM.Player_Experience);
        Assert.False(GM.HasMission);
        Assert.DoesNotContain(Engine.Objects, o => o.name == "CarDeliverySpot" && o.activeSelf);
    }

    /// <summary>
    /// Case 2 is the package offer. Accepting it shows both the package and its delivery spot, with
    /// the package exactly one unit above the spot, and points the arrow at the package.
    /// </summary>
    [Fact]
    public void PackageMission()
    {
        Saved();
        Run("goto StartMission_Package");
        Assert.Equal(2, Case);
        Assert.StartsWith("Hello", Pop.Txt.text);
        Run("click PopMenu Click_Accept");
        var p = GM.TargetPackage;
        Assert.True(GM.HasMission && p.activeSelf && GM.PackageDeliverySpot.activeSelf);
        Assert.Equal(GM.PackageDeliverySpot.transform.position + Vector3.up, p.transform.position);
        Assert.True(GM.AI.Arrow.activeSelf);
        Assert.Same(p, GM.AI.Target);
        Run("goto " + p.name);
        // Picking the package up destroys it, so the destroyed object converts to false.
        Assert.True(GM.HasPackage && !p);
        Assert.StartsWith("Well done!\nYou got the package.", Pop.Txt.text);
        Run("click PopMenu CloseMenu", "frames 1");
        Assert.Same(GM.PackageDeliverySpot, GM.AI.Target);
        // The trip via PlayerCarSpawn leaves the spot first, as Package in GameTest does. The $15
        // payout must then appear in the label, the save and the experience, and the arrow is
        // switched off.
        Run("goto PlayerCarSpawn", "goto PackageSpawn");
        Assert.Contains("Reward: $15", Pop.Txt.text);
        Assert.Equal("15", GM.MoneyLabel.text);
        Assert.Equal(15, Pref("Money"));
        Assert.Equal(15, PM.Player_Experience);
        Assert.False(GM.HasMission || GM.HasPackage || GM.AI.Arrow.activeSelf);
    }

    /// <summary>
    /// This fact checks the building shootout from the takeover quit through to the payout.
    /// </summary>
    [Fact]
    public void ShootoutMission()
    {
        Saved();
        // A takeover quit from the pause menu is called off, the car button back
        Run("goto Building_1", "click PopMenu Click_Accept", "click PopMenu Click_Decline", "click PopMenu Click_Accept", "frames 1");
        Assert.False(GM.EnterExitTexture.gameObject.activeSelf);
        Run("click GameManager PauseGame", "click GameManager QuitMission", "frames 1");
        Assert.False(GM.BuildingTakeOver || GM.CombatMode || GM.Paused);
        Assert.True(GM.EnterExitTexture.gameObject.activeSelf);
        // The building is drawn from its category's own list, its first one too
        var picked = new HashSet<string>();
        // There are twelve rounds, and each one waits 110 frames (the same wait Kill uses), leaves
        // the area, starts a shootout, records the building and quits. The check is only that
        // Building_1 turned up and that more than three distinct buildings did.
        for (int i = 0; i < 12; i++)
        {
            Run("frames 110", "goto PlayerCarSpawn");
            Shootout();
            picked.Add(PM.CurrentBuilding.name);
            Run("click GameManager PauseGame", "click GameManager QuitMission");
        }
        Assert.True(picked.Contains("Building_1") && picked.Count > 3, string.Join(" ", picked));
        Run("frames 110", "goto PlayerCarSpawn", "goto StartMission_ShootoutBar");
        // The offer is case 3. Accepting it moves to case 6 with the game paused, declining that
        // moves to case 7, and accepting case 7 enters the building.
        Assert.Equal(3, Case);
        Assert.StartsWith("We have found a gangster hideout", Pop.Txt.text);
        Run("click PopMenu Click_Accept");
        Assert.Equal(6, Case);
        Assert.True(GM.Paused);
        Run("click PopMenu Click_Decline");
        Assert.Equal(7, Case);
        Run("click PopMenu Click_Accept", "frames 60");
        var b = PM.CurrentBuilding;
        Assert.True(GM.CombatMode && GM.IsInsideBuilding && GM.CombatControls.activeSelf);
        Near(b.InsideSpawn.transform.position, GM.PlayerCharacter.transform.position);
        Assert.All(b.Gangsters, g => Assert.True(g.activeSelf));
        // Three gangsters must be killed. The pistol's 30 rounds are split into 7 in the clip and
        // 23 in the inventory, and the lock is on from the start.
        Assert.Equal(3, GM.GangstersToKill);
        Assert.Equal("7", PM.AmmoInClipLabel.text);
        Assert.Equal("23", PM.AmmoInInventoryLabel.text);
        Assert.True(PM.LockOnTarget);
        int locked = PM.CurrentLockedEnemy;
        // Space moves the lock to a different enemy index.
        Run("key Space");
        Assert.NotEqual(locked, PM.CurrentLockedEnemy);
        // The right stick pushed all the way lets go of the lock
        Run("stick 0 0 1 1", "frames 1");
        Assert.False(PM.LockOnTarget);
        // With the lock released, the target cursor is parked at x = -100.
        Assert.Equal(-100, PM.TargetCursor.transform.position.x);
        Run("stick 0 0");
        // Kill fires until no gangster is left. Afterwards the impact effects have played, the $30
        // reward is saved, and the test expects level 2 with combat and the mission over.
        Kill();
        Assert.True(GM.ImpactArray_4[0].GetComponent<ParticleSystem>().isPlaying);
        Assert.Equal("Well done!\nThat will teach them a lesson!\nReward: $30", Pop.Txt.text);
        Assert.Equal(30, GM.Money);
        Assert.Equal(30, Pref("Money"));
        Assert.Equal(2, PM.Player_Level);
        Assert.False(GM.CombatMode || GM.HasMission);
        Assert.All(b.Gangsters, g => Assert.False(g.activeSelf));
        // Leaving through ExitBuildingArea ends the inside state and brings the car button back.
        Run("click PopMenu CloseMenu", "goto ExitBuildingArea");
        Assert.False(GM.IsInsideBuilding);
        Assert.True(GM.EnterExitTexture.gameObject.activeSelf);
    }

    /// <summary>
    /// While a mission runs, the pause menu swaps its missions button for a mission-info button.
    /// Quitting ends the mission fully: the type goes back to 0, the package is destroyed and its
    /// spot is hidden.
    /// </summary>
    [Fact]
    public void QuitMissionAndInfo()
    {
        Saved();
        Run("goto StartMission_Package", "click PopMenu Click_Accept", "click GameManager PauseGame");
        var p = GM.TargetPackage;
        Assert.True(GM.PauseMenuButton_MissionInfo.activeSelf && !GM.PauseMenuButton_Missions.activeSelf);
        Run("click GameManager ShowMissionInfo");
        Assert.False(GM.PauseMenu.activeSelf);
        Assert.True(Pop.PopOpen);
        Assert.StartsWith("Hello\n\nSomeone stole my package", Pop.Txt.text);
        Run("click PopMenu CloseMenu", "click GameManager PauseGame", "click GameManager QuitMission");
        Assert.False(GM.HasMission || GM.MissionInfoButton.activeSelf || GM.Paused || GM.PauseMenu.activeSelf);
        Assert.Equal(0, GM.CurrentMissionType);
        Assert.False(p || GM.PackageDeliverySpot.activeSelf);
    }

    /// <summary>
    /// Right after Saved the player stands away from the car, so the first EnterExitVehicle click
    /// starts no waypoint walk.
    /// </summary>
    [Fact]
    public void EnterAndExitCar()
    {
        Saved();
        var car = GM.PlayerCar;
        Run("click GameManager EnterExitVehicle");
        Assert.False(PM.TPU.WalkingWaypoints);
        // By the car's right side: round its waypoints to the left door
        GM.PlayerCharacter.transform.position = car.transform.position + new Vector3(2, 0, 0);
        Run("click GameManager EnterExitVehicle");
        Assert.True(PM.TPU.WalkingWaypoints);
        // The walk from the right side takes four waypoints and is done within 200 frames (4 s).
        // Movement mode 2 is driving, with the character and walking controls hidden and the
        // button showing getOut.
        Assert.Equal(4, PM.TPU.PlayerWaypoints.Count);
        Run("frames 200");
        Assert.Equal(2, PM.PlayerMovementMode);
        Assert.Same(car, GM.PlayerGameObject);
        Assert.False(GM.PlayerCharacter.activeSelf || GM.WalkingControls.activeSelf);
        Assert.True(GM.DrivingControls.activeSelf);
        Assert.Equal("getOut", GM.EnterExitTexture.spriteName);
        Run("click GameManager EnterExitVehicle", "frames 1");
        Assert.Equal(1, PM.PlayerMovementMode);
        Assert.True(GM.PlayerCharacter.activeSelf && GM.WalkingControls.activeSelf);
        // Getting out puts the character two units along the car's -transform.right, and movement
        // mode 1 is walking again.
        Near(car.transform.position - car.transform.right * 2, GM.PlayerCharacter.transform.position);
        Assert.Equal("getIn", GM.EnterExitTexture.spriteName);
    }

    /// <summary>
    /// Holding gas sets the test car input v to 1, and 100 frames (2 s) must carry the car more
    /// than 10 units along z.
    /// </summary>
    [Fact]
    public void DrivingAndCrashes()
    {
        Saved();
        Drive();
        var car = GM.PlayerCar.transform;
        var rcc = car.GetComponent<RCCCarControllerV2>();
        float z = car.position.z;
        Run("click DrivingControls GasPressed", "frames 100");
        Assert.Equal(1, GM.DrivingControls.GetComponent<TestCarScript>().v);
        Assert.True(car.position.z > z + 10);
        // A traffic car pays $1 once
        Run("goto TrafficCar_1(Clone)", "frames 1", "goto PlayerCarSpawn", "goto TrafficCar_1(Clone)");
        Assert.Equal(1, GM.Money);
        Assert.Equal(1, Pref("Money"));
        // A fast hit on a pedestrian pays $1 and kills
        var p1 = Obj("Pedestrian_1(Clone)").GetComponent<AiPedestrianScript>();
        Run("goto Pedestrian_1(Clone)");
        Assert.True(p1.Dead);
        Assert.Equal("2", GM.MoneyLabel.text);
        // A slow bump only makes it shout
        Run("click DrivingControls GasReleased", "frames 400");
        Assert.Equal(0, rcc.speed);
        var p2 = Obj("Pedestrian_2(Clone)").GetComponent<AiPedestrianScript>();
        Run("goto Pedestrian_2(Clone)");
        Assert.False(p2.Dead);
        Assert.Equal(2, GM.Money);
        Assert.Contains(GM.PooledLabelArray, l => l.activeSelf && new[] { "Hey!", "Watch it!", "Watch out!", "Look out!" }.Contains(l.GetComponent<UILabel>().text));
    }

    /// <summary>
    /// Case 10 is the garage door question. Once inside, the car button is hidden and the player
    /// stands at the garage's spawn.
    /// </summary>
    [Fact]
    public void GarageAndBuyingCars()
    {
        Saved("Money", 100);
        Run("goto GarageEntrance");
        Assert.Equal(10, Case);
        Run("click PopMenu Click_Accept");
        var g = PM.CurrentBuilding;
        Assert.True(GM.IsInsideBuilding && !GM.EnterExitTexture.gameObject.activeSelf);
        Near(g.InsideSpawn.transform.position, GM.PlayerCharacter.transform.position);
        Run("frames 160", "goto GarageBuyCar_2");
        // Case 12 is the car purchase question. As a worked example, $100 - $60 for car 2 = $40,
        // which is shown as "40" and saved, and OwnedCar becomes 2.
        Assert.Equal(12, Case);
        Assert.EndsWith("It costs $60", Pop.Txt.text);
        Run("click PopMenu Click_Accept");
        Assert.Equal("You purchased a car, it is parked outside.", Pop.Txt.text);
        Assert.Equal(40, GM.Money);
        Assert.Equal("40", GM.MoneyLabel.text);
        Assert.Equal(40, Pref("Money"));
        Assert.Equal(2, Pref("OwnedCar"));
        Assert.Same(GM.PlayerCarGO_2, GM.PlayerCar);
        Assert.True(GM.PlayerCarGO_2.activeSelf && !GM.PlayerCarGO_1.activeSelf);
        // The old car is hidden with its x set to -10000. The new car stands 1.5 units above the
        // garage's car spawn with a yaw of 90 degrees, to two decimals.
        Assert.Equal(-10000, GM.PlayerCarGO_1.transform.position.x);
        Near(g.BuildingCarSpawnPosition.transform.position + Vector3.up * 1.5f, GM.PlayerCarGO_2.transform.position);
        Assert.Equal(90, GM.PlayerCarGO_2.transform.eulerAngles.y, 2);
        // Parked outside: out of the garage, a few steps over to it and away
        Run("click PopMenu CloseMenu", "frames 160", "goto ExitBuildingArea");
        Assert.False(GM.IsInsideBuilding);
        // After the player leaves the garage, the new car must be 4 to 15 units away, and it can
        // be entered by name.
        Assert.InRange(Vector3.Distance(GM.PlayerCharacter.transform.position, GM.PlayerCarGO_2.transform.position), 4, 15);
        Run("goto PlayerCar_2", "click GameManager EnterExitVehicle", "frames 1");
        Assert.Same(GM.PlayerCarGO_2, GM.PlayerGameObject);
        Assert.Equal(2, PM.PlayerMovementMode);
    }

    /// <summary>
    /// This fact checks the shop tabs, the unpaid gold purchase and all six money packs.
    /// </summary>
    [Fact]
    public void Shop()
    {
        Saved("GoldBars", 1213);
        Run("click GameManager ShowShopMenuTab_1");
        var sh = GM.ShopMenu.GetComponent<ShopScript>();
        Assert.True(GM.ShopMenu.activeSelf && sh.Tab1.activeSelf && !sh.Tab2.activeSelf && !GM.MiniMap.activeSelf);
        // A gold bar purchase goes through a payment that logs "not paid" here and adds no bars.
        Run("click ShopMenu BuyGoldBars_1");
        Assert.Contains("vce_goldbars1: not paid", Out.ToString());
        Assert.Equal(1213, GM.GoldBars);
        Run("click GameManager ShowShopMenuTab_1", "click GameManager ShowShopMenuTab_2");
        Assert.True(sh.Tab2.activeSelf && !sh.Tab1.activeSelf);
        // The six packs trade bars for dollars: 3 for 90, 30 for 960, 100 for 3400, 180 for 6480,
        // 300 for 11400 and 600 for 24000, which rises from $30 to $40 a bar. The bars sum to
        // 1213, the saved start, and the dollars sum to 46330, so buying all six from $0 leaves 0
        // bars and $46330, labelled "46.330".
        int[] bars = { 3, 30, 100, 180, 300, 600 }, cash = { 90, 960, 3400, 6480, 11400, 24000 };
        for (int i = 0; i < 6; i++)
        {
            int b = GM.GoldBars, m = GM.Money;
            Run("click ShopMenu BuyMoney_" + (i + 1));
            Assert.Equal(b - bars[i], GM.GoldBars);
            Assert.Equal(m + cash[i], GM.Money);
        }
        Assert.Equal("46.330", GM.MoneyLabel.text);
        Assert.Equal("0", GM.GoldBarLabel.text);
        Assert.Equal(46330, Pref("Money"));
        Assert.Equal(0, Pref("GoldBars"));
    }

    /// <summary>
    /// Two skill points cover two of the three upgrades. Health and stamina go from 1 to 2, while
    /// aiming, asked for third, stays at 1 because no points are left. The test expects stamina
    /// level 2 to give 20 total stamina, and expects health, stamina and points to be saved.
    /// </summary>
    [Fact]
    public void SkillsAndLevels()
    {
        Saved("Player_SkillPoints", 2);
        Run("click GameManager ShowSkillsMenu");
        Assert.True(GM.SkillsMenu.activeSelf && GM.Paused);
        Assert.Equal("2", GM.SkillMenuSkillPointsLabel.text);
        Run("click GameManager UpgradeHealth", "click GameManager UpgradeStamina", "click GameManager UpgradeAiming");
        Assert.Equal("2", GM.SkillMenuHealthLabel.text);
        Assert.Equal("2", GM.SkillMenuStaminaLabel.text);
        Assert.Equal("1", GM.SkillMenuAimingLabel.text);
        Assert.Equal("0", GM.SkillMenuSkillPointsLabel.text);
        Assert.Equal(20, PM.TotalStamina);
        Assert.Equal(2, Pref("Player_Health"));
        Assert.Equal(2, Pref("Player_Stamina"));
        Assert.Equal(0, Pref("Player_SkillPoints"));
    }

    /// <summary>
    /// Slot 5 is the Carbine, with damage 3, clip 15 and accuracy 5. Only the rifle model is
    /// active, the muzzle flash is the rifle's own, and a reload has started.
    /// </summary>
    [Fact]
    public void Weapons()
    {
        Saved();
        Run("click ThirdPersonController SwitchWeapon 5");
        Assert.True(PM.Rifle1.activeSelf && !PM.Pistol1.activeSelf && !PM.Shotgun4.activeSelf);
        Assert.Same(PM.Rifle1.transform.Find("MuzzleFlash").gameObject, PM.MuzzleFlash);
        Assert.Equal("Carbine", GM.WI.WeaponNameLabel.text);
        Assert.Equal("15", GM.WI.WeaponClipSizeLabel.text);
        Assert.Equal((5, 3, 15, 5), (PM.EquippedWeapon, PM.WeaponDamage, PM.WeaponClipSize, PM.WeaponAccuracy));
        Assert.True(PM.Reloading);
        // ShowWeaponMenu toggles. The first call opens the menu and pauses with the minimap
        // hidden, and the second closes it and brings the minimap back.
        Run("click GameManager ShowWeaponMenu");
        Assert.True(GM.WeaponsMenu.activeSelf && GM.Paused && !GM.MiniMap.activeSelf);
        Run("click GameManager ShowWeaponMenu");
        Assert.False(GM.WeaponsMenu.activeSelf);
        Assert.True(GM.MiniMap.activeSelf);
        // After the menu closes, the popup stands at case 7, the question to enter the building.
        Assert.Equal(7, Case);
        Assert.Equal("Do you want to enter the building and start the mission?", Pop.Txt.text);
        // In the shootout the rifle's clip goes back to rifle ammo when the pistol is taken
        Run("click PopMenu Click_Accept", "frames 60");
        Assert.Equal((5, 15), (PM.RifleAmmo, PM.CurrentClipSize));
        Run("click ThirdPersonController SwitchWeapon 1", "frames 60");
        // As worked ammo, the rifle enters the shootout with a clip of 15 and 5 in reserve.
        // Switching to the pistol returns the 15 to make 20 rifle rounds, and the pistol's 30
        // splits into 7 in the clip and 23 in reserve.
        Assert.Equal((20, 23, 7), (PM.RifleAmmo, PM.PistolAmmo, PM.CurrentClipSize));
    }

    /// <summary>
    /// Opening real estate twice from play toggles the menu, pausing and then unpausing.
    /// </summary>
    [Fact]
    public void RealEstate()
    {
        Saved();
        Run("click GameManager ShowRealEstateMenu");
        Assert.True(GM.RealEstateMenu.activeSelf && GM.Paused);
        Run("click GameManager ShowRealEstateMenu");
        Assert.False(GM.RealEstateMenu.activeSelf || GM.Paused);
        // Take over an enemy building
        var b = Obj("Building_1").GetComponent<BuildingScript>();
        Run("goto Building_1");
        Assert.Equal(3, Case);
        Assert.StartsWith("This building is guarded by an enemy family.", Pop.Txt.text);
        Run("click PopMenu Click_Accept", "click PopMenu Click_Decline", "click PopMenu Click_Accept", "frames 60");
        Assert.Same(b, PM.CurrentBuilding);
        Kill();
        Assert.StartsWith("Well done!\nThe building is now owned by you.", Pop.Txt.text);
        // The takeover pays $15, marks the building as owned by 1 and ends the takeover state.
        Assert.Equal(15, GM.Money);
        Assert.Equal(1, b.OwnedBy);
        Assert.False(GM.BuildingTakeOver);
        // Still owned after a restart; its production comes in once a period
        Launch();
        Run("frames 1600");
        Assert.Equal(1, Obj("Building_1").GetComponent<BuildingScript>().OwnedBy);
        Assert.Equal(25, GM.Money);
        Assert.Equal(25, Pref("Money"));
        Assert.True(GM.RealEstateDoneMenu.activeSelf);
    }

    /// <summary>
    /// The tutorial opens on its welcome text with a next button. Five NextStep clicks take it from
    /// step 1 to step 6, where the button is hidden, and entering the car then moves it to step 7.
    /// </summary>
    [Fact]
    public void Tutorial()
    {
        Run("frames 10");
        Assert.True(GM.Tutorial && GM.TUT.NextButton.activeSelf);
        Assert.StartsWith("Welcome to the city!", GM.TUT.TutorialLabel.text);
        // No missions and no cars before step 6
        Run("goto StartMission_Package", "goto PlayerCar_1", "click GameManager EnterExitVehicle", "frames 1");
        Assert.False(Pop.PopOpen);
        Assert.Equal(1, PM.PlayerMovementMode);
        for (int i = 0; i < 5; i++) Run("click Tutorial NextStep");
        Assert.Equal(6, GM.TUT.AtTutorialStep);
        Assert.False(GM.TUT.NextButton.activeSelf);
        Run("click GameManager EnterExitVehicle", "frames 1");
        Assert.Equal(2, PM.PlayerMovementMode);
        Assert.Equal(7, GM.TUT.AtTutorialStep);
        // Step 8 is the tutorial's shootout, on foot; it spends no ammo
        Run("click Tutorial NextStep", "frames 60");
        Assert.True(GM.CombatMode && PM.PlayerMovementMode == 1);
        Kill();
        // The tutorial shootout sets GangstersKilled and leaves the pistol ammo at 30. Closing its
        // popup moves to step 9, and the last NextStep ends the tutorial and hides it.
        Assert.True(GM.TUT.GangstersKilled);
        Assert.Equal(30, PM.PistolAmmo);
        Run("click PopMenu CloseMenu");
        Assert.Equal(9, GM.TUT.AtTutorialStep);
        Run("click Tutorial NextStep");
        Assert.False(GM.Tutorial || GM.TUT.gameObject.activeSelf);
    }

    /// <summary>
    /// In 20 frames (0.4 s) the traffic car moves more than 3 units with its AI on, and the
    /// pedestrian moves as well.
    /// </summary>
    [Fact]
    public void Traffic()
    {
        Saved();
        var car = Obj("TrafficCar_1(Clone)").transform;
        var ai = car.GetComponent<AiCarScript>();
        var ped = Obj("Pedestrian_1(Clone)").GetComponent<AiPedestrianScript>();
        Vector3 c = car.position, p = ped.transform.position, start = Obj("AiPedestrianWaypoints").transform.position;
        Run("frames 20");
        Assert.True(ai.enabled && Vector3.Distance(c, car.position) > 3);
        Assert.NotEqual(p, ped.transform.position);
        // Driven out of reach (150) it is switched off and stops; the player coming near switches it on
        Run("frames 100");
        c = car.position;
        Run("frames 20");
        // The car's position is unchanged after 20 more frames, so the car stands still with its
        // AI off, more than 150 units from the player.
        Assert.True(!ai.enabled && c == car.position && Vector3.Distance(c, GM.PlayerCharacter.transform.position) > 150);
        Run("goto TrafficCar_1(Clone)", "frames 30");
        Assert.True(ai.enabled && c != car.position);
        // A dead pedestrian comes back at its start once the player is far
        Drive();
        // Driving with the gas held for 20 frames makes the hit fast enough to kill. Going to
        // GarageCarSpawn then takes the player far away, and within 30 frames the pedestrian is
        // alive again, exactly at the AiPedestrianWaypoints object's position.
        Run("click DrivingControls GasPressed", "frames 20", "goto Pedestrian_1(Clone)");
        Assert.True(ped.Dead);
        Run("goto GarageCarSpawn", "frames 30");
        Assert.False(ped.Dead);
        Assert.Equal(start, ped.transform.position);
    }

    /// <summary>
    /// MusicSwitch flips the music volume between 0 and 1. Muting plays nothing, and unmuting
    /// restarts the music, which the stub logs with " (loop)". Opening the pause menu plays
    /// ClickSound as a one-shot.
    /// </summary>
    [Fact]
    public void Sound()
    {
        Saved();
        var music = GM.SM.GetComponents<AudioSource>()[2];
        // The log is cleared so the checks see only the output of the clicks below.
        Out.GetStringBuilder().Clear();
        Run("click SoundManager MusicSwitch");
        Assert.Equal(0, music.volume);
        Assert.DoesNotContain("Music:", Out.ToString());
        Run("click SoundManager MusicSwitch");
        Assert.Equal(1, music.volume);
        Assert.Contains("Music: MusicSound (loop)", Out.ToString());
        Run("click GameManager PauseGame");
        Assert.Contains("Sound: ClickSound", Out.ToString());
    }

    [Fact]
    public void LinksAndRating()
    {
        Saved("AskForRating", 6);
        // OpenFacebook pays $50 only once. A second click on this launch, and another after
        // relaunching, leave money at 50.
        Run("click GameManager MoreGames", "click GameManager OpenFacebook", "click GameManager OpenFacebook");
        Assert.Contains("Open URL: market://search", Out.ToString());
        Assert.Contains("Open URL: https://www.facebook.com/", Out.ToString());
        Assert.Equal("50", GM.MoneyLabel.text);
        Assert.Equal(50, Pref("Money"));
        Launch();
        Run("frames 1", "click GameManager OpenFacebook");
        Assert.Equal(50, GM.Money);
        Run("frames 450");
        Package();
        // The 7th finished mission asks for a rating after its payout
        Assert.Equal(65, GM.Money);
        Assert.Equal(20, Case);
        Assert.True(Pop.Layout_3.activeSelf);
        Assert.Equal(0, Pref("AskForRating"));
        // Accepting the rating popup opens the store address. QuitGame reaches the stub's Quit,
        // which sets Engine.QuitRequested.
        Run("click PopMenu Click_Accept");
        Assert.Contains("Open URL: market://details?id=com.example.game", Out.ToString());
        Run("click GameManager QuitGame");
        Assert.True(Engine.QuitRequested);
    }

    // StartAndLoading sees the ad sequence with ads on; with them off it runs without the request
    [Fact]
    public void Ads()
    {
        // With DisableAds saved as 1, accepting a package mission brings up the loading screen
        // within one frame and hides the minimap and house ads. The black screen follows by frame
        // 101 (about 2 s), and the HUD is back by frame 181 with no "Ad requested" line logged.
        Saved("DisableAds", 1);
        Out.GetStringBuilder().Clear();
        Run("goto StartMission_Package", "click PopMenu Click_Accept", "frames 1");
        Assert.True(GM.LoadingScreenLoader.activeSelf);
        Assert.False(GM.MiniMap.activeSelf || GM.HouseAdPop.activeSelf || GM.HouseAdPop2.activeSelf);
        Run("frames 100");
        Assert.True(GM.BlackScreen.activeSelf && !GM.LoadingScreenLoader.activeSelf);
        Run("frames 80");
        Assert.True(GM.MiniMap.activeSelf && GM.HouseAdPop.activeSelf && GM.HouseAdPop2.activeSelf && !GM.BlackScreen.activeSelf);
        Assert.DoesNotContain("Ad requested", Out.ToString());
    }

    /// <summary>
    /// On foot, the follow script runs while cam stays off at distance 5. The expected
    /// camera-to-player distances, sqrt(31.25) here and sqrt(15.25) in the garage, both equal
    /// sqrt(d*d + 2.5*2.5), for d = 5 and d = 3.
    /// </summary>
    [Fact]
    public void Cameras()
    {
        Saved();
        var cam = GM.GameCamera;
        var gcs = cam.GetComponent<GameCameraScript>();
        var p = GM.PlayerCharacter.transform;
        Assert.True(!cam.enabled && gcs.enabled && cam.distance == 5);
        Assert.Equal((float)System.Math.Sqrt(31.25), Vector3.Distance(cam.transform.position, p.position), 2);
        // The minimap camera sits 40 units above the player.
        Assert.Equal(p.position.y + 40, Obj("MiniMapCamera").transform.position.y, 1);
        // The right stick turns it around the player, a quarter turn a second
        float yaw = cam.transform.eulerAngles.y;
        // Fifty frames at full right stick make 1 s, so the yaw must grow by 90 degrees while the
        // distance stays the same.
        Run("stick 0 0 1 1", "frames 50", "stick 0 0");
        Assert.Equal((yaw + 90) % 360, cam.transform.eulerAngles.y, 0);
        Assert.Equal((float)System.Math.Sqrt(31.25), Vector3.Distance(cam.transform.position, p.position), 2);
        Drive();
        Run("frames 1");
        // In the car the roles swap: cam runs at distance 7, following the player's car, and the
        // follow script is off.
        Assert.True(cam.enabled && !gcs.enabled && cam.distance == 7);
        Assert.Same(GM.PlayerCar.transform, cam.playerCar);
        // Inside the garage the follow script is on again, with distance 3.
        Run("click GameManager EnterExitVehicle", "frames 1", "goto GarageEntrance", "click PopMenu Click_Accept", "frames 1");
        Assert.True(!cam.enabled && gcs.enabled && cam.distance == 3);
        Assert.Equal((float)System.Math.Sqrt(15.25), Vector3.Distance(cam.transform.position, p.position), 2);
    }

    /// <summary>
    /// On a first launch, the player car's door is about 60 degrees open after 100 frames. After
    /// 300 frames it is back near 0, with its animation finished.
    /// </summary>
    [Fact]
    public void PropsAndEffects()
    {
        var door = GM.PlayerCar.GetComponent<PlayerCar>().CarDoor;
        Run("frames 100");
        Assert.InRange(door.transform.localEulerAngles.y, 57, 63);
        Run("frames 200");
        Assert.False(door.GetComponent<OpenCarDoor>().StartAnimation);
        Assert.InRange(door.transform.localEulerAngles.y, 0, 3.01f);
        var sign = Obj("Sign").transform;
        float y = sign.eulerAngles.y;
        Run("frames 10");
        // The sign turns 10 degrees in 10 frames (0.2 s), which is 50 degrees a second.
        Assert.Equal((y + 10) % 360, sign.eulerAngles.y, 1);
        // A bumped pedestrian's floating line fades out and returns to the pool
        Run("goto Pedestrian_3(Clone)");
        var label = GM.PooledLabelArray.First(l => l.activeSelf).GetComponent<UILabel>();
        Run("frames 10");
        // Ten frames into the fade, the label's alpha is between 0.8 and 0.9. By 70 frames the
        // label is back in the pool, inactive, with its alpha reset to 1.
        Assert.InRange(label.alpha, .8f, .9f);
        Run("frames 60");
        Assert.False(label.gameObject.activeSelf);
        Assert.Equal(1, label.alpha);
        // Over launches: the tree turned whole degrees from the scene's 0, the bin off about one time in two
        var trees = new System.Collections.Generic.List<float>();
        int binsOff = 0;
        // Seeds 1 to 8 each rebuild the scene. The tree's yaw must be within 0.01 of a whole
        // degree each time, with more than four of the eight yaws distinct, and the bin must be
        // off at least once and on at least once.
        for (int seed = 1; seed < 9; seed++)
        {
            Engine.Reset(seed);
            Scene.Build();
            Run("frames 1");
            float tree = Obj("Tree").transform.eulerAngles.y;
            Assert.Equal(System.Math.Round(tree), tree, 2);
            trees.Add(tree);
            if (!Engine.Objects.First(o => o.name == "Bin").activeSelf) binsOff++;
        }
        Assert.True(trees.Distinct().Count() > 4);
        Assert.InRange(binsOff, 1, 7);
    }

    /// <summary>
    /// Holding the stick fully forward for 100 frames (2 s) makes the player run: stamina falls to
    /// 0.8 with its bar fully shown, and the player covers 11 to 13 units, about 6 a second. A drop
    /// of 0.2 in 2 s would, at that pace, reach 0 at 10 s, before the check at 10.4 s (520 frames),
    /// where the player is tired and walking. After 260 more frames (5.2 s) the tiredness is gone,
    /// and once the stick is released the idle flag is set and the bar is hidden.
    /// </summary>
    [Fact]
    public void WalkingAndStamina()
    {
        Saved();
        var p = GM.PlayerCharacter.transform;
        var a = PM.TPC.m_Animator;
        var at = p.position;
        Run("stick 0 1", "frames 100");
        Assert.True(a.GetBool("Run"));
        Assert.Equal(.8f, PM.UIS.value, 2);
        Assert.Equal(1, PM.SliderFG.color.a);
        Assert.InRange(Vector3.Distance(at, p.position), 11, 13);
        Run("frames 420");
        Assert.True(PM.PlayerTired && a.GetBool("Walk"));
        Run("frames 260");
        Assert.False(PM.PlayerTired);
        Run("stick 0 0", "frames 30");
        Assert.True(a.GetBool("Idle"));
        Assert.Equal(0, PM.SliderFG.color.a);
    }

    [Fact]
    public void Popups()
    {
        Saved();
        // The reminder after 5 minutes without a mission: layout 4 on layout 3's buttons
        Run("frames 14600");
        Assert.True(Pop.PopOpen && Pop.Layout_4.activeSelf && Pop.ContinueButton.activeSelf);
        Assert.Equal("Try doing missions.\nYou will make good money!", Pop.Txt.text);
        Assert.Same(Pop.Layout_3_ContinueButton, Pop.ContinueButton);
        Run("key Escape");
        Assert.False(Pop.PopOpen || GM.Paused);
        // A timed popup closes itself after 4 s
        Pop.NewPopMenu(2, true, 0, "Timed", null, true);
        Assert.True(Pop.Layout_2.activeSelf && !Pop.Layout_4.activeSelf);
        Run("frames 190");
        Assert.True(Pop.PopOpen);
        Run("frames 20");
        Assert.False(Pop.PopOpen);
    }
}
