using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test: a fresh world on its own PlayerPrefs file, played with the start's typed commands.
public abstract class GameTest : IDisposable
{
    readonly string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
    protected readonly StringWriter Out = new StringWriter();
    protected GameManager GM;
    protected PlayerManager PM => GM.PM;
    protected PopMenu Pop => GM.POPM;

    protected GameTest()
    {
        File.Delete(prefs);
        Environment.SetEnvironmentVariable("PLAYERPREFS", prefs);
        Console.SetOut(Out);
        Launch();
    }

    public void Dispose() => File.Delete(prefs);

    // Starts the game, again from the same PlayerPrefs file
    protected void Launch()
    {
        Engine.Reset(1);
        GM = Scene.Build();
    }

    // A later launch (no tutorial) from a save holding these keys and values, past the start's ads
    protected void Saved(params object[] kv)
    {
        Run("frames 1");
        for (int i = 0; i < kv.Length; i += 2) PlayerPrefs.SetInt((string)kv[i], (int)kv[i + 1]);
        Launch();
        Run("frames 450");
    }

    protected void Run(params string[] commands)
    {
        foreach (var c in commands) Program.Run(c);
    }

    protected int Case => (int)typeof(PopMenu).GetField("AcceptCase", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Pop);
    protected static GameObject Obj(string name) => GameObject.Find(name);
    protected static int Pref(string key) => PlayerPrefs.GetInt(key);
    protected static void Near(Vector3 a, Vector3 b, float d = .01f) => Assert.True(Vector3.Distance(a, b) < d, a + " is not near " + b);

    // In the own car, from its middle
    protected void Drive() => Run("goto PlayerCar_1", "click GameManager EnterExitVehicle", "frames 1");

    // Mission offer, shop question declined, enter question accepted, a second for the reload
    protected void Shootout() => Run("goto StartMission_ShootoutBar", "click PopMenu Click_Accept", "click PopMenu Click_Decline", "click PopMenu Click_Accept", "frames 60");

    // Fires at the locked gangster until none is left, then waits out the victory pause
    protected void Kill()
    {
        for (int n = 0; n < 60 && GM.GangstersToKill > 0; n++) Run("click ThirdPersonController FireWeaponButton", "frames 12");
        Run("frames 110");
    }

    // A whole package mission: offer, package, delivery (leaving the spot first in case it is chosen again)
    protected void Package()
    {
        Run("goto StartMission_Package", "click PopMenu Click_Accept");
        Run("goto " + GM.TargetPackage.name, "click PopMenu CloseMenu", "goto PlayerCarSpawn", "goto PackageSpawn");
    }
}
