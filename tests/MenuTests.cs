using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Zalmera;
using static Beach;

// Jobs 29 to 33: the menus, cross-promotion, the old UI controller and sound.
public class MenuTests
{
    static bool Shown(string name) { return Get<Image>(name).enabled; }

    [Fact]
    public void CharactersMenu()
    {
        Start();
        ToShore();
        Assert.True(Shown("UI_Dad"));
        Assert.False(Shown("UI_Boy"));
        Do("tap ButtonMenu");
        Assert.Equal("SlideIn", State("MenuCharacters"));
        Assert.Equal(1, Heard("Button Press"));
        Assert.Contains("[analytics] Characters", Lines);
        Do("tap ButtonMenu", "wait 0.5");
        Assert.Equal("Default", State("MenuCharacters"));
        Do("wait 10");
        Assert.Equal(1, Lines.Count(l => l == "[anim] MenuCharacters: SlideOut"));
        Do("press UI_Dad", "wait 0.2", "move 16.7,-1.3", "release", "wait 0.5");
        Near(16.7f, -1.3f, Pos("Dad"));
        Assert.False(Shown("UI_Dad"));
        Assert.Contains("[analytics] Dad", Lines);
    }

    [Fact]
    public void TheMenuSlidesOutByItselfAndTakesBackADroppedCharacter()
    {
        Start();
        ToShore();
        Do("tap ButtonMenu", "wait 9.5");
        Assert.Equal("SlideIn", State("MenuCharacters"));
        Do("wait 1");
        Assert.Equal("Default", State("MenuCharacters"));
        Do("drag Boy " + At(Pos("CharacterSlider"), -2.7f), "wait 0.2");
        Assert.Equal(160, Pos("Boy").x, 0.01);
        Assert.InRange(Pos("Boy").y, -161, -159.9f);
        Assert.True(Shown("UI_Boy"));
        Assert.True(Get("UI_Boy").transform.Find("Hats").gameObject.activeSelf);
    }

    [Fact]
    public void DraggingTheMenuListBlocksWorldInput()
    {
        Start();
        ToShore();
        Do("press " + At(Pos("CharacterSlider"), -2.7f), "move " + At(Pos("CharacterSlider"), -1.7f));
        Assert.True(GameManager.Instance.IsGuiClicked);
        Do("release");
        Assert.False(GameManager.Instance.IsGuiClicked);
    }

    [Fact]
    public void TheHomeButtonGoesToTheTitleAndAsksForTheGamesAgain()
    {
        Start();
        ToShore();
        Do("tap ButtonHome", "wait 1.1");
        Assert.Equal(1, Heard("Button Press"));
        Assert.Equal("Title", GameManager.Instance.CurrentRoom.name);
        Near(100, 0, Pos("Main Camera"));
        Assert.Equal(2, Lines.Count(l => l == "#### icons: 3 - 3"));
        Assert.Equal(new[] { "Game_Icon_7", "Game_Icon_5", "Game_Icon_3" }, Get("CrossPromoIcons").transform.Cast<Transform>().Select(t => t.name));
    }

