// The game's scene, built in code (engine scenes are not written): rooms, managers, camera, UI and one set-up for
// every job, with blank placeholder sprites and sounds named as the code plays them.
using System;
using System.Collections.Generic;
using System.Linq;
using Parse;
using UnityEngine;
using UnityEngine.UI;
using Zalmera;

public static partial class BeachScene
{
    public const string Level = "Beach";

    static Dictionary<string, Sprite> sprites;
    static Dictionary<string, AudioClip> clips;
    static Transform assets;
    static int floorLayer, dropLayer;
    static Transform title, beach, aquarium, underWater;
    static Transform titleObjects, beachObjects, aquariumObjects, underWaterObjects;
    static Transform canvas;

    /// <summary>Saves the studio's games into the cross-promotion backend, registers the level, sets prefs and seed and loads it.</summary>
    public static void Start(string prefsFile, int seed, bool withGames = true)
    {
        ParseObject.ClearStore();
        if (withGames)
        {
            Game(3, "https://store.example/beach-builder", "beach_builder.png", false);
            Game(7, "https://store.example/ocean-house", "ocean_house.png", true);
            Game(5, "https://store.example/pirate-island", "pirate_island.png", false);
        }
        Host.PrefsFile(prefsFile);
        Host.Seed(seed);
        Host.RegisterLevel(Level, Build);
        Host.LoadLevel(Level);
    }

    static void Game(int id, string link, string icon, bool banner)
    {
        var row = new ParseObject("games_id");
        row["game_id"] = id;
        row["store_link"] = link;
        row["icon"] = new ParseFile(icon, new byte[0]);
        row["banner"] = banner;
        row.SaveAsync();
    }

    static void Build()
    {
        sprites = new Dictionary<string, Sprite>();
        clips = new Dictionary<string, AudioClip>();
        floorLayer = LayerMask.NameToLayer("Floor");
        dropLayer = LayerMask.NameToLayer("Drop");
        assets = new GameObject("Assets").transform;
        Host.MarkAsset(assets.gameObject);

        GameObject managers = new GameObject("Managers");
        GameManager gm = Add<GameManager>(managers);
        SoundManager sound = Add<SoundManager>(managers);
        Add<SaveManager>(managers);
        Add<EventManager>(managers);
        Add<GoogleAnalyticsV4>(managers);
        Add<ParseController>(managers);
        Add<UnityEngine.EventSystems.EventSystem>(new GameObject("EventSystem"));

        GameObject cam = new GameObject("Main Camera");
        cam.tag = "MainCamera";
        cam.transform.position = new Vector3(100, 0, -10);
        Add<Camera>(cam);
        Add<CameraControll>(cam);

        title = Room("Title", 100, 0, 17.78f, AlignPos.center, out titleObjects);
        beach = Room("Beach", 14.665f, 2, 53.33f, AlignPos.center, out beachObjects);
        aquarium = Room("Aquarium", 200, 0, 17.78f, AlignPos.center, out aquariumObjects);
        underWater = Room("UnderWater", 14.665f, -8, 53.33f, AlignPos.left, out underWaterObjects);

        GameObject sea = Floor("Sea", beach, "DeepWater", -12, -3, 12, 0);
        Floor("Shallows", beach, "ShallowWater", 12, -3, 16, 0);
        GameObject sand = Floor("Sand", beach, "Ground", 16, -3, 41.33f, 1);
        Floor("TitleFloor", title, "Ground", 91.1f, -5, 108.9f, -2);
        Floor("AquariumFloor", aquarium, "Ground", 191.1f, -5, 208.9f, -3);
        Floor("SeaBedSand", underWater, "Ground", -12, -13, 41.33f, -11);
        GameObject seaBed = Obj("SeaBed", underWater, 14.665f, -14, 3);
        seaBed.layer = floorLayer;
        Box(seaBed, 53.33f, 2, false);
        Show(seaBed, "SeaBed", 53.33f, 2, -5000, "Background");

        gm.CurrentRoom = title;
        gm.UnderWaterRoom = underWater;
        gm.AllRooms = new[] { title, beach, aquarium, underWater };
        gm.IgnoreCollider = 1 << floorLayer;
        gm.StayColliderLayer = 1 << floorLayer;
        gm.IgnoreColliderForCharacters = 1 << floorLayer;
        gm.SortingLayerHolding = "Holding";
        gm.GroundTag = new List<string> { "Ground", "SandArea" };
        gm.ShallowWaterTag = new List<string> { "ShallowWater" };
        gm.DeepWaterTag = new List<string> { "DeepWater" };
        gm.SmallWater = Wave("SmallWave", 1);
        gm.MediumWater = Wave("MediumWave", 2);
        gm.LargeWater = Wave("LargeWave", 4);
        gm.WaterCollider = sea.GetComponent<PolygonCollider2D>();
        gm.GroundColider = sand.GetComponent<PolygonCollider2D>();

        Arrow("ArrowPlay", title, 105, 0, beach, AlignPos.center);
        Arrow("ArrowToSea", beach, 8, 3, beach, AlignPos.left);
        Arrow("ArrowToShore", beach, 2.5f, 5, beach, AlignPos.center);
        Arrow("ArrowToSand", beach, 20.5f, 4, beach, AlignPos.right);
        Arrow("ArrowBackToShore", beach, 26, 4, beach, AlignPos.center);
        Arrow("ArrowToAquarium", beach, 38.3f, 5, aquarium, AlignPos.center);
        Arrow("ArrowToUnderWater", beach, -10, 5, underWater, AlignPos.left);
        Arrow("ArrowBackToBeach", aquarium, 193.5f, 3, beach, AlignPos.right);
        Arrow("ArrowUpToBeach", underWater, -10, -4, beach, AlignPos.left);

        BuildUI(cam.transform);
        BuildObjects();
        BuildMoreObjects();
        BuildFinds();
        BuildAquarium();
        BuildCharacters();
        BuildToys();

        sound.audioEffs = clips.Values.ToArray();
        sound.audioVoices = new AudioClip[0];
        sound.audioBgs = new AudioClip[0];
    }

