/*
 * Runs the game from a console. It resets the engine with the current tick count and builds the
 * scene, then handles one command per line until input ends, the engine asks to quit or the line
 * is "quit". Each command is echoed and picked by its first word, and any second word is looked up
 * as an object name. Commands call public script methods, press keys, set stick axes, move the
 * player or advance frames. "show" prints what is on screen, read from the managers and labels,
 * partly through reflection over public fields.
 */
using System;
using System.Reflection;
using UnityEngine;

// The start: builds the scene, then runs typed commands that stand in for the touch screen.
public static class Program
{
    /// <summary>
    /// Looked up by name on every use, so it relies on the object named GameManager that
    /// Scene.Build creates.
    /// </summary>
    static GameManager GM => GameObject.Find("GameManager").GetComponent<GameManager>();
    static PlayerManager PM => GM.PlayerCharacter.GetComponent<PlayerManager>();
    static void Print(string text) => Console.WriteLine(text);
    /// <summary>
    /// Gives a leading space plus the name when obj is active in the hierarchy, otherwise nothing,
    /// so several results concatenate into one space-separated list.
    /// </summary>
    static string IfActive(GameObject obj, string name) => obj.activeInHierarchy ? " " + name : "";

    public static void Main()
    {
        Engine.Reset(Environment.TickCount);
        Scene.Build();
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null && line.Trim() != "quit") Run(line);
    }

    public static void Run(string line)
    {
        Print("> " + line);
        // Repeated spaces make no empty words; a blank line is only echoed.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        var target = words.Length > 1 ? GameObject.Find(words[1]) : null;
        // A missing or malformed word makes the command fail and print its error, and the loop
        // goes on. Exceptions from an invoked method arrive wrapped, so the inner exception's
        // message is shown.
        try
        {
            switch (words[0])
            {
                case "frames": Engine.Frames(int.Parse(words[1])); break;
                case "click":
                    // click Obj Method [arg]: only the first script on Obj with a public method of
                    // that name is called. A fourth word of 3 is passed as the int 3, abc as the
                    // string "abc", and no fourth word means no arguments.
                    if (target)
                        foreach (var script in target.GetComponents<MonoBehaviour>())
                        {
                            var method = script.GetType().GetMethod(words[2]);
                            if (method == null) continue;
                            method.Invoke(script, words.Length > 3 ? new[] { int.TryParse(words[3], out int number) ? number : (object)words[3] } : null);
                            return;
                        }
                    // Reached when the object is not found or none of its scripts has the method.
                    Print("no " + words[1] + " with " + words[2]);
                    break;
                // key K parses K as a KeyCode, presses it and then runs one frame.
                case "key": Engine.PressKey(Enum.Parse<KeyCode>(words[1])); Engine.Frame(); break;
                // stick sets left horizontal and vertical, then optional right ones that default
                // to 0. No frame is run, so the axes only act on later frames.
                case "stick": PM.Lh = float.Parse(words[1]); PM.Lv = float.Parse(words[2]); PM.Rh = words.Length > 3 ? float.Parse(words[3]) : 0; PM.Rv = words.Length > 4 ? float.Parse(words[4]) : 0; break;
                case "goto":
                    if (!target) { Print("no " + words[1]); break; }
                    // Puts PlayerGameObject onto the target, then runs one frame after the move.
                    GM.PlayerGameObject.transform.position = target.transform.position;
                    Engine.Frame();
                    break;
                case "show": Show(); break;
                case "where":
                    // Scans every engine object instead of finding one by name. Each object with
                    // that name is printed, active or not, so repeated names such as PackageSpawn
                    // all appear.
                    foreach (var obj in Engine.Objects)
                        if (obj.name == words[1]) Print(obj.name + " at " + obj.transform.position + " rot " + obj.transform.eulerAngles + (obj.activeInHierarchy ? " active" : " inactive"));
                    break;
                default: Print("unknown command"); break;
            }
        }
        catch (Exception exception) { Print("error: " + (exception.InnerException ?? exception).Message); }
    }

    static void Show()
    {
        var gameManager = GM; var playerManager = PM; var popMenu = gameManager.POPM;
        Print("money " + gameManager.MoneyLabel.text + " gold " + gameManager.GoldBarLabel.text);
        // The popup text is flattened to one line, followed by whichever of Accept, Decline and
        // Continue are active.
        if (popMenu.PopOpen)
            Print("popup: " + popMenu.Txt.text.Replace("\n", " ") + " |" + IfActive(popMenu.AcceptButton, "Accept") + IfActive(popMenu.DeclineButton, "Decline") + IfActive(popMenu.ContinueButton, "Continue"));
        var items = "";
        // on: lists GameManager's public GameObject fields that are set and active, leaving out
        // Player* fields and those hidden from the Inspector. The shop's and real estate menu's
        // tabs follow.
        foreach (var field in typeof(GameManager).GetFields())
            if (field.GetValue(gameManager) is GameObject obj && obj && !field.Name.StartsWith("Player") && !field.IsDefined(typeof(HideInInspector))) items += IfActive(obj, obj.name);
        var shop = gameManager.ShopMenu.GetComponent<ShopScript>();
        foreach (var obj in new[] { shop.Tab1, shop.Tab2, gameManager.REM.Tab_1, gameManager.REM.Tab_2 }) items += IfActive(obj, obj.name);
        Print("on:" + items);
        items = "";
        // menu: each active label whose direct parent's name ends in Menu, such as the weapon and
        // skill stat labels, as name: text.
        foreach (var obj in Engine.Objects)
            if (obj.activeInHierarchy && obj.transform.parent && obj.transform.parent.name.EndsWith("Menu") && obj.GetComponent<UILabel>() is UILabel label) items += " " + obj.name + ": " + label.text;
        if (items != "") Print("menu:" + items);
        Print("mission " + gameManager.CurrentMissionType + " car " + gameManager.CarTypeToSteal + " arrow " + (gameManager.AI.Target ? gameManager.AI.Target.name : "none"));
        // Health, armor, ammo and gangsters left are printed only in combat mode.
        if (gameManager.CombatMode)
            Print("health " + playerManager.healthLabel.text + " armor " + playerManager.armorLabel.text + " ammo " + playerManager.AmmoInClipLabel.text + "/" + playerManager.AmmoInInventoryLabel.text + " gangsters " + gameManager.GangstersToKill);
        // Stamina is printed only while its bar's foreground is visible, with alpha above 0.
        if (playerManager.SliderFG.color.a > 0) Print("stamina " + playerManager.UIS.value.ToString("0.00") + " bar " + playerManager.SliderFG.color.a.ToString("0.00") + (playerManager.PlayerTired ? " tired" : ""));
        // Hint_1 to Hint_9 are read from the loading screen script by field name, and only active
        // ones are printed.
        if (gameManager.LoadingScreenLoader.activeSelf)
            for (int i = 1; i < 10; i++)
            {
                var hint = (GameObject)typeof(LoadingScreenScript).GetField("Hint_" + i).GetValue(gameManager.LoadingScreenLoader.GetComponent<LoadingScreenScript>());
                if (hint.activeSelf) Print("hint: " + hint.GetComponent<UILabel>().text);
            }
        if (gameManager.Tutorial) Print("tutorial: " + gameManager.TUT.TutorialLabel.text.Replace("\n", " "));
        foreach (var obj in gameManager.PooledLabelArray) if (obj.activeSelf) Print("label: " + obj.GetComponent<UILabel>().text);
    }
}
