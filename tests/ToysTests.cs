using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Zalmera;
using static Beach;

// Jobs 22 to 25, 27 and 28: things to tap and watch.
public class ToysTests
{
    static bool Shown(string name) { return Get<SpriteRenderer>(name).enabled; }

    [Fact]
    public void TapToys()
    {
        Start();
        ToShore();
        Do("tap Flag");
        Assert.True(Shown("FlagBlue"));
        Assert.False(Shown("FlagRed"));
        Do("tap Crab");
        Assert.Equal("Dance", State("Crab"));
        Assert.Equal(1, Heard("Crab Dance"));
        Do("wait 0.6");
        Assert.Equal(1, Heard("Crab Snap"));
        Do("wait 1.5");
        Assert.Equal("Default", State("Crab"));
        Do("tap ArrowToSand", "wait 1", "tap UmbrellaClosed");
        Assert.True(Shown("UmbrellaHalf"));
        Assert.False(Shown("UmbrellaClosed"));
        Assert.Equal(1, Heard("Parasol - Open"));
        Do("tap Radio");
        Assert.Equal("Open", State("Radio"));
        Assert.Equal(1, Heard("Radio On"));
        Do("tap Radio");
        Assert.Equal("Close", State("Radio"));
        Assert.Equal(1, Heard("Radio Off"));
    }

    [Fact]
    public void UmbrellaWrapsAnemoneWaitsAndBubblesCycleTheirSounds()
    {
        Start();
        ToSand();
        Do("tap UmbrellaClosed", "tap UmbrellaHalf", "tap UmbrellaOpen");
        Assert.True(Shown("UmbrellaClosed"));
        Assert.Equal(1, Heard("Parasol - Close"));
        Do("tap ArrowBackToShore", "wait 1", "tap ArrowToSea", "wait 1", "tap ArrowToUnderWater", "wait 1");
        Do("tap Anemone", "wait 1", "tap Anemone");
        Assert.Equal(1, Heard("Sea Anemone Close"));
        Do("wait 2.2");
        Assert.Equal("Open", State("Anemone"));
        Assert.Equal(1, Heard("Sea Anemone Open"));
        Do("tap BubbleShell", "tap BubbleShell");
        Assert.Equal(1, Lines.Count(l => l == "[particles] ShellBubbles"));
        Do("wait 1", "tap BubbleShell", "wait 1", "tap BubbleShell");
        Assert.Equal(new[] { "Bubbles 1", "Bubbles 2", "Bubbles 1" }, Lines.Where(l => l.StartsWith("[sound] Bubbles")).Select(l => l.Substring(8)));
    }

    [Fact]
    public void BuoyCrane()
    {
        Start();
        ToSea();
        Do("drag Lifebuoy -6,-0.5");
        Assert.Equal("CraneDeck", Parent("Lifebuoy"));
        Assert.Equal(0.4f, Get("Lifebuoy").transform.localPosition.y, 0.01);
        Do("tap CraneLever");
        Assert.Equal("Down", State("BuoyCrane"));
        Assert.Equal(1, Heard("Buoy Crane Going Down"));
        Assert.False(Get<BoxCollider2D>("Lifebuoy").enabled);
        Do("wait 2.1");
        Assert.True(Get<BoxCollider2D>("Lifebuoy").enabled);
        Do("tap CraneLever");
        Assert.Equal("Up", State("BuoyCrane"));
        Assert.Equal(1, Heard("Buoy Crane Going Up"));
    }

    [Fact]
    public void TheButterflyFliesToAnotherFlowerFacingItsWay()
    {
        Start(seed: 3);
        ToSand();
        var flowers = new[] { "FlowerA", "FlowerB", "FlowerC" }.Select(Pos).ToList();
        for (int i = 0; i < 5; i++)
        {
            Vector3 from = Pos("Butterfly");
            Assert.Contains(flowers, f => Vector3.Distance(f, from) < 0.01f);
            Do("tap Butterfly", "wait 0.1");
            Assert.Equal("Butterfly", State("Butterfly"));
            Vector3 to = flowers.OrderBy(f => Vector3.Distance(f, from)).Last();
            Do("wait 3");
            Vector3 landed = Pos("Butterfly");
            Assert.True(Vector3.Distance(landed, from) > 1);
            Assert.Contains(flowers, f => Vector3.Distance(f, landed) < 0.01f);
            Assert.Equal(landed.x > from.x, Get("Butterfly").transform.localScale.x < 0);
        }
        Assert.Equal(5, Heard("Butterfly Flying"));
    }

