/*
 * Keeps a selected puzzle index from 0 to 99 and a page start that moves in steps of five, so
 * fifteen buttons in rows of five show puzzles g_nTumeMenu to g_nTumeMenu+14. Keyboard input in
 * Update and button commands in OnCommand both change these two fields. They then call
 * SetItemState to redraw the page and SetButtonsState to move the focus and the move-count label.
 * OnShowWindow must run before input counts: it resets the layout, plays the entry tweens and
 * turns on isEnableKey only after half a second. Leaving, either back or into a puzzle, fades the
 * panel out, deactivates it and hands control to ShogiWndMgr.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Game;

public class TumeWnd : MonoBehaviour
{
    /// <summary>
    /// Gate for both keyboard input in Update and commands in OnCommand; it is cleared whenever the
    /// window hands control to another window and set again 0.5 s after OnShowWindow.
    /// </summary>
    public bool isEnableKey = false;

    private const int BUTTON_COUNT = 15;
    private const int MAX_PROBLEM = 100;
    public GameObject m_btnPageUp;
    public GameObject m_btnPageDown;
    public GameObject m_btnB;
    public GameObject m_btnX;
    public GameObject tumeRoot;
    public GameObject dispTitle;
    public GameObject character;
    public GameObject fadeBlack;
    public GameObject goalGraph;
    public GameObject tr_Qwin;
    public GameObject tr_Mswin;
    /// <summary>
    /// Button i shows puzzle g_nTumeMenu + i; each needs a TumeItem component, since
    /// SetButtonsState calls SetFocus on it.
    /// </summary>
    public GameObject[] m_btnTRs = new GameObject[BUTTON_COUNT];	// TumeItem
    public GameObject bg_2Obj;

    int m_nGoal = 0;

    /// <summary>
    /// Five progress messages that SetGoalGraph picks by solved count in bands of 25; the last
    /// appears only when all 100 are solved.
    /// </summary>
    string[] sz_tmenu_explain = {
        "詰将棋を解いて将棋の基本を身につけましょう。\n最初は間違えても大丈夫ですよ！　がんばってくださいね。",
        "今日もがんばりましょう！\nうまく解けても、できなくても、繰り返しが上達の近道ですよ。",
        "たくさん解けましたね！\n手ごたえも感じているのではないでしょうか。この調子でファイトです。",
        "ここまでのがんばり、素晴らしいです。あとすこし！\n最後まで油断せず、挑戦してみてくださいね。",
        "すごい！　全問正解おめでとうございます！\nこの経験をぜひ対局にも活かしてくださいね。"
    };

    /// <summary>
    /// Mate length for each puzzle index, 100 entries: 0–5 are mate in 1, 6–31 mate in 3, 32–50
    /// mate in 5, 51–63 mate in 7, 64–77 mate in 9 and 78–99 mate in 11. SetButtonsState indexes it
    /// with g_nTume, so it must keep exactly 100 entries.
    /// </summary>
    public int[] g_tume_length = {
        1,1,1,1,1,1,
        3,3,3,3,3,3,3,3,3,3,
        3,3,3,3,3,3,3,3,3,3,
        3,3,3,3,3,3,
        5,5,5,5,5,5,5,5,5,5,
        5,5,5,5,5,5,5,5,5,
        7,7,7,7,7,7,7,7,7,7,
        7,7,7,
        9,9,9,9,9,9,9,9,9,9,
        9,9,9,9,
        11,11,11,11,11,11,11,11,11,11,
        11,11,11,11,11,11,11,11,11,11,11,11
    };
    /// <summary>
    /// Set in Awake, so it refers to the most recently woken instance.
    /// </summary>
    public static TumeWnd Instance;

    private string IDS_MAKE_LOADDATA_TITLE = "棋譜をロード中です。\nロードが完了するまで、\n電源を切らずにお待ちください…";
    private string IDS_LOAD_COMPLETE_TITLE = "ロードが完了しました。";

    void Awake()
    {
        Instance = this;

        // Children not wired in the Inspector are looked up by path; Find returns null for a
        // missing path and .gameObject then throws, so these paths must match the hierarchy.
        if (bg_2Obj == null) bg_2Obj = transform.Find("bg_2").gameObject;
        if (dispTitle == null) dispTitle = transform.Find("DispTitle_1").gameObject;
        if (m_btnPageDown == null) m_btnPageDown = transform.Find("TumeItemRoot/PageArrowD").gameObject;
        if (m_btnPageUp == null) m_btnPageUp = transform.Find("TumeItemRoot/PageArrowU").gameObject;
        if (character == null) character = transform.Find("chrImg").gameObject;
        if (tumeRoot == null) tumeRoot = transform.Find("TumeItemRoot").gameObject;

        for (int i = 0; i < BUTTON_COUNT; ++i)
            if (m_btnTRs[i] == null) m_btnTRs[i] = transform.Find("TumeItemRoot/TR_btn" + (i + 1).ToString()).gameObject;

        if (m_btnB == null) m_btnB = transform.Find("btnB").gameObject;
        if (m_btnX == null) m_btnX = transform.Find("btnX").gameObject;

        if (goalGraph == null) goalGraph = transform.Find("TumeItemRoot/goalGraph").gameObject;

        if (tr_Qwin == null) tr_Qwin = transform.Find("TumeItemRoot/TR_Qwin").gameObject;
        if (tr_Mswin == null) tr_Mswin = transform.Find("TR_Mswin").gameObject;

        if (fadeBlack == null) fadeBlack = transform.Find("FadeBlack").gameObject;

        // Every animated element gets an AnimationSolver here if it has none, because the init,
        // fade and arrow methods call it without null checks.
        if (bg_2Obj.GetComponent<AnimationSolver>()==null) bg_2Obj.AddComponent<AnimationSolver>();
        if (dispTitle.GetComponent<AnimationSolver>()==null) dispTitle.AddComponent<AnimationSolver>();
        if (m_btnPageUp.transform.GetChild(0).GetComponent<AnimationSolver>()==null) m_btnPageUp.transform.GetChild(0).gameObject.AddComponent<AnimationSolver>(); 
        if (m_btnPageDown.transform.GetChild(0).GetComponent<AnimationSolver>()==null) m_btnPageDown.transform.GetChild(0).gameObject.AddComponent<AnimationSolver>(); 
        if (character.GetComponent<AnimationSolver>()==null) character.AddComponent<AnimationSolver>();
        if (tumeRoot.GetComponent<AnimationSolver>()==null) tumeRoot.AddComponent<AnimationSolver>();

        for (int i = 0; i < BUTTON_COUNT; ++i)
        {
            if (m_btnTRs[i].GetComponent<AnimationSolver>() == null) m_btnTRs[i].AddComponent<AnimationSolver>();
        }

        if (m_btnB.GetComponent<AnimationSolver>()==null) m_btnB.AddComponent<AnimationSolver>();
        if (m_btnX.GetComponent<AnimationSolver>()==null) m_btnX.AddComponent<AnimationSolver>();
        if (goalGraph.GetComponent<AnimationSolver>()==null) goalGraph.AddComponent<AnimationSolver>();
        if (tr_Qwin.GetComponent<AnimationSolver>()==null) tr_Qwin.AddComponent<AnimationSolver>();
        if (tr_Mswin.GetComponent<AnimationSolver>()==null) tr_Mswin.AddComponent<AnimationSolver>();
        if (fadeBlack.GetComponent<AnimationSolver>()==null) fadeBlack.AddComponent<AnimationSolver>();

        // The window starts hidden: the panel deactivates itself 0.33 s after waking.
        StartCoroutine(HidePanel(0.33f));
    }

    public void OnInitWindow()
    {
        // Calls whose start and end values are equal put each element into the same starting pose
        // that FadeInAnim then animates from, e.g. the title at x 100 and the puzzle root at 0.8
        // scale.
        dispTitle.GetComponent<AnimationSolver>().FadeIn(0,0,new Vector3(100,0,0), new Vector3(100,0,0),0,0);
        character.GetComponent<AnimationSolver>().FadeIn(0f,0f,new Vector3(525f, -107f, 0f), new Vector3(525f, -107f, 0f),1f,1f);
        tumeRoot.GetComponent<AnimationSolver>().FadeIn(0, 0,new Vector3(-360f, 62f, 0f), new Vector3(-360f, 62f, 0f), 1f, 1f, Vector3.one *0.8f, Vector3.one*0.8f);
        goalGraph.GetComponent<AnimationSolver>().FadeIn(0.0f, 0.0f,new Vector3(437f, -260f, 0f), new Vector3(437f, -260f, 0f), 0f, 0f, Vector3.one , Vector3.one );
        tr_Qwin.GetComponent<AnimationSolver>().FadeIn(0.0f, 0.0f,new Vector3(-324f, 268f, 0f), new Vector3(-324f, 268f, 0f), 0.0f, 0.0f,Vector3.one , Vector3.one);
        tr_Mswin.GetComponent<AnimationSolver>().FadeIn(0.0f, 0.0f,new Vector3(0f, -349f, 0f), new Vector3(0f, -349f, 0f), 0f, 0f, Vector3.one , Vector3.one );
        m_btnB.GetComponent<AnimationSolver>().FadeIn(0f, 0f,new Vector3(-700f, -502f, 0f), new Vector3(-700f, -502f, 0f),0f, 0f, Vector3.one , Vector3.one );
        m_btnX.GetComponent<AnimationSolver>().FadeIn(0f,0f,new Vector3(700f, -502f, 0f), new Vector3(700f, -502f, 0f),0f, 0f, Vector3.one , Vector3.one );

        // Page contents are drawn before the focus, and SetButtonsState reads both indices, so
        // they must already be in range here.
        SetItemState();

        SetStatus(0);
        SetGoalGraph();

        SetButtonsState();

        // The guide overlay starts fully transparent, which Update requires before it accepts
        // navigation keys.
        bg_2Obj.GetComponent<UITexture>().alpha = 0f;
        m_bShowGuide = false;
    }

    // ゴールのクリア数表示
    public void SetGoalGraph()
    {
        // Counts solved puzzles as those with a non-zero flag; the bar is 3 units wide per puzzle,
        // so 60 solved gives width 180, the label "60" and message index 2 (the 50–74 band).
        int nSolved = 0;
        for (int i = 0; i < MAX_PROBLEM; i++)
        {
            if (Global.g_userInfo.GetTumeFlag(i) != 0) nSolved++;
        }
        transform.Find("TumeItemRoot/goalGraph/goalGraph_1").GetComponent<UITexture>().width = 3 * nSolved;
        transform.Find("TumeItemRoot/goalGraph/goalGraph_nm").GetComponent<UILabel>().text = nSolved.ToString();
        if(nSolved < 25)
        {
            tr_Mswin.transform.Find("TR__Mswin_text").GetComponent<UILabel>().text = sz_tmenu_explain[0];
        }else if(nSolved < 50)
        {
            tr_Mswin.transform.Find("TR__Mswin_text").GetComponent<UILabel>().text = sz_tmenu_explain[1];
        }else if (nSolved < 75)
        {
            tr_Mswin.transform.Find("TR__Mswin_text").GetComponent<UILabel>().text = sz_tmenu_explain[2];
        }else if(nSolved < MAX_PROBLEM)
        {
            tr_Mswin.transform.Find("TR__Mswin_text").GetComponent<UILabel>().text = sz_tmenu_explain[3];
        }else
        {
            tr_Mswin.transform.Find("TR__Mswin_text").GetComponent<UILabel>().text = sz_tmenu_explain[4];
        }
    }

    public int m_nStatus;
    /// <summary>
    /// A status of 0 shows all fifteen button textures; any other value hides them.
    /// </summary>
    public void SetStatus(int nStatus)
    {
        m_nStatus = nStatus;
        if(nStatus == 0)
        {
            for (int i=0;  i < BUTTON_COUNT; ++i)
            {
                m_btnTRs[i].GetComponent<UITexture>().enabled = true;
            }
        }else
        {
            for (int i = 0; i < BUTTON_COUNT; ++i)
            {
                m_btnTRs[i].GetComponent<UITexture>().enabled = false;
            }
        }
    }

    /// <summary>
    /// g_nTume is the selected puzzle, 0–99; g_nTumeMenu is the first puzzle on the page, a
    /// multiple of five from 0 to 85, so the last page ends at 85 + 14 = 99.
    /// </summary>
    public int g_nTume = 0;
    public int g_nTumeMenu = 0;

    private void SetItemState()
    {
        int item;
        for (int i = 0; i < BUTTON_COUNT; ++i)
        {
            // item is the 1-based puzzle number on button i, and its solved flag is read at
            // item-1; e.g. with the page at 10, button 0 shows 11 and reads flag 10.
            item = i + g_nTumeMenu + 1;
            if(Global.g_userInfo.GetTumeFlag(item-1) != 0)
            {
                m_btnTRs[i].GetComponent<UITexture>().mainTexture = Resources.Load("UI/TR1/TR1_btn_01") as Texture;
            } else
            {
                m_btnTRs[i].GetComponent<UITexture>().mainTexture = Resources.Load("UI/TR1/TR1_btn_00") as Texture;
            }
            // Buttons whose number would pass 100 get an empty label.
            if(item <= MAX_PROBLEM)
            {
                m_btnTRs[i].transform.GetChild(1).GetComponent<UILabel>().text = item.ToString();
            }
            else
            {
                m_btnTRs[i].transform.GetChild(1).GetComponent<UILabel>().text = "";
            }
        }
        // The arrows are shown or hidden through widget alpha: up only when a page lies above,
        // down until the page start reaches 85.
        if(g_nTumeMenu > 0)
        {
            m_btnPageUp.GetComponent<UIWidget>().alpha =1f;
        }
        else
        {
            m_btnPageUp.GetComponent<UIWidget>().alpha =0f;
        }
        if(g_nTumeMenu < 85)
        {
            m_btnPageDown.GetComponent<UIWidget>().alpha =1f;
        }
        else
        {
            m_btnPageDown.GetComponent<UIWidget>().alpha =0;
        }
    }
    private void SetButtonsState()
    {
        // Shows the selected puzzle's mate length, e.g. g_nTume 40 gives "5手詰め".
        tr_Qwin.transform.Find("TR_Qwin_text").GetComponent<UILabel>().text = g_tume_length[g_nTume].ToString() + "手詰め";
        for (int i = 0; i < BUTTON_COUNT; ++i)
        {
            // Focus goes to the button in slot g_nTume - g_nTumeMenu; if the selection lies off
            // the page, no button is focused.
            if (g_nTume - g_nTumeMenu == i)
            {
                m_btnTRs[i].GetComponent<TumeItem>().SetFocus(true);
            }else
            {
                m_btnTRs[i].GetComponent<TumeItem>().SetFocus(false);
            }
        }
    }

    public void OnShowWindow()
    {
        SoundManager.m_pYomiSound.PlayBGM(GameEngine.WSD_BGM_SETTING);
        OnInitWindow();
        FadeInAnim();
        // Keys stay locked for 0.5 s, so presses during the entry tweens are ignored.
        StartCoroutine(ChangeLockState());
    }
    IEnumerator ChangeLockState()
    {
        yield return new WaitForSeconds(0.5f);
        isEnableKey = true;
    }
    private void ShowHidePageUpButton(bool bVisible)
    {
        // The up arrow is hidden by turning its texture off, while the down arrow below is hidden
        // through widget alpha.
        if (bVisible)
        {
            m_btnPageUp.GetComponent<UITexture>().enabled = true;
        }
        else
        {
            m_btnPageUp.GetComponent<UITexture>().enabled = false;
        }
    }
    private void ShowHidePageDownButton(bool bVisible)
    {
        if (bVisible)
        {
            m_btnPageDown.GetComponent<UIWidget>().alpha =1f;
        }
        else
        {
            m_btnPageDown.GetComponent<UIWidget>().alpha = 0f;
        }
    }
    #region Animation
    /// <summary>
    /// Fades out and then deactivates through HidePanel; the object is not destroyed, so a later
    /// OnShowWindow reuses it with g_nTume and g_nTumeMenu as they were left.
    /// </summary>
    public void MyDestroy()
    {
        FadeoutAnim();
    }
    void FadeInAnim()
    {

        // Panel alpha is restored first because Update ignores all input while it is 0.
        GetComponent<UIPanel>().alpha = 1f;
        dispTitle.GetComponent<AnimationSolver>().FadeIn(0.33f,0.33f,new Vector3(100, 0, 0),new Vector3(0, 0, 0),0f,1f);
        character.GetComponent<AnimationSolver>().FadeIn(0.0f, 0.8333333f,new Vector3(525f, -107f, 0f), new Vector3(575f, -107f, 0f), 1f, 1f);
        tumeRoot.GetComponent<AnimationSolver>().FadeIn(0.0f, 0.5f, 1f,1f, Vector3.one*0.8f, Vector3.one );
        goalGraph.GetComponent<AnimationSolver>().FadeIn(0.5f, 0.16f,new Vector3(437f, -260f, 0f), new Vector3(437f, -260f, 0f), 0f, 1f);
        tr_Qwin.GetComponent<AnimationSolver>().FadeIn(0.5f,0.16f,0f,1f);
        tr_Mswin.GetComponent<AnimationSolver>().FadeIn(0.75f, 0.16f, new Vector3(0f, -349f, 0f), new Vector3(0f, -349f, 0f), 0f, 1f, Vector3.one *0.5f, Vector3.one );
        m_btnB.GetComponent<AnimationSolver>().FadeIn(0.5f,0.41666666f,new Vector3(-700f, -502f, 0f), new Vector3(-700f, -482f, 0f), 0f, 1f);
        m_btnX.GetComponent<AnimationSolver>().FadeIn(0.5f,0.41666666f,new Vector3(700f, -502f, 0f), new Vector3(700f, -482f, 0f), 0f, 1f);
    }
    void FadeoutAnim()
    {
        dispTitle.GetComponent<AnimationSolver>().FadeIn(0.0f,0.3f,new Vector3(0, 0, 0), new Vector3(0f, 20f, 0f),1f,0f);
        character.GetComponent<AnimationSolver>().FadeIn(0.0f, 0.23f,new Vector3(535f, -107f, 0f), new Vector3(575f, -107f, 0f),1f,0f);
        tumeRoot.GetComponent<AnimationSolver>().FadeIn(0.0f,0.3f,1f,0f,Vector3.one ,Vector3.one *1.15f);
        tr_Mswin.GetComponent<AnimationSolver>().FadeIn(0,0.16f,1,0);
        m_btnB.GetComponent<AnimationSolver>().FadeIn(0,0.3f,1,0);
        m_btnX.GetComponent<AnimationSolver>().FadeIn(0,0.3f,1,0);

        // Deactivation at 0.33 s comes just after the longest tween here (0.3 s); the goal graph
        // and tr_Qwin are not tweened and vanish with the panel.
        StartCoroutine(HidePanel(0.33f));
    }
    IEnumerator HidePanel(float delay)
    {
        yield return new WaitForSeconds(delay);
        gameObject.SetActive(false);
    }
    #endregion

    public void OnCommand(string cmd)
    {
        // Every command is dropped while keys are locked, both during the entry delay and after
        // the window has been left.
        if (!isEnableKey) return;
        switch (cmd)
        {
            case "PageArrowU":
                ArrowUAnim();
                SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_SYOGI_CURSOR);
                // Page up shifts the page and the selection by five together, so the focus stays
                // in the same slot; on the first page it only snaps the selection to puzzle 0.
                if (g_nTumeMenu > 0)
                {
                    g_nTumeMenu -= 5;
                    g_nTume -= 5;
                    SetItemState();
                    SetButtonsState();
                }else
                {
                    if (g_nTume > 0)
                    {
                        g_nTume = 0;
                        SetButtonsState();
                    }
                }
                break;
            case "PageArrowD":
                ArrowDAnim();
                SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_SYOGI_CURSOR);
                // Page down mirrors this; on the last page (start 85) it snaps the selection to
                // 99, e.g. from 90.
                if (g_nTumeMenu < 85)
                {
                    g_nTumeMenu += 5;
                    g_nTume += 5;
                    SetItemState();
                    SetButtonsState();
                }else
                {
                    if (g_nTume <99)
                    {
                        g_nTume = 99;
                        SetButtonsState();
                    }
                }
                break;
            case "btnB":
                SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_SYOGI_CANCEL);
                MyDestroy();
                // Back returns to another window through ShogiWndMgr; the same steps run for the B
                // key in Update.
                ShogiWndMgr.Instance.SwitchWindow(1, 3);
                isEnableKey = false;
                break;
            case "btnX":
                // A second X while the guide is open does nothing.
                if (m_bShowGuide) return;
                SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_SYOGI_SET);
                ShowGuide(true);
                break;
            case "TR_btn1":
            case "TR_btn2":
            case "TR_btn3":
            case "TR_btn4":
            case "TR_btn5":
            case "TR_btn6":
            case "TR_btn7":
            case "TR_btn8":
            case "TR_btn9":
            case "TR_btn10":
            case "TR_btn11":
            case "TR_btn12":
            case "TR_btn13":
            case "TR_btn14":
            case "TR_btn15":
                SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_SYOGI_SET);
                Global.g_userInfo.SetGameMode(Global.GAME_MODE.GAME_MODE_TUME);
                MyDestroy();

                // Substring(6) drops the six-character "TR_btn" prefix, so "TR_btn12" gives 12;
                // with the page at 30 it selects puzzle 30 + 12 - 1 = 41.
                int item = int.Parse(cmd.Substring(6));
                // The selection is stored and focused before the window switch, while the fade-out
                // started by MyDestroy above runs on its own timer.
                g_nTume = g_nTumeMenu + item - 1;
                SetButtonsState();

                ShogiWndMgr.Instance.SwitchWindow(8, 19);
                isEnableKey = false;
                break;
        }
    }

    public void HideGuide()
    {
        ShowGuide(false);
    }
    bool m_bShowGuide = false;
    /// <summary>
    /// Showing fades bg_2 in over 0.3 s; hiding plays the cancel sound and fades it out. The flag
    /// flips at once, but Update checks bg_2's alpha, so navigation stays blocked until the overlay
    /// is fully transparent.
    /// </summary>
    public void ShowGuide(bool fShow = false)
    {
        if (fShow)
        {
            bg_2Obj.GetComponent<AnimationSolver>().FadeIn(0f, 0.3f, 0f, 1f);
            m_bShowGuide = true;
        }else
        {
            SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_SYOGI_CANCEL);
            bg_2Obj.GetComponent<AnimationSolver>().FadeIn(0f, 0.3f, 1f, 0f);
            m_bShowGuide = false;
        }
    }
    /// <summary>
    /// Starts the puzzle currently in g_nTume, with the same steps as a TR_btn command but without
    /// changing the selection.
    /// </summary>
    void ClickedTumeItem()
    {
        SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_SYOGI_SET);
        Global.g_userInfo.SetGameMode(Global.GAME_MODE.GAME_MODE_TUME);
        MyDestroy();
        SetButtonsState();
        ShogiWndMgr.Instance.SwitchWindow(8, 19);
        isEnableKey = false;
    }

    public void EnableKey(bool enable)
    {
        isEnableKey = enable;
    }
   
    void Update()
    {
        // Nothing is read while the panel is invisible or keys are locked; only one key is handled
        // per frame, in this order of checks.
        if (gameObject.GetComponent<UIPanel>().alpha == 0f) return;
        if (!isEnableKey) return;

        if (Input.GetKeyUp(KeyCode.UpArrow))
        {
            // Any nonzero alpha on the guide overlay, whether shown or still fading, blocks
            // navigation.
            if(bg_2Obj.GetComponent<UITexture>().alpha != 0f) return;
            // Up moves one row of five and is refused on the first row; crossing above the page
            // start scrolls the page up by five, e.g. page 10 with selection 12 becomes selection
            // 7 on page 5.
            if (g_nTume > 4)    //0-4手を除く選択を上に移動
            {
                SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_SYOGI_CURSOR);
                g_nTume -= 5;
                if (g_nTume < g_nTumeMenu)
                {
                    g_nTumeMenu -= 5;
                    SetItemState();
                }
                SetButtonsState();
            }
        }
        else if (Input.GetKeyUp(KeyCode.DownArrow))
        {
            if (bg_2Obj.GetComponent<UITexture>().alpha != 0f) return;
            // Down moves one row; e.g. page 0 with selection 12 becomes 17, which passes 0 + 14,
            // so the page moves to 5 and shows 5–19.
            if (g_nTume < 95)    //95-99手を除く選択を下に移動
            {
                SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_SYOGI_CURSOR);
                g_nTume += 5;
                if (g_nTume > g_nTumeMenu + 14)
                {
                    g_nTumeMenu += 5;
                    SetItemState();
                }
                SetButtonsState();
            }
        }
        else if (Input.GetKeyUp(KeyCode.LeftArrow))
        {
            if (bg_2Obj.GetComponent<UITexture>().alpha != 0f) return;
            // Left and right step by one and run across row ends; leaving the page scrolls it by
            // five, e.g. selection 14 on page 0 goes right to 15 on page 5.
            if (g_nTume > 0)
            {
                SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_SYOGI_CURSOR);
                g_nTume--;
                if (g_nTume < g_nTumeMenu)
                {
                    g_nTumeMenu -= 5;
                    SetItemState();
                }
                SetButtonsState();
            }
        }
        else if (Input.GetKeyUp(KeyCode.RightArrow))
        {
            if (bg_2Obj.GetComponent<UITexture>().alpha != 0f) return;
            if (g_nTume < 99)   // 99を含めた選択を下に移動
            {
                SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_SYOGI_CURSOR);
                g_nTume++;
                if (g_nTume > g_nTumeMenu + 14)
                {
                    g_nTumeMenu += 5;
                    SetItemState();
                }
                SetButtonsState();
            }
        }
        else if (Input.GetKeyUp(KeyCode.A) || Input.GetKeyUp(KeyCode.Return) || Input.GetKeyUp(KeyCode.KeypadEnter) || Input.GetKeyUp(KeyCode.Space))
        {
            // Confirm first closes an open guide and does nothing else that frame.
            if (m_bShowGuide)
            {
                HideGuide();
                return;
            }
            if (bg_2Obj.GetComponent<UITexture>().alpha != 0f) return;
            ClickedTumeItem();
        }
        else if (Input.GetKeyUp(KeyCode.B))
        {
            if (bg_2Obj.GetComponent<UITexture>().alpha != 0f) return;
            SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_SYOGI_CANCEL);
            MyDestroy();
            ShogiWndMgr.Instance.SwitchWindow(1, 3);
            isEnableKey = false;
        }
        else if (Input.GetKeyUp(KeyCode.X))
        {
            // X is ignored while the guide is open or its overlay is not yet fully transparent.
            if (m_bShowGuide) return;
            if (bg_2Obj.GetComponent<UITexture>().alpha != 0f) return;
            ShowGuide(true);
        }
    }

    /// <summary>
    /// Two chained moves on the arrow's child: up 16 units (from -48 to -32) for 1/12 s, then back,
    /// giving a short nudge; ArrowDAnim does the same downward from 48 to 32.
    /// </summary>
    private void ArrowUAnim()
    {
        m_btnPageUp.transform.GetChild(0).GetComponent<AnimationSolver>().FadeIn(0,1f/12f,new Vector3 (0f,-48f,0f),new Vector3(0f,-32f,0f),1f,1f);
        m_btnPageUp.transform.GetChild(0).GetComponent<AnimationSolver>().FadeIn(1/12f,1f/12f,new Vector3 (0f,-32f,0f),new Vector3(0f,-48f,0f),1f,1f);
    }
    private void ArrowDAnim()
    {
        m_btnPageDown.transform.GetChild(0).GetComponent<AnimationSolver>().FadeIn(0,1f/12f,new Vector3(0f, 48f, 0f), new Vector3(0f, 32f, 0f),1f,1f);
        m_btnPageDown.transform.GetChild(0).GetComponent<AnimationSolver>().FadeIn(1f/12f,1/12f,new Vector3(0f, 32f, 0f), new Vector3(0f, 48f, 0f),1f,1f);
    }
}
