/*
 * Plays the first scene and checks, through the log's order of lines, that the two logos and the
 * loading panel come before the engine is built, which comes before the request for the Main
 * scene.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void FirstSceneShowsLogosLoadsEngineAndAsksForMain()
    {
        StringWriter log = TestHost.Reset();
        Player.LoadFirstScene();

        Assert.Equal("Main", Player.Run(60f));
        string text = log.ToString();
        int logo = text.IndexOf("show logoPanelObj");
        int logo2 = text.IndexOf("show logo2PanelObj");
        int loading = text.IndexOf("show loadingPanelObj");
        int engine = text.IndexOf("engine: constructed");
        Assert.True(logo >= 0 && logo < logo2 && logo2 < loading && loading < engine, text);
        Assert.True(engine < text.IndexOf("scene requested: Main"), text);
        // Player.Run advances game time, so the whole start must take at least 6.5 seconds of it.
        Assert.True(Time.time >= 6.5f);
        Assert.Equal(1, PlayerPrefs.GetInt("FirstStart"));
        Assert.True(EngineHost.Exceptions == 0, text);
    }
}