    [Fact]
    public void TheBeachBallBouncesWhenItFallsOntoTheGroundButNotWhenPutDown()
    {
        Start();
        ToShore();
        Do("drag BeachBall 16.9,-2", "wait 0.5");
        float rest = Pos("BeachBall").y;
        var ys = new List<float>();
        for (int i = 0; i < 20; i++) { Do("wait 0.05"); ys.Add(Pos("BeachBall").y); }
        Assert.All(ys, y => Assert.Equal(rest, y, 0.01));
        Do("drag BeachBall 16.9,3", "wait 0.2");
        ys.Clear();
        for (int i = 0; i < 40; i++) { Do("wait 0.05"); ys.Add(Pos("BeachBall").y); }
        float landed = ys.Last();
        Assert.True(ys.Max() > landed + 0.3f);
        Assert.InRange(landed, 0.7f, 1.5f);
    }

    [Fact]
    public void TotemSharkAndParallax()
    {
        Start(seed: 2);
        Do("wait 1");
        Assert.InRange(Get<SpriteRenderer>("TotemEyes1").color.a, 0.2f, 0.6f);
        Assert.InRange(Get<SpriteRenderer>("TotemEyes2").color.a, 0.4f, 0.8f);
        Do("wait 1");
        Assert.Equal(0, Get<SpriteRenderer>("TotemEyes1").color.a, 0.01);
        Assert.Equal(1, Get<SpriteRenderer>("TotemEyes2").color.a, 0.01);
        float x = Pos("ParallaxLayer2").x;
        Do("tilt 0.1", "wait 1");
        Assert.Equal(x + 0.4f, Pos("ParallaxLayer2").x, 0.05);
        var sharkX = new List<float>();
        for (int i = 0; i < 10; i++) { Do("wait 0.5"); sharkX.Add(Pos("Shark").x); }
        Assert.True(sharkX.Max() - sharkX.Min() > 2);
        Assert.Contains("[anim] Shark: Surface", Lines);
        Assert.Contains(Lines, l => l.StartsWith("[anim] SharkUnderWater: sharkpatrol"));
        Assert.Equal(1, Heard("Shark in Water v2"));
        Player.Run("tilt level");
        Assert.Contains(Lines, l => l.StartsWith("error:"));
    }

    [Fact]
    public void TheSubmarinePatrolsSurfacesAndDivesAgainFromItsHatch()
    {
        Start();
        Do("wait 1");
        Assert.Equal(-8, Pos("Submarine").y, 0.01);
        Assert.Equal(1, Heard("Submarine Underwater Sonar v2"));
        Do("wait 170");
        Assert.Equal(0, Pos("Submarine").x, 0.01);
        Assert.Equal(1.86f, Pos("Submarine").y, 0.05);
        Assert.Equal(1, Heard("Submarine Hatch Open"));
        Assert.True(Shown("HatchOpen"));
        ToSea();
        Do("tap HatchOpen", "wait 4");
        Assert.Equal(1, Heard("Submarine Hatch Close"));
        Assert.Equal(-8, Pos("Submarine").y, 0.1);
        Do("wait 80");
        Assert.Equal(0, Pos("Submarine").x, 0.1);
        Assert.Equal(1.86f, Pos("Submarine").y, 0.05);
        Assert.Equal(2, Heard("Submarine Hatch Open"));
    }

    [Fact]
    public void TheNameUnderThePointer()
    {
        Start();
        ToShore();
        Do("move Ball", "wait 0.1");
        Assert.Equal("Ball", Get<UnityEngine.UI.Text>("MouseOverText").text);
        Do("move ButtonMenu", "wait 0.1");
        Assert.Equal("ButtonMenu", Get<UnityEngine.UI.Text>("MouseOverText").text);
        Do("move 14,5.5", "wait 0.1");
        Assert.Equal("null", Get<UnityEngine.UI.Text>("MouseOverText").text);
    }
}
