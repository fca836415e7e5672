using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The tests share the engine's static world, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Loads the example's scene and plays it with the example's own commands, keeping what it prints.</summary>
static class Beach
{
    public static List<string> Lines = new List<string>();

    public static void Start(int seed = 1, string prefs = null, bool games = true)
    {
        Lines = new List<string>();
        Host.Output = Lines.Add;
        Host.Release();
        BeachScene.Start(prefs, seed, games);
        Do("wait 0.2");
    }

    /// <summary>Runs commands; none may make the game throw or the example complain.</summary>
    public static void Do(params string[] commands)
    {
        foreach (string c in commands) Player.Run(c);
        Assert.DoesNotContain(Lines, l => l.StartsWith("error:") || l.Contains("Exception:"));
    }

    public static void ToShore() { Do("tap ArrowPlay", "wait 1"); }
    public static void ToSand() { Do("tap ArrowPlay", "wait 1", "tap ArrowToSand", "wait 1"); }
    public static void ToSea() { Do("tap ArrowPlay", "wait 1", "tap ArrowToSea", "wait 1"); }
    public static void ToUnderWater() { ToSea(); Do("tap ArrowToUnderWater", "wait 1"); }

    public static GameObject Get(string name) { return Player.Find(name); }
    public static T Get<T>(string name) { return Player.Find(name).GetComponent<T>(); }
    public static Vector3 Pos(string name) { return Get(name).transform.position; }
    public static string Parent(string name) { return Get(name).transform.parent.name; }
    public static string Sprite(string name) { return Get<SpriteRenderer>(name).sprite.name; }
    public static string State(string name) { return Host.StateOf(Get<Animator>(name)); }
    public static bool Exists(string name) { return Host.Scene(true).Any(g => g.name == name); }
    public static int Heard(string clip) { return Lines.Count(l => l == "[sound] " + clip); }
    public static void Forget() { Lines.Clear(); }
    /// <summary>A position as a command's target.</summary>
    public static string At(Vector3 p, float dy = 0) { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0},{1}", p.x, p.y + dy); }
    public static Transform Child(string parent, int index = 0) { return Get(parent).transform.GetChild(index); }
    public static void Near(float x, float y, Vector3 actual)
    {
        Assert.Equal(x, actual.x, 0.01);
        Assert.Equal(y, actual.y, 0.01);
    }
}
