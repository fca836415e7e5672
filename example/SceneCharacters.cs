// The scene's characters, their sockets, clothes and the things they hold (jobs 4, 5, 6, 15, 26 and the menu).
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Zalmera;

public static partial class BeachScene
{
    static readonly string[] Views = { "StrawHat", "Sunglasses", "FishingPole", "RacketOne", "RacketTwo", "Glass-1", "Glass-2", "Swimsuit", "ScubaSuit", "Shirt", "SwimRing" };

    static void BuildCharacters()
    {
        var entries = new List<UICharacter>();
        CharController dad = Character("Dad", CharController.CharType.DAD, 27.3f, -2.8f, entries);
        Character("Mom", CharController.CharType.MOM, 29.5f, -2.8f, entries);
        Character("Girl", CharController.CharType.GIRL, 31.7f, -2.8f, entries);
        Character("Boy", CharController.CharType.BOY, 18, -2.8f, entries);
        characterList.GetComponent<CharacterList>().Characters = entries.ToArray();
        characterList.parent.GetComponent<UISlider>().characters = entries.ToArray();
        Show(Obj("Scuba Bobbles", dad.transform, 27.3f, 0, -0.1f), "ScubaBubbles", 0.3f, 0.6f).enabled = false;
        Add<ParticleSystem>(dad.transform.Find("Scuba Bobbles").gameObject);
        Clip("Scuba Gear - Breathing");
        Clip("Scuba Gear - Put on");

        // 4. sockets: a chair, a sunbed and a lifeguard stand
        GameObject chair = Item("Chair", beachObjects, 34.5f, -1.9f, 1.4f, 1.2f);
        Add<BlockChairs>(chair).Socket = Socket("ChairSocket", chair.transform, 34.5f, -2.3f, CharacterSocket.sType.SITTING);
        GameObject sunbed = Item("Sunbed", beachObjects, 37, -2.3f, 2.4f, 0.6f);
        Add<BlockChairs>(sunbed).Socket = Socket("SunbedSocket", sunbed.transform, 37, -2.4f, CharacterSocket.sType.SLEEPING);
        GameObject stand = Obj("LifeguardStand", beachObjects, 25.8f, -1.8f, 0.5f);
        Show(stand, "LifeguardStand", 1.5f, 2);
        Socket("StandSocket", stand.transform, 25.8f, -0.8f, CharacterSocket.sType.STANDING);

        // 5. clothes, hats and glasses
        Clothes("Swimsuit", 29.3f, 2.6f, false, CharController.CharType.MOM, CharController.CharType.GIRL);
        Clothes("ScubaSuit", 30.6f, 2.6f, true, CharController.CharType.DAD, CharController.CharType.MOM);
        Clothes("Shirt", 31.9f, 2.6f, false, CharController.CharType.DAD);
        Item("StrawHat", beachObjects, 33.3f, 2.6f, 0.8f, 0.4f, "CharHats");
        Item("Sunglasses", beachObjects, 34.3f, 2.6f, 0.6f, 0.3f, "CharGlasses");

        // 6. a clothes line
        GameObject line = Obj("ClothesLine", beachObjects, 35.8f, 4.2f, 0.5f);
        Show(line, "ClothesLine", 4, 0.2f);
        Box(line, 4, 1);
        Add<HangClothes>(line);

        // 15. fishing
        GameObject pole = Item("FishingPole", beachObjects, 9, 1.5f, 0.3f, 2, "CharHandL", "CharHandR");
        var fishing = Add<FishingPole>(pole);
        fishing.GenerateSpot = Obj("Bait", pole.transform, 7.8f, 2.5f, -0.01f).transform;
        fishing.GenerateTimer = new Vector2(2, 4);
        fishing.FishingRodDown = Clip("Fishing Rod Down");
        fishing.FishingRodUp = Clip("Fishing Rod Up");
        Animator poleAnim = Anim(pole, ("LowerBate", 0.5f, null), ("FishingPullUp", 0.5f, null), ("FishingCaught", 0.5f, null));
        Host.State(poleAnim, "FishingStart", 0.5f, null, (0.5f, "StartFishing"));
        fishing.Garbage = new[] { Garbage("Boot", 0.8f, 0.6f).transform };
        GameObject fish = Prefab(Item("CaughtFish", null, 0, 0, 0.8f, 0.4f));
        Show(Obj("CaughtFishSprite", fish.transform, 0, 0, -0.01f), "FishSkinA", 0.8f, 0.4f);
        Add<InWaterController>(fish).Buoyancy = -1;
        var skins = Add<FishSkins>(fish);
        skins.Skins = new[] { Spr("FishSkinA", 0.8f, 0.4f), Spr("FishSkinB", 0.8f, 0.4f), Spr("FishSkinC", 0.8f, 0.4f) };
        skins.Heart = HeartPrefab("FishHeart");
        Host.State(Anim(fish), "Destroy", 0.5f, null, (0.5f, "SelfDestroy"));
        fishing.Fish = fish.transform;
        GameObject spot = Socket("FishingSpot", beachObjects, 14, -1.5f, CharacterSocket.sType.STANDING).gameObject;
        Add<FishingSpot>(spot);

        // 26. rackets and their ball
        GameObject ball = Obj("RacketBall", beachObjects, 30, 2.5f, -0.2f);
        Show(ball, "RacketBall", 0.3f, 0.3f);
        var racketBall = Add<RacketBall>(ball);
        racketBall.Sound1 = Clip("Racket Hit 1");
        racketBall.Sound2 = Clip("Racket Hit 2");
        ball.SetActive(false);
        GameObject one = Racket("RacketOne", 29.8f, racketBall), two = Racket("RacketTwo", 30.6f, racketBall);
        foreach (GameObject r in new[] { one, two })
        {
            r.GetComponent<Racket>().RacketOne = one.transform;
            r.GetComponent<Racket>().RacketTwo = two.transform;
        }
    }

