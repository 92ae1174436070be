using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in is one static host, as the engine is one process: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh start of the program: an empty scene, and its own folder for what the game saves.</summary>
static class Fresh
{
    public static void Start()
    {
        string dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", dir);
        Restart();
    }

    /// <summary>The program starts again on the same saved data: an empty scene and the game's
    /// statics as a new process has them.</summary>
    public static void Restart()
    {
        Host.Reset();
        PlayerPrefs.Reload();
        foreach (Type type in typeof(GlobalGameDate).Assembly.GetTypes())
        {
            if (type.ContainsGenericParameters) continue;
            foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (!f.IsLiteral) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
            if (type.TypeInitializer != null) type.TypeInitializer.Invoke(null, null);
        }
    }
}

/// <summary>The program's start, as the example runs it: the intro (a first run's), the title, then the UI scene with its hub.</summary>
static class Game
{
    public static GameGUIControler Boot()
    {
        Fresh.Start();
        Scenes.StartServer();
        Scenes.Register();
        Host.LoadScene(Scenes.First);
        for (int i = 0; i < 900 && Host.SceneName != "uiscene"; i++) Host.Step();
        Assert.Equal("uiscene", Host.SceneName);
        Host.Step();
        return GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
    }

    /// <summary>Runs frames until the condition holds, no faster than real time (at most the given
    /// seconds of wall time): for screens that wait on the server stand-in, whose answers take real
    /// time while the screens' own timeouts count game time, as in the engine.</summary>
    public static bool UntilAnswered(Func<bool> condition, float wallSeconds = 10f)
    {
        var watch = System.Diagnostics.Stopwatch.StartNew();
        float start = Time.time;
        while (watch.Elapsed.TotalSeconds < wallSeconds)
        {
            if (condition()) return true;
            if (Time.time - start < watch.Elapsed.TotalSeconds) Host.Step();
            else System.Threading.Thread.Sleep(1);
        }
        return condition();
    }

    /// <summary>Runs frames until the condition holds (at most the given seconds of game time).</summary>
    public static bool Until(Func<bool> condition, float seconds = 10f)
    {
        for (float t = 0; t < seconds; t += 1f / 30f)
        {
            if (condition()) return true;
            Host.Step();
        }
        return condition();
    }
}
