using System.IO;
using UnityEngine;
using Xunit;

// Each window's job, reached from the title through the player's own scene loading and typed keys.
public class WindowTests
{
    static StringWriter Start()
    {
        StringWriter log = TestHost.Reset();
        Player.LoadMainScene();
        Player.Wait(2f);
        return log;
    }

    static void Keys(params string[] lines)
    {
        foreach (string line in lines)
        {
            Player.Play(line);
        }
    }

    static void NoException(StringWriter log)
    {
        Assert.True(EngineHost.Exceptions == 0, log.ToString());
    }

    [Fact]
    public void TitleNewGameMakesPlayDataAndOpensMainMenu()
    {
        StringWriter log = Start();
        Keys("Return", "wait 1", "Return", "wait 1");
        string text = log.ToString();
        Assert.Contains("label msgText: セーブが完了しました。", text);
        Assert.True(text.IndexOf("show MainMenuPanel") > text.IndexOf("セーブが完了しました"), text);
        Assert.True(ShogiWndMgr.Instance.mainMenuObj.activeSelf);
        NoException(log);
    }
}
