// The host's input: turns typed commands into pointer input and frames, and shows the state of objects.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Player
{
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

    /// <summary>Runs one command; a bad command or an unknown name prints an error.</summary>
    public static void Run(string line)
    {
        string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        string arg = words.Length > 1 ? words[1].Trim() : "";
        try
        {
            switch (words[0])
            {
                case "tap": Press(Target(arg)); Host.Step(2); Release(); break;
                case "press": Press(Target(arg)); break;
                case "move": Move(Target(arg)); break;
                case "release": Release(); break;
                case "drag":
                    string[] ends = arg.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    if (ends.Length != 2) throw new ArgumentException("drag needs two targets");
                    Vector2 to = Target(ends[1]);
                    Press(Target(ends[0]));
                    Host.Wait(0.2f);
                    Move(to);
                    Release();
                    break;
                case "hold": case "wait": Host.Wait(Seconds(arg)); break;
                case "tilt": Host.Tilt(float.Parse(arg, Inv)); Host.Step(); break;
                case "look": Look(Find(arg)); break;
                case "tree": foreach (Transform t in arg == "" ? Host.Scene(true).Where(g => g.transform.parent == null).Select(g => g.transform) : new[] { Find(arg).transform }) Tree(t, ""); break;
                default: throw new ArgumentException("unknown command '" + words[0] + "'");
            }
        }
        catch (Exception e) when (e is ArgumentException || e is FormatException) { Host.Output("error: " + e.Message); }
    }

    static float Seconds(string s)
    {
        float v;
        if (!float.TryParse(s, NumberStyles.Float, Inv, out v) || v < 0) throw new ArgumentException("not a number of seconds: '" + s + "'");
        return v;
    }

    static void Press(Vector2 at) { Host.MovePointer(at); Host.Press(); Host.Step(); }
    static void Release() { Host.Release(); Host.Step(); }
    static void Move(Vector2 to)
    {
        Vector2 from = Host.PointerWorld;
        for (int i = 1; i <= 10; i++)
        {
            Host.MovePointer(new Vector2(from.x + (to.x - from.x) * i / 10, from.y + (to.y - from.y) * i / 10));
            Host.Step();
        }
        Host.Step(2);
    }

    /// <summary>A unique object name (its centre) or "x,y" in world units.</summary>
    public static Vector2 Target(string t)
    {
        string[] xy = t.Split(',');
        float x, y;
        if (xy.Length == 2 && float.TryParse(xy[0], NumberStyles.Float, Inv, out x) && float.TryParse(xy[1], NumberStyles.Float, Inv, out y))
            return new Vector2(x, y);
        GameObject go = Find(t);
        SpriteRenderer sr = go.GetComponent<SpriteRenderer>();
        if (sr != null && sr.sprite != null)
        {
            Bounds b = sr.bounds;
            return new Vector2((b.min.x + b.max.x) / 2, (b.min.y + b.max.y) / 2);
        }
        return go.transform.position;
    }

    public static GameObject Find(string name)
    {
        if (name == "") throw new ArgumentException("a name is needed");
        var found = Host.Scene().Where(g => g.name == name && !(g.transform is RectTransform)).ToList();
        if (found.Count == 0) found = Host.Scene().Where(g => g.name == name).ToList();
        if (found.Count == 0) found = Host.Scene(true).Where(g => g.name == name).ToList();
        if (found.Count == 0) throw new ArgumentException("no object named '" + name + "'");
        if (found.Count > 1) throw new ArgumentException(found.Count + " objects are named '" + name + "'");
        return found[0];
    }

    static void Look(GameObject go)
    {
        Transform t = go.transform;
        Vector3 p = t.position;
        Host.Output(Host.Path(t) + (go.activeInHierarchy ? " active" : " inactive") +
            string.Format(Inv, " at ({0:0.00}, {1:0.00}, {2:0.000})", p.x, p.y, p.z) + " parent " + (t.parent == null ? "-" : t.parent.name));
        SpriteRenderer sr = go.GetComponent<SpriteRenderer>();
        if (sr != null)
            Host.Output("  sprite " + (sr.sprite == null ? "-" : sr.sprite.name) + (sr.enabled ? "" : " (hidden)") + " layer " + sr.sortingLayerName + " order " + sr.sortingOrder);
        UnityEngine.UI.Image image = go.GetComponent<UnityEngine.UI.Image>();
        if (image != null) Host.Output("  image " + (image.sprite == null ? "-" : image.sprite.name) + (image.enabled ? "" : " (hidden)"));
        UnityEngine.UI.Text text = go.GetComponent<UnityEngine.UI.Text>();
        if (text != null) Host.Output("  text " + text.text);
        Animator anim = go.GetComponent<Animator>();
        if (anim != null) Host.Output("  animator " + Host.StateOf(anim));
        var cols = Host.CollidersOf(go).Where(c => c.enabled).Select(c => c.GetType().Name).ToList();
        Host.Output("  colliders " + (cols.Count == 0 ? "-" : string.Join(", ", cols)));
    }

    static void Tree(Transform t, string indent)
    {
        Host.Output(indent + t.name + (t.gameObject.activeSelf ? "" : " (inactive)"));
        foreach (Transform child in t) Tree(child, indent + "  ");
    }
}
