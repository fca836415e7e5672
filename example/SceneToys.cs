// The scene's things to tap and watch (jobs 22 to 25 and 27).
using UnityEngine;
using Zalmera;

public static partial class BeachScene
{
    static void BuildToys()
    {
        // 22. tap toys
        GameObject umbrella = Obj("Umbrella", beachObjects, 36, 1, -0.2f);
        Add<Umbrella>(umbrella);
        foreach (string state in new[] { "UmbrellaClosed", "UmbrellaHalf", "UmbrellaOpen" })
        {
            GameObject s = Obj(state, umbrella.transform, 36, 1, 0);
            Show(s, state, 1.5f, 2.5f);
            Box(s, 1.5f, 2.5f);
        }
        Clip("Parasol - Open");
        Clip("Parasol - Close");
        GameObject flag = Obj("Flag", beachObjects, 19.5f, 3.5f, -0.2f);
        Show(flag, "FlagPole", 0.8f, 2);
        Box(flag, 0.8f, 2);
        Add<CicleBetweenChilds>(flag);
        foreach (string colour in new[] { "FlagRed", "FlagBlue", "FlagGreen" }) Show(Obj(colour, flag.transform, 19.5f, 4.2f, -0.01f), colour, 0.6f, 0.4f);
        GameObject shell = Obj("BubbleShell", underWaterObjects, 0, -11, -0.2f);
        Show(shell, "BubbleShell", 1, 0.8f);
        Box(shell, 1, 0.8f);
        var launcher = Add<ClickParticleLauncher>(shell);
        launcher.ParticleEffect = Add<ParticleSystem>(Obj("ShellBubbles", shell.transform, 0, -10, -0.1f));
        launcher.particleSound = new[] { Clip("Bubbles 1"), Clip("Bubbles 2") };
        GameObject crab = Obj("Crab", beachObjects, 20.3f, -0.5f, -0.2f);
        Show(crab, "Crab", 1, 0.6f);
        Box(crab, 1, 0.6f);
        Host.State(Anim(crab), "Dance", 1, null, (0.5f, "PlaySecondarySound"));
        var dance = Add<ClickPlayAnim>(crab);
        dance.TheAnimation = "Dance";
        dance.PlayForSec = 2;
        dance.PlaySound = Clip("Crab Dance");
        dance.SecondarySound = Clip("Crab Snap");
        GameObject anemone = Obj("Anemone", underWaterObjects, -2, -11, -0.2f);
        Show(anemone, "Anemone", 1, 1);
        Box(anemone, 1, 1);
        Anim(anemone, ("Close", 0.3f, null), ("Open", 0.3f, null));
        Add<Anemone>(anemone).OpenAfterSec = 3;
        Clip("Sea Anemone Close");
        Clip("Sea Anemone Open");
        GameObject radio = Obj("Radio", beachObjects, 34.8f, 1.2f, -0.2f);
        Show(radio, "Radio", 0.8f, 0.6f);
        Box(radio, 0.8f, 0.6f);
        Anim(radio, ("Open", 0.5f, null), ("Close", 0.5f, null));
        var toggle = Add<ToggleBetweenAnimations>(radio);
        toggle.First = "Open";
        toggle.Second = "Close";
        toggle.FirstSound = Clip("Radio On");
        toggle.SecondSound = Clip("Radio Off");

        // 23. buoy crane
        GameObject crane = Obj("BuoyCrane", beachObjects, -6, 1, -0.1f);
        Show(crane, "BuoyCrane", 2, 3);
        var elevator = Add<Elevator>(crane);
        Host.State(Anim(crane), "Down", 2, null, (2f, "EnableObjects"));
        Host.State(crane.GetComponent<Animator>(), "Up", 2, null, (2f, "EnableObjects"));
        elevator.LayerName = "Elements";
        elevator.SortingOrder = 100;
        elevator.Line = Obj("CraneLine", crane.transform, -6, 2).transform;
        elevator.Water = Obj("CraneWater", crane.transform, -6, -0.2f).transform;
        Show(elevator.Water.gameObject, "CraneWater", 2, 0.3f);
        GameObject cargo = Obj("CraneCargo", crane.transform, -6, 0.5f, -0.05f);
        cargo.tag = "Crane";
        cargo.layer = dropLayer;
        Box(cargo, 1.6f, 1);
        Show(cargo, "CraneCargo", 1.6f, 0.3f, 100);
        var cargoBox = Add<ContainerController>(cargo);
        GameObject deck = Obj("CraneDeck", cargo.transform, -6, 0.3f, -0.01f);
        deck.tag = "Elevator";
        cargoBox.DropZone = deck.transform;
        elevator.Cargo = cargo.transform;
        GameObject lever = Obj("CraneLever", beachObjects, -4, 2.5f, -0.2f);
        Show(lever, "CraneLever", 0.5f, 0.8f);
        Box(lever, 0.5f, 0.8f);
        Anim(lever, ("Open", 0.3f, null), ("Close", 0.3f, null));
        Add<ToggleBetweenAnimations>(lever);
        elevator.Controller = lever.transform;
        Clip("Buoy Crane Going Down");
        Clip("Buoy Crane Going Up");
        Item("Lifebuoy", beachObjects, -8.5f, 3, 0.8f, 0.8f, "Crane");

        // 24. butterfly
        GameObject butterfly = Obj("Butterfly", beachObjects, 26.5f, 5.5f, -0.3f);
        Show(butterfly, "Butterfly", 0.5f, 0.4f);
        Box(butterfly, 0.5f, 0.4f);
        Anim(butterfly, ("Butterfly", 1, null));
        var fly = Add<Butterfly>(butterfly);
        fly.RandomFlyTime = new Vector2(3, 6);
        fly.flySound = Clip("Butterfly Flying");
        fly.LandingPoints = new[] { Obj("FlowerA", beachObjects, 26.5f, 5.5f).transform, Obj("FlowerB", beachObjects, 25.6f, 3.2f).transform, Obj("FlowerC", beachObjects, 37.5f, 5.5f).transform };

        // 25. beach ball
        Add<BeachBall>(Item("BeachBall", beachObjects, 18.5f, 1.8f, 0.8f, 0.8f));

        // 27. ambient life: totem, shark, submarine, parallax
        GameObject totem = Obj("Totem", titleObjects, 96, -1, -0.1f);
        Show(totem, "Totem", 1, 3);
        var eyes = new SpriteRenderer[3];
        for (int i = 0; i < 3; i++)
        {
            eyes[i] = Show(Obj("TotemEyes" + (i + 1), totem.transform, 96, -1 + i, -0.01f), "TotemEyes", 0.6f, 0.3f, 1);
            eyes[i].color = new Color(1, 1, 1, i == 0 ? 1 : 0);
        }
        Add<TotemAnim>(totem).Eyes = eyes;
        GameObject shark = Obj("Shark", beachObjects, -6, -0.5f, -0.1f);
        Show(shark, "SharkFin", 1, 0.8f);
        Anim(shark, ("Surface", 0.5f, null), ("Submerge", 0.5f, null));
        var patrol = Add<SharkPatrol>(shark);
        patrol.PatrolDistance = 4;
        patrol.RandomTime = new Vector2(2, 4);
        patrol.Fins = shark.transform;
        GameObject deepShark = Obj("SharkUnderWater", underWaterObjects, -6, -6, -0.1f);
        Show(deepShark, "Shark", 3, 1.2f);
        Anim(deepShark, ("sharkpatrolleft", 10, null), ("sharkpatrolright", 10, null));
        patrol.SharkUnderwater = deepShark.transform;
        Clip("Shark in Water v2");
        GameObject sub = Obj("Submarine", beachObjects, 0, 1.86f, -0.1f);
        Show(sub, "Submarine", 3, 1.5f);
        var submarine = Add<Submarine>(sub);
        submarine.OpenedDoor = Door("HatchOpen", sub, 0.5f, 2.8f);
        submarine.ClosedDoor = Door("HatchClosed", sub, 0.5f, 2.8f);
        GameObject seat = Obj("SubmarineSeat", sub.transform, 0, 2.2f, -0.02f);
        seat.layer = dropLayer;
        submarine.CharacterSocket = Box(seat, 1, 1);
        submarine.WaterFoam = Obj("SubmarineFoam", sub.transform, 0, 1.2f, -0.01f).transform;
        Show(submarine.WaterFoam.gameObject, "Foam", 3.5f, 0.3f);
        submarine.WaterCover = Obj("SubmarineWaterCover", sub.transform, 0, 1.2f, -0.02f).transform;
        Show(submarine.WaterCover.gameObject, "WaterCover", 3.5f, 0.5f);
        submarine.Water = elevator.Water;
        foreach (string n in new[] { "Submarine Hatch Open", "Submarine Hatch Close", "Submarine Going Down v2", "Submarine Underwater Sonar v2", "Submarine Coming Up v2" }) Clip(n);
        GameObject parallax = Obj("Parallax", titleObjects, 100, 3);
        var layers = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            layers[i] = new GameObject("ParallaxLayer" + i, typeof(RectTransform));
            layers[i].transform.SetParent(parallax.transform, false);
            Show(layers[i], "ParallaxLayer" + i, 17.78f, 2);
        }
        Add<Paralex>(parallax).layers = layers;
    }

    static InputManager Door(string name, GameObject sub, float x, float y)
    {
        GameObject door = Obj(name, sub.transform, x, y, -0.03f);
        Show(door, name, 0.6f, 0.4f);
        Box(door, 0.6f, 0.4f);
        return Add<InputManager>(door);
    }
}
