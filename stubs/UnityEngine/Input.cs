// Stand-in for Unity's Input, Screen, Time, Application, PlayerPrefs and Debug, not Unity's code.
// One pointer, fed by the host through Player: press at a pixel, move, release. The screen is a
// 720 x 1280 portrait phone; PlayerPrefs keeps ints in memory for one run of the program.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended }

    public struct Touch
    {
        public TouchPhase phase;
    }

    public static class Input
    {
        static bool pressed, down, up;
        static Vector3 pointer, lastFrame;

        public static bool multiTouchEnabled { get; set; } = true;
        public static Vector3 mousePosition => pointer;
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;
        public static int touchCount => pressed || up ? 1 : 0;

        public static Touch GetTouch(int index) => new Touch
        {
            phase = down ? TouchPhase.Began : up ? TouchPhase.Ended
                : pointer.x != lastFrame.x || pointer.y != lastFrame.y ? TouchPhase.Moved : TouchPhase.Stationary
        };

        /// <summary>"Mouse X" and "Mouse Y": this frame's pointer movement in pixels x 0.1.</summary>
        public static float GetAxis(string axisName) => axisName == "Mouse X" ? (pointer.x - lastFrame.x) * 0.1f
            : axisName == "Mouse Y" ? (pointer.y - lastFrame.y) * 0.1f : 0;

        internal static void Press(float x, float y)
        {
            pointer = lastFrame = new Vector3(x, y, 0);
            pressed = down = true;
        }

        internal static void MoveTo(float x, float y) => pointer = new Vector3(x, y, 0);

        internal static void Release()
        {
            pressed = false;
            up = true;
        }

        internal static void EndFrame()
        {
            down = up = false;
            lastFrame = pointer;
        }
    }

    public static class Screen
    {
        public static int width => 720;
        public static int height => 1280;
    }

    public static class Time
    {
        /// <summary>1/60 s in a frame; 0.02 s inside FixedUpdate.</summary>
        public static float deltaTime { get; internal set; } = 1 / 60f;
        public static int frameCount { get; internal set; }
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static bool HasKey(string key) => ints.ContainsKey(key);
        public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out var value) ? value : defaultValue;
        public static void SetInt(string key, int value) => ints[key] = value;
        public static void DeleteAll() => ints.Clear();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogException(Exception exception) => Console.WriteLine(exception);
    }
}
