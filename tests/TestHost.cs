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

    // The game's data files (tsume problems, lesson records), copied from the repository's Assets.
    public static void CopyData([System.Runtime.CompilerServices.CallerFilePath] string source = "")
    {
        DirectoryInfo d = new DirectoryInfo(Path.GetDirectoryName(source));
        while (!Directory.Exists(Path.Combine(d.FullName, "Assets/StreamingAssets")))
        {
            d = d.Parent;
        }
        string src = Path.Combine(d.FullName, "Assets/StreamingAssets");
        foreach (string f in Directory.GetFiles(src, "*", SearchOption.AllDirectories))
        {
            string dst = EngineHost.DataPath + "/StreamingAssets" + f.Substring(src.Length);
            Directory.CreateDirectory(Path.GetDirectoryName(dst));
            File.Copy(f, dst);
        }
    }
}
