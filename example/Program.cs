using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Starts the game as the engine does: loads the first scene and runs frames, printing the scene
/// and the active screens whenever they change. Usage: PuzzleGame.exe [seconds]
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        float seconds = args.Length > 0 ? float.Parse(args[0]) : 20f;
        Scenes.Register();
        Host.LoadScene(Scenes.First);
        string last = null;
        for (float t = 0; t < seconds; t += 1f / 30f)
        {
            Host.Step(1f / 30f);
            string now = Describe();
            if (now != last) Console.WriteLine(string.Format("{0,6:F2}s  {1}", t, now));
            last = now;
        }
    }

    /// <summary>The scene, and each active root object with its active children.</summary>
    static string Describe()
    {
        return "scene " + Host.SceneName + ": " + string.Join("; ", Host.RootObjects().Select(r =>
            r.name + " [" + string.Join(", ", r.transform.Cast<Transform>().Where(c => c.gameObject.activeSelf).Select(c => c.name)) + "]"));
    }
}
