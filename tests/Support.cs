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
