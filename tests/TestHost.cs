using System.IO;
using UnityEngine;

// Gives each test a fresh engine stand-in, with its data folder in a temporary directory.
public static class TestHost
{
    public static StringWriter Reset()
    {
        EngineHost.Reset();
        string dir = Path.Combine(Path.GetTempPath(), "shogi-test-" + Path.GetRandomFileName());
        Directory.CreateDirectory(dir);
        EngineHost.DataPath = dir;
        StringWriter log = new StringWriter();
        EngineHost.Log = log;
        return log;
    }
}
