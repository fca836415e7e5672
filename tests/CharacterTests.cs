using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Zalmera;
using static Beach;

// Jobs 4, 5, 6, 15 and 26: characters, their sockets, clothes and the things they hold.
public class CharacterTests
{
    [Fact]
    public void SeatACharacter()
    {
        Start();
        ToSand();
        Do("press Dad", "wait 0.3");
        Assert.InRange(Get("Dad").transform.localScale.x, 1.08f, 1.1f);
        Assert.True(Get<BoxCollider2D>("ChairSocket").enabled);
        Do("move 34.5,-0.8", "hold 0.2");
        Assert.Equal("DadSitting", Sprite("Dad"));
        Do("release", "wait 0.3");
        Assert.Equal("ChairSocket", Parent("Dad"));
        Assert.True(Get<CharacterSocket>("ChairSocket").Occupied);
        Assert.Equal(230, Get<SpriteRenderer>("Dad").sortingOrder);
        Assert.Equal(1, Heard("Character Seated"));
        Assert.False(Get<BoxCollider2D>("Chair").enabled);
        Assert.InRange(Get("Dad").transform.localScale.x, 1, 1.01f);
        Do("press Dad", "wait 0.3");
        Assert.False(Get<CharacterSocket>("ChairSocket").Occupied);
        Assert.True(Get<BoxCollider2D>("Chair").enabled);
    }

    [Theory]
    [InlineData("37,-0.9", "SunbedSocket", "DadSleeping")]
    [InlineData("34.5,-0.8", "ChairSocket", "DadSitting")]
    [InlineData("25.8,0.7", "StandSocket", "DadStanding")]
    public void EachSocketGivesItsStanceWhileHeldAndWhenSeated(string over, string socket, string sprite)
    {
        Start();
        ToSand();
        Do("press Dad", "wait 0.2", "move " + over, "hold 0.2");
        Assert.Equal(sprite, Sprite("Dad"));
        Do("release", "wait 0.3");
        Assert.Equal(socket, Parent("Dad"));
        Assert.Equal(sprite, Sprite("Dad"));
    }

    [Fact]
    public void AnOccupiedSocketTakesNoSecondCharacter()
    {
        Start();
        ToSand();
        Do("drag Dad 34.5,-0.8", "press Mom", "wait 0.2", "move 34.5,-0.7", "hold 0.2");
        Assert.Equal("MomStanding", Sprite("Mom"));
        Do("release", "wait 0.3");
        Assert.Equal("ChairSocket", Parent("Dad"));
        Assert.Equal("BeachObjects", Parent("Mom"));
    }

    [Fact]
    public void DressACharacter()
    {
        Start();
        ToSand();
        Do("drag StrawHat " + At(Pos("DadHat"), -1));
        Assert.Equal("DadHat", Parent("StrawHat"));
        Assert.Equal(Get<SpriteRenderer>("Dad").sortingOrder, Get<SpriteRenderer>("StrawHat").sortingOrder);
        Assert.True(Get("UI_Dad").transform.Find("Hats/StrawHat").gameObject.activeSelf);
        Do("drag Swimsuit " + At(Pos("GirlClothes"), -1));
        Assert.Equal("GirlOutfit", Parent("Swimsuit"));
        Assert.Equal("SwimsuitStand", Sprite("Swimsuit"));
        Assert.True(Get("UI_Girl").transform.Find("Outfit/Swimsuit").gameObject.activeSelf);
    }

    [Fact]
    public void ClothesFitOrFallAndHideTheHat()
    {
        Start();
        ToSand();
        Do("drag Shirt " + At(Pos("GirlClothes"), -1), "wait 0.5");
        Assert.Equal("BeachObjects", Parent("Shirt"));
        Assert.Equal("ShirtFolded", Sprite("Shirt"));
        Assert.Equal(Get<SpriteRenderer>("Girl").bounds.min.y + 0.3f, Pos("Shirt").y, 1);

        Do("drag StrawHat " + At(Pos("MomHat"), -1), "drag Swimsuit " + At(Pos("MomClothes"), -1));
        Assert.Equal("MomOutfit", Parent("Swimsuit"));
        Do("drag ScubaSuit " + At(Pos("MomClothes"), -1), "wait 0.5");
        Assert.Equal("MomOutfit", Parent("ScubaSuit"));
        Assert.Equal("BeachObjects", Parent("Swimsuit"));
        Assert.Equal("SwimsuitFolded", Sprite("Swimsuit"));
        Assert.Equal("BeachObjects", Parent("StrawHat"));
        Assert.False(Get("MomHat").activeSelf);
        Assert.Equal(1, Heard("Scuba Gear - Put on"));
    }

