// Stand-in for the game engine's scene manager: scene changes become a request to the player.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal string m_name;
        public string name { get { return m_name ?? ""; } }
    }

    public class SceneManager
    {
        internal static string active = "";

        public static Scene GetActiveScene() { return new Scene { m_name = active }; }

        /// <summary>
        /// No scene is loaded, unlike Unity; the name is only recorded as a request.
        /// </summary>
        public static void LoadScene(string sceneName) { Request(sceneName); }
        public static void LoadScene(int sceneBuildIndex) { Request(sceneBuildIndex.ToString()); }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation { sceneName = sceneName };
            EngineHost.operations.Add(op);
            return op;
        }

        internal static void Request(string sceneName)
        {
            active = sceneName;
            EngineHost.RequestedScene = sceneName;
            EngineHost.Log.WriteLine("scene requested: " + sceneName);
        }
    }
}
