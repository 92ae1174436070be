using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Starts the game as the engine does: loads the first scene and runs frames, printing the scene
/// and the active screens whenever they change. Usage: PuzzleGame.exe [seconds [scene]] (the scene
/// to begin at; default: the first scene, the intro)
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        float seconds = args.Length > 0 ? float.Parse(args[0]) : 20f;
        Scenes.StartServer();
        Scenes.Register();
        Host.LoadScene(args.Length > 1 ? args[1] : Scenes.First);
        string last = null;
        for (float t = 0; t < seconds; t += 1f / 30f)
        {
            Host.Step(1f / 30f);
            string now = Describe();
            if (now != last) Console.WriteLine(string.Format("{0,6:F2}s  {1}", t, now));
            last = now;
        }
        // The engine ends the process when the game quits, threads and all.
        Environment.Exit(0);
    }

    /// <summary>The scene, its active root objects, and the screens open under the hub's window root.</summary>
    static string Describe()
    {
        string text = "scene " + Host.SceneName + ": " + string.Join(", ", Host.RootObjects().Select(r => r.name));
        GameObject hub = GameObject.Find("GameGUI");
        if (hub != null)
            text += "; screens: " + string.Join(", ", hub.GetComponent<GameGUIControler>().GUIParent.Cast<Transform>()
                .Where(c => c.gameObject.activeSelf).Select(c => c.name));
        return text;
    }
}
