using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Zalmera;
using static Beach;

// Jobs 16 to 21: hearts, the gift of a fish, the aquarium, the save, rooms and reset.
public class HeartsTests
{
    /// <summary>A prefs file that holds a save with this many hearts (and the first start's fishes).</summary>
    static string SavedHearts(int hearts)
    {
        string file = Path.GetTempFileName();
        File.Delete(file);
        Host.PrefsFile(file);
        var save = new Save();
        save.intDictionary["KEY_HEARTS"] = hearts;
        save.stringDictionary["KEY_FISH"] = "20|13|7|15|";
        PlayerPrefs.SetString("SAVE", Utils.Serialize(save));
        return file;
    }

    static Save Saved() { return Utils.Deserialize<Save>(PlayerPrefs.GetString("SAVE")); }

    [Fact]
    public void CollectAHeart()
    {
        Start();
        ToSand();
        Do("tap Heart(Clone)");
        Assert.Equal(1, Heard("Get Heart"));
        Assert.Equal("clicked", State("Heart(Clone)"));
        Do("wait 2");
        Assert.False(Exists("Heart(Clone)"));
        Assert.True(Get("HeartSlot1").activeSelf);
        Assert.False(Get("HeartSlot2").activeSelf);
        Assert.Equal(1, Saved().intDictionary["KEY_HEARTS"]);
        Do("wait 4");
        Assert.Equal("HeartGenerator", Parent("Heart(Clone)"));
    }

    [Fact]
    public void TheSeventhHeartFillsTheBarAndAHeartAtSevenIsNotTaken()
    {
        Start(prefs: SavedHearts(6));
        ToSand();
        Assert.True(Get("HeartSlot6").activeSelf);
        Do("tap Heart(Clone)", "wait 2");
        Assert.Equal(1, Heard("Win Gift Effect"));
        Assert.Equal("jump", State("GiftBox"));
        Assert.Equal(7, GameManager.Instance.HeartsCounter);
        Do("wait 5", "tap Heart(Clone)", "wait 2");
        Assert.Equal(1, Heard("Get Heart"));
        Assert.Equal("Default", State("Heart(Clone)"));
        Assert.Equal(7, Saved().intDictionary["KEY_HEARTS"]);
    }

    [Fact]
    public void TheGiftOfANewFish()
    {
        string prefs = SavedHearts(7);
        Start(prefs: prefs);
        ToSand();
        Assert.Equal("jump", State("GiftBox"));
        Do("tap GiftBox", "wait 1.2");
        Assert.Equal(0, Saved().intDictionary["KEY_HEARTS"]);
        Assert.False(Get("HeartSlot1").activeSelf);
        Near(200, 0, Pos("Main Camera"));
        Assert.Equal("Aquarium", GameManager.Instance.CurrentRoom.name);
        Assert.Equal("show", State("GiftFishes"));
        var gifts = Enumerable.Range(1, 3).Select(i => Get("UIFishes").transform.Cast<Transform>()
            .Single(f => (Vector2)f.position == (Vector2)Pos("Bubble" + i + "Spawn"))).ToList();
        Assert.Equal(3, gifts.Distinct().Count());

        Do("tap Bubble1");
        Assert.Equal(1, Heard("Open Fish Tank Prize 1"));
        Assert.True(gifts[0].gameObject.activeSelf);
        Assert.True(Get<UnityEngine.UI.Image>("Bubble1Open").enabled);
        Do("tap Bubble1", "wait 1");
        Assert.Equal(1, Heard("Select Fish Tank Prize"));
        Assert.False(Get("GiftFishes").activeSelf);
        int chosen = int.Parse(gifts[0].name.Substring("UIFish".Length));
        Assert.Equal(new[] { 20, 13, 7, 15, chosen }, GameManager.Instance.ActiveFishes);
        Assert.Equal(5, Get("FishContainer").transform.Cast<Transform>().Count(t => t.name == "AquariumFish(Clone)"));

        Start(prefs: prefs);
        Assert.Contains("[anim] AquariumFish(Clone): fish_" + chosen, Lines);
    }

    [Fact]
    public void TheGiftBoxWhenTheBarIsNotFullOnlyShowsTheBar()
    {
        Start();
        ToSand();
        Do("tap GiftBox", "wait 0.5");
        Assert.True(Get<Animator>("HeartBar").GetBool("isVisible"));
        Assert.Equal("Beach", GameManager.Instance.CurrentRoom.name);
        Assert.DoesNotContain("[anim] GiftFishes: show", Lines);
        Do("wait 3");
        Assert.False(Get<Animator>("HeartBar").GetBool("isVisible"));
    }

