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

    /// <summary>A skin's price in coins: placeholders, stated in the README.</summary>
    public static int Price(int skin) => 50 * skin;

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

    public static void Norm() => Begin();
    public static void Timed() => Begin();
    public static void Toss() => Begin();

    /// <summary>Forgets the last scene's buttons and makes the canvas.</summary>
    static void Begin()
    {
        buttons.Clear();
        canvas = UI("Canvas", null).transform;
    }

    static GameObject Object(string name) => new GameObject(name);

    static GameObject UI(string name, Transform parent, bool active = true)
    {
        var ui = new GameObject(name, typeof(RectTransform));
        ui.transform.parent = parent;
        ui.SetActive(active);
        return ui;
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
