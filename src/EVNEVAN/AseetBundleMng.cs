/*
 * Loads the interface asset bundle once per run, then spawns the screen that belongs to the active
 * scene. On the first Start, a static AssetBundleLoader fetches the bundle from a folder next to
 * the data path, the static flag is set, and scene index 1 is loaded. Later Starts find the flag
 * already set, so after one frame they instantiate the prefab mapped to the current scene name.
 * Both paths end by raising the static loaded event. The loader releases any earlier bundle before
 * fetching and returns typed assets from it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace EVNEVAN
{
    /// <summary>
    /// 資產管理類
    /// </summary>
    public class AseetBundleMng : MonoBehaviour
    {
        /// <summary>
        /// Static, so a listener subscribes once and is called at the end of every Start, both on
        /// the first load and on each later spawn.
        /// </summary>
        static public UnityAction event_ResourceLoaded = null;

        /// <summary>
        /// 資產是否載入
        /// </summary>
        static bool isLoaded = false;
        /// <summary>
        /// 畫面模塊
        /// </summary>
        public static AssetBundleLoader gui;
        /// <summary>
        /// 資產路徑
        /// </summary>
        string ResourcesPath
        {
            get { return "file://" + Application.dataPath + "/../AssetsBundle/WebPlayer/"; }
        }
        /// <summary>
        /// 啟動
        /// </summary>
        /// <returns></returns>
        IEnumerator Start()
        {
            // Maps scene names to the prefab name inside the bundle; scenes not listed here get no
            // screen spawned.
            Dictionary<string,string> assets = new Dictionary<string, string>();
            assets.Add("Poker_Login","Canvas_Login");
            assets.Add("Poker_Lobby","Canvas_Lobby");
            assets.Add("Poker_Game", "GameMainCamera");

            if (isLoaded)
            {
                yield return null;
                string currentScenename = SceneManager.GetActiveScene().name;
                foreach(string key in assets.Keys)
                {
                    if (key == currentScenename && gui.assetBundle != null)
                    {
                        Instantiate(gui.assetBundle.LoadAsset(assets[key], typeof(GameObject)));
                    }
                }
            }
            else
            {
                /*載入資產*/
                //載入GUI
                gui = new AssetBundleLoader();
                // Start resumes only once LoadBundle has finished, so the flag below is set after
                // the bundle request completes.
                yield return StartCoroutine(gui.LoadBundle(ResourcesPath + "GUI.u3d"));

                // Being static, the flag survives the scene change, so a manager's Start in the
                // next scene, if there is one, takes the spawn branch instead of loading again.
                isLoaded = true;

                /*指定場景*/
                UnityEngine.SceneManagement.SceneManager.LoadScene(1);
            }

            /*執行資產加載完成事件*/
            if (event_ResourceLoaded != null) event_ResourceLoaded();
        }
        void Awake()
        {

        }
    }

    /// <summary>
    /// 資產加載器
    /// </summary>
    public class AssetBundleLoader
    {
        public AssetBundle assetBundle;
        /// <summary>
        /// 加載資產包
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public IEnumerator LoadBundle(string url)
        {
            // Drops any bundle held from an earlier call; Unload(false) keeps objects already
            // loaded from it.
            Unload();
            WWW download = new WWW(url);
            yield return download;
            // On error the field stays null, since Unload cleared it, and the error is logged
            // rather than thrown.
            if (download.error != null)
            {
                Debug.LogError(url + "====>" + download.error);
                download.Dispose();
                yield break;
            }
            this.assetBundle = download.assetBundle;
            download.Dispose();
            download = null;
        }
        /// <summary>
        /// 加載Assets
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="assetName"></param>
        /// <returns></returns>
        public T GetAsset<T>(string assetName) where T : UnityEngine.Object
        {
            // Returns null when no bundle is held; a null or empty name returns the bundle's main
            // asset, otherwise the named asset cast to T.
            if (this.assetBundle == null) return null;

            if(string.IsNullOrEmpty(assetName))
                return (T)this.assetBundle.mainAsset;
            else
                return (T)this.assetBundle.LoadAsset(assetName, typeof(T)); 
        }

        public void Unload()
        {
            if (this.assetBundle == null) return;
            this.assetBundle.Unload(false);
            this.assetBundle = null;
        }
    }

}