    [Fact]
    public void EverySavedFishSwimsInTheTankTurningAtItsEdges()
    {
        Start();
        ToSand();
        Do("tap ArrowToAquarium", "wait 1");
        var fishes = Get("FishContainer").transform.Cast<Transform>().Where(t => t.name == "AquariumFish(Clone)").ToList();
        Assert.Equal(4, fishes.Count);
        foreach (int n in new[] { 20, 13, 7, 15 }) Assert.Contains("[anim] AquariumFish(Clone): fish_" + n, Lines);
        var facing = fishes.Select(f => f.localScale.x).ToList();
        var start = fishes.Select(f => f.position.x).ToList();
        bool turned = false;
        for (int i = 0; i < 30; i++)
        {
            Do("wait 1");
            Assert.All(fishes, f => Assert.InRange(f.position.x, 193.9f, 206.1f));
            turned |= fishes.Select(f => f.localScale.x).Where((x, k) => x != facing[k]).Any();
        }
        Assert.True(turned);
        Assert.NotEqual(start, fishes.Select(f => f.position.x).ToList());
    }

    [Fact]
    public void AFirstStartSavesFishesAndHeartsSurviveARestart()
    {
        string prefs = Path.GetTempFileName();
        File.Delete(prefs);
        Start(prefs: prefs);
        Assert.Equal(new[] { "20", "13", "7", "15" }, Saved().stringDictionary["KEY_FISH"].Split(new[] { '|' }, System.StringSplitOptions.RemoveEmptyEntries));
        ToSand();
        Do("tap Heart(Clone)", "wait 2");
        Start(prefs: prefs);
        Assert.Equal(1, GameManager.Instance.HeartsCounter);
        Assert.Equal(new[] { 20, 13, 7, 15 }, GameManager.Instance.ActiveFishes);
        ToSand();
        Assert.True(Get("HeartSlot1").activeSelf);
        Assert.False(Get("HeartSlot2").activeSelf);
    }

    [Fact]
    public void MoveBetweenRooms()
    {
        Start();
        Assert.False(Get("MenuCharacters").activeSelf);
        Assert.False(Get("HeartBar").activeSelf);
        Do("tap ArrowPlay", "wait 0.6");
        Near(14.665f, 2, Pos("Main Camera"));
        Assert.Equal("Beach", GameManager.Instance.CurrentRoom.name);
        Assert.True(Get("MenuCharacters").activeSelf);
        Assert.True(Get("HeartBar").activeSelf);
        Assert.False(Get("ButtonReset").activeSelf);
        Do("press Apple", "wait 0.2", "move 20.5,3", "hold 0.8");
        Assert.Equal(14.665f, Pos("Main Camera").x, 0.01);
        Do("hold 0.8");
        Assert.Equal("Beach", GameManager.Instance.CurrentRoom.name);
        Assert.True(Pos("Main Camera").x > 14.7f);
        Do("release", "wait 1");
        Assert.Equal(32.44f, Pos("Main Camera").x, 0.01);
        Do("tap ButtonHome", "wait 1.2");
        Assert.Equal("Title", GameManager.Instance.CurrentRoom.name);
        Near(100, 0, Pos("Main Camera"));
        Assert.True(Get("ButtonReset").activeSelf);
        Do("tap ArrowPlay", "wait 1", "tap ButtonHome", "tap ArrowToSand", "wait 2");
        Near(32.44f, 2, Pos("Main Camera"));
    }

    [Fact]
    public void ResetReloadsTheLevelAndAnnouncesItOnce()
    {
        Start(prefs: SavedHearts(3));
        ToShore();
        Do("tap ButtonHome", "wait 1.2", "tap ButtonReset", "wait 0.1");
        Assert.Equal(2, Lines.Count(l => l == "[level] Beach"));
        Assert.Equal(2, Heard("Remake House v4"));
        Assert.Equal(0, GameManager.Instance.HeartsCounter);
        Assert.Equal(0, Saved().intDictionary["KEY_HEARTS"]);
        Assert.False(GameManager.Instance.GameHasReset);
        Do("wait 1");
        Assert.Equal(2, Heard("Remake House v4"));
    }
}
