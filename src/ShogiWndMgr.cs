/*
 * Switches between the game's screens and manages the desktop player window. A screen asks for a
 * change through SwitchWindow, which hands a task number and the next window id to the Loading
 * object. ShowNextWindow records a window id and activates and shows the matching panel; the
 * in-game screen picks its layout from Loading's task id or SelOppTab's selection. EnableKey
 * forwards input locks to the current screen, FixedUpdate keeps the player window at least
 * 800x450, and a quit request is cancelled and turned into a confirmation message answered through
 * OnClick_MessageControl.
 */
using System.Runtime.InteropServices;
using System.Collections;
using UnityEngine;

public class ShogiWndMgr : MonoBehaviour, MessageControlEvent
{
    /// <summary>
    /// Values count up from 0 in order, for example MAINMENU=3, CREDIT=15, GAME=19 and LOAD=22.
    /// Callers pass these as plain ints that ShowNextWindow casts back, so reordering the members
    /// changes which screen a number opens.
    /// </summary>
    public enum APP_WND_ID
    {
        APP_WND_LOADER = 0,
        APP_WND_LOGO,
        APP_WND_TITLE,
        APP_WND_MAINMENU,
        APP_WND_GAMEMENU,
        APP_WND_GAMEMENU3,
        APP_WND_DOJO,
        APP_WND_RSET,
        APP_WND_RMAIN,
        APP_WND_SETTINGS,
        APP_WND_VIDEOPLAY,
        APP_WND_QUIZ,
        APP_WND_TSET,
        APP_WND_TMAIN,
        APP_WND_PAIR,
        APP_WND_CREDIT,
        APP_WND_HELP,
        APP_WND_CLKSET,
        APP_WND_CLKMAIN,
        APP_WND_GAME,
        APP_WND_TEST,
        APP_WND_SAVE,
        APP_WND_LOAD
    }

    // SwitchWindow(タスク, ウィンドウ) に渡す番号
    public enum Win_Index
    {
        WND_REGULATION_BATTLE = 0,                  // タスク：対局
        WND_TYOZYO = 1,                             // タスク：戻る
        WND_PLAYER_SELECT = 9,                      // タスク：ペアの会話（Event_Root）
        /// <summary>
        /// Equals APP_WND_GAME, which is 19.
        /// </summary>
        WND_GAMETOP = (int)APP_WND_ID.APP_WND_GAME
    }

    public enum SHOGI_WND
    {
        SHOGI_WND_MENU = 1                          // タスク：戻る
    }

    public static class WINDOW
    {
        public const int WND_PLAYER_INFO = 4;       // タスク：中断した対局の再開
    }

    public enum ANIM
    {
        /// <summary>
        /// Also 19, the value of APP_WND_GAME.
        /// </summary>
        WSD_ANIM_OUT_CENTER_2 = (int)APP_WND_ID.APP_WND_GAME
    }

    /// <summary>
    /// Set in Awake and used as the exact caption FindWindow must match in MaximizeWindow.
    /// </summary>
    private string WINDOW_NAME;
    /// <summary>
    /// Standard Win32 values: GWL_STYLE selects the style word for Get/SetWindowLong, the WS_
    /// constants are style bits, and SW_MAXIMIZE (3) is a ShowWindow command.
    /// </summary>
    private const int GWL_STYLE = -16;
    private const int WS_BORDER = 0x00800000;
    private const int WS_CAPTION = 0x00C00000;
    private const int WS_SYSMENU = 0x00080000;
    private const int WS_MINIMIZEBOX = 0x00020000;
    private const int WS_MAXIMIZEBOX = 0x00010000;
    private const int SWP_SHOWWINDOW = 0x0040;
    private const int SW_MAXIMIZE = 3;
    /// <summary>
    /// Stays false until the player confirms quitting in message 1001; until then OnApplicationQuit
    /// cancels each quit.
    /// </summary>
    private bool allowQuitting = false;
    //current window ID
    private APP_WND_ID eCurrentWndId = APP_WND_ID.APP_WND_TITLE;

