using UnityEngine;
using Xunit;
using Zalmera;
using static Beach;

// Jobs 1 to 3 and 7 to 14: objects in the world, driven as a player does.
public class WorldTests
{
    [Fact]
    public void CarryAndDrop()
    {
        Start();
        ToSand();
        Do("press Sandal", "wait 0.3");
        Assert.Equal("Holding", Get<SpriteRenderer>("Sandal").sortingLayerName);
        Assert.True(Get<Rigidbody2D>("Sandal").isKinematic);
        Assert.Equal(Host.PointerWorld.y + 1, Pos("Sandal").y, 2);
        Do("move 28,-2", "release", "wait 0.5");
        Vector3 p = Pos("Sandal");
        Assert.Equal(28, p.x, 2);
        Assert.Equal(-1, p.y, 2);
        Assert.Equal("Elements", Get<SpriteRenderer>("Sandal").sortingLayerName);
        Assert.Equal(125, Get<SpriteRenderer>("Sandal").sortingOrder);
        Assert.Equal(1, Heard("Generic Item Drop Sound"));
    }

    [Fact]
    public void DropRulesFallStopFallBackAndSounds()
    {
        Start();
        ToSand();
        Do("drag Sandal 28,3", "wait 0.1");
        Assert.True(Pos("Sandal").y > 3);
        Do("wait 1");
        Assert.InRange(Pos("Sandal").y, 0.75f, 1.25f);
        Assert.True(Get<Rigidbody2D>("Sandal").isKinematic);
        Assert.Equal(1, Heard("Generic Item Drop Sound"));

        float landed = Pos("Sandal").y;
        Do("press Sandal", "wait 0.3", "release", "wait 0.5");
        Assert.Equal(landed, Pos("Sandal").y, 2);

        Do("press Towel", "wait 0.3");
        Assert.Equal("TowelUnfolded", Sprite("Towel"));
        Do("move 32,-2", "release");
        Assert.Equal("TowelFolded", Sprite("Towel"));

        Forget();
        Do("drag Whistle 30,-2", "wait 0.5", "drag Feather 31,-2", "wait 0.5");
        Assert.Equal(1, Heard("Whistle Pick Up"));
        Assert.Equal(1, Heard("Whistle Drop"));
        Assert.Equal(0, Heard("Generic Item Drop Sound"));
    }

    [Fact]
    public void PutIntoAContainer()
    {
        Start();
        ToShore();
        Do("press Apple", "wait 0.3");
        Assert.Equal(-0.02f, Get("Basket").transform.localPosition.z - Get<ContainerController>("Basket").originalZ, 3);
        Do("move 16.5,-3.3", "release");
        Assert.Equal("Basket", Parent("Apple"));
        Assert.Equal(Pos("Basket").x, Pos("Apple").x, 2);
        Assert.False(Get<PolygonCollider2D>("Apple").enabled);
        Assert.Equal(Get<ContainerController>("Basket").originalZ, Get("Basket").transform.localPosition.z, 3);
        Assert.Equal(1, Heard("Put in Basket"));
    }

    [Fact]
    public void ASingleAcceptContainerRefusesASecondItemUntilTheFirstIsOut()
    {
        Start();
        ToSea();
        Do("drag Oar -9,-1.3");
        Assert.Equal("Boat", Parent("Oar"));
        Assert.Equal(Get<SpriteRenderer>("Boat").sortingOrder, Get<SpriteRenderer>("Oar").sortingOrder);
        Assert.False(Get<BoxCollider2D>("Boat").enabled);
        Do("drag Fender -8,-1.3");
        Assert.Equal("BeachObjects", Parent("Fender"));
        Do("drag Oar -5,4", "wait 1");
        Assert.True(Get<BoxCollider2D>("Boat").enabled);
        Do("drag Fender -8,-1.3");
        Assert.Equal("Boat", Parent("Fender"));
    }

    [Fact]
    public void TrashForHearts()
    {
        Start();
        ToSand();
        foreach (string g in new[] { "SodaCan", "Wrapper", "PlasticBag" }) Do("drag " + g + " 38,-1.5", "wait 1");
        Assert.Equal(1, Heard("Fill Trash Can 1"));
        Assert.Equal(1, Heard("Fill Trash Can 3"));
        Assert.False(Exists("SodaCan"));
        Assert.False(Exists("TrashHeart(Clone)"));
        float turned = Get("TrashDial").transform.eulerAngles.z;
        Assert.Equal(360 - 3 * 57.5f, turned, 1);
        // the two dropped while the dial turns back are the 1st and 2nd of the next four
        Do("drag OldBottle 38,-1.5", "press Straw", "move 38,-1.5", "release", "press Napkin", "move 38,-1.5", "release", "wait 2");
        Assert.Equal(1, Heard("Fill Trash Can 4 - Full"));
        Assert.Equal(2, Heard("Fill Trash Can 1"));
        Assert.Equal(2, Heard("Fill Trash Can 2"));
        Assert.Equal(360 - 2 * 57.5f, Get("TrashDial").transform.eulerAngles.z, 1);
        Assert.Equal(Pos("GarbageCan").y + 3, Pos("TrashHeart(Clone)").y, 2);
    }

