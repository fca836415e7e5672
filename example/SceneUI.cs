// The scene's UI: a canvas under the camera, sized in screen pixels (1920 x 1080, origin at the centre).
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Zalmera;

public static partial class BeachScene
{
    static UIMenuCharacters menu;
    static UICrossPromoPanel crossPromo;
    static Transform characterList;

    static GameObject UI(string name, Transform parent, float x, float y, float w, float h, bool image = true)
    {
        var go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y, 0);
        go.GetComponent<RectTransform>().sizeDelta = new Vector2(w, h);
        if (image) Add<Image>(go).sprite = Spr(name, w, h);
        return go;
    }

    static Button Btn(string name, Transform parent, float x, float y, float w, float h, UnityAction onClick)
    {
        var button = Add<Button>(UI(name, parent, x, y, w, h));
        button.onClick.AddListener(onClick);
        return button;
    }

    static void BuildUI(Transform cam)
    {
        var c = new GameObject("Canvas", typeof(RectTransform));
        canvas = c.transform;
        canvas.SetParent(cam, false);
        canvas.localPosition = new Vector3(0, 0, 1);
        canvas.localScale = new Vector3(10f / 1080, 10f / 1080, 1);
        Add<Canvas>(c);
        var old = Add<UI_Controller>(c);

        // characters menu
        GameObject menuGo = UI("MenuCharacters", canvas, -880, 0, 160, 1080, false);
        menu = Add<UIMenuCharacters>(menuGo);
        menu.anim = Anim(menuGo, ("SlideIn", 0.3f, null), ("SlideOut", 0.3f, "Default"));
        menu.BgTitleScreen = title;
        Btn("ButtonMenu", menuGo.transform, -40, 480, 70, 70, menu.OnBtnDownShowMenu);
        Btn("ButtonHome", menuGo.transform, 40, 480, 70, 70, menu.OnClickGoToTitleScreen);
        GameObject slider = UI("CharacterSlider", menuGo.transform, 0, -20, 160, 820);
        Add<ScrollRect>(slider);
        Add<ScrollDetection>(slider);
        var uiSlider = Add<UISlider>(slider);
        GameObject list = UI("CharacterList", slider.transform, 0, 0, 160, 820, false);
        characterList = list.transform;
        Add<CharacterList>(list);
        GameObject bar = UI("CrossMarketingBar", menuGo.transform, 0, -480, 160, 60, false);
        menu.ButtonCrossMarketing = Add<Button>(UI("ButtonCrossMarketing", bar.transform, -50, 0, 40, 40));
        menu.ButtonCrossMarketing.gameObject.SetActive(false);
        uiSlider.characters = new UICharacter[0];

        // heart bar and gift box
        GameObject heartBar = UI("HeartBar", canvas, 0, 495, 800, 80, false);
        var hearts = Add<UIHeartBar>(heartBar);
        Anim(heartBar, ("show", 0.3f, null));
        var slots = new List<UIHeartSlot>();
        for (int i = 0; i < 7; i++) slots.Add(Add<UIHeartSlot>(UI("HeartSlot" + (i + 1), heartBar.transform, -330 + 100 * i, 0, 70, 70)));
        hearts.slots = slots.ToArray();
        Button gift = Btn("GiftBox", heartBar.transform, 420, 0, 80, 80, hearts.OnClickGiftBox);
        Add<UIGiftBox>(gift.gameObject);
        hearts.giftBoxAnim = Anim(gift.gameObject, ("jump", 0.5f, null), ("clicked", 0.3f, null), ("default", 0, null));
        Host.State(hearts.giftBoxAnim, "clicked", 0.3f, null, (0.3f, "CompleteAnimClick"));

        // gift of a new fish: the fishes first, so that the bubbles lie on top
        GameObject giftGo = UI("GiftFishes", canvas, 0, 380, 720, 120, false);
        var giftFishes = Add<UIGiftFishes>(giftGo);
        Anim(giftGo, ("show", 0.5f, null), ("hide", 0.5f, null));
        GameObject fishes = UI("UIFishes", giftGo.transform, 0, -100, 100, 100, false);
        var uiFishes = Add<UIFishes>(fishes);
        var fishList = new List<Transform>();
        for (int i = 0; i < 22; i++) fishList.Add(UI("UIFish" + i, fishes.transform, 0, 0, 80, 50).transform);
        uiFishes.fishesList = fishList.ToArray();
        var bubbles = new List<UIBubbleGift>();
        for (int i = 0; i < 3; i++)
        {
            int index = i;
            string n = "Bubble" + (i + 1);
            GameObject b = UI(n, giftGo.transform, -300 + 300 * i, 0, 110, 110, false);
            var bubble = Add<UIBubbleGift>(b);
            Add<Button>(b).onClick.AddListener(() => giftFishes.OnClick(index));
            bubble.spawnPoint = UI(n + "Spawn", b.transform, 0, 0, 10, 10, false).transform;
            bubble.frames = new[] { Add<Image>(UI(n + "Closed", b.transform, 0, 0, 110, 110, false)), Add<Image>(UI(n + "Open", b.transform, 0, 0, 110, 110, false)) };
            bubble.frames[0].sprite = Spr("BubbleClosed", 110, 110);
            bubble.frames[1].sprite = Spr("BubbleOpen", 110, 110);
            bubbles.Add(bubble);
        }
        giftFishes.bubbles = bubbles.ToArray();
        giftFishes.fishes = uiFishes;

        // cross-promotion panel
        GameObject promoParent = UI("CrossPromoParent", canvas, 800, 300, 240, 300, false);
        GameObject panel = UI("CrossPromoPanel", promoParent.transform, 0, 0, 240, 120);
        crossPromo = Add<UICrossPromoPanel>(panel);
        crossPromo.anim = Anim(panel, ("Default", 0, "endHide"), ("show", 0.5f, "endShow"), ("hide", 0.5f, "endHide"));
        crossPromo.container = UI("CrossPromoIcons", panel.transform, 0, 0, 240, 120, false).transform;
        Add<IconRow>(crossPromo.container.gameObject);
        crossPromo.parentCrossPromo = promoParent.transform;
        crossPromo.charactersMenu = menu;
        crossPromo.lastCrossPromo = UI("LastCrossPromo", promoParent.transform, 0, 110, 80, 80, false);
        GameObject lastGame = UI("ButtonLastGame", crossPromo.lastCrossPromo.transform, 0, 0, 80, 80);
        Add<Button>(lastGame).onClick.AddListener(Add<OpenCrossMarketing>(lastGame).OpenGame);
        crossPromo.btnLastGame = lastGame;
        GameObject icon = UI("CrossPromoIcon", assets, 0, 0, 50, 50);
        crossPromo.prefabCrossPromoIcon = Add<OpenCrossMarketing>(icon);
        Add<Button>(icon).onClick.AddListener(crossPromo.prefabCrossPromoIcon.OpenGame);
        Button promoButton = Btn("ButtonCrossPromo", promoParent.transform, 0, -110, 80, 80, old.ToggleCrossPromoPanel);
        menu.crossPromoPanel = crossPromo;

        // the two UI controllers and their buttons
        var ui = Add<UIController>(UI("UIController", canvas, 0, 0, 10, 10, false));
        ui.CharacterMenu = menuGo.transform;
        ui.GuiCharacterContainer = list.transform;
        ui.menuCharsRef = menu;
        ui.heartsBarRef = hearts;
        ui.giftFishesRef = giftFishes;
        ui.btnReset = Btn("ButtonReset", canvas, 910, -500, 80, 80, ui.OnClickResetGame);
        old.btnReset = Btn("ButtonResetOld", canvas, 910, -410, 80, 80, old.OnClickResetGame);
        Btn("ButtonMainMenu", canvas, 820, -500, 80, 80, old.loadMainMenu);
        Btn("ButtonToggleCharacters", canvas, 820, -410, 80, 80, old.ToggleCharactersPanel);
        Btn("ButtonHideUI", canvas, 730, -500, 80, 80, () => UI_Controller.HideUI());
        Btn("ButtonShowUI", canvas, 730, -410, 80, 80, () => UI_Controller.ShowUI());
        old.CharactersPanel = UI("OldCharactersPanel", canvas, -600, -300, 10, 10, false);
        Anim(old.CharactersPanel, ("Default", 0, "endSlideOut"), ("SlideIn", 0.3f, "endSlideIn"), ("SlideOut", 0.3f, "endSlideOut"));
        old.crossPromoPanel = crossPromo;
        old.ButtonShowCrossMarketing = promoButton.gameObject;
        old.NextGameIcon = lastGame;
        old.clickSound = Clip("Button Press");
        Clip("Remake House v4");

        // name under the pointer
        var mouseOver = Add<MouseOver>(UI("MouseOver", canvas, 0, 0, 10, 10, false));
        mouseOver.currentText = Add<Text>(UI("MouseOverText", canvas, 0, -525, 200, 20, false));
    }

    /// <summary>The scene's layout group: lays the cross-promotion icons out in a row, 60 px apart.</summary>
    public class IconRow : MonoBehaviour
    {
        void LateUpdate()
        {
            int i = 0;
            foreach (Transform child in transform)
                child.localPosition = new Vector3(-30 * (transform.childCount - 1) + 60 * i++, 0, 0);
        }
    }
}