    // ---- helpers ----
    static T Add<T>(GameObject go) where T : Component { return go.AddComponent<T>(); }

    static Sprite Spr(string name, float w = 1, float h = 1)
    {
        Sprite s;
        string key = name + "/" + w + "x" + h;
        if (!sprites.TryGetValue(key, out s)) sprites[key] = s = Sprite.Create(name, w, h);
        return s;
    }

    static AudioClip Clip(string name)
    {
        AudioClip c;
        if (!clips.TryGetValue(name, out c)) clips[name] = c = new AudioClip { name = name };
        return c;
    }

    /// <summary>An object under a parent, placed at a world position (z relative to the parent).</summary>
    static GameObject Obj(string name, Transform parent, float x, float y, float z = 0)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        go.transform.position = new Vector3(x, y, (parent == null ? 0 : parent.position.z) + z);
        return go;
    }

    static SpriteRenderer Show(GameObject go, string sprite, float w, float h, int order = 0, string layer = "Elements")
    {
        var sr = Add<SpriteRenderer>(go);
        sr.sprite = Spr(sprite, w, h);
        sr.sortingLayerName = layer;
        sr.sortingOrder = order;
        return sr;
    }

    static BoxCollider2D Box(GameObject go, float w, float h, bool trigger = true)
    {
        var box = go.GetComponent<BoxCollider2D>() ?? Add<BoxCollider2D>(go);
        box.size = new Vector2(w, h);
        box.isTrigger = trigger;
        return box;
    }

    static Vector2[] Rect(float w, float h, float oy = 0)
    {
        return new[] { new Vector2(-w / 2, oy - h / 2), new Vector2(w / 2, oy - h / 2), new Vector2(w / 2, oy + h / 2), new Vector2(-w / 2, oy + h / 2) };
    }

    static Animator Anim(GameObject go, params (string state, float length, string next)[] states)
    {
        var anim = go.GetComponent<Animator>() ?? Add<Animator>(go);
        foreach (var s in states) Host.State(anim, s.state, s.length, s.next);
        return anim;
    }

    static Transform Room(string name, float x, float y, float width, AlignPos start, out Transform objects)
    {
        GameObject room = Obj(name, null, x, y);
        Show(room, name + "Background", width, 10, -10000, "Background");
        var bg = Add<BgProperties>(room);
        bg.CameraStart = start;
        objects = Obj(name + "Objects", room.transform, x, y).transform;
        bg.ObjectsContainer = objects;
        return room.transform;
    }

    static GameObject Floor(string name, Transform room, string tag, float x0, float y0, float x1, float y1)
    {
        GameObject floor = Obj(name, room, (x0 + x1) / 2, (y0 + y1) / 2, 2);
        floor.tag = tag;
        floor.layer = floorLayer;
        Show(floor, name, x1 - x0, y1 - y0, -5000, "Background");
        var poly = Add<PolygonCollider2D>(floor);
        poly.points = Rect(x1 - x0, y1 - y0);
        poly.isTrigger = true;
        return floor;
    }

    static GameObject Wave(string name, float width)
    {
        GameObject wave = Obj(name, assets, 0, 0);
        Show(Obj("WhiteFoam", wave.transform, 0, 0), name + "Foam", width, 0.3f);
        Show(Obj("UnderWaterBlueMask", wave.transform, 0, -0.5f), name + "Mask", width, 1);
        return wave;
    }

    static void Arrow(string name, Transform room, float x, float y, Transform target, AlignPos align)
    {
        GameObject arrow = Obj(name, room, x, y, -1);
        Show(arrow, "Arrow", 1, 1, 5000, "UI");
        Box(arrow, 1, 1);
        var go = Add<GoToRoom>(arrow);
        go.TargetRoom = target;
        go.AlignCamera = align;
        go.Speed = 2;
    }

    /// <summary>A thing to carry: sprite, InputManager and ObjectController (box and body, and a polygon, off until it is
    /// picked up, that gives its foot at y - h/2).</summary>
    static GameObject Item(string name, Transform parent, float x, float y, float w, float h, params string[] placeIn)
    {
        GameObject item = Obj(name, parent, x, y);
        Show(item, name, w, h);
        Add<InputManager>(item);
        var oc = Add<ObjectController>(item);
        item.GetComponent<PolygonCollider2D>().points = Rect(w, h);
        item.GetComponent<PolygonCollider2D>().enabled = false;
        item.GetComponent<BoxCollider2D>().size = new Vector2(w, h);
        oc.PlaceIn = placeIn.ToList();
        return item;
    }

    static GameObject Prefab(GameObject go)
    {
        go.transform.SetParent(assets, true);
        return go;
    }
}
