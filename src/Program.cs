using System;
using System.Reflection;
using UnityEngine;

// The start: builds the scene, then runs typed commands that stand in for the touch screen.
public static class Program
{
    static GameManager GM => GameObject.Find("GameManager").GetComponent<GameManager>();
    static PlayerManager PM => GM.PlayerCharacter.GetComponent<PlayerManager>();
    static void W(string s) => Console.WriteLine(s);
    static string On(GameObject g, string n) => g.activeInHierarchy ? " " + n : "";

    public static void Main()
    {
        Engine.Reset(Environment.TickCount);
        Scene.Build();
        string l;
        while (!Engine.QuitRequested && (l = Console.ReadLine()) != null && l.Trim() != "quit") Run(l);
    }

    public static void Run(string line)
    {
        W("> " + line);
        var a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (a.Length == 0) return;
        var o = a.Length > 1 ? GameObject.Find(a[1]) : null;
        try
        {
            switch (a[0])
            {
                case "frames": Engine.Frames(int.Parse(a[1])); break;
                case "click":
                    if (o)
                        foreach (var m in o.GetComponents<MonoBehaviour>())
                        {
                            var mi = m.GetType().GetMethod(a[2]);
                            if (mi == null) continue;
                            mi.Invoke(m, a.Length > 3 ? new[] { int.TryParse(a[3], out int n) ? n : (object)a[3] } : null);
                            return;
                        }
                    W("no " + a[1] + " with " + a[2]);
                    break;
                case "key": Engine.PressKey(Enum.Parse<KeyCode>(a[1])); Engine.Frame(); break;
                case "stick": PM.Lh = float.Parse(a[1]); PM.Lv = float.Parse(a[2]); break;
                case "goto":
                    if (!o) { W("no " + a[1]); break; }
                    GM.PlayerGameObject.transform.position = o.transform.position;
                    Engine.Frame();
                    break;
                case "show": Show(); break;
                case "where":
                    foreach (var g in Engine.Objects)
                        if (g.name == a[1]) W(g.name + " at " + g.transform.position + " rot " + g.transform.eulerAngles + (g.activeInHierarchy ? " active" : " inactive"));
                    break;
                default: W("unknown command"); break;
            }
        }
        catch (Exception e) { W("error: " + (e.InnerException ?? e).Message); }
    }

    static void Show()
    {
        var g = GM; var pm = PM; var p = g.POPM;
        W("money " + g.MoneyLabel.text + " gold " + g.GoldBarLabel.text);
        if (p.PopOpen)
            W("popup: " + p.Txt.text.Replace("\n", " ") + " |" + On(p.AcceptButton, "Accept") + On(p.DeclineButton, "Decline") + On(p.ContinueButton, "Continue"));
        var s = "";
        foreach (var f in typeof(GameManager).GetFields())
            if (f.GetValue(g) is GameObject o && o && !f.Name.StartsWith("Player") && !f.IsDefined(typeof(HideInInspector))) s += On(o, o.name);
        var sh = g.ShopMenu.GetComponent<ShopScript>();
        foreach (var o in new[] { sh.Tab1, sh.Tab2, g.REM.Tab_1, g.REM.Tab_2 }) s += On(o, o.name);
        W("on:" + s);
        s = "";
        foreach (var o in Engine.Objects)
            if (o.activeInHierarchy && o.transform.parent && o.transform.parent.name.EndsWith("Menu") && o.GetComponent<UILabel>() is UILabel l) s += " " + o.name + ": " + l.text;
        if (s != "") W("menu:" + s);
        W("mission " + g.CurrentMissionType + " car " + g.CarTypeToSteal + " arrow " + (g.AI.Target ? g.AI.Target.name : "none"));
        if (g.CombatMode)
            W("health " + pm.healthLabel.text + " armor " + pm.armorLabel.text + " ammo " + pm.AmmoInClipLabel.text + "/" + pm.AmmoInInventoryLabel.text + " gangsters " + g.GangstersToKill);
        if (pm.SliderFG.color.a > 0) W("stamina " + pm.UIS.value.ToString("0.00") + " bar " + pm.SliderFG.color.a.ToString("0.00") + (pm.PlayerTired ? " tired" : ""));
        if (g.LoadingScreenLoader.activeSelf)
            for (int i = 1; i < 10; i++)
            {
                var h = (GameObject)typeof(LoadingScreenScript).GetField("Hint_" + i).GetValue(g.LoadingScreenLoader.GetComponent<LoadingScreenScript>());
                if (h.activeSelf) W("hint: " + h.GetComponent<UILabel>().text);
            }
        if (g.Tutorial) W("tutorial: " + g.TUT.TutorialLabel.text.Replace("\n", " "));
        foreach (var o in g.PooledLabelArray) if (o.activeSelf) W("label: " + o.GetComponent<UILabel>().text);
    }
}
