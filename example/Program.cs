// The start: Unity's part for the game. It registers the scenes and prefabs, loads the first
// scene, runs frames and takes the player's input as typed lines:
//   tap X Y            a tap at a screen point (1280 x 720, origin bottom left)
//   click Object.Method   what an NGUI button on that object calls; Object#N names the Nth
//                      object of that name (1-based, in the order they were made)
//   back               the Android back key
//   wait SECONDS       let time pass
//   quit
// After each line it prints the active scene and what changed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using StandIn;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        Host.Reset(Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH"), true, typeof(Title).Assembly);
        Host.CatchErrors = true;
        if (Environment.GetEnvironmentVariable("EXAMPLE_TRACE") != null) Host.Log = Console.Error.WriteLine;
        Scenes.Register();
        var state = new State();
        Host.LoadScene(Scenes.First);
        Host.Run(5f);
        state.Report(Console.Out);

        string line;
        while (!Application.isQuitting && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            if (!Act(line)) break;
            state.Report(Console.Out);
        }
        return 0;
    }

    static bool Act(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float F(int i) { return float.Parse(words[i], CultureInfo.InvariantCulture); }
        switch (words[0])
        {
            case "tap":
                Host.Tap(F(1), F(2));
                Host.Run(0.1f);
                return true;
            case "click":
                Click(words[1]);
                Host.Run(0.1f);
                return true;
            case "back":
                Host.Key(KeyCode.Escape);
                Host.Run(0.5f);
                return true;
            case "wait":
                Host.Run(F(1));
                return true;
            case "quit":
                return false;
            default:
                Console.WriteLine("  tap X Y | click Object.Method | back | wait SECONDS | quit");
                return true;
        }
    }

    // What no button calls: the results of billing (IAPManager), of a reward video (AdMob), of an
    // ask popup's Yes (the shop's, the hint's, the god hand's) and the continue they lead to.
    static readonly Regex s_Results = new Regex("^(Complete_.*|Buy_Success|Use_GodHand|Life_Reset)$");

    // A click as the player makes it: "Object.Method" or "Object#N.Method"; false when refused.
    public static bool Click(string target)
    {
        int dot = target.LastIndexOf('.');
        if (dot > 0 && !s_Results.IsMatch(target.Substring(dot + 1)) && Host.Click(target.Substring(0, dot), target.Substring(dot + 1))) return true;
        Console.WriteLine("  no button calls " + target);
        return false;
    }

    // What the player sees change: scene, popups, texts shown, inventory, camera targets, counters,
// stage, saved keys, errors.
    class State
    {
        int m_Loads, m_Saved, m_Errors;
        HashSet<string> m_Popups = new HashSet<string>();
        Dictionary<UILabel, string> m_Texts = new Dictionary<UILabel, string>();
        string m_Counters, m_Items = "", m_Targets = "";

        public void Report(System.IO.TextWriter o)
        {
            for (; m_Loads < Host.SceneLoads.Count; m_Loads++) o.WriteLine("  scene loaded: " + Host.SceneLoads[m_Loads]);
            var popups = new HashSet<string>(Host.FindAll<UI_Popup_Base>().Where(p => p.gameObject.activeInHierarchy && !(p is Inventory)).Select(p => p.name));
            var inven = Inventory.Shared;
            if (inven && inven.transform.GetChild(0).gameObject.activeSelf) popups.Add(inven.name);
            foreach (var p in popups.Except(m_Popups)) o.WriteLine("  popup shown: " + p);
            foreach (var p in m_Popups.Except(popups)) o.WriteLine("  popup hidden: " + p);
            m_Popups = popups;
            foreach (var label in Host.FindAll<UILabel>())
            {
                if (!label.gameObject.activeInHierarchy || label.text == "" || (m_Texts.TryGetValue(label, out var was) && was == label.text)) continue;
                m_Texts[label] = label.text;
                o.WriteLine("  text " + label.name + ": " + label.text);
            }
            string items = inven ? string.Join(", ", inven.m_SlotList.Concat(inven.m_SecretSlotList).Where(x => !x.Get_IsEmpty()).Select(x => x.Get_ItemName())) : "";
            if (items != m_Items) o.WriteLine("  inventory: " + items);
            m_Items = items;
            var camera = Com.LuisPedroFonseca.ProCamera2D.ProCamera2D.Instance;
            string targets = camera ? string.Join(", ", camera.CameraTargets.Select(t => t.name)) : "";
            if (targets != m_Targets) o.WriteLine("  camera targets: " + targets);
            m_Targets = targets;
            string counters = "coins " + UserData.coin + ", stamina " + UserData.stamina + ", hp " + UserData.hp + (Host.ActiveScene == "Scene_InGame" ? ", stage " + InGameManager.CurStage + ", room " + ChangeRoom.Shared.Get_RoomNum() : "");
            if (counters != m_Counters) o.WriteLine("  " + counters);
            m_Counters = counters;
            var saved = Host.Saved.Skip(m_Saved).Distinct().ToList();
            m_Saved = Host.Saved.Count;
            if (saved.Count > 0) o.WriteLine("  saved: " + string.Join(", ", saved.Select(k => k + "=" + PlayerPrefs.GetString(k))));
            for (; m_Errors < Host.Errors.Count; m_Errors++) o.WriteLine("  error: " + (Environment.GetEnvironmentVariable("EXAMPLE_TRACE") == null ? Host.Errors[m_Errors].Split('\n')[0] : Host.Errors[m_Errors]));
            o.WriteLine("[" + Host.ActiveScene + "]");
        }
    }
}
