// The scene's set-ups for the objects in the world.
using System.Collections.Generic;
using UnityEngine;
using Zalmera;

public static partial class BeachScene
{
    static void BuildObjects()
    {
        // 1. carry and drop
        Item("Sandal", beachObjects, 30, 0, 1, 0.5f);
        GameObject towel = Item("Towel", beachObjects, 32, 0, 1.5f, 0.6f);
        var change = Add<OnHoldChangeImage>(towel);
        change.ChangeThis = towel.transform;
        change.HoldState = Spr("TowelUnfolded", 1.5f, 0.6f);
        change.LandState = Spr("TowelFolded", 1.5f, 0.6f);
        var whistle = Add<SoundOverWrite>(Item("Whistle", beachObjects, 34, 0, 0.5f, 0.5f));
        whistle.MouseDown = Clip("Whistle Pick Up");
        whistle.Land = Clip("Whistle Drop");
        whistle.DropLand = Clip("Whistle Drop");
        var feather = Add<SoundOverWrite>(Item("Feather", beachObjects, 36, 0, 0.5f, 0.3f));
        feather.DisableLand = feather.DisableDropLand = true;
        Clip("Generic Item Drop Sound");
        Clip("Item Drop on Water");

        // 16. hearts
        Clip("Get Heart");
        Clip("Win Gift Effect");
        var generator = Add<HeartGenerator>(Obj("HeartGenerator", beachObjects, 28, 4, -0.5f));
        generator.Heart = HeartPrefab("Heart");
        generator.Timer = 5;
        var generator2 = Add<HeartGenerator>(Obj("HeartGeneratorSea", beachObjects, 0, 4, -0.5f));
        generator2.Heart = HeartPrefab("SeaHeart");
        generator2.Timer = 5;
    }

    static GameObject HeartPrefab(string name)
    {
        GameObject heart = Prefab(Obj(name, null, 0, 0));
        Show(heart, "Heart", 0.6f, 0.6f);
        Box(heart, 0.6f, 0.6f);
        Add<Heart>(heart);
        Anim(heart, ("clicked", 0.5f, null));
        return heart;
    }

    static void BuildCharacters() { }

    static void BuildToys() { }
}
