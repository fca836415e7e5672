// The scene's set-ups for the objects in the world.
using System.Collections.Generic;
using UnityEngine;
using Zalmera;

public static partial class BeachScene
{
    static void BuildObjects()
    {
        // 1. carry and drop
        Item("Sandal", beachObjects, 31.5f, 4.6f, 1, 0.5f);
        GameObject towel = Item("Towel", beachObjects, 30, 4.6f, 1.5f, 0.6f);
        var change = Add<OnHoldChangeImage>(towel);
        change.ChangeThis = towel.transform;
        change.HoldState = Spr("TowelUnfolded", 1.5f, 0.6f);
        change.LandState = Spr("TowelFolded", 1.5f, 0.6f);
        var whistle = Add<SoundOverWrite>(Item("Whistle", beachObjects, 28.8f, 4.6f, 0.5f, 0.5f));
        whistle.MouseDown = Clip("Whistle Pick Up");
        whistle.Land = Clip("Whistle Drop");
        whistle.DropLand = Clip("Whistle Drop");
        var feather = Add<SoundOverWrite>(Item("Feather", beachObjects, 26.8f, 4.6f, 0.5f, 0.3f));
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

    static void BuildAquarium()
    {
        // 17, 18. the gift's sounds and the aquarium's tank with a fish prefab that swims between its corners
        foreach (string n in new[] { "Open Fish Tank Prize 1", "Open Fish Tank Prize 2", "Open Fish Tank Prize 3", "Select Fish Tank Prize" }) Clip(n);
        GameObject tank = Obj("FishContainer", aquariumObjects, 200, 0.5f, -0.1f);
        Show(tank, "FishTank", 12, 5, -100);
        var container = Add<FishContainer>(tank);
        container.TopLeft = Obj("TankTopLeft", tank.transform, 194, 3).transform;
        container.TopRight = Obj("TankTopRight", tank.transform, 206, 3).transform;
        container.BottomLeft = Obj("TankBottomLeft", tank.transform, 194, -2).transform;
        container.BottomRight = Obj("TankBottomRight", tank.transform, 206, -2).transform;
        GameObject fish = Prefab(Item("AquariumFish", null, 0, 0, 0.8f, 0.5f));
        Add<Fish>(fish);
        Animator swim = Anim(fish);
        for (int i = 0; i < 22; i++) Host.State(swim, "fish_" + i, 1);
        container.fishes = fish;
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

}

public static partial class BeachScene
{
    static void BuildMoreObjects()
    {
        // 2. containers: a basket that takes many, a boat that takes one
        GameObject basket = Obj("Basket", beachObjects, 16.5f, -2.3f, 0.1f);
        basket.tag = "Basket";
        Show(basket, "Basket", 1.2f, 0.8f);
        Box(basket, 1.2f, 0.8f);
        Add<ContainerController>(basket).ReciveSound = Clip("Put in Basket");
        Add<Basket>(basket);
        Item("Apple", beachObjects, 11.5f, 1.8f, 0.4f, 0.4f, "Basket");
        Item("Pear", beachObjects, 12.5f, 1.8f, 0.4f, 0.5f, "Basket");
        GameObject boat = Obj("Boat", beachObjects, -9, -0.3f, 0.1f);
        boat.tag = "Boat";
        var hull = Show(boat, "Boat", 3, 1, 50);
        Box(boat, 3, 1);
        var boatBox = Add<ContainerController>(boat);
        boatBox.MultiAccept = false;
        boatBox.GetSortingOrder = hull;
        Add<BoatContaier>(boat);
        Item("Oar", beachObjects, -9, 4, 0.3f, 1, "Boat");
        Item("Fender", beachObjects, -7.5f, 4, 0.5f, 0.5f, "Boat");

        // 3. trash for hearts
        GameObject can = Obj("GarbageCan", beachObjects, 38, -0.5f, 0.1f);
        can.tag = "GarbageCan";
        Show(can, "GarbageCan", 1, 1.4f);
        Box(can, 1, 1.4f);
        Add<ContainerController>(can).DestroyObjects = true;
        var trash = Add<GarbageCan>(can);
        trash.Indicator = Obj("TrashDial", can.transform, 38, -0.2f, -0.01f).transform;
        trash.Heart = HeartPrefab("TrashHeart");
        trash.HeartContainer = beachObjects;
        foreach (string n in new[] { "Fill Trash Can 1", "Fill Trash Can 2", "Fill Trash Can 3", "Fill Trash Can 4 - Full" }) Clip(n);
        string[] garbage = { "SodaCan", "Wrapper", "PlasticBag", "OldBottle", "Straw" };
        for (int i = 0; i < garbage.Length; i++) Item(garbage[i], beachObjects, 25.6f + 0.8f * i, 1.2f, 0.5f, 0.5f, "GarbageCan").tag = "Garbage";
        Item("Napkin", beachObjects, 25.6f, 2.1f, 0.5f, 0.5f, "GarbageCan").tag = "Garbage";

        // 7. water: a ball that floats, a stone that sinks, a swim ring for the ice-cream zone
        Add<InWaterController>(Item("Ball", beachObjects, 16, 3.5f, 0.7f, 0.7f)).Buoyancy = 0.5f;
        Add<InWaterController>(Item("Stone", beachObjects, 17, 3.5f, 0.5f, 0.4f)).Buoyancy = -1;
        GameObject ring = Item("SwimRing", beachObjects, 18.2f, 3.5f, 0.9f, 0.4f, "CharIceCream");
        Add<InWaterController>(ring).Buoyancy = 0.3f;
        Add<Floater>(ring).TeenageSize = 0.8f;

        // 8. surfboard
        GameObject board = Item("Surfboard", beachObjects, 19.6f, -2.4f, 2.4f, 0.5f);
        Add<InWaterController>(board).Buoyancy = 0.2f;
        var surf = Add<Surfboard>(board);
        surf.TheSprite = board.GetComponent<SpriteRenderer>();
        surf.ChangeTo = Spr("SurfboardRiding", 2.4f, 0.5f);
        surf.Socket = Socket("SurfSocket", board.transform, 19.6f, -2.2f, CharacterSocket.sType.STANDING).transform;
        surf.GroundCollider = 1 << floorLayer;
        surf.WaterCollider = beach.Find("Sea").GetComponent<PolygonCollider2D>();

        // 9. sandcastle: sand area, shovel, bucket and the sand shape
        GameObject sandArea = Obj("SandArea", beachObjects, 37, -1.5f, 1.9f);
        sandArea.tag = "SandArea";
        Show(sandArea, "SandArea", 6, 2.5f, -4000, "Background");
        Add<PolygonCollider2D>(sandArea).points = Rect(6, 2.5f);
        GameObject shovel = Item("Shovel", beachObjects, 38.2f, 2.4f, 0.4f, 1.2f);
        GameObject blade = Obj("ShovelBlade", shovel.transform, 38.2f, 1.9f, -0.01f);
        Show(Obj("ShovelSand", blade.transform, 38.2f, 1.9f, -0.01f), "ShovelSand", 0.3f, 0.2f).enabled = false;
        var dig = Add<Shovel>(shovel);
        dig.TargetTag = "Bucket";
        dig.SandTag = "SandArea";
        dig.ShovelPoint = blade.transform;
        dig.ShoveSandSound = Clip("Shovel Sand");
        dig.FillBucketSound = Clip("Fill Bucket");
        GameObject bucket = Item("Bucket", beachObjects, 37.2f, 2.8f, 0.8f, 0.8f);
        bucket.tag = "Bucket";
        var pail = Add<Bucket>(bucket);
        pail.StageContainer = Obj("BucketStages", bucket.transform, 37.2f, 2.8f).transform;
        for (int i = 0; i < 3; i++) Show(Obj("BucketStage" + i, pail.StageContainer, 37.2f, 2.8f, -0.01f), "BucketStage" + i, 0.8f, 0.8f);
        GameObject shape = Prefab(Obj("SandShape", null, 0, 0));
        Show(shape, "SandShape", 0.8f, 0.8f);
        Add<SelfDistroy>(shape).CountdownFrom = 5;
        pail.SandShape = shape.transform;
        pail.SandAreaTag = "SandArea";
        pail.FlipBucketAfter = 2;
        Host.State(Anim(bucket), "Flip", 1, "Default", (0.5f, "AnimationLeaveShape"), (1f, "AnimationFinished"));
        Clip("Tapping Bucket for Sandcastle");
    }

    static void BuildFinds()
    {
        // 10. eat: an ice-cream stand that makes ice creams
        GameObject iceCream = Prefab(Item("IceCream", null, 0, 0, 0.4f, 0.8f));
        var food = Add<ConsumableController>(iceCream);
        food.SpriteTarget = iceCream.transform;
        food.Sprites = new[] { Spr("IceCream0", 0.4f, 0.8f), Spr("IceCream1", 0.4f, 0.6f), Spr("IceCream2", 0.4f, 0.4f) };
        food.SoundStage = new[] { Clip("Eating 1"), Clip("Eating 2"), Clip("Eating 3") };
        food.EatingAreas = new List<string> { "CharMouth" };
        food.EatingSpeed = 1;
        Add<SoundOverWrite>(iceCream);
        Add<SpawnedElementController>(iceCream);
        Spawner("IceCreamStand", 10.5f, 3.5f, 2, 0, iceCream);

        // 11. drinks: a jug that fills a glass
        GameObject jug = Item("Jug", beachObjects, 32.5f, 4.6f, 0.6f, 0.9f);
        var pour = Add<FillCup>(jug);
        pour.TagName = "Cup";
        pour.PivotName = "GlassRim";
        pour.FoundAnimation = "Pour";
        pour.TargetAnimation = "orange";
        pour.SnapToTargetPoint = Obj("JugSpout", jug.transform, 32.8f, 5).transform;
        Anim(jug, ("Pour", 0.5f, null));
        Clip("Pour Drink");
        GameObject glass = Item("Glass", beachObjects, 33.4f, 4.6f, 0.4f, 0.6f, "CharHandL", "CharHandR");
        glass.tag = "Cup";
        Obj("GlassRim", glass.transform, 33.4f, 4.9f);
        Anim(glass, ("orange", 0.5f, null));
        Add<DrinkFromCup>(glass);
        Clip("Drinking from Container");

        // 12. spawners: shells one after the other, a starfish at random once the last is gone
        GameObject pink = Prefab(Item("ShellPink", null, 0, 0, 0.4f, 0.3f, "CharHandL", "CharHandR"));
        GameObject blue = Prefab(Item("ShellBlue", null, 0, 0, 0.4f, 0.3f, "CharHandL", "CharHandR"));
        GameObject star = Prefab(Item("Starfish", null, 0, 0, 0.5f, 0.5f));
        GameObject starRed = Prefab(Item("StarfishRed", null, 0, 0, 0.5f, 0.5f));
        foreach (GameObject s in new[] { pink, blue, star, starRed })
        {
            Add<SpawnedElementController>(s).DestroyAfter = 5;
            Host.State(Anim(s), "Destroy", 0.5f, null, (0.5f, "DestroyObject"));
        }
        Spawner("ShellSpawner", 12.5f, 3.5f, 2, 3, pink, blue);
        SpawnController stars = Spawner("StarfishSpawner", 14, 3.5f, 2, 0, star, starRed);
        stars.SpawnOnDestroyed = true;
        stars.RandomOne = true;

        // 13. treasure chest
        GameObject chest = Obj("Chest", underWaterObjects, -5, -11, -0.2f);
        Show(chest, "Chest", 1.6f, 1.2f);
        Box(chest, 1.6f, 1.2f);
        Anim(chest, ("Open", 0.5f, null), ("Close", 0.5f, null));
        var lid = Add<ToggleBetweenAnimations>(chest);
        lid.FirstSound = Clip("Chest Open");
        lid.SecondSound = Clip("Chest Close");
        var gems = Add<GemProperties>(chest);
        gems.Chest = lid;
        gems.randomTime = new Vector2(2, 4);
        GameObject ruby = Prefab(Item("Ruby", null, 0, 0, 0.3f, 0.3f));
        Add<SpawnedElementController>(ruby);
        GameObject pearlGem = Prefab(Item("Emerald", null, 0, 0, 0.3f, 0.3f));
        Add<SpawnedElementController>(pearlGem);
        gems.Spawners = new[] { Spawner("GemSpawner1", -5.4f, -10.6f, 0, 0, ruby), Spawner("GemSpawner2", -4.6f, -10.6f, 0, 0, pearlGem) };
        foreach (SpawnController g in gems.Spawners)
        {
            g.transform.SetParent(chest.transform, true);
            g.ManualSpawn = true;
        }

        // 14. oyster, locked in the underwater room
        GameObject oyster = Item("Oyster", underWaterObjects, -8, -11, 1, 0.6f);
        Anim(oyster, ("Open", 0.3f, null), ("Close", 0.3f, null));
        var clam = Add<Oyster>(oyster);
        clam.SpawnPoint = Obj("OysterPearlSpot", oyster.transform, -8, -11, -0.02f).transform;
        clam.LockedInRoom = underWater;
        clam.RegeneratePerleSec = 3;
        GameObject pearl = Prefab(Item("Pearl", null, 0, 0, 0.25f, 0.25f));
        Add<SpawnedElementController>(pearl);
        clam.ThePerle = pearl;
        Clip("Clam Shut");
    }

    static SpawnController Spawner(string name, float x, float y, float respawn, int count, params GameObject[] things)
    {
        GameObject go = Obj(name, beachObjects, x, y, -0.1f);
        var spawner = Add<SpawnController>(go);
        spawner.SpawnThis = things;
        spawner.RespawnTimer = respawn;
        spawner.ItemsToSpawn = count;
        spawner.SpawnedParent = go.transform;
        return spawner;
    }
}