    [Fact]
    public void CrossPromotion()
    {
        Start();
        Assert.Equal(new[] { "Game_Icon_7", "Game_Icon_5", "Game_Icon_3" }, Get("CrossPromoIcons").transform.Cast<Transform>().Select(t => t.name));
        Assert.Equal("Game_Icon_7", Get<Image>("ButtonLastGame").sprite.name);
        Assert.Equal(34, Get<RectTransform>("CrossPromoParent").anchoredPosition.y);
        Do("tap ButtonCrossPromo", "wait 1");
        Assert.Equal("endShow", State("CrossPromoPanel"));
        Assert.False(Get("LastCrossPromo").activeSelf);
        Do("tap Game_Icon_5", "wait 2.5");
        Assert.Equal("endHide", State("CrossPromoPanel"));
        Assert.True(Get("LastCrossPromo").activeSelf);
        Do("tap ButtonLastGame");
        Assert.Equal(new[] { "[url] https://store.example/pirate-island", "[url] https://store.example/ocean-house" }, Lines.Where(l => l.StartsWith("[url]")));
        ToShore();
        Assert.Equal(new[] { "CrossMarketingButton0", "CrossMarketingButton1", "CrossMarketingButton2" },
            Get("CrossMarketingBar").transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.name));
        Do("tap CrossMarketingButton2");
        Assert.Equal("[url] https://store.example/pirate-island", Lines.Last(l => l.StartsWith("[url]")));
    }

    [Fact]
    public void ThePanelHidesAfterThreeSecondsUnlessItIsDragged()
    {
        Start();
        Do("tap ButtonCrossPromo", "press " + At(Pos("CrossPromoPanel") + new Vector3(1, 0)), "move " + At(Pos("CrossPromoPanel") + new Vector3(0.8f, 0)), "hold 4");
        Assert.Equal("endShow", State("CrossPromoPanel"));
        Do("release", "wait 2.5");
        Assert.Equal("endShow", State("CrossPromoPanel"));
        Do("wait 1.2");
        Assert.Equal("endHide", State("CrossPromoPanel"));
    }

    [Fact]
    public void WithNoGamesThePanelStaysHiddenAndNoButtonIsMade()
    {
        Start(games: false);
        ToShore();
        Assert.Equal(300, Get<RectTransform>("CrossPromoParent").anchoredPosition.y);
        Assert.Equal(0, Get("CrossPromoIcons").transform.childCount);
        Assert.DoesNotContain(Get("CrossMarketingBar").transform.Cast<Transform>(), t => t.gameObject.activeSelf);
    }

    [Fact]
    public void OldUIController()
    {
        Start();
        Do("tap ButtonToggleCharacters", "wait 0.5");
        Assert.Equal("endSlideIn", State("OldCharactersPanel"));
        Assert.Equal(300, Get<RectTransform>("CrossPromoParent").anchoredPosition.y);
        Do("tap ButtonToggleCharacters", "wait 0.6");
        Assert.Equal("endSlideOut", State("OldCharactersPanel"));
        Assert.Equal(34, Get<RectTransform>("CrossPromoParent").anchoredPosition.y);
        Do("tap ButtonHideUI");
        Assert.Equal(RenderMode.WorldSpace, Get<Canvas>("Canvas").renderMode);
        Do("tap ButtonShowUI");
        Assert.Equal(RenderMode.ScreenSpaceOverlay, Get<Canvas>("Canvas").renderMode);
        Do("tap ButtonMainMenu");
        Assert.Equal(1, Heard("Button Press"));
        Assert.Contains(Lines, l => l.StartsWith("Error: level 'MainMenu'"));
        Assert.Equal(1, Lines.Count(l => l == "[level] Beach"));
    }

    [Fact]
    public void AFirstLoadingFadesTheCameraIn()
    {
        string prefs = System.IO.Path.GetTempFileName();
        System.IO.File.Delete(prefs);
        Host.PrefsFile(prefs);
        PlayerPrefs.SetInt("FirstLoading", 1);
        Start(prefs: prefs);
        Assert.Contains("fade", Lines);
        Assert.InRange(Get<SpriteRenderer>("iTween Camera Fade").color.a, 2.5f, 4f);
        Do("wait 1");
        Assert.Equal(0, Get<SpriteRenderer>("iTween Camera Fade").color.a, 0.01);
        Start();
        Assert.False(Exists("iTween Camera Fade"));
    }

    [Fact]
    public void SoundPlaysReusesReplacesAndMutes()
    {
        Start();
        SoundManager sound = SoundManager.Instance;
        Forget();
        AudioController first = sound.Play(SoundManager.SoundType.Effect, "Get Heart", 0.5f, false, true);
        Assert.Equal(new[] { "[sound] Get Heart" }, Lines);
        Assert.Equal(0.5f, first.GetComponent<AudioSource>().volume);
        Assert.True(first.GetComponent<AudioSource>().loop);
        AudioController delayed = sound.Play(SoundManager.SoundType.Effect, "Win Gift Effect", 1, false, false, true, 1f);
        Assert.NotSame(first, delayed);
        Do("wait 0.5");
        Assert.Equal(0, Heard("Win Gift Effect"));
        Do("wait 0.6");
        Assert.Equal(1, Heard("Win Gift Effect"));
        Do("wait 1.1");
        Assert.Same(delayed, sound.Play(SoundManager.SoundType.Effect, "Button Press"));

        AudioController silent = sound.Init(SoundManager.SoundType.Effect, "Clam Shut");
        Assert.False(silent.IsPlaying);
        Assert.Equal(0, Heard("Clam Shut"));
        sound.Replace(silent, SoundManager.SoundType.Effect, "Get Heart");
        Assert.Equal("Get Heart", silent.GetComponent<AudioSource>().clip.name);

        sound.Mute = true;
        Assert.All(new[] { first, delayed, silent }, a => Assert.True(a.GetComponent<AudioSource>().mute));
        silent.Play();
        Assert.Equal(1, Heard("Get Heart"));
        sound.Mute = false;
        Assert.All(new[] { first, delayed, silent }, a => Assert.False(a.GetComponent<AudioSource>().mute));

        Assert.Null(sound.Play(SoundManager.SoundType.Effect, ""));
        Assert.Null(sound.Init(SoundManager.SoundType.Voice, " "));
        Assert.Equal(2, Lines.Count(l => l == "No sound name!"));
    }
}