    [Fact]
    public void WaterFloatsOrSinks()
    {
        Start();
        ToShore();
        Do("drag Ball 10,-1.5", "wait 3");
        Assert.Equal(2, Heard("Item Drop on Water"));
        Assert.True(Exists("SmallWave(Clone)"));
        Assert.Equal("BeachObjects", Parent("Ball"));
        Do("press Ball", "wait 1");
        Assert.False(Exists("SmallWave(Clone)"));
        Do("release");

        Do("drag Stone 9,-1.5", "wait 4");
        Assert.Equal("UnderWaterObjects", Parent("Stone"));
        Assert.InRange(Pos("Stone").y, -13f, -11f);
        Assert.True(Pos("Stone").x <= 26);
    }

    [Fact]
    public void AFloaterHeldOverAnIceCreamZoneMakesNoWave()
    {
        Start();
        ToShore();
        Do("drag Boy 10,1.3", "wait 3");
        Assert.True(Exists("MediumWave(Clone)"));
        Do("drag SwimRing " + At(Pos("BoyRing"), -1), "wait 1");
        Assert.Equal("BoyRing", Parent("SwimRing"));
        Assert.True(Get<InWaterController>("SwimRing").DisableWater);
        Assert.False(Exists("SmallWave(Clone)"));
    }

    [Fact]
    public void Surfboard()
    {
        Start();
        ToShore();
        Do("drag Surfboard 10,-2.2", "wait 2");
        Assert.Equal("SurfboardRiding", Sprite("Surfboard"));
        Assert.True(Get("SurfSocket").activeSelf);
        Do("tap Surfboard", "wait 3");
        Assert.Equal(10.81f, Pos("Surfboard").x, 1);
        Do("drag Surfboard 19,-3", "wait 1");
        Assert.Equal("Surfboard", Sprite("Surfboard"));
        Assert.False(Get("SurfSocket").activeSelf);
    }

    [Fact]
    public void Sandcastle()
    {
        Start();
        ToSand();
        Do("press Shovel", "wait 0.2", "move 35.5,-2.2", "hold 0.5");
        Assert.True(Get<SpriteRenderer>("ShovelSand").enabled);
        Do("move 37.2,2.3", "wait 0.05", "move 37.2,12", "hold 0.5");
        Assert.True(Get<SpriteRenderer>("ShovelSand").enabled);
        Do("move 37.2,2.3", "hold 0.5");
        Assert.False(Get<SpriteRenderer>("ShovelSand").enabled);
        Assert.True(Get<SpriteRenderer>("BucketStage1").enabled);
        Do("move 35.5,-2.2", "hold 0.5", "move 37.2,2.3", "hold 0.5", "release", "wait 1");
        Assert.True(Get<SpriteRenderer>("BucketStage2").enabled);
        Do("press Bucket", "wait 0.2", "move 36,-2", "hold 1.5");
        Assert.False(Exists("SandShape(Clone)"));
        Do("hold 1.5", "release", "wait 0.5");
        Assert.Equal(1, Heard("Tapping Bucket for Sandcastle"));
        Assert.True(Exists("SandShape(Clone)"));
        Assert.False(Get<SpriteRenderer>("BucketStage1").enabled);
        Do("wait 5");
        Assert.False(Exists("SandShape(Clone)"));
    }

    [Fact]
    public void EatAndRespawn()
    {
        Start();
        ToShore();
        Do("press IceCream(Clone)", "wait 0.2", "move 18,-1.6", "hold 1.2");
        Assert.Equal(1, Heard("Eating 1"));
        Assert.Equal("IceCream1", Sprite("IceCream(Clone)"));
        Do("hold 2");
        Assert.Equal(1, Heard("Eating 2"));
        Assert.Equal(1, Heard("Eating 3"));
        Do("release", "wait 0.1");
        Assert.Equal("IceCreamStand", Parent("IceCream(Clone)"));
    }

    [Fact]
    public void FoodIsEatenOverAnyOfItsEatingAreas()
    {
        Start();
        ToShore();
        Get<ConsumableController>("IceCream(Clone)").EatingAreas.Add("CharHats");
        Do("press IceCream(Clone)", "wait 0.2", "move 18,-1.6", "hold 1.2");
        Assert.Equal(1, Heard("Eating 1"));
    }