    public static ShogiWndMgr Instance = null;

    /// <summary>
    /// Set while SetResolution runs, so FixedUpdate does not start a new coroutine on every fixed
    /// step during its 0.5 s wait.
    /// </summary>
    private bool isReseting = false;

    /// <summary>
    /// Height-to-width factor for the forced resolution; Start replaces the initial 1 with 0.5625.
    /// </summary>
    private float ratio = 1f;
    private int lastWidth = UnityEngine.Screen.width;
    private int lastHeight = UnityEngine.Screen.height;

	/// <summary>
	/// Assigned in the Inspector; ShowNextWindow and EnableKey dereference these with no null
	/// checks.
	/// </summary>
	public GameObject loadingObj;
	public GameObject startObj;
	public GameObject mainMenuObj;
	public GameObject gameMenuObj;
	public GameObject dojoObj;
    public GameObject pairObj;
    public GameObject schoolObj;
    public GameObject tumeObj;
	public GameObject timeObj;
	public GameObject settingObj;
    public GameObject creditObj;
    public GameObject gameBoard;
    public GameObject videoObj;
    public GameObject quizObj;
    public GameObject helpObj;

    /// <summary>
    /// These bind to exports of the Windows user32 library, so they can be called only where that
    /// library exists.
    /// </summary>
    [DllImport("USER32.DLL")]
    public static extern int SetWindowLong(System.IntPtr hWnd, int nIndex, int dwNewLong);

    /// <summary>
    /// Binds the same FindWindow export with an IntPtr class parameter, so IntPtr.Zero can be
    /// passed to match by caption alone; Unicode marshals the caption as UTF-16.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Unicode, SetLastError = true, EntryPoint = "FindWindow")]
    private static extern System.IntPtr FindWindowByCaption(System.IntPtr ZeroOnly, string lpWindowName);

    [DllImport("user32.dll")]
    public static extern System.IntPtr FindWindow(string className, string windowName);
    
    [DllImport("user32.dll", EntryPoint = "ShowWindowAsync")]
    private static extern bool ShowWindowAsync(System.IntPtr hWnd, int nCmdShow);

    [DllImport("user32.dll")]
    private static extern bool DrawMenuBar(System.IntPtr hWnd);

    [DllImport("user32.dll")]
    public static extern System.IntPtr SetWindowPos(System.IntPtr hWnd, int hWndInsertAfter, int x, int Y, int cx, int cy, int wFlags);

    [DllImport("user32.dll")]
    public static extern bool ShowWindow(System.IntPtr hwnd, int nCmdShow);

    [DllImport("user32.dll")]
    internal static extern int GetWindowLong(System.IntPtr hwnd, int index);

    private void HideMinimizeAndMaximizeButtons()
    {

    }

    /// <summary>
    /// If no window has that caption, FindWindow returns IntPtr.Zero, and that is what is passed to
    /// ShowWindow.
    /// </summary>
    void MaximizeWindow()
    {
        System.IntPtr wndHndl = ShogiWndMgr.FindWindowByCaption(System.IntPtr.Zero, this.WINDOW_NAME);
        ShogiWndMgr.ShowWindow(wndHndl, ShogiWndMgr.SW_MAXIMIZE);
    }


    // Use this for initialization
    void Awake()
    {
        // Other scripts reach this manager through Instance, so it is set as early as possible;
        // the frame rate is capped at 60.
        Instance = this;
        Application.targetFrameRate = 60;
        WINDOW_NAME = "佐藤結衣とふたりで将棋";
    }

    void Start()
    {
        // 9/16, so an 800-wide window gets 800 * 0.5625 = 450 height, matching FixedUpdate's
        // minimum.
        ratio = 0.5625f;
    }

    public void SetCurrentWndId(APP_WND_ID eWndId)
    {
        eCurrentWndId = eWndId;
    }

