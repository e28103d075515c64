// The host's part: the stage prefabs StageManager loads from Resources, standing in for the prefab
// files. Prefab/Stage_N holds the stage's objects under an InGame_Stage, Prefab/SN_List its popups
// (child i is the popup of the InGame_Stage's opener i), Prefab/SN_SE_List its sounds. What a stage
// holds is written in Stages/StageN.cs, as a method StageN(Stage).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using StandIn;
using UnityEngine;
using static Build;

public class Stage
{
    public readonly int N;
    public readonly InGame_Stage Root;
    public readonly Transform Popups;
    public readonly StageSoundList Sounds;

    public Stage(int n)
    {
        N = n;
        Root = Script<InGame_Stage>("Stage_" + n);
        Popups = Obj("S" + n + "_List").transform;
        Sounds = Script<StageSoundList>("S" + n + "_SE_List");
        Host.Set(Sounds, "m_SE_Stage_AudioClipList", Stages.SoundClips(n));
    }

    // Rooms sit 35 units apart on x, as the camera target moves between them.
    public static Vector3 InRoom(int room, float x, float y) { return new Vector3(35 * (room - 1) + x, 0.4f + y, 0); }

    // An object of the stage at (x, y) in a room, tappable where a size is given.
    public GameObject Object(string name, int room, float x, float y, float w = 0, float h = 0, Transform parent = null)
    {
        var go = Obj(name, parent ?? Root.transform);
        go.transform.position = InRoom(room, x, y);
        if (w > 0) Collider(go, w, h);
        return go;
    }

    public T Object<T>(string name, int room, float x, float y, float w = 0, float h = 0, Transform parent = null) where T : Component
    {
        return Object(name, room, x, y, w, h, parent).Add<T>();
    }

    // A popup of the stage and the object that opens it (an Obj_Popup named as Obj_Popup.cs
    // switches on it), connected as StageManager connects them.
    public T Popup<T>(string opener, int room, float x, float y, float w = 1, float h = 1) where T : UI_Popup_Base
    {
        var popup = Build.Popup<T>(typeof(T).Name, Popups);
        Root.m_Obj_Popup.Add(Object<Obj_Popup>(opener, room, x, y, w, h));
        return popup;
    }
}

public static partial class Stages
{
    static readonly Dictionary<int, Stage> s_Built = new Dictionary<int, Stage>();

    public static void Register()
    {
        s_Built.Clear();
        for (int n = 1; n <= 20; n++)
        {
            int stage = n;
            Host.RegisterResource("Prefab/Stage_" + n, () => Get(stage).Root.gameObject);
            Host.RegisterResource("Prefab/S" + n + "_List", () => Get(stage).Popups.gameObject);
            Host.RegisterResource("Prefab/S" + n + "_SE_List", () => Get(stage).Sounds.gameObject);
        }
    }

    static Stage Get(int n)
    {
        if (s_Built.TryGetValue(n, out var stage)) return stage;
        stage = new Stage(n);
        typeof(Stages).GetMethod("Stage" + n, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public)?.Invoke(null, new object[] { stage });
        return s_Built[n] = stage;
    }

    // A stage's sound list: a clip for each of its effects (the stage's block of eSE_InGame,
    // numbered from 0), named as the effect.
    public static List<AudioClip> SoundClips(int n)
    {
        var blocks = new List<List<string>>();
        foreach (var f in typeof(COMMON.eSE_InGame).GetFields(BindingFlags.Public | BindingFlags.Static))
        {
            if ((int)f.GetValue(null) == 0) blocks.Add(new List<string>());
            blocks[blocks.Count - 1].Add(f.Name);
        }
        return blocks[n - 1].Select(name => new AudioClip(name)).ToList();
    }
}
