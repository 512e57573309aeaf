/*
 * Runs the startup scene. It refuses to continue if another copy is running, shows two logo panels
 * in turn, then loads the game engine's data files on a worker thread while a spinner turns, and
 * finally switches to the Main scene. Start, ShowLogo2Panel and ShowLoadingPanel chain each stage
 * after a fixed wait. m_nLockEngineLoadThreadStatus, accessed through Interlocked, tells the main
 * thread when the worker has finished. Win32 calls find the game window by its caption so it can
 * be maximized on first launch.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Threading;
using System.Collections;
using System.Diagnostics;

using GameExtern;

public class SceneLoad : MonoBehaviour
{
    #region variables
    public GameObject logoPanelObj;
    public GameObject loadingPanelObj;
    public Transform rotateRoot;

    public GameObject logo2PanelObj;

    private float lastRotateTime;
    private float timeInterval = 0.1f;

    public Thread m_EngineLoadThread;
    /// <summary>
    /// Holds 1 while the engine thread runs and 0 otherwise. It is read and written only through
    /// Interlocked because two threads share it.
    /// </summary>
    private long m_nLockEngineLoadThreadStatus;
    /// <summary>
    /// Captured on the main thread in Awake, so EngineLoadFunc can build paths on the worker thread
    /// without calling Application.dataPath.
    /// </summary>
    private string m_strAppPath;
    private String WINDOW_NAME;
    #endregion

    #region Win API
    const int GWL_STYLE = -16;          //ウィンドウのスタイルを変更するときに指定する定数
    const int WS_BORDER = 0x00800000;   //境界線がある
    const int WS_CAPTION = 0x00C00000;  //境界線またはタイトルバーを持つ
    const int WS_SYSMENU = 0x00080000;  //システムメニュー
    const int WS_MINIMIZEBOX = 0x00020000; // 最小化ボタン
    const int WS_MAXIMIZEBOX = 0x00010000; // 最大化ボタンx
    const int SWP_SHOWWINDOW = 0x40;
    const int SW_MAXIMIZE = 3;

    [DllImport("user32.dll", EntryPoint = "FindWindow", CharSet = CharSet.Unicode, SetLastError = true)]
    static extern IntPtr FindWindowByCaption(IntPtr ZeroOnly, string lpWindowName);
    [DllImport("user32.dll", EntryPoint = "FindWindow")]
    public static extern IntPtr FindWindow(String className, String windowName);
    [DllImport("user32.dll")]
    private static extern bool ShowWindowAsync(IntPtr hWnd, int nCmdShow);
    [DllImport("USER32.DLL")]
    public static extern int SetWindowLong(
                IntPtr hWnd, // ウィンドウハンドル
                int nIndex, // 設定する値のオフセット。
                int dwNewLong // 指定したオフセットに設定
            );
    [DllImport("user32.dll")]
    private static extern bool DrawMenuBar(IntPtr hWnd);
    [DllImport("user32.dll")]
    public static extern IntPtr SetWindowPos(
          IntPtr hWnd,            // handle to window
          int hWndInsertAfter,    // placement-order handle
          int x,                  // horizontal position
          int Y,                  // vertical position
          int cx,                 // width
          int cy,                 // height
          int wFlags              // window-positioning flags
        );
    [DllImport("user32.dll")]
    public static extern bool ShowWindow(
        IntPtr hwnd,        // handle to window
        int nCmdShow    // show state
        );
    [DllImport("user32.dll")]
    internal static extern int GetWindowLong(IntPtr hwnd, int index);   // ウィンドウのスタイルを取得

    [DllImport("user32.dll", SetLastError = true)]
    static extern int MessageBox(IntPtr hwnd, String lpText, String lpCaption, uint uType);

    #endregion

    #region init
    void Awake()
    {
        m_nLockEngineLoadThreadStatus = 0L;
        m_strAppPath = Application.dataPath;
        WINDOW_NAME = "香川愛生とふたりで将棋";

        // GetInt returns 0 when the key is absent, so only the first launch maximizes the window.
        // The flag is stored before the window lookup, so a failed lookup is not retried.
        int firstStart = PlayerPrefs.GetInt("FirstStart");
        if (firstStart == 0)
        {
            PlayerPrefs.SetInt("FirstStart", 1);

            IntPtr wHnd = FindWindowByCaption(IntPtr.Zero, WINDOW_NAME);
            if (!wHnd.Equals(IntPtr.Zero))
            {
                ShowWindowAsync(wHnd, SW_MAXIMIZE);
            }
        }
    }

    IEnumerator Start()
    {
        if (!IsGameDoubleLaunch())
        {
            yield return new WaitForSeconds(1.0f);

            logoPanelObj.SetActive(true);
            logo2PanelObj.SetActive(false);

            StartCoroutine(ShowLogo2Panel(2.0f));
        }
        else
        {
            yield return new WaitForSeconds(2.0f);
            Application.Quit();
        }
    }

    /// <summary>
    /// Counts processes that share this process's name. GetUpperBound(0) &gt; 0 means there are at
    /// least two, including this one, and the user is shown a message before Start quits.
    /// </summary>
    bool IsGameDoubleLaunch()
    {
        string processName;
        using (Process currentProcess = Process.GetCurrentProcess())
        {
            processName = currentProcess.ProcessName;
        }
        Process[] processes = Process.GetProcessesByName(processName);
        foreach (Process process in processes)
        {
            // Disposing releases each process handle; the array length checked below is
            // unaffected.
            process.Dispose();
        }
        if (processes.GetUpperBound(0) > 0)
        {
            SceneMessage.OnShowWindow("同じアプリがすでに起動しています。");
            return true;
        }
        return false;
    }

    IEnumerator ShowLogo2Panel(float time)
    {
        yield return new WaitForSeconds(time);

        logoPanelObj.SetActive(false);
        logo2PanelObj.SetActive(true);

        StartCoroutine(ShowLoadingPanel(3.5f));
    }

    IEnumerator ShowLoadingPanel(float time)
    {
        yield return new WaitForSeconds(time);

        logo2PanelObj.SetActive(false);
        loadingPanelObj.SetActive(true);

        // thread start
        m_EngineLoadThread = new Thread(new ThreadStart(EngineLoadFunc));
        // The flag is set before the thread starts, so the polling loop below cannot see 0 before
        // the worker has run.
        Interlocked.Exchange(ref m_nLockEngineLoadThreadStatus, 1L);
        m_EngineLoadThread.Start();

        // load and wait for generated finished
        while (Interlocked.Read(ref m_nLockEngineLoadThreadStatus) != 0L)
        {
            yield return null;
        }

        // aysnc load next scene and wait until load finished
        AsyncOperation AO = SceneManager.LoadSceneAsync("Main");
        AO.allowSceneActivation = false;
        // With allowSceneActivation false, Unity holds progress at 0.9, so this loop waits until
        // the scene has loaded but is not yet active.
        while (AO.progress < 0.9f)
        {
            yield return null;
        }

        AO.allowSceneActivation = true;
    }

    void FixedUpdate()
    {
        // Turns the spinner 22.5 degrees once every 0.1 s, completing a full turn in 16 steps.
        if (Time.time - lastRotateTime > timeInterval)
        {
            lastRotateTime = Time.time;
            rotateRoot.localEulerAngles -= new Vector3(0f, 0f, 22.5f);
        }
    }

    /// <summary>
    /// Runs on the worker thread. It builds the engine, reads its data files, and then clears the
    /// status flag so the loader coroutine can proceed.
    /// </summary>
    public void EngineLoadFunc()
    {
        ShogiDXLib.DoConstructEngine();
        ShogiDXLib.DoSS_ReadJongJokFile(GetConvertedPath(@"data/joseki/jyoseki8_0_2.dat"));
        // GetConvertedPath returns null for an empty path, so this call receives null.
        ShogiDXLib.DoSS_ReadJongJokFile_Dojo(GetConvertedPath(@""));
        ShogiDXLib.DoSS_ReadPatternFile(GetConvertedPath(@"data/pattern/ProPattern.kcj"));
        ShogiDXLib.DoSS_ReadHalfPatternFile(GetConvertedPath(@"data/pattern/HalfPattern.kcj"));
        ShogiDXLib.DoReadOtiJongsok(GetConvertedPath(@"data/pattern/oti.kcj"));
        Interlocked.Exchange(ref m_nLockEngineLoadThreadStatus, 0L);
    }

    /// <summary>
    /// Encodes the full path under StreamingAssets/Contents in code page 932 (Shift-JIS) as bytes
    /// for the native library; an empty path returns null.
    /// </summary>
    byte[] GetConvertedPath(string path)
    {
        Encoding sjis = Encoding.GetEncoding(932); //日本語の場合は932
        if (path.Equals(string.Empty))
        {
            return null;
        }

        return sjis.GetBytes(m_strAppPath + "/StreamingAssets/Contents/" + path);
    }
    #endregion

    #region window func
    /// <summary>
    /// Clears only the WS_MAXIMIZEBOX bit of the window style, then redraws the menu bar.
    /// </summary>
    private void HideMinimizeAndMaximizeButtons()
    {
        IntPtr wHnd = FindWindowByCaption(IntPtr.Zero, WINDOW_NAME);
        int HideFlags = GetWindowLong(wHnd, GWL_STYLE);
        HideFlags = HideFlags & ~WS_MAXIMIZEBOX;
        SetWindowLong(wHnd, GWL_STYLE, HideFlags);
        DrawMenuBar(wHnd);
    }

    // タスクバー最大化
    void MaximizeWindow()
    {
        IntPtr wHnd = FindWindowByCaption(IntPtr.Zero, WINDOW_NAME);
        ShowWindow(wHnd, SW_MAXIMIZE);
    }
    #endregion
}
