using System.Linq;
using UnityEngine;
using Xunit;

// The rules the jobs rest on, each group along one path of play.
public class RuleTests : GameTest
{
    [Theory]
    [InlineData(999, "999")]
    [InlineData(1234, "1.234")]
    [InlineData(12345, "12.345")]
    [InlineData(123456, "123.456")]
    [InlineData(1234567, "1.234.567")]
    [InlineData(12345678, "12.345.678")]
    [InlineData(123456789, "123.456.789")]
    public void MoneyLabel_DotsEveryThreeDigits(int money, string label)
    {
        Saved("Money", money);
        Assert.Equal(label, GM.MoneyLabel.text);
    }

    // A package pays $15 and 15 XP; the level goes up only above 25 x level, XP back to 0, +2 points
    [Theory]
    [InlineData(1, 10, false)]
    [InlineData(1, 11, true)]
    public void Rewards_LevelUpAbove25TimesLevel(int level, int xp, bool up)
    {
        Saved("Player_Level", level, "Player_Experience", xp);
        Package();
        Assert.Equal(15, GM.Money);
        Assert.Equal(15, Pref("DoubleReward"));
        Assert.Equal(1, Pref("AskForRating"));
        Assert.Equal(up ? level + 1 : level, PM.Player_Level);
        Assert.Equal(up ? 0 : xp + 15, PM.Player_Experience);
        Assert.Equal(up ? 2 : 0, PM.Player_SkillPoints);
        Assert.Equal(up, GM.LeveledUp.activeSelf);
        Assert.Equal(PM.Player_Level, Pref("Player_Level"));
        Assert.Equal(PM.Player_Experience, Pref("Player_Experience"));
        Run("click PopMenu CloseMenu", "click GameManager ShowSkillsMenu");
        Assert.False(GM.LeveledUp.activeSelf);
        Assert.Equal(up ? "2" : "0", GM.SkillMenuSkillPointsLabel.text);
    }

    // In the garage: too little money for car 2 ($60) or an unknown id offers the shop
    [Theory]
    [InlineData(59, 2)]
    [InlineData(1000, 9)]
    public void BuyCar_MoneyCheckAndUnknownId(int money, int id)
    {
        Saved("Money", money);
        Run("goto GarageEntrance", "click PopMenu Click_Accept", "click GameManager BuyCar " + id);
        Assert.Equal(money, GM.Money);
        Assert.Equal(1, Pref("OwnedCar"));
        Assert.Equal(GM.PlayerCarGO_1, GM.PlayerCar);
        Assert.Equal(5, Case);
        Assert.Equal("You do not have enough money.\nWould you like to go to the shop?", Pop.Txt.text);
        Assert.Equal(money, Pref("Money"));
        Run("click PopMenu Click_Accept");
        Assert.True(GM.ShopMenu.activeSelf && GM.ShopMenu.GetComponent<ShopScript>().Tab2.activeSelf);
    }

    [Fact]
    public void SaveGame_FirstSaveAgainstLiveSave_LoadGameWithoutSave()
    {
        // No save: LoadGame writes the starting save and loads it
        Assert.False(PlayerPrefs.HasKey("Money"));
        Run("frames 1");
        var start = new[] { ("Money", 0), ("GoldBars", 0), ("OwnedCar", 1), ("EquippedWeapon", 1), ("Weapon_2_Unlocked", 0), ("Player_Level", 1),
            ("Player_Health", 1), ("Player_Stamina", 1), ("Player_Aiming", 1), ("PistolAmmo", 30), ("RifleAmmo", 20), ("ShotgunAmmo", 10), ("BodyArmor", 0) };
        foreach (var (k, v) in start) Assert.Equal(v, Pref(k));
        Assert.Equal((30, 20, 10, 1, 10f), (PM.PistolAmmo, PM.RifleAmmo, PM.ShotgunAmmo, PM.OwnedCar, PM.TotalStamina));
        // A live save writes the game's values
        Run("click GameManager OpenFacebook", "click ThirdPersonController SwitchWeapon 9");
        GM.SAVE.SaveGame();
        Assert.Equal(50, Pref("Money"));
        Assert.Equal(9, Pref("EquippedWeapon"));
        // The first-save override writes the starting save again and loads it back
        GM.SAVE.SaveGame(true);
        Assert.Equal(0, Pref("Money"));
        Assert.Equal(0, GM.Money);
        Assert.Equal(1, PM.EquippedWeapon);
    }

