using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the program afresh, as `dotnet run --project example` does, with cleared PlayerPrefs.</summary>
public abstract class Game : IDisposable
{
    readonly StringWriter console = new StringWriter();
    readonly TextWriter original = Console.Out;

    protected Game()
    {
        Console.SetOut(console);
        PlayerPrefs.DeleteAll();
        Program.Start();
    }

    public void Dispose() => Console.SetOut(original);

    /// <summary>What the game and the activity wrote out.</summary>
    protected string Log => console.ToString();

    /// <summary>Runs the commands and returns the screen after the last.</summary>
    protected string Do(params string[] commands)
    {
        string screen = null;
        foreach (var command in commands)
            screen = Program.Do(command);
        return screen;
    }

    protected string Menu() => Do("wait 4.1");

    /// <summary>From the loading screen through the main menu into a mode's scene.</summary>
    protected string Mode(string button) => Do("wait 4.1", "click " + button, "wait 0.3");
}
