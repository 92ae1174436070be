/*
 * Checks a digit display fed one number and a scene's background music controller, whose playback
 * hinges on the static GlobalGameDate.eoa flag.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WidgetTests
{
    [Fact]
    public void ANumberShowShowsTheValueItIsGivenOneDigitASkeleton()
    {
        Fresh.Start();
        NumberShow show = Host.Create("Score", g => Host.WireArray(g.GetComponent<NumberShow>(), "nums", 4), typeof(NumberShow))
            .GetComponent<NumberShow>();
        show.SetNumber(305);

        Assert.Equal(new[] { "3", "0", "5" }, show.nums.Take(3).Select(n => n.state.GetCurrent(0).animation.name));
        Assert.True(show.nums[2].renderer.enabled);
        // Showing 305 fills three of the four wired slots, so slot index 3 must be hidden.
        Assert.False(show.nums[3].renderer.enabled);
    }

    [Fact]
    public void TheMusicControllerPlaysItsThemeAndStaysSilentWhenMusicIsOff()
    {
        Fresh.Start();
        Scenes.Register();
        Host.LoadScene("InitGameCG");
        GameMusicAudioContronler music = GameObject.Find("GameCG").GetComponent<GameCGControler>().itemAudioController;

        GlobalGameDate.eoa = true;
        music.BGMusicPlay(GameMusicAudioContronler.mBGReadyMusic);
        Assert.True(music.mBGMusic.isPlaying);
        Assert.Same(music.mBGMusicArray[GameMusicAudioContronler.mBGReadyMusic], music.mBGMusic.clip);

        // Pausing first means the next not-playing check reflects only the eoa-false call.
        music.BGMusicPause();
        GlobalGameDate.eoa = false;
        music.BGMusicPlay(GameMusicAudioContronler.mBGThemeMusic);
        Assert.False(music.mBGMusic.isPlaying);
        // The flag is static, so it is restored for later tests.
        GlobalGameDate.eoa = true;
    }
}
