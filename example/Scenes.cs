using UnityEngine;

/// <summary>
/// The engine's part of the scenes (scene files are not written): each builder creates the scene's
/// root objects with their components, and gives the fields the values the scene sets.
/// </summary>
public static class Scenes
{
    public const string First = "Loading";

    public static void Register()
    {
        Host.RegisterScene("Loading", () =>
        {
            MainCamera();
            Host.Create("Loading", g =>
            {
                Loading loading = g.GetComponent<Loading>();
                loading.FengMianOver = true;
                // The cover animation plays its intro, then calls Loading back by name.
                loading.LoadingFengMian.controlerType = 1;
                loading.LoadingFengMian.scriptName = "Loading";
                loading.LoadingFengMian.methedName = "GameAnimOver";
            }, typeof(Loading));
        });
    }

    static void MainCamera()
    {
        Host.Create("Main Camera", g => g.tag = "MainCamera", typeof(Camera));
    }
}
