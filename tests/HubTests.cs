using UnityEngine;
using Xunit;

public class HubTests
{
    [Fact]
    public void TheTitleLoadsTheUISceneWhoseHubShowsTheMainMenu()
    {
        GameGUIControler hub = Game.Boot();
        Assert.True(Game.Until(() => GameObject.Find("GameMainMeun") != null));
        Assert.Equal(GameGUIControler.GAME_MAIN_MEUN, hub.gameCurGUI);
    }
}
