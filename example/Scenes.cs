using GameServerStandIn;
using UnityEngine;

/// <summary>
/// The engine's part of the scenes (scene files are not written): each builder creates the scene's
/// root objects with their components, and gives the fields the values the scene sets.
/// </summary>
public static class Scenes
{
    public const string First = "InitGameCG";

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
                Music(title.myGameMusicAudioContronler);
                // The loading bar plays its intro, then calls the title back by name.
                title.myLoadingAnimationControler.controlerType = 1;
                title.myLoadingAnimationControler.scriptName = "GameMainMenu";
                title.myLoadingAnimationControler.methedName = "GameAnimOver";
            }, typeof(MiPayControler), typeof(GameMainMenuControler));
        });

        Host.RegisterScene("InitGameCG", () =>
        {
            MainCamera();
            Host.Create("GameCG", g => Music(g.GetComponent<GameCGControler>().itemAudioController), typeof(MiPayControler), typeof(GameCGControler));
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
            Host.Create("GameGUI", g => Music(g.GetComponent<GameGUIControler>().mGameMusicAudioContronler), typeof(GameGUIControler));
        });

        // The admin's mail panel, a scene of its own.
        Host.RegisterScene("TetrisServer", () =>
        {
            MainCamera();
            Host.Create("TetrisServer", typeof(TetrisServer));
        });
    }

    /// <summary>The music controller's sources and clips, as many as its indices use.</summary>
    static void Music(GameMusicAudioContronler music)
    {
        Host.WireArray(music, "mBGMusicArray", GameMusicAudioContronler.mBGMusicCount);
        Host.WireArray(music, "mEffectAudioSource", 4);
        Host.WireArray(music, "mEffectClip", GameMusicAudioContronler.mSeEffectCount);
        Host.WireArray(music, "mSpecialAudioSource", 4);
        Host.WireArray(music, "mSpecialAudioClip", GameMusicAudioContronler.mSpecialClip15 + 1);
    }

    static void MainCamera()
    {
        Host.Create("Main Camera", g => g.tag = "MainCamera", typeof(Camera));
    }
}