    /// <summary>
    /// The target is not shown here: the loading window is activated and given the task and next
    /// window id before ShowLoadingWindow runs.
    /// </summary>
    public void SwitchWindow(int nTaskId, int nWndId)
    {
        loadingObj.SetActive(true);
        loadingObj.GetComponent<Loading>().SetTask(nTaskId);
        loadingObj.GetComponent<Loading>().SetNextWindow(nWndId);
        loadingObj.GetComponent<Loading>().ShowLoadingWindow();
    }

    public void ShowNextWindow(int nWndId)
    {
        // Recorded before the switch, even for ids with empty cases, so EnableKey targets the new
        // screen.
        eCurrentWndId = (APP_WND_ID)nWndId;
        switch (nWndId)
        {
            case (int)ShogiWndMgr.APP_WND_ID.APP_WND_LOADER:
                break;
            case (int)ShogiWndMgr.APP_WND_ID.APP_WND_LOGO:
                break;
            case (int)ShogiWndMgr.APP_WND_ID.APP_WND_TITLE:
                startObj.SetActive(true);
                startObj.GetComponent<StartPanelController>().OnShowWindow();
                break;
            case (int)ShogiWndMgr.APP_WND_ID.APP_WND_MAINMENU:
                mainMenuObj.SetActive(true);
                mainMenuObj.GetComponent<MainMenuPanelController>().OnShowWindow();
                break;
            case (int)ShogiWndMgr.APP_WND_ID.APP_WND_GAMEMENU:
                gameMenuObj.SetActive(true);
                gameMenuObj.GetComponent<GameSettingWnd>().OnShowWindow();
                break;
            case (int)ShogiWndMgr.APP_WND_ID.APP_WND_GAMEMENU3:
                break;
            case (int)ShogiWndMgr.APP_WND_ID.APP_WND_PAIR:
                // Pair, dojo, school, credit and help screens first clear tweens left from their
                // last fade-out through their static Instance, then are activated and shown.
                PairSettingWnd.Instance.DestroyBeforeAnimation();
                pairObj.SetActive(true);
                pairObj.GetComponent<PairSettingWnd>().OnShowWindow();
                break;
            case (int)ShogiWndMgr.APP_WND_ID.APP_WND_DOJO:
                DojoSettingWnd.Instance.DestroyBeforeAnimation();
                dojoObj.SetActive(true);
                dojoObj.GetComponent<DojoSettingWnd>().OnShowWindow();
                break;
            case (int)ShogiWndMgr.APP_WND_ID.APP_WND_RSET:
                break;
            case (int)ShogiWndMgr.APP_WND_ID.APP_WND_RMAIN:
                SchoolMenuWnd.Instance.DestroyBeforeAnimation();
                schoolObj.SetActive(true);
                // School, video, tume, save and load screens get OnInitWindow before OnShowWindow
                // here; the others are only given OnShowWindow.
                schoolObj.GetComponent<SchoolMenuWnd>().OnInitWindow();
                schoolObj.GetComponent<SchoolMenuWnd>().OnShowWindow();
                break;
            case (int)ShogiWndMgr.APP_WND_ID.APP_WND_CREDIT:
                CreditWnd.Instance.DestroyBeforeAnimation();
                creditObj.SetActive(true);
                creditObj.GetComponent<CreditWnd>().OnShowWindow();
                break;
            case (int)ShogiWndMgr.APP_WND_ID.APP_WND_HELP:
                HelpWnd.Instance.DestroyBeforeAnimation();
                helpObj.SetActive(true);
                helpObj.GetComponent<HelpWnd>().OnShowWindow();
                break;
            case (int)ShogiWndMgr.APP_WND_ID.APP_WND_VIDEOPLAY:
                videoObj.SetActive(true);
                videoObj.GetComponent<VideoPlay>().OnInitWindow();
                videoObj.GetComponent<VideoPlay>().OnShowWindow();
                break;
            case (int)ShogiWndMgr.APP_WND_ID.APP_WND_QUIZ:
                quizObj.SetActive(true);
                quizObj.GetComponent<QuizWnd>().OnShowWindow();
                break;
            case (int)ShogiWndMgr.APP_WND_ID.APP_WND_TSET:
                break;
            case (int)ShogiWndMgr.APP_WND_ID.APP_WND_TMAIN:
                tumeObj.SetActive(true);
                tumeObj.GetComponent<TumeWnd>().OnInitWindow();
                tumeObj.GetComponent<TumeWnd>().OnShowWindow();
                break;
            case (int)ShogiWndMgr.APP_WND_ID.APP_WND_CLKSET:
                break;
            case (int)ShogiWndMgr.APP_WND_ID.APP_WND_CLKMAIN:
                break;
            case (int)ShogiWndMgr.APP_WND_ID.APP_WND_SAVE:
                // Save and load panels are reached through their static Instance rather than
                // through an Inspector field.
                SavePanelManager.Instance.gameObject.SetActive(true);
                SavePanelManager.Instance.OnInitWindow();
                SavePanelManager.Instance.OnShowWindow();
                break;
            case (int)ShogiWndMgr.APP_WND_ID.APP_WND_LOAD:
                OpenPanelManager.Instance.gameObject.SetActive(true);
                OpenPanelManager.Instance.OnInitWindow();
                OpenPanelManager.Instance.OnShowWindow();
                break;
            case (int)ShogiWndMgr.APP_WND_ID.APP_WND_GAME:
                {
                    // Arrows are removed first, then the first matching branch wins: Loading task
                    // 7, 8 or 9 each activate a different set of roots; otherwise SelOppTab's
                    // selection decides. For example, task 8 with selection 1 takes the task-8
                    // branch and leaves the selection at 1. If nothing matches, only the arrows
                    // are removed.
                    GameRes.g_GameRes.RemoveArrow();
                    if (Loading.Instance.m_nTaskId == 7)
                    {
                        GameRes.g_GameRes.boardBG.SetActive(true);
                        GameRes.g_GameRes.board_Root.SetActive(true);
                        GameRes.g_GameRes.cr_Root.SetActive(true);
                        CR_Root.Instance.OnInitWindow();
                        CR_Root.Instance.OnShowWindow(false);
                        GameRes.g_GameRes.GetComponent<UIPanel>().alpha = 1;
                    }
                    else if(Loading.Instance.m_nTaskId == 8)
                    {
                        GameRes.g_GameRes.boardBG.SetActive(true);
                        GameRes.g_GameRes.board_Root.SetActive(true);
                        GameRes.g_GameRes.gameMes_Root.SetActive(true);
                        GameRes.g_GameRes.cpuStatus_Root.SetActive(true);
                        GameRes.g_GameRes.tr_Root.SetActive(true);
                        TR_Root.Instance.OnInitWindow();
                        TR_Root.Instance.OnShowWindow(false);
                        GameRes.g_GameRes.controlButton_Root.SetActive(true);
                        GameRes.g_GameRes.GetComponent<UIPanel>().alpha = 1;
                    }
                    else if(Loading.Instance.m_nTaskId == 9)
                    {
                        GameRes.g_GameRes.boardBG.SetActive(true);
                        GameRes.g_GameRes.board_Root.SetActive(true);
                        GameRes.g_GameRes.event_Root.SetActive(true);
                        Event_Root.Instance.OnInitWindow(true, true);
                        Event_Root.Instance.OnShowWindow(false);
                        GameRes.g_GameRes.GetComponent<UIPanel>().alpha = 1;

                    }
                    else if (SelOppTab.Instance.g_nSelOppTabButtonSelect == 0)
                    {
                        // Selection 0 runs a full engine setup: the event layer is turned off and
                        // the engine is initialised, then shown.
                        GameRes.g_GameRes.event_Root.SetActive(false);
                        Game.GameEngine.OnInitWindow();
                        Game.GameEngine.m_bFirstInited = 0;
                        Game.GameEngine.OnShowWindow(true);
                    }
                    else if (SelOppTab.Instance.g_nSelOppTabButtonSelect == 1)
                    {
                        GameRes.g_GameRes.boardBG.SetActive(true);
                        GameRes.g_GameRes.board_Root.SetActive(true);
                        GameRes.g_GameRes.playerInfo_Root.SetActive(true);
                        GameRes.g_GameRes.cpuStatus_Root.SetActive(true);
                        GameRes.g_GameRes.controlButton_Root.SetActive(true);
                        GameRes.g_GameRes.gameMes_Root.SetActive(true);
                        GameRes.g_GameRes.GetComponent<UIPanel>().alpha = 1;
                        Game.GameEngine.DifferentSettingToGameRestart();
                        // Reset so that a later entry with a task other than 7, 8 or 9 takes the
                        // selection-0 branch unless the selection is changed again.
                        SelOppTab.Instance.g_nSelOppTabButtonSelect = 0;
                    }
                    else if (SelOppTab.Instance.g_nSelOppTabButtonSelect == -1)
                    {
                        GameRes.g_GameRes.boardBG.SetActive(true);
                        GameRes.g_GameRes.board_Root.SetActive(true);
                        GameRes.g_GameRes.playerInfo_Root.SetActive(true);
                        Game.GameEngine.UpdatePlayerInfo_Name(null);
                        GameRes.g_GameRes.cpuStatus_Root.SetActive(true);
                        GameRes.g_GameRes.controlButton_Root.SetActive(true);
                        Debug.Log("Game mode on WinMgr : " + Global.g_userInfo.GetGameMode());
                        GameRes.g_GameRes.gameMes_Root.SetActive(true);
                        GameRes.g_GameRes.GetComponent<UIPanel>().alpha = 1;
                        GameRes.g_GameRes.EnableKey(true);
                        Game.GameEngine.PlayBGM_ByState(true);
                        
                    }
                }
                break;
            case (int)ShogiWndMgr.APP_WND_ID.APP_WND_TEST:
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Checked every fixed step; a window narrower than 800 or shorter than 450 starts a resize
    /// unless one is already in progress.
    /// </summary>
    void FixedUpdate()
    {
        if(!isReseting)
        {
            if (UnityEngine.Screen.width < 800 || UnityEngine.Screen.height < 450)
            {
                StartCoroutine(SetResolution());
            }
        }
    }

    IEnumerator SetResolution()
    {
        isReseting = true;
        // The size is checked again because it may have changed since FixedUpdate saw it; the
        // window is set to windowed 800 x (int)(800 * 0.5625) = 450.
        if (UnityEngine.Screen.width < 800 || UnityEngine.Screen.height < 450)
        {
            UnityEngine.Screen.SetResolution(800, (int)(800 * ratio), false);
        }
        // The flag is held for 0.5 s so the new size can apply before FixedUpdate checks again.
        yield return new WaitForSeconds(0.5f);
        isReseting = false;
        yield return null;
    }

	/// <summary>
	/// Turning children 1 and 2 off and back on re-runs their enable and disable callbacks; the
	/// object needs at least three children.
	/// </summary>
	private void UpdatePlayerInfoUI()
	{
		PlayerInfoRootControl.ME.gameObject.transform.GetChild(1).gameObject.SetActive(false);
		PlayerInfoRootControl.ME.gameObject.transform.GetChild(2).gameObject.SetActive(false);
		PlayerInfoRootControl.ME.gameObject.transform.GetChild(1).gameObject.SetActive(true);
		PlayerInfoRootControl.ME.gameObject.transform.GetChild(2).gameObject.SetActive(true);
	}

    /// <summary>
    /// Dispatches by eCurrentWndId; ids without a case, such as LOADER, LOGO, GAMEMENU3, RSET,
    /// TSET, CLKSET, CLKMAIN and TEST, are ignored. For the game screen the call goes to
    /// gameBoard's GameRes.
    /// </summary>
    private void EnableKey(bool enable)
    {
        switch (eCurrentWndId)
        {
            case APP_WND_ID.APP_WND_TITLE:
                startObj.GetComponent<StartPanelController>().EnableKey(enable);
                break;
            case APP_WND_ID.APP_WND_MAINMENU:
                mainMenuObj.GetComponent<MainMenuPanelController>().EnableKey(enable);
                break;
            case APP_WND_ID.APP_WND_GAMEMENU:
                gameMenuObj.GetComponent<GameSettingWnd>().EnableKey(enable);
                break;
            case APP_WND_ID.APP_WND_TMAIN:
                tumeObj.GetComponent<TumeWnd>().EnableKey(enable);
                break;
            case APP_WND_ID.APP_WND_DOJO:
                dojoObj.GetComponent<DojoSettingWnd>().EnableKey(enable);
                break;
            case APP_WND_ID.APP_WND_PAIR:
                pairObj.GetComponent<PairSettingWnd>().EnableKey(enable);
                break;
            case APP_WND_ID.APP_WND_RMAIN:
                schoolObj.GetComponent<SchoolMenuWnd>().EnableKey(enable);
                break;
		    case APP_WND_ID.APP_WND_SETTINGS:
			    settingObj.GetComponent<SettingWnd>().EnableKey(enable);
			    break;
            case APP_WND_ID.APP_WND_VIDEOPLAY:
                videoObj.GetComponent<VideoPlay>().EnableKey(enable);
                break;
            case APP_WND_ID.APP_WND_QUIZ:
                quizObj.GetComponent<QuizWnd>().EnableKey(enable);
                break;
            case APP_WND_ID.APP_WND_GAME:
                gameBoard.GetComponent<GameRes>().EnableKey(enable);
                break;
            case APP_WND_ID.APP_WND_SAVE:
                SavePanelManager.Instance.EnableKey(enable);
                break;
            case APP_WND_ID.APP_WND_LOAD:
                OpenPanelManager.Instance.EnableKey(enable);
                break;
            case APP_WND_ID.APP_WND_HELP:
                helpObj.GetComponent<HelpWnd>().EnableKey(enable);
                break;
            case APP_WND_ID.APP_WND_CREDIT:
                creditObj.GetComponent<CreditWnd>().EnableKey(enable);
                break;
        }
    }
    /// <summary>
    /// On the first quit, a playing video is paused, keys are locked, confirmation message 1001 is
    /// shown and the quit is cancelled. Choosing button 0 sets allowQuitting and calls
    /// Application.Quit, which enters here again. The message is shown again, but this time
    /// execution passes the check and clears the GameRes references.
    /// </summary>
    private void OnApplicationQuit()
    {
        if (videoObj.activeSelf)
        {
            videoObj.GetComponent<VideoPlay>().PauseForQuit();
            MainGlobal.me.enabled = false;
        }
        Debug.Log("OnQuit");
        EnableKey(false);
        MessageControl.OnShowWindow(Game.GameEngine.IDS_MSG_APPLICATION_QUIT, 0, 1001, this);
        if (!allowQuitting)
        {
            Application.CancelQuit();
            return;
        }

        GameRes.g_GameRes.imgpKoma = null;
        GameRes.g_GameRes.imgpKomaNum = null;
        GameRes.g_GameRes.komaObj = null;
        GameRes.g_GameRes.playerInfoRoots = null;
    }
    /// <summary>
    /// Only message 1001 is handled. Button 0 quits; button 1 resumes a paused video and unlocks
    /// keys. Any other index leaves the current screen locked.
    /// </summary>
    public void OnClick_MessageControl(int messageID, int btnIndex)
    {
        switch (messageID)
        {
            case 1001:
                switch (btnIndex)
                {
                    case 0:
                        this.allowQuitting = true;
                        Application.Quit();
                        break;
                    case 1:
                        if (videoObj.activeSelf)
                        {
                            MainGlobal.me.enabled = true;
                            videoObj.GetComponent<VideoPlay>().Continue();
                        }
                        EnableKey(true);
                        break;
                }
                break;
        }
    }
}