    // Shop question: Accept opens the weapons menu, Decline or the cross ask to enter (case 7);
    // the cross on case 3 or 7 calls the takeover off
    [Fact]
    public void PopMenu_ShootoutQuestions()
    {
        Saved();
        Run("goto Building_1", "click PopMenu Click_Accept");
        Assert.Equal(6, Case);
        Assert.StartsWith("Would you like to the shop?", Pop.Txt.text);
        Run("click PopMenu CloseMenu");
        Assert.Equal(7, Case);
        Assert.True(Pop.PopOpen && GM.BuildingTakeOver);
        Run("click PopMenu CloseMenu");
        Assert.False(Pop.PopOpen || GM.BuildingTakeOver || GM.HasMission || GM.Paused);
        Run("goto StartMission_ShootoutBar", "click PopMenu CloseMenu");
        Assert.False(Pop.PopOpen || GM.HasMission);
        Run("frames 110", "goto PlayerCarSpawn", "goto StartMission_ShootoutBar", "click PopMenu Click_Accept", "click PopMenu Click_Accept");
        Assert.True(GM.WeaponsMenu.activeSelf && !Pop.PopOpen);
        Run("click GameManager ShowWeaponMenu");
        Assert.Equal(7, Case);
        Run("click PopMenu Click_Accept", "frames 1");
        Assert.True(GM.HasMission && GM.CombatMode);
    }

    // Shot down: case 8; Accept offers the revive (case 9) for $100, clamped at 0; Decline fails the shootout
    [Theory]
    [InlineData(150, true, 50)]
    [InlineData(30, true, 0)]
    [InlineData(150, false, 150)]
    public void PopMenu_DeathAndRevive(int money, bool revive, int left)
    {
        Saved("Money", money);
        Shootout();
        Run("frames 600");
        Assert.Equal(8, Case);
        Assert.True(GM.Paused && PM.PlayerHealth == 0);
        if (revive)
        {
            Run("click PopMenu Click_Accept");
            Assert.Equal(9, Case);
            Assert.Equal("Accept ($100)", Pop.Layout_2_AcceptText.text);
            Run("click PopMenu Click_Accept");
            Assert.Equal(100, PM.PlayerHealth);
            Assert.True(GM.HasMission && GM.CombatMode);
        }
        else
        {
            Run("click PopMenu Click_Decline");
            Assert.False(GM.HasMission || GM.CombatMode || GM.IsInsideBuilding);
            Near(PM.CurrentBuilding.OutsideSpawn.transform.position, GM.PlayerCharacter.transform.position);
        }
        Assert.False(Pop.PopOpen || GM.Paused);
        Assert.Equal(left, GM.Money);
        Assert.Equal(left.ToString(), GM.MoneyLabel.text);
        Assert.Equal(left, Pref("Money"));
    }

