// Stand-in for the engine's player: the program that loads the game's scenes and runs the frame loop on game
// time, as the engine's player would. Scenes are not written: it builds a scene's root objects with the game's
// classes that the scene holds, and the engine stand-in answers the blank objects the code looks up.
using System;
using System.Diagnostics;
using System.Threading;
using UnityEngine;

public static class Player
{
    public const float FrameTime = 0.02f;

    // The first scene: SceneLoad and SceneMessage, with the blank objects that their inspector fields name.
    public static void LoadFirstScene()
    {
        EngineHost.BeginScene();
        GameObject root = new GameObject("SceneLoad");
        root.AddComponent<UIPanel>();
        SceneLoad load = root.AddComponent<SceneLoad>();
        SceneMessage message = root.AddComponent<SceneMessage>();
        EngineHost.FillPlaceholders(load);
        EngineHost.FillPlaceholders(message);
        bool log = EngineHost.LogActivation;
        EngineHost.LogActivation = false;
        load.logoPanelObj.SetActive(false);
        load.logo2PanelObj.SetActive(false);
        load.loadingPanelObj.SetActive(false);
        EngineHost.LogActivation = log;
        EngineHost.EndScene();
    }

    // Runs frames until the game asks for another scene or quits, or until maxSeconds of real time have passed.
    // Paced, a frame takes its real time, as in the engine; else frames run as fast as they can.
    public static string Run(float maxSeconds, bool paced = false)
    {
        Stopwatch clock = Stopwatch.StartNew();
        while (EngineHost.RequestedScene == null && !EngineHost.QuitRequested && clock.Elapsed.TotalSeconds < maxSeconds)
        {
            EngineHost.Frame(FrameTime);
            if (paced)
            {
                Thread.Sleep(Math.Max(0, (int)(Time.time * 1000 - clock.ElapsedMilliseconds)));
            }
        }
        return EngineHost.RequestedScene;
    }

    static int Main(string[] args)
    {
        LoadFirstScene();
        string next = Run(60f, true);
        if (next == null)
        {
            EngineHost.Log.WriteLine(EngineHost.QuitRequested ? "quit" : "no scene requested");
            return EngineHost.QuitRequested ? 0 : 1;
        }
        EngineHost.Log.WriteLine("next scene: " + next);
        return 0;
    }
}
