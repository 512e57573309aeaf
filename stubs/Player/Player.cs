// Stand-in for the engine's player: the program that loads the game's scenes and runs the frame loop on game
// time, as the engine's player would. Scenes are not written: it builds a scene's root objects with the game's
// classes that the scene holds, and the engine stand-in answers the blank objects the code looks up.
// API (used by tests): LoadFirstScene(), LoadMainScene() (MainScene.cs), Run(maxSeconds) until a scene is asked
// for, Boot() (the first scene, which loads the shogi engine, then "Main"), Play(line) for one input line
// ("Return", "RightArrow RightArrow Return", "wait 2", "quit"), Wait(seconds) of game time.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using UnityEngine;

// Keeps the printed log readable: a label whose text grows a little every few frames (a typewriter) is printed
// once, when it stops growing; other lines pass at once.
sealed class TypewriterLog : TextWriter
{
    readonly TextWriter m_out;
    string m_held, m_label;
    int m_frame;
    float m_time;

    public TypewriterLog(TextWriter output) { m_out = output; }

    public override Encoding Encoding { get { return m_out.Encoding; } }

    public override void Write(char value) { m_out.Write(value); }

    public override void WriteLine(string line)
    {
        int colon = line.IndexOf(": ", StringComparison.Ordinal);
        if (!line.StartsWith("label ", StringComparison.Ordinal) || colon < 0)
        {
            m_out.WriteLine(line);
            return;
        }
        string label = line.Substring(0, colon);
        if (m_held != null && !(label == m_label && Time.frameCount != m_frame && line.StartsWith(m_held, StringComparison.Ordinal)))
        {
            m_out.WriteLine(m_held);
        }
        m_held = line;
        m_label = label;
        m_frame = Time.frameCount;
        m_time = Time.time;
    }

    public void Tick()
    {
        if (Time.time - m_time > 0.5f)
        {
            Flush();
        }
    }

    public override void Flush()
    {
        if (m_held != null)
        {
            m_out.WriteLine(m_held);
            m_held = null;
        }
        m_out.Flush();
    }
}

public static partial class Player
{
    public const float FrameTime = 0.02f;
    public const float SettleTime = 0.5f;

    static bool s_paced;
    static TypewriterLog s_log;
    static Stopwatch s_clock = Stopwatch.StartNew();
    static double s_start;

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
        s_paced = paced;
        s_clock.Restart();
        s_start = Time.time;
        while (EngineHost.RequestedScene == null && !EngineHost.QuitRequested && s_clock.Elapsed.TotalSeconds < maxSeconds)
        {
            Frame();
        }
        return EngineHost.RequestedScene;
    }

    static void Frame()
    {
        EngineHost.Frame(FrameTime);
        if (s_log != null)
        {
            s_log.Tick();
        }
        if (s_paced)
        {
            Thread.Sleep(Math.Max(0, (int)((Time.time - s_start) * 1000 - s_clock.ElapsedMilliseconds)));
        }
    }

    // Runs frames for the given game time, or until the game quits.
    public static void Wait(float seconds)
    {
        for (float end = Time.time + seconds - FrameTime / 2; Time.time < end && !EngineHost.QuitRequested; )
        {
            Frame();
        }
    }

    // One line of input: key names (each pressed on a frame and released on the next), "wait N" (seconds),
    // "quit" (the window's close button) or nothing; then the game is given SettleTime to answer.
    public static void Play(string line)
    {
        string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        float seconds;
        if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out seconds))
        {
            Wait(seconds);
            return;
        }
        foreach (string word in words)
        {
            KeyCode key;
            if (word == "quit")
            {
                Application.Quit();
            }
            else if (Enum.TryParse(word, false, out key))
            {
                EngineHost.FeedKeys(key);
                Frame();
                Frame();
            }
            else
            {
                EngineHost.Log.WriteLine("unknown key: " + word);
            }
        }
        Wait(words.Length == 0 ? 1f : SettleTime);
    }

    // Closes the first scene, as loading another scene does.
    static void UnloadScene()
    {
        foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
        {
            if (t.parent == null)
            {
                UnityEngine.Object.Destroy(t.gameObject);
            }
        }
        EngineHost.RequestedScene = null;
        EngineHost.Frame(0f);
    }

    // Starts as the program does: the first scene until it asks for "Main", then "Main". False if it never asks.
    public static bool Boot(bool paced = false)
    {
        LoadFirstScene();
        if (Run(60f, paced) != "Main")
        {
            return false;
        }
        UnloadScene();
        LoadMainScene();
        return true;
    }

    static int Main(string[] args)
    {
        if (!Boot(true))
        {
            EngineHost.Log.WriteLine(EngineHost.QuitRequested ? "quit" : "no scene requested");
            return EngineHost.QuitRequested ? 0 : 1;
        }
        BlockingCollection<string> lines = new BlockingCollection<string>();
        Thread reader = new Thread(() =>
        {
            for (string l; (l = Console.In.ReadLine()) != null; )
            {
                lines.Add(l);
            }
            lines.CompleteAdding();
        });
        reader.IsBackground = true;
        reader.Start();
        EngineHost.Log = s_log = new TypewriterLog(Console.Out);
        s_clock.Restart();
        s_start = Time.time;
        while (!EngineHost.QuitRequested)
        {
            string line;
            if (lines.TryTake(out line))
            {
                Play(line);
            }
            else if (lines.IsCompleted)
            {
                Wait(1f);
                break;
            }
            else
            {
                Frame();
            }
        }
        EngineHost.Log.Flush();
        EngineHost.Log.WriteLine(EngineHost.QuitRequested ? "quit" : "end of input");
        return 0;
    }
}
