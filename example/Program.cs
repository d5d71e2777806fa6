// The Unity player's part, and no more: the build order, the start at build index 0, and the
// typed commands that stand in for the touch screen and the ad network's callback.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Start();
        Console.Write(Show());
        for (string line; (line = Console.ReadLine()) != null && line.Trim() != "quit";)
            Console.Write(Do(line));
    }

    public static void Start() => Player.Start(new (string, Action)[] { ("Scene_Load", Scenes.Load),
        ("Scene_MainUI", Scenes.MainUI), ("Scene_Game_Norm", Scenes.Norm), ("Scene_Game_Time", Scenes.Timed),
        ("Scene_Game_Toss", Scenes.Toss) });

    /// <summary>Runs one command and returns the screen after it, or one line saying what was wrong.</summary>
    public static string Do(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float[] numbers;
        try
        {
            numbers = words.Skip(1).Select(w => float.Parse(w, CultureInfo.InvariantCulture)).ToArray();
        }
        catch (FormatException)
        {
            numbers = null;
        }
        switch (words.FirstOrDefault())
        {
            case "wait" when numbers?.Length == 1:
                Player.Run(numbers[0]);
                break;
            case "tap" when numbers?.Length == 2:
                Swipe(numbers[0], numbers[1], numbers[0], numbers[1], 0);
                break;
            case "swipe" when numbers?.Length == 4:
                Swipe(numbers[0], numbers[1], numbers[2], numbers[3], 12);
                break;
            case "click" when words.Length == 2:
                if (!Scenes.buttons.TryGetValue(words[1], out var button) || !button.gameObject.activeInHierarchy)
                    return "no button " + words[1] + " here\n";
                Handle(button.onClick);
                break;
            case "reward":
                Handle(() => Advertisement.Instance.UpdateReward(string.Join(" ", words.Skip(1))));
                break;
            default:
                return "unknown command: " + line + "\n";
        }
        return Show();
    }

    /// <summary>Press, move over the given frames, release.</summary>
    static void Swipe(float x1, float y1, float x2, float y2, int frames)
    {
        Player.Press(x1, y1);
        Player.Frame();
        for (int i = 1; i <= frames; i++)
        {
            Player.MoveTo(x1 + (x2 - x1) * i / frames, y1 + (y2 - y1) * i / frames);
            Player.Frame();
        }
        Player.Release();
        Player.Frame();
    }

    /// <summary>A handler's exception is written out, as Unity's console does, and the game goes on.</summary>
    static void Handle(Action handler)
    {
        try
        {
            handler();
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }
    }

    /// <summary>The scene's name, each active Text's name and value, and the active buttons.</summary>
    public static string Show()
    {
        var screen = new StringBuilder("scene: " + SceneManager.GetActiveScene().name + "\n");
        foreach (var text in UnityEngine.Object.FindObjectsOfType<Text>())
            screen.Append("  " + text.name + ": " + text.text + "\n");
        var active = Scenes.buttons.Where(b => b.Value.gameObject.activeInHierarchy).Select(b => b.Key);
        return screen.Append("  buttons: " + string.Join(" ", active) + "\n").ToString();
    }
}
