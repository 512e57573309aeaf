// Stands in for the NGUI-style UI kit's widgets, panel, grid, bars, event listener and NGUITools:
// plain components that keep what the game sets; no rendering. A label's new text goes to EngineHost.Log.
using System.Collections.Generic;
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    public abstract float alpha { get; set; }
}

public class UIWidget : UIRect
{
    Color mColor = Color.white;
    int mWidth = 100;

    public Color color
    {
        get { return mColor; }
        set { mColor = value; }
    }

    public override float alpha
    {
        get { return mColor.a; }
        set { mColor.a = value; }
    }

    public int width
    {
        get { return mWidth; }
        set { mWidth = value; }
    }
}

public class UITexture : UIWidget
{
    Texture mTexture;

    public Texture mainTexture
    {
        get { return mTexture; }
        set { mTexture = value; }
    }
}

public class UISprite : UIWidget
{
}

public class UILabel : UIWidget
{
    string mText = "";

    public string text
    {
        get { return mText; }
        set
        {
            // NUL characters draw nothing, as on screen.
            if (value != mText && !string.IsNullOrEmpty(value) && value.Trim('\0').Length > 0)
            {
                EngineHost.Log.WriteLine("label " + gameObject.name + ": " + value.Replace("\0", ""));
            }
            mText = value;
        }
    }
}

public class UIPanel : UIRect
{
    float mAlpha = 1f;
    int mDepth;

    public override float alpha
    {
        get { return mAlpha; }
        set { mAlpha = Mathf.Clamp01(value); }
    }

    public int depth
    {
        get { return mDepth; }
        set { mDepth = value; }
    }
}

// Lays its active children out in one column, cellHeight apart, in name order.
public class UIGrid : MonoBehaviour
{
    public float cellHeight = 200f;

    public void Reposition()
    {
        List<Transform> list = new List<Transform>();
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform t = transform.GetChild(i);
            if (t.gameObject.activeSelf)
            {
                list.Add(t);
            }
        }
        // This stub always builds one column, in ordinal name order. NGUI's grid lays out
        // horizontally by default and keeps the children's own order unless a sorting mode is set.
        list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
        for (int i = 0; i < list.Count; i++)
        {
            list[i].localPosition = new Vector3(0f, -i * cellHeight, list[i].localPosition.z);
        }
    }
}

public class UIScrollBar : MonoBehaviour
{
    float mValue = 1f;

    public float value
    {
        get { return mValue; }
        set { mValue = Mathf.Clamp01(value); }
    }
}

public class UIEventListener : MonoBehaviour
{
    public delegate void BoolDelegate(GameObject go, bool state);

    public BoolDelegate onPress;

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null)
        {
            listener = go.AddComponent<UIEventListener>();
        }
        return listener;
    }
}

public static class NGUITools
{
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        // The copy keeps the prefab's local position, rotation and scale under the parent. NGUI's
        // AddChild resets them to zero, identity and one.
        GameObject go = Object.Instantiate(prefab, parent.transform);
        go.layer = parent.layer;
        return go;
    }

    public static Camera FindCameraForLayer(int layer)
    {
        foreach (Camera cam in Camera.allCameras)
        {
            if ((cam.cullingMask & (1 << layer)) != 0)
            {
                return cam;
            }
        }
        return Camera.main;
    }
}

// Shows its frames one after another on the UITexture beside it while mActive is set.
public class UITextureAnimation : MonoBehaviour
{
    public Texture[] frames = new Texture[0];
    public float framesPerSecond = 30f;
    public bool loop = true;
    public bool mActive = true;
    float mTime;
    int mIndex;

    protected void Update()
    {
        if (!mActive || frames.Length == 0 || framesPerSecond <= 0f)
        {
            return;
        }
        mTime += Time.deltaTime;
        float step = 1f / framesPerSecond;
        while (mTime >= step && mActive)
        {
            mTime -= step;
            mIndex++;
            if (mIndex >= frames.Length)
            {
                mIndex = loop ? 0 : frames.Length - 1;
                mActive = loop;
            }
        }
        GetComponent<UITexture>().mainTexture = frames[mIndex];
    }
}
