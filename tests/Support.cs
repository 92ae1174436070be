using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is one static host, as the engine is one process: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh start of the program: an empty scene, and its own folder for what the game saves.</summary>
static class Fresh
{
    public static void Start()
    {
        Host.Reset();
        string dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", dir);
        PlayerPrefs.Reload();
    }
}

/// <summary>The program's start, as the example runs it: the title, then the UI scene with its hub.</summary>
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