    [Fact]
    public void FoodNotAtItsLastStageIsNotDestroyedOnRelease()
    {
        Start();
        ToShore();
        Do("press IceCream(Clone)", "wait 0.2", "move 18,-1.6", "hold 1.2", "release", "wait 0.2");
        Assert.Equal("BeachObjects", Parent("IceCream(Clone)"));
        Assert.True(Get<SpriteRenderer>("IceCream(Clone)").enabled);
    }

    [Fact]
    public void Drinks()
    {
        Start();
        ToSand();
        Do("press Jug", "wait 0.2", "move 33.4,3.6", "hold 0.3");
        Assert.Equal("Pour", State("Jug"));
        Assert.Equal(1, Heard("Pour Drink"));
        Assert.Equal("GlassRim", Parent("JugSpout"));
        Assert.Equal("Default", State("Glass"));
        Do("hold 1");
        Assert.Equal("orange", State("Glass"));
        Do("move 33,5.5", "hold 0.2");
        Assert.Equal("Jug", Parent("JugSpout"));
        Assert.Equal("Default", State("Jug"));
        Do("release", "wait 0.5");
        Do("press Glass", "wait 0.2", "move 29.5,-1.6", "hold 1.3");
        Assert.Equal(1, Heard("Drinking from Container"));
        Assert.Equal("Default", State("Glass"));
    }

    [Fact]
    public void SpawnersMakeTheirElementsInOrderUpToTheirCount()
    {
        Start();
        ToShore();
        foreach (string next in new[] { "ShellBlue(Clone)", "ShellPink(Clone)" })
        {
            Do("drag " + At(Child("ShellSpawner").position) + " 17,3", "wait 2.2");
            Assert.Equal(next, Child("ShellSpawner").name);
        }
        Do("drag " + At(Child("ShellSpawner").position) + " 17,3", "wait 2.2");
        Assert.Equal(0, Get("ShellSpawner").transform.childCount);
    }

    [Fact]
    public void AnElementLeftAloneIsRemovedButNotOneInAHand()
    {
        Start();
        ToShore();
        Do("drag ShellPink(Clone) 17,3", "wait 4.8");
        Assert.True(Exists("ShellPink(Clone)"));
        Do("wait 0.8");
        Assert.False(Exists("ShellPink(Clone)"));
        Do("drag ShellBlue(Clone) " + At(Pos("BoyHandR"), -1), "wait 6");
        Assert.Equal("BoyHandR", Parent("ShellBlue(Clone)"));
        Assert.Equal("Default", State("ShellBlue(Clone)"));
    }

    [Fact]
    public void ARandomSpawnerWaitsForItsLastElementToGo()
    {
        Start();
        ToShore();
        string first = Child("StarfishSpawner").name;
        Do("drag " + At(Child("StarfishSpawner").position) + " 17,3", "wait 3");
        Assert.True(Exists(first));
        Assert.Equal(0, Get("StarfishSpawner").transform.childCount);
        Do("wait 2.8");
        Assert.Contains("[anim] " + first + ": Destroy", Lines);
        Assert.False(Exists(first));
        Do("wait 2");
        Assert.Equal(1, Get("StarfishSpawner").transform.childCount);
    }

    [Fact]
    public void TreasureChest()
    {
        Start();
        ToUnderWater();
        Assert.False(Get("Ruby(Clone)").activeSelf);
        Do("tap Chest");
        Assert.Equal(1, Heard("Chest Open"));
        Assert.True(Get("Ruby(Clone)").activeSelf);
        Assert.True(Get("Emerald(Clone)").activeSelf);
        Do("tap Chest");
        Assert.False(Get("Ruby(Clone)").activeSelf);
    }

    [Fact]
    public void Oyster()
    {
        Start();
        ToUnderWater();
        Assert.False(Get<BoxCollider2D>("Pearl(Clone)").enabled);
        Do("tap Oyster");
        Assert.Equal(1, Heard("Clam Shut"));
        Assert.Equal("Close", State("Oyster"));
        Do("press Oyster", "wait 0.2", "move -10,-5", "hold 1.2", "move -2,1", "release", "wait 1");
        Assert.Equal("BeachObjects", Parent("Oyster"));
        Do("tap Oyster");
        Assert.Equal("Open", State("Oyster"));
        Assert.True(Get<BoxCollider2D>("Pearl(Clone)").enabled);
        Do("drag Pearl(Clone) 1,4", "tap Oyster", "wait 3.5");
        Assert.Equal("Close", State("Oyster"));
        Assert.Equal(1, Get("OysterPearlSpot").transform.childCount);
    }
}
