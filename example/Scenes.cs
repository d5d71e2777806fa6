// The five scenes of the build order, built in code with only the objects, components and
// references that the scripts use. Art and sound are blank placeholders. Buttons are plain objects:
// each name is kept with its handler, as Button.onClick would.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    public static readonly Dictionary<string, (GameObject gameObject, Action onClick)> buttons =
        new Dictionary<string, (GameObject, Action)>();

    static Transform canvas;
    static UIManager ui;

    public static void Load()
    {
        Begin();
        Object("LoadController").AddComponent<LoadController>().scroll_FG = UI("scroll_FG", canvas).transform;
    }

    public static void MainUI()
    {
        Begin();
        Audio();
        var menu = Object("MainUIController").AddComponent<MainUIController>();
        Button("Classic", canvas, menu.onClassicBtnClick);
        Button("Time", canvas, menu.onTimeBtnClick);
        Button("Toss", canvas, menu.onTossBtnClick);
        menu.soundBtn = UI("Sound", canvas).transform;
        menu.soundOnBtn = Button("SoundOn", menu.soundBtn, menu.onSoundOnBtnClick).transform;
        menu.soundOffBtn = Button("SoundOff", menu.soundBtn, menu.onSoundOffBtnClick).transform;
    }

    public static void Norm() => Spinner<SpinnerController>();

    public static void Timed()
    {
        var timed = Spinner<TimeModeController>();
        ui.endBtn = Button("End", canvas, timed.onEndBtnClick, false).transform;
    }

    /// <summary>The toss scene: the toy low in the middle of the screen, and the finger hint over it.</summary>
    public static void Toss()
    {
        var toy = Object("Toy");
        toy.transform.position = new Vector3(0, -3, 0);
        toy.AddComponent<SpriteRenderer>();
        var body = toy.AddComponent<Rigidbody2D>();
        // With a mass of 3 the tosses of 13 and 20 rise 1 and 2.3 units and drift at most 1.7 units a second.
        body.mass = 3;
        toy.AddComponent<CircleCollider2D>().sharedMaterial = new PhysicsMaterial2D();
        toy.AddComponent<TossModeController>().Rig = body;
        Game(toy.transform);
        // No swipes are counted here.
        ui.hideSwipeMessage();
        var hint = UI("FingerFollow", canvas);
        hint.AddComponent<Image>();
        var follow = hint.AddComponent<FingerFollow>();
        follow.target = toy.transform;
        follow.finger = new[] { new Sprite("finger0"), new Sprite("finger1") };
    }

    /// <summary>The classic or timed scene: the spinner with its controller, and the swipe hint.</summary>
    static T Spinner<T>() where T : MonoBehaviour
    {
        var spinner = Object("Spinner");
        spinner.AddComponent<SpriteRenderer>();
        spinner.AddComponent<Rigidbody>();
        var controller = spinner.AddComponent<T>();
        Game(spinner.transform);
        var hint = UI("FingerMove", canvas);
        hint.AddComponent<Image>();
        var move = hint.AddComponent<FingerMove>();
        move.swipeImg = UI("swipeImg", hint.transform).transform;
        move.roadImg = UI("roadImg", canvas).transform;
        return controller;
    }

    /// <summary>What the three game scenes share; toy is the spinner that the skins dress.</summary>
    static void Game(Transform toy)
    {
        Begin();
        Object("Main Camera").AddComponent<Camera>();
        var background = Object("Background");
        background.AddComponent<SpriteRenderer>();
        background.AddComponent<BGController>();
        Audio();
        var game = Object("GameManager").AddComponent<GameManager>();
        game.spinner = toy;
        for (int i = 0; i < 18; i++)
            game.spinsprite.Add(new Sprite("spinner" + i));

        ui = Object("UIManager").AddComponent<UIManager>();
        ui.goldNum = Label("goldNum", canvas, "0");
        ui.scoreTex = Label("scoreTex", canvas, "0");
        ui.suduNum = Label("suduNum", canvas, "0");
        ui.swipeNum = Label("swipeNum", canvas);
        ui.swipeTex = Label("swipeTex", canvas, "SWIPES").transform;
        ui.doneTex = Label("doneTex", canvas, "DONE", false).transform;
        ui.storeBtn = Button("Store", canvas, ui.onStoreBtnClick).transform;
        ui.backBtn = Button("Back", canvas, ui.onBackBtnClick).transform;

        var over = UI("OverPanel", canvas, false);
        over.transform.localScale = Vector3.zero;
        var panel = over.AddComponent<OverPanelController>();
        panel.spinNum = Label("spinNum", over.transform);
        panel.bestNum = Label("bestNum", over.transform);
        panel.newBestImg = UI("newBestImg", over.transform, false).transform;
        panel.addMoneyEffect = UI("addMoneyEffect", over.transform).transform;
        panel.effectTex = Label("effectTex", panel.addMoneyEffect);
        Button("Retry", over.transform, panel.onRetryBtnClick);
        Button("Skin", over.transform, panel.onSkinBtnClick);
        ui.overPanel = over.transform;
        ui.storePanel = Store();
    }

    /// <summary>The store panel: 18 skins, the confirm and get-coins dialogs, and their buttons.</summary>
    static Transform Store()
    {
        var panel = UI("StorePanel", canvas, false).transform;
        var store = panel.gameObject.AddComponent<StoreManager>();
        var content = UI("Content", UI("Viewport", UI("ScrollView", panel).transform).transform).transform;
        for (int i = 0; i < 18; i++)
        {
            var item = UI("Item" + i, content);
            Click(item, item.AddComponent<ItemManager>().onItemClick);
            UI("icon", item.transform);
            // Placeholder prices, stated in the README.
            Label("goldNum", UI("white", item.transform).transform, (50 * i).ToString());
            UI("get", item.transform);
            UI("select", item.transform);
        }
        store.goldNum = Label("storeGoldNum", panel);
        Button("Add", panel, store.onAddBtnClick);
        Button("StoreBack", panel, store.onBackBtnClick);
        store.sureImg = Dialog("sureImg", "SureImg", panel, ("Buy", store.onBuyBtnClick), ("No", store.onNoBtnClick));
        store.getGoldImg = Dialog("getGoldImg", "GetGoldImg", panel, ("GetGold", store.onGetGoldBtnClick), ("X", store.onXBtnClick));
        return panel;
    }

    /// <summary>A hidden holder with the dialog inside at scale 0, which StoreManager grows in.</summary>
    static Transform Dialog(string holder, string name, Transform parent, params (string name, Action onClick)[] buttons)
    {
        var dialog = UI(name, UI(holder, parent, false).transform).transform;
        dialog.localScale = Vector3.zero;
        foreach (var button in buttons)
            Button(button.name, dialog, button.onClick);
        return dialog.parent;
    }

    /// <summary>Forgets the last scene's buttons and makes the canvas.</summary>
    static void Begin()
    {
        buttons.Clear();
        canvas = UI("Canvas", null).transform;
    }

    static GameObject Object(string name) => new GameObject(name);

    static GameObject UI(string name, Transform parent, bool active = true)
    {
        var element = new GameObject(name, typeof(RectTransform));
        element.transform.parent = parent;
        element.SetActive(active);
        return element;
    }

    static Text Label(string name, Transform parent, string text = "", bool active = true)
    {
        var label = UI(name, parent, active).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static GameObject Button(string name, Transform parent, Action onClick, bool active = true) =>
        Click(UI(name, parent, active), onClick);

    static GameObject Click(GameObject button, Action onClick)
    {
        buttons[button.name] = (button, onClick);
        return button;
    }

    static void Audio()
    {
        var audio = Object("AudioManager");
        var manager = audio.AddComponent<AudioManager>();
        manager.audioSource = audio.AddComponent<AudioSource>();
        foreach (var clip in new[] { "click", "over", "spin" })
            manager.clipList.Add(new AudioClip(clip));
    }
}