    static CharController Character(string name, CharController.CharType type, float x, float foot, List<UICharacter> entries)
    {
        GameObject ch = Item(name, beachObjects, x, foot + 1.5f, 1.2f, 3);
        Add<InWaterController>(ch).Buoyancy = 0.5f;
        var cc = Add<CharController>(ch);
        cc.Character = type;
        Add<BrodcastVisiblity>(ch);
        cc.CharSprite = ch.transform;
        cc.StandingSprite = Spr(name + "Standing", 1.2f, 3);
        cc.SittingSprite = Spr(name + "Sitting", 1.2f, 2.4f);
        cc.SleepingSprite = Spr(name + "Sleeping", 3, 1.2f);
        cc.ContainerCharacters = characterList;
        cc.OutfitZone = Obj(name + "Outfit", ch.transform, x, foot + 1.4f, -0.01f).transform;
        cc.DropZones = new[]
        {
            Zone(name + "Hat", "CharHats", ch, x, foot + 2.95f, 0.8f, 0.4f),
            Zone(name + "Glasses", "CharGlasses", ch, x, foot + 2.55f, 0.6f, 0.3f),
            Zone(name + "HandL", "CharHandL", ch, x - 0.75f, foot + 1.4f, 0.4f, 0.4f),
            Zone(name + "HandR", "CharHandR", ch, x + 0.75f, foot + 1.4f, 0.4f, 0.4f),
            Zone(name + "Clothes", "CharClothes", ch, x, foot + 1.4f, 0.8f, 1),
            Zone(name + "Ring", "CharIceCream", ch, x, foot + 0.7f, 1, 0.3f),
        }.Select(z => new CharController.ZoneInfo { Zone = z }).ToArray();
        Zone(name + "Mouth", "CharMouth", ch, x, foot + 2.2f, 0.4f, 0.3f).localPosition += new Vector3(0, 0, -0.01f);

        GameObject entry = UI("UI_" + name, characterList, 0, 300 - 150 * entries.Count, 140, 140);
        var ui = Add<UICharacter>(entry);
        ui.SceneCharacter = ch.transform;
        ui.CharacterType = type;
        ui.slider = characterList.parent.GetComponent<UISlider>();
        foreach (string part in new[] { "Hats", "Glasess", "HandR", "HandL", "Outfit", "IceCream" })
        {
            GameObject view = UI(part, entry.transform, 0, 0, 140, 140, false);
            foreach (string item in Views) UI(item, view.transform, 0, 0, 40, 40).SetActive(false);
        }
        entries.Add(ui);
        return cc;
    }

    static Transform Zone(string name, string tag, GameObject ch, float x, float y, float w, float h)
    {
        GameObject zone = Obj(name, ch.transform, x, y, -0.05f);
        zone.tag = tag;
        zone.layer = dropLayer;
        Box(zone, w, h);
        Add<ContainerController>(zone);
        return zone.transform;
    }

    static CharacterSocket Socket(string name, Transform parent, float x, float y, CharacterSocket.sType type)
    {
        GameObject s = Obj(name, parent, x, y, -0.5f);
        s.layer = dropLayer;
        Box(s, 1.5f, 3).offset = new Vector2(0, 1.5f);
        var socket = Add<CharacterSocket>(s);
        socket.CharPosition = type;
        socket.ReciveSound = Clip("Character Seated");
        return socket;
    }

    static void Clothes(string name, float x, float y, bool scuba, params CharController.CharType[] fitsOn)
    {
        GameObject c = Item(name, beachObjects, x, y, 1, 0.6f, "CharClothes");
        var id = Add<ClothesID>(c);
        id.TheSprite = c.transform;
        id.HangingPoint = Obj(name + "Hook", c.transform, x, y + 0.5f).transform;
        id.CurrentState = ClothesID.StateType.FOLDED;
        id.FitsOn = fitsOn;
        id.ClotheStand = Spr(name + "Stand", 1, 1.2f);
        id.ClotheSit = Spr(name + "Sit", 1, 1);
        id.ClotheSleep = Spr(name + "Sleep", 1.2f, 1);
        id.ClotheFolded = Spr(name + "Folded", 1, 0.6f);
        id.ClotheHanged = Spr(name + "Hanged", 1, 1.2f);
        id.HangedBoxSize = new Vector2(1, 1.2f);
        id.OnMomSize = 100;
        id.OnTeenSize = 90;
        id.ScobaGear = id.HideHat = id.HideGlasses = id.HideMouth = scuba;
    }

    static GameObject Garbage(string name, float w, float h)
    {
        GameObject g = Prefab(Item(name, null, 0, 0, w, h, "GarbageCan"));
        g.tag = "Garbage";
        Show(Obj(name + "Sprite", g.transform, 0, 0, -0.01f), name, w, h);
        return g;
    }

    static GameObject Racket(string name, float x, RacketBall ball)
    {
        GameObject r = Item(name, beachObjects, x, 1.2f, 0.4f, 0.8f, "CharHandL", "CharHandR");
        Obj("BouncePoint", r.transform, x, 1.8f);
        Add<Racket>(r).RacketBall = ball.transform;
        return r;
    }
}