    [Fact]
    public void EnterExitVehicle_Order()
    {
        Saved();
        var own = GM.PlayerCar;
        var parked = Obj("ParkedCar_1");
        // Own car parked on a traffic car: the own car comes first
        Drive();
        Run("goto ParkedCar_1", "click GameManager EnterExitVehicle", "frames 1", "click GameManager EnterExitVehicle", "frames 100");
        Assert.Same(own, GM.PlayerGameObject);
        Assert.True(parked.activeSelf);
        // A traffic car alone is swapped for a drivable copy
        Run("goto GarageCarSpawn", "click GameManager EnterExitVehicle", "frames 1", "goto ParkedCar_1", "click GameManager EnterExitVehicle", "frames 100");
        var copy = GM.PlayerGameObject;
        Assert.Equal("DrivableCar_1(Clone)", copy.name);
        Assert.False(parked.activeSelf);
        Assert.Contains(copy, PM.PlayerCars);
        // No getting out while moving
        Run("click DrivingControls GasPressed", "frames 20", "click GameManager EnterExitVehicle", "frames 1");
        Assert.Equal(2, PM.PlayerMovementMode);
        Run("click DrivingControls GasReleased", "frames 100", "click GameManager EnterExitVehicle", "frames 1");
        Assert.Equal(1, PM.PlayerMovementMode);
        // The taken car is found again, not copied again (from its door: the exit spot, 2 units out, is not within 2)
        GM.PlayerCharacter.transform.position = copy.GetComponent<PlayerCar>().CWP[0].transform.position;
        Run("click GameManager EnterExitVehicle", "frames 100");
        Assert.Same(copy, GM.PlayerGameObject);
        Assert.Single(Engine.Objects, o => o.name == copy.name);
    }

    // The Tommy gun's clip comes from rifle ammo; one press fires a salvo of three
    [Fact]
    public void Reload_ClipFromItsAmmo_Salvo()
    {
        Saved("EquippedWeapon", 6, "RifleAmmo", 25);
        Shootout();
        Assert.Equal((20, 5, 30), (PM.CurrentClipSize, PM.RifleAmmo, PM.PistolAmmo));
        Assert.Equal("20", PM.AmmoInClipLabel.text);
        Assert.Equal("5", PM.AmmoInInventoryLabel.text);
        Assert.Equal(5, Pref("RifleAmmo"));
        Run("click ThirdPersonController FireWeaponButton", "frames 30");
        Assert.Equal(17, PM.CurrentClipSize);
    }

    // A partial clip, the clip put back on switching, then the out-of-ammo offer (case 4) declined
    [Fact]
    public void Reload_PartialClip_OutOfAmmo()
    {
        Saved("PistolAmmo", 5);
        Shootout();
        Assert.Equal((5, 0), (PM.CurrentClipSize, PM.PistolAmmo));
        Run("click ThirdPersonController SwitchWeapon 1");
        Assert.Equal((0, 5), (PM.CurrentClipSize, PM.PistolAmmo));
        Run("frames 60");
        Assert.Equal((5, 0), (PM.CurrentClipSize, PM.PistolAmmo));
        for (int i = 0; i < 5; i++) Run("click ThirdPersonController FireWeaponButton", "frames 12");
        Run("frames 60");
        Assert.Equal(4, Case);
        Assert.StartsWith("You ran out of ammo!", Pop.Txt.text);
        Assert.True(GM.CombatMode && GM.GangstersToKill > 0);
        // Declined, the shootout fails and the player walks outside
        Run("click PopMenu Click_Decline");
        Assert.False(GM.CombatMode || GM.HasMission || GM.Paused);
        var at = GM.PlayerCharacter.transform.position;
        Run("stick 0 1", "frames 50");
        Assert.True(Vector3.Distance(at, GM.PlayerCharacter.transform.position) > 3);
    }

    [Fact]
    public void Shop_TooFewGoldBars()
    {
        Saved("GoldBars", 29, "Money", 5);
        Run("click GameManager ShowShopMenuTab_2", "click ShopMenu BuyMoney_2");
        Assert.Equal(19, Case);
        Assert.Equal("You do not have enough gold bars.\nWould you like to go to the shop?", Pop.Txt.text);
        Assert.False(GM.ShopMenu.activeSelf);
        Assert.True(GM.MiniMap.activeSelf);
        Assert.Equal((29, 5), (GM.GoldBars, GM.Money));
        Assert.Equal((29, 5), (Pref("GoldBars"), Pref("Money")));
        Run("click PopMenu Click_Accept");
        var sh = GM.ShopMenu.GetComponent<ShopScript>();
        Assert.True(GM.ShopMenu.activeSelf && sh.Tab1.activeSelf && !sh.Tab2.activeSelf);
    }
}
