// Stand-in for the game engine's assets and simple components: textures, sprites, asset bundles, WWW,
// AnimationCurve, Camera, CanvasGroup, colliders.
using System;
using System.IO;

namespace UnityEngine
{
    public class Texture : Object
    {
        public int width { get; set; }
        public int height { get; set; }
    }

    public sealed class Texture2D : Texture
    {
    }

    public sealed class Sprite : Object { }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)Activator.CreateInstance(typeof(T), true); }
    }

    public sealed class AssetBundle : Object
    {
        public Object mainAsset { get { return Resources.Blank(name, typeof(GameObject)); } }
        public Object LoadAsset(string name, Type type) { return Resources.Blank(name, type); }
        /// <summary>
        /// The argument is ignored and only the bundle is marked destroyed; in Unity, Unload(true)
        /// also destroys the assets loaded from the bundle.
        /// </summary>
        public void Unload(bool unloadAllLoadedObjects) { destroyed = true; }
    }

    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly string m_url;

        public WWW(string url)
        {
            m_url = url;
            string file = url.StartsWith("file://", StringComparison.Ordinal) ? url.Substring(7) : url;
            if (!File.Exists(file)) error = "Couldn't open file " + file;
        }

        public override bool keepWaiting { get { return false; } }
        public string error { get; private set; }
        public AssetBundle assetBundle { get { return error == null ? new AssetBundle { name = Path.GetFileName(m_url) } : null; } }
        public void Dispose() { }
    }

    // The curve an inspector field would hold; scenes are not written, so it has no keys, and a curve without
    // keys evaluates to 0.
    public sealed class AnimationCurve
    {
        public float Evaluate(float time) { return 0f; }
    }

    public sealed class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public bool orthographic = true;
        public Rect rect = new Rect(0f, 0f, 1f, 1f);
        public float depth;
        public int cullingMask = -1;

        /// <summary>
        /// When no active MainCamera is found, this stub creates a new tagged camera object; Unity
        /// returns null instead.
        /// </summary>
        public static Camera main
        {
            get
            {
                foreach (Camera c in EngineHost.LiveComponents(typeof(Camera)))
                    if (c.m_enabled && c.gameObject.tag == "MainCamera") return c;
                var go = new GameObject("Main Camera");
                go.tag = "MainCamera";
                return go.AddComponent<Camera>();
            }
        }

        public static Camera[] allCameras
        {
            get
            {
                var list = new System.Collections.Generic.List<Camera>();
                foreach (Camera c in EngineHost.LiveComponents(typeof(Camera))) if (c.m_enabled) list.Add(c);
                return list.ToArray();
            }
        }

        /// <summary>
        /// Rect, rotation and the orthographic flag are ignored, and z is returned unchanged,
        /// unlike Unity's projection.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float half = Screen.height / 2f, k = orthographicSize / half;
            var p = transform.position;
            return new Vector3(p.x + (position.x - Screen.width / 2f) * k, p.y + (position.y - half) * k, position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            float half = Screen.height / 2f, k = half / orthographicSize;
            var p = transform.position;
            return new Vector3(Screen.width / 2f + (position.x - p.x) * k, half + (position.y - p.y) * k, position.z - p.z);
        }
    }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool interactable = true;
        public bool blocksRaycasts = true;
    }

    public sealed class BoxCollider : Component
    {
        public bool enabled = true;
    }
}
