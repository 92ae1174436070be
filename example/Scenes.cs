using GameServerStandIn;
using UnityEngine;

/// <summary>
/// The engine's part of the scenes (scene files are not written): each builder creates the scene's
/// root objects with their components, and gives the fields the values the scene sets.
/// </summary>
public static class Scenes
{
    public const string First = "InitMainMeun";

    /// <summary>Starts the game server stand-in and points the addresses the code names at it.</summary>
    public static void StartServer()
    {
        if (GameServer.Address == null) GameServer.Start();
        WWW.MapAddress("203.0.113.10:8012", GameServer.Address);
        WWW.MapAddress("203.0.113.10:8080", GameServer.Address);
    }

    public static void Register()
    {
        // Fields of these types point at the scene's objects, not at new ones.
        Host.SceneObjectForType[typeof(GameGUIControler)] = "GameGUI";
        Host.SceneObjectForType[typeof(Camera)] = "Main Camera";

        Host.RegisterScene("InitMainMeun", () =>
        {
            MainCamera();
            Host.Create("GameMainMenu", g =>
            {
                GameMainMenuControler title = g.GetComponent<GameMainMenuControler>();
                // The loading bar plays its intro, then calls the title back by name.
                title.myLoadingAnimationControler.controlerType = 1;
                title.myLoadingAnimationControler.scriptName = "GameMainMenu";
                title.myLoadingAnimationControler.methedName = "GameAnimOver";
            }, typeof(MiPayControler), typeof(GameMainMenuControler));
        });

        Host.RegisterScene("InitGameCG", () =>
        {
            MainCamera();
            Host.Create("GameCG", typeof(GameCGControler));
        });

        Host.RegisterScene("Loading", () =>
        {
            MainCamera();
            Host.Create("Loading", g =>
            {
                Loading loading = g.GetComponent<Loading>();
                loading.FengMianOver = true;
                loading.LoadingFengMian.controlerType = 1;
                loading.LoadingFengMian.scriptName = "Loading";
                loading.LoadingFengMian.methedName = "GameAnimOver";
            }, typeof(Loading));
        });

        Host.RegisterScene("uiscene", () =>
        {
            MainCamera();
            Host.Create("GameGUI", typeof(GameGUIControler));
        });
    }

    static void MainCamera()
    {
        Host.Create("Main Camera", g => g.tag = "MainCamera", typeof(Camera));
    }
}