    [Fact]
    public void ScubaGearUnderWaterBreathes()
    {
        Start();
        ToSand();
        Do("drag ScubaSuit " + At(Pos("DadClothes"), -1), "press Dad", "wait 0.2",
           "move 26,4", "hold 1.5", "move 8,3", "hold 1.5", "move -10,5", "hold 1.5", "move -5,-8", "release", "wait 1");
        Assert.Equal("UnderWaterObjects", Parent("Dad"));
        Assert.Equal(1, Heard("Scuba Gear - Breathing"));
        Assert.Contains("[particles] Scuba Bobbles", Lines);
    }

    [Fact]
    public void HangClothes()
    {
        Start();
        ToSand();
        Do("press Swimsuit", "wait 0.2", "move 35.8,2.3", "hold 0.2");
        Assert.Equal(3.7f, Pos("Swimsuit").y, 2);
        Do("release");
        Assert.Equal("ClothesLine", Parent("Swimsuit"));
        Assert.Equal("SwimsuitHanged", Sprite("Swimsuit"));
        Assert.Equal(-420, Get<SpriteRenderer>("Swimsuit").sortingOrder);
        Assert.True(Get<Rigidbody2D>("Swimsuit").isKinematic);
    }

    /// <summary>The boy, with the pole in his right hand, seated on the fishing spot.</summary>
    static void StartFishing()
    {
        Start();
        ToShore();
        Do("drag FishingPole " + At(Pos("BoyHandR"), -1), "drag Boy 14,0");
    }

    [Fact]
    public void Fishing()
    {
        StartFishing();
        Assert.Equal("FishingSpot", Parent("Boy"));
        Assert.Equal("LowerBate", State("FishingPole"));
        Assert.Equal(1, Heard("Fishing Rod Down"));
        Do("wait 4");
        Assert.Equal("FishingPullUp", State("FishingPole"));
        Assert.Equal(1, Heard("Fishing Rod Up"));
        Transform caught = Child("Bait");
        Assert.Equal("CaughtFish(Clone)", caught.name);
        Do("press " + At(caught.position), "wait 0.2");
        Assert.Equal("LowerBate", State("FishingPole"));
        Do("move 9,-1.8", "release", "wait 1.5");
        Assert.False(Exists("CaughtFish(Clone)"));
        Assert.True(Exists("FishHeart(Clone)"));
    }

    [Fact]
    public void TheCatchIsGarbageOrAFishWithAnUnusedSkin()
    {
        StartFishing();
        var skins = new List<string>();
        var kinds = new HashSet<string>();
        for (int i = 0; i < 8; i++)
        {
            Do("wait 4.2");
            Transform caught = Child("Bait");
            kinds.Add(caught.name);
            if (caught.name == "CaughtFish(Clone)") skins.Add(caught.GetChild(0).GetComponent<SpriteRenderer>().sprite.name);
            Do("drag " + At(caught.position) + " 19,3");
        }
        Assert.Equal(new[] { "Boot(Clone)", "CaughtFish(Clone)" }, kinds.OrderBy(k => k));
        Assert.Equal(3, skins.Take(3).Distinct().Count());
    }

    [Fact]
    public void Rackets()
    {
        Start();
        ToSand();
        Do("drag RacketOne " + At(Pos("DadHandR"), -1), "wait 0.1");
        Assert.True(Get("RacketBall").activeSelf);
        Vector3 bounce = Get("RacketOne").transform.Find("BouncePoint").position;
        var xs = new List<float>();
        for (int i = 0; i < 40; i++) { Do("wait 0.05"); xs.Add(Pos("RacketBall").x); Assert.True(Pos("RacketBall").y >= bounce.y - 0.2f); }
        Assert.All(xs, x => Assert.Equal(bounce.x, x, 2));
        Assert.True(Heard("Racket Hit 1") > 1);

        Do("drag RacketTwo " + At(Pos("GirlHandL"), -1));
        xs.Clear();
        for (int i = 0; i < 40; i++) { Do("wait 0.05"); xs.Add(Pos("RacketBall").x); }
        Assert.True(xs.Max() - xs.Min() > 0.5f);
        Assert.True(Heard("Racket Hit 2") > 0);
        Do("press Girl", "wait 0.3");
        Assert.False(Get("RacketBall").activeSelf);
    }
}
