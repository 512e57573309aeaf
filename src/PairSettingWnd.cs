/*
 * Runs the pair-mode setup window that hosts PairCharTab and its back, start and story buttons.
 * Awake publishes the instance, gives every animated object an AnimationSolver and schedules
 * HidePanel, which deactivates the window after 0.33 seconds. OnShowWindow resets the button
 * positions, shows the tab and fades everything in. Clicks and keys reach OnCommand, which is
 * gated by isEnableKey, refuses locked characters and yields to a suspended game through
 * CheckPauseData before leaving for the game or the event flow. EnableKey keeps this window's key
 * flag and the tab's flag equal.
 */
using UnityEngine;
using System.Collections;

public class PairSettingWnd : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; PairCharTab reaches this window through it.
    /// </summary>
    public static PairSettingWnd Instance;
    public GameObject pairCharTab;
    public GameObject m_btnStart;
    public GameObject m_btnB;
    public GameObject m_btnStory;

    public GameObject[] dispTitles;
    public GameObject dispTitle_1;
    public GameObject fadeBlack;

    /// <summary>
    /// Off until EnableKey turns it on; OnCommand and Update do nothing while it is false.
    /// </summary>
    private bool isEnableKey = false;
    private const string AUTOSAVE_TITLE = "このアニメーションの表示中はオートセーブを行っています。\nデータが破損する可能性がありますので、\n電源を切らないようにしてください。";

    void Awake()
    {
        Instance = this;
        if (m_btnStart.GetComponent<AnimationSolver>() == null)
        {
            m_btnStart.AddComponent<AnimationSolver>();
        }
        if (m_btnB.GetComponent<AnimationSolver>() == null)
        {
            m_btnB.AddComponent<AnimationSolver>();
        }
        if (m_btnStory.GetComponent<AnimationSolver>() == null)
        {
            m_btnStory.AddComponent<AnimationSolver>();
        }
        for (int i = 0; i < dispTitles.Length; i++)
        {
            if (dispTitles[i].GetComponent<AnimationSolver>() == null)
            {
                dispTitles[i].AddComponent<AnimationSolver>();
            }
        }
        if(dispTitle_1.GetComponent<AnimationSolver>() == null)
        {
            dispTitle_1.AddComponent<AnimationSolver>();
        }

        if(fadeBlack.GetComponent<AnimationSolver>() == null)
        {
            fadeBlack.AddComponent<AnimationSolver>();
        }

        // The window starts hidden: after 0.33 seconds HidePanel removes leftover title tweens and
        // deactivates the object.
        StartCoroutine(HidePanel(0.33f));
    }

    void Start()
    {
        OnInitWindow();
    }

    public void OnInitWindow()
    {
        
        // Puts each button and the title at the start position that FadeInAnim moves from, then
        // lets the tab redraw its buttons.
        m_btnB.GetComponent<AnimationSolver>().FadeIn(0f, 0f, new Vector3(-700f, -502f, 0f), new Vector3(-700f, -502f, 0f),0f,0f);
        m_btnStart.GetComponent<AnimationSolver>().FadeIn(0f, 0f, new Vector3(700f, -502f, 0f), new Vector3(700f, -502f, 0f),0f,0f);
        m_btnStory.GetComponent<AnimationSolver>().FadeIn(0f, 0f, new Vector3(0f, -502f, 0f), new Vector3(0f, -502f, 0f), 0f, 0f);
        dispTitle_1.GetComponent<AnimationSolver>().FadeIn(0f, 0f, new Vector3(100f, 0f, 0f), new Vector3(100f, 0f, 0f), 0f, 0f);
        pairCharTab.GetComponent<PairCharTab>().OnInitWindow();
    }

    public void DestroyBeforeAnimation()
    {
        // Removes any TweenPosition, TweenAlpha or TweenScale left on the title; HidePanel runs
        // this before deactivating the window.
        if(dispTitle_1.GetComponent<TweenPosition>() != null)
        {
            Destroy(dispTitle_1.GetComponent<TweenPosition>());
        }
        if (dispTitle_1.GetComponent<TweenAlpha>() != null)
        {
            Destroy(dispTitle_1.GetComponent<TweenAlpha>());
        }
        if (dispTitle_1.GetComponent<TweenScale>() != null)
        {
            Destroy(dispTitle_1.GetComponent<TweenScale>());
        }

    }

    public void OnShowWindow()
    {
        // Positions are reset by OnInitWindow before the tab is shown, and FadeInAnim starts from
        // those same positions.
        SoundManager.m_pYomiSound.PlayBGM(Game.GameEngine.WSD_BGM_SETTING);
        SetTitle();
        OnInitWindow();
        pairCharTab.GetComponent<PairCharTab>().SetBtnInitStatus();
        // The tab may open the pause dialog here, which leaves keys disabled; otherwise it enables
        // them through EnableKey.
        pairCharTab.GetComponent<PairCharTab>().OnShowWindow();
        transform.GetComponent<UIPanel>().alpha = 1.0f;

        FadeInAnim();
        
    }

    private IEnumerator ChangeLockState()
    {
        yield return new WaitForSeconds(0.5f);
        isEnableKey = true;
    }

    public bool isAutoSave()
    {
        return false;
    }
    

    public void SetTitle()
    {
        transform.Find("DispTitle/DispTitleText_2").GetComponent<UITexture>().alpha = 1f;
    }

    


    private void FadeInAnim()
    {
        // The title moves from x 100 to 0, and each button rises from y -502 to -482.
        dispTitle_1.GetComponent<AnimationSolver>().FadeIn(0.33f, 0.33f, new Vector3(100f, 0f, 0f), new Vector3(0f, 0f, 0f),0f,1f);
        m_btnB.GetComponent<AnimationSolver>().FadeIn(0.5f, 0.4f, new Vector3(-700f, -502f, 0f), new Vector3(-700f, -482f, 0f),0f,1f);
        m_btnStart.GetComponent<AnimationSolver>().FadeIn(0.5f, 0.4f, new Vector3(700f, -502f, 0f), new Vector3(700f, -482f, 0f), 0f, 1f);
        m_btnStory.GetComponent<AnimationSolver>().FadeIn(0.5f, 0.4f, new Vector3(0f, -502f, 0f), new Vector3(0f, -482f, 0f), 0f, 1f);
    }

    private void FadeOutAnim()
    {
        // The title moves up 20 units as the last argument of all four calls goes from 1 to 0;
        // HidePanel deactivates the window after 0.33 seconds.
        dispTitle_1.GetComponent<AnimationSolver>().FadeIn(0.0f, 0.3f, new Vector3(0f, 0f, 0f), new Vector3(0f, 20f, 0f),1f,0f);
        m_btnB.GetComponent<AnimationSolver>().FadeIn(0.0f, 0.3f, 1f, 0f);
        m_btnStart.GetComponent<AnimationSolver>().FadeIn(0.0f, 0.3f, 1f, 0f);
        m_btnStory.GetComponent<AnimationSolver>().FadeIn(0.0f, 0.3f, 1f, 0f);
        StartCoroutine(HidePanel(0.33f));
    }

    private IEnumerator HidePanel(float delay)
    {
        yield return new WaitForSeconds(delay);
        DestroyBeforeAnimation();
        transform.GetComponent<UIPanel>().alpha = 1;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Coroutine form of MyDestroy for callers that want the close to happen after a delay.
    /// </summary>
    public IEnumerator MyDestroy_(float delay)
    {
        yield return new WaitForSeconds(delay);
        MyDestroy();
    }

    public void MyDestroy()
    {
        // Closes the tab first and then fades this window out; deactivation follows in HidePanel.
        isEnableKey = false;
        pairCharTab.GetComponent<PairCharTab>().MyDestroy();
        FadeOutAnim();
    }

    /// <summary>
    /// Applies the same rule as PairCharTab.LockedStatus to the tab's current selection: a negative
    /// result means playable, zero or more means locked.
    /// </summary>
    public int LockedStatus()
    {
        int nPairLocked = Global.g_userInfo.GetPairLocked();
        if(nPairLocked < 1)
        {
            nPairLocked = 1;
        }
        int nChara = pairCharTab.GetComponent<PairCharTab>().m_nPairCharSelect;

        return nChara - nPairLocked;
    }

    void GotoEventRoot()
    {
        SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_SET);
        ShogiSaveData.g_shogiSaveData.SaveSysData();
        gameObject.GetComponent<PairSettingWnd>().MyDestroy();
        ShogiWndMgr.Instance.SwitchWindow((int)ShogiWndMgr.Win_Index.WND_PLAYER_SELECT, (int)ShogiWndMgr.Win_Index.WND_GAMETOP);
    }

    /// <summary>
    /// Resets the pair rule set to a human first player with zero in every other field set here,
    /// then makes it the active play rule.
    /// </summary>
    void SetparamsToRuleSetInfo()
    {
        Global.g_ruleSetInfo.ruleset_pair.nCpuLevel = 0;
        Global.g_ruleSetInfo.ruleset_pair.nFirstPlayer = (int)Game.GameEngine.PLAYER.ENUM_PLAYER_HUMAN;
        Global.g_ruleSetInfo.ruleset_pair.nTeaihatsu = 0;
        Global.g_ruleSetInfo.ruleset_pair.n1PHaveTime = 0;
        Global.g_ruleSetInfo.ruleset_pair.n1PBoyomi = 0;
        Global.g_ruleSetInfo.ruleset_pair.n1PTimeCount = 0;
        Global.g_ruleSetInfo.ruleset_pair.n2PHaveTime = 0;
        Global.g_ruleSetInfo.ruleset_pair.n2PBoyomi = 0;
        Global.g_ruleSetInfo.ruleset_pair.n2PTimeCount = 0;
        Global.g_playRule = Global.g_ruleSetInfo.ruleset_pair;
    }

    void GotoGame()
    {
        Global.g_userInfo.SetGameMode(Global.GAME_MODE.GAME_MODE_PAIR_NEW);
        SetparamsToRuleSetInfo();
        // The stored character is clamped to 0 to 5 and mapped to PAIR_LEVELS[id+1], so character
        // 2 plays at PAIR_LEVELS[3]. PairCharTab.getCharaFromCpuLevel reverses this when a
        // suspended game resumes.
        int nPairId = Global.g_userInfo.GetPairChara();
        if(nPairId < 0)
        {
            nPairId = 0;
        }
        if(nPairId >= 6)
        {
            nPairId = 5;
        }
        Global.g_playRule.nCpuLevel = Global.PAIR_LEVELS[nPairId + 1];
        ShogiWndMgr.Instance.SwitchWindow((int)ShogiWndMgr.Win_Index.WND_REGULATION_BATTLE, (int)ShogiWndMgr.Win_Index.WND_GAMETOP);
    }
    public void OnCommand(string objName)
    {
        // 選択可能確認
        if(!isEnableKey)
        {
            return;
        }

        switch (objName)
        {
            case "btnB":
                SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_CANCEL);
                MyDestroy();
                transform.parent.GetComponent<ShogiWndMgr>().SwitchWindow((int)ShogiWndMgr.Win_Index.WND_TYOZYO, 3);
                break;
            case "btnStart":
                { 
                    // Locked characters get the refusal sound. A pending suspended game opens the
                    // dialog and stops the command here.
                    if (LockedStatus() >= 0)
                    {
                        SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_NO);
                        break;
                    }

                    if (pairCharTab.GetComponent<PairCharTab>().CheckPauseData())
                    {
                        break;
                    }

                    SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_SET);
                    int nChara = pairCharTab.GetComponent<PairCharTab>().m_nPairCharSelect;
                    Global.g_userInfo.SetPairChara(nChara);
                
                    MyDestroy();
                    // A character with at least one recorded win goes straight to the game; with
                    // none, the flow goes through GotoEventRoot instead.
                    if(Global.g_userInfo.GetPairWin(nChara) > 0)
                    {
                        GotoGame();
                    }
                    else
                    {
                        GotoEventRoot();
                    }
                }
                break;
            case "btnStory":
                {
                    if (LockedStatus() >= 0)
                    { 
                        SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_NO);
                        break;
                    }

                    if (pairCharTab.GetComponent<PairCharTab>().CheckPauseData())
                    {
                        break;
                    }

                    Global.g_userInfo.SetPairChara(pairCharTab.GetComponent<PairCharTab>().m_nPairCharSelect);
                    MyDestroy();
                    // Story always goes through GotoEventRoot with m_bPairStoryGame set, whatever
                    // the win count.
                    Game.GameEngine.m_bPairStoryGame = true;
                    GotoEventRoot();
                }
                break;
        }
    }

    /// <summary>
    /// Keeps both key flags equal; CheckPauseData and the pause dialog use this to block and
    /// restore input.
    /// </summary>
    public void EnableKey(bool enable)
    {
        isEnableKey = enable;
        pairCharTab.GetComponent<PairCharTab>().isEnableKey = enable;
    }

    public bool IsEnableKey()
    {
        return isEnableKey;
    }

    // Update is called once per frame
    void Update()
    {
        // 選択可能確認
        if (!isEnableKey)
        {
            return;
        }

        if (Input.GetKeyUp(KeyCode.B))
        {
            m_btnB.GetComponent<AnimationSolver>().ClickCmdButton();
            OnCommand("btnB");
        }
        else if (Input.GetKeyUp(KeyCode.A) || Input.GetKeyUp(KeyCode.Return) || Input.GetKeyUp(KeyCode.KeypadEnter) || Input.GetKeyUp(KeyCode.Space))
        {
            // The click animation plays only for an unlocked selection; OnCommand still runs and
            // plays the refusal sound when the selection is locked.
            if(LockedStatus() < 0)
            {
                m_btnStart.GetComponent<AnimationSolver>().ClickCmdButton();
            }
            OnCommand("btnStart");
        }
        else if (Input.GetKeyUp(KeyCode.X))
        {
            if (LockedStatus() < 0)
            {
                m_btnStory.GetComponent<AnimationSolver>().ClickCmdButton();
            }
            OnCommand("btnStory");
        }
    }

    public void PlayCursorAudio()
    {
        SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_CURSOR);
    }


}
