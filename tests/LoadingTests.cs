/*
 * Loads the "Loading" scene on a fresh profile and steps frames until it moves on to "uiscene",
 * checking the tip shown on the first frame and the percentage label it leaves at the end.
 */
using UnityEngine;
using Xunit;

public class LoadingTests
{
    [Fact]
    public void TheLoadingScreenShowsATipCountsToAHundredAndLoadsTheUIScene()
    {
        Fresh.Start();
        Scenes.Register();
        bool uiscene = false;
        // The callback flips the flag the moment "uiscene" is loaded, which ends the frame loop
        // below.
        Host.RegisterScene("uiscene", () => uiscene = true);
        Host.LoadScene("Loading");
        Loading loading = GameObject.Find("Loading").GetComponent<Loading>();
        Host.Step();
        Assert.StartsWith("小提示：", loading.LoadingMent.text);

        // At most 600 frames are given; the loop stops early once the UI scene has loaded.
        for (int i = 0; i < 600 && !uiscene; i++) Host.Step();

        Assert.True(uiscene);
        Assert.Equal("uiscene", Host.SceneName);
        // The percentage label reads 100% after the switch, so counting finishes before the scene
        // loads.
        Assert.Equal("Loading 100%", loading.LoadingPercentageNumber.text);
    }
}
