using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game as example/ does, with its own PlayerPrefs file and a record of what
/// is printed, and ends every object it made.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly string prefs = Path.GetTempFileName();
    readonly TextWriter console = Console.Out;
    protected readonly StringWriter output = new StringWriter();

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS", prefs);
        Console.SetOut(output);
        CultureInfo.CurrentUICulture = CultureInfo.InvariantCulture;
        GlobalStats.MoneyValue = 0;
        GlobalStats.cabineNumber = 0;
        Game.Start();
    }

    public void Dispose()
    {
        Engine.Reset();
        Console.SetOut(console);
        File.Delete(prefs);
    }

    protected static void Do(params string[] lines)
    {
        foreach (string line in lines)
            Game.Do(line);
    }

    protected static GameObject Find(string name) => Game.Find(name);

    protected static T Get<T>(string name, string path) => (T)Game.Get(Find(name), path);

    /// <summary>Play in the menu, then the start screen's and the choose menu's buttons.</summary>
    protected static void EnterGame() =>
        Do("click Play", "frames 7", "click StartButton", "click Level0", "click PlayButton");

    protected static void StartEngine() => Do("frames 110");
}
