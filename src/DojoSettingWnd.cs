/*
 * Runs a two-tab settings window, with a character tab and a rule tab, that coordinates the
 * DojoCharTab and DojoRuleTab child components, the command buttons, the title textures and a
 * focus info panel through AnimationSolver calls. Awake attaches an AnimationSolver wherever one
 * is missing and queues HidePanel, so the window deactivates itself 0.33 s after loading; Start
 * places every widget at its resting position. OnShowWindow opens whichever tab m_wndSelect names,
 * ChangeWnd swaps tabs, and MyDestroy tears down the current tab, fades the window out and hides
 * it. Keyboard input in Update and button names in OnCommand both pass through the isEnableKey
 * gate, which ChangeWnd reopens after a 0.5 s delay and EnableKey sets directly.
 */
using UnityEngine;
using System.Collections;

public class DojoSettingWnd : MonoBehaviour {

    //-------------------------------------------------------------------
    // Const

    //-------------------------------------------------------------------
    public enum Dojo_List
    {
        /// <summary>
        /// SetBtnInitStatus switches on the int casts of these members, so their numeric values
        /// matter there.
        /// </summary>
        Dojo_Char = 0,
        Dojo_Rule = 1,
    }
    /// <summary>
    /// The tab shown now. ChangeWnd reads the old value before overwriting it, and FadeOutAnim
    /// resets it to Dojo_Char so the next OnShowWindow opens on the character tab.
    /// </summary>
    public Dojo_List m_wndSelect;
    /// <summary>
    /// Written in Awake and ChangeWnd but not read anywhere in this class.
    /// </summary>
    public Dojo_List m_wndTemp;

    public GameObject dojoCharTab;
    public GameObject dojoRuleTab;

    /// <summary>
    /// Gates OnCommand and Update. It becomes true only through ChangeLockState or EnableKey, and
    /// MyDestroy and ChangeWnd set it back to false.
    /// </summary>
    private bool isEnableKey = false;

    public GameObject m_btnFormat;
    public GameObject m_btnStart;
    public GameObject m_btnSelect;
    public GameObject m_btnB;
    public GameObject focusInfoObj;

    /// <summary>
    /// ChangeWnd indexes elements 1 and 2, so the array needs at least three entries; element 0
    /// only receives an AnimationSolver in Awake.
    /// </summary>
    public GameObject[] dispTitles;

    public GameObject dispTitle_1;
    public GameObject focusInfoRoot;

    public GameObject fadeBlack;

    //-------------------------------------------------------------------
    const string AUTOSAVE_TITLE = "このアニメーションの表示中はオートセーブを行っています。\nデータが破損する可能性がありますので、\n電源を切らないようにしてください。";
    //-------------------------------------------------------------------
    // Event function

    public static DojoSettingWnd Instance;
    void Awake()
    {
        Instance = this;
        m_wndSelect = Dojo_List.Dojo_Char;
        // Later code fetches AnimationSolver with GetComponent and calls it directly, so every
        // animated object needs one before Start runs.
        if (m_btnFormat.GetComponent<AnimationSolver>() == null)
        {
            m_btnFormat.AddComponent<AnimationSolver>();
        }
        if (m_btnStart.GetComponent<AnimationSolver>() == null)
        {
            m_btnStart.AddComponent<AnimationSolver>();
        }
        if (m_btnSelect.GetComponent<AnimationSolver>() == null)
        {
            m_btnSelect.AddComponent<AnimationSolver>();
        }
        if (m_btnB.GetComponent<AnimationSolver>() == null)
        {
            m_btnB.AddComponent<AnimationSolver>();
        }
        if (focusInfoObj.GetComponent<AnimationSolver>() == null)
        {
            focusInfoObj.AddComponent<AnimationSolver>();
        }
        // Each element must be non-null, because GetComponent is called on every entry.
        for (int i = 0; i < dispTitles.Length; i++)
        {
            if (dispTitles[i].GetComponent<AnimationSolver>() == null)
            {
                dispTitles[i].AddComponent<AnimationSolver>();
            }
        }
        if (dispTitle_1.GetComponent<AnimationSolver>() == null)
        {
            dispTitle_1.AddComponent<AnimationSolver>();
        }
        if (focusInfoRoot.GetComponent<AnimationSolver>() == null)
        {
            focusInfoRoot.AddComponent<AnimationSolver>();
        }
        if (fadeBlack.GetComponent<AnimationSolver>() == null)
        {
            fadeBlack.AddComponent<AnimationSolver>();
        }

        m_wndTemp = Dojo_List.Dojo_Char;

        // The window starts hidden: after 0.33 s HidePanel deactivates this object and re-enables
        // keys through GameRes. Start still runs before that delay ends.
        StartCoroutine(HidePanel(0.33f));
    }

    void Start () {
        OnInitWindow();
	}

    /// <summary>
    /// Every FadeIn call here gets zero times and matching start and end values, which snaps each
    /// widget into place. The back button sits at x -700 and the right-hand buttons at x 700, all
    /// at y -502, which is 20 units below the y -482 they rise to in FadeInAnim. The title and
    /// focus root sit 100 units to the side of x 0. Both tabs are then initialised.
    /// </summary>
    public void OnInitWindow()
    {
        //任意タッチ
        m_btnB.GetComponent<AnimationSolver>().FadeIn(0.0f, 0.0f, new Vector3(-700.0F, -502.0F, 0), new Vector3(-700.0F, -502.0F, 0), 0.0F, 0.0F);

        m_btnFormat.GetComponent<AnimationSolver>().FadeIn(0.0f, 0.0f, new Vector3(700.0F, -502.0F, 0), new Vector3(700.0F, -502.0F, 0), 0.0F, 0.0F);
        m_btnStart.GetComponent<AnimationSolver>().FadeIn(0.0f, 0.0f, new Vector3(700.0F, -502.0F, 0), new Vector3(700.0F, -502.0F, 0), 0.0F, 0.0F);
        m_btnSelect.GetComponent<AnimationSolver>().FadeIn(0.0f, 0.0f, new Vector3(700.0F, -502.0F, 0), new Vector3(700.0F, -502.0F, 0), 0.0F, 0.0F);

        focusInfoRoot.GetComponent<AnimationSolver>().FadeIn(0.0f, 0.0f, new Vector3(-100.0F, 0.0F, 0), new Vector3(-100.0F, 0.0F, 0), 0.0F, 0.0F);
        dispTitle_1.GetComponent<AnimationSolver>().FadeIn(0.0f, 0.0f, new Vector3(100.0F, 0.0F, 0), new Vector3(100.0F, 0.0F, 0), 0.0F, 0.0F);

        dojoCharTab.GetComponent<DojoCharTab>().OnInitWindow();
        dojoRuleTab.GetComponent<DojoRuleTab>().OnInitWindow();
    }
    
    /// <summary>
    /// Removes the NGUI tweens left on the focus root and title so they can't keep animating after
    /// the window hides. Setting the focus root's alpha to 0 makes ShowHideFocusTexture treat it as
    /// already hidden on the next Char switch.
    /// </summary>
    public void DestroyBeforeAnimation()
    {
        if (this.focusInfoRoot.GetComponent<TweenPosition>() != null)
		{
			Destroy (this.focusInfoRoot.GetComponent<TweenPosition> ());
		}
		if (this.focusInfoRoot.GetComponent<TweenAlpha>() != null)
		{
			Destroy (this.focusInfoRoot.GetComponent<TweenAlpha> ());
		}
		if (this.focusInfoRoot.GetComponent<TweenScale>() != null)
		{
			Destroy (this.focusInfoRoot.GetComponent<TweenScale> ());
		}
		if (this.dispTitle_1.GetComponent<TweenPosition>() != null)
		{
			Destroy (this.dispTitle_1.GetComponent<TweenPosition> ());
		}
		if (this.dispTitle_1.GetComponent<TweenAlpha>() != null)
		{
			Destroy (this.dispTitle_1.GetComponent<TweenAlpha> ());
		}
		if (this.dispTitle_1.GetComponent<TweenScale>() != null)
		{
			Destroy (this.dispTitle_1.GetComponent<TweenScale>());
		}

		this.focusInfoRoot.GetComponent<UIWidget>().alpha = 0.0f;
	}

    /// <summary>
    /// Disables key input on both tabs. This window's own isEnableKey is not changed here, so input
    /// waits for EnableKey or a ChangeWnd.
    /// </summary>
    public void OnShowWindow()
    {
        dojoCharTab.GetComponent<DojoCharTab>().isEnableKey = false;
        dojoRuleTab.GetComponent<DojoRuleTab>().isEnableKey = false;

        // 道場用BGMを再生する
        SoundManager.m_pYomiSound.PlayBGM(Game.GameEngine.WSD_BGM_SETTING);
        SetTitle(m_wndSelect);
        SetBtnInitStatus(m_wndSelect);

        switch (m_wndSelect)
        {
            case Dojo_List.Dojo_Char:
                dojoCharTab.GetComponent<DojoCharTab>().OnShowWindow();
                break;

            case Dojo_List.Dojo_Rule:
                dojoRuleTab.GetComponent<DojoRuleTab>().OnShowWindow();
                break;
        }
        // The panel is made fully visible before the per-widget fade-ins start from alpha 0.
        this.transform.GetComponent<UIPanel>().alpha = 1.0f;
        FadeInAnim(m_wndSelect);
    }

    /// <summary>
    /// Keys stay blocked for 0.5 s after a tab switch, while the buttons and titles are still
    /// animating.
    /// </summary>
    IEnumerator ChangeLockState()
    {
        yield return new WaitForSeconds(0.5f);
        isEnableKey = true;
    }

    public bool isAutoSave()
    {
        return false;
    }


    /// <summary>
    /// Only the character tab has a button state to reset; the Dojo_Rule case does nothing.
    /// </summary>
    public void SetBtnInitStatus(Dojo_List wndCurrent)
    {
        switch ((int)wndCurrent)
        {
            case (int)Dojo_List.Dojo_Char:
                dojoCharTab.GetComponent<DojoCharTab>().SetBtnInitStatus();
                break;

            case (int)Dojo_List.Dojo_Rule:
                break;
        }
    }

    /// <summary>
    /// Maps Char to index 1 and Rule to index 2, then walks i = 1 and 2 and looks up child
    /// DispTitleText_(i+1). For Char, DispTitleText_2 gets alpha 1 and DispTitleText_3 gets alpha
    /// 0, and Rule reverses this. Both children must exist under DispTitle, or GetComponent is
    /// called on a null Find result.
    /// </summary>
    public void SetTitle(Dojo_List wndList)
    {
        int index = 0;

        switch (wndList)
        {
            case Dojo_List.Dojo_Char:
                index = 1;
                break;

            case Dojo_List.Dojo_Rule:
                index = 2;
                break;
        }

        for (int i = 1; i <= 2; i++)
        {
            if (i == index)
            {
                this.transform.Find("DispTitle/DispTitleText_" + (i + 1).ToString()).GetComponent<UITexture>().alpha = 1.0f;

            }
            else
            {
                this.transform.Find("DispTitle/DispTitleText_" + (i + 1).ToString()).GetComponent<UITexture>().alpha = 0.0f;
            }
        }
    }

    /// <summary>
    /// The title slides in from x 100 to 0. The focus root slides in from x -100 only on the rule
    /// tab, because ShowHideFocusTexture keeps it hidden on the character tab. The buttons rise
    /// from y -502 to -482, showing the same pairs that ShowCmdButton shows: B with Select on Char,
    /// and B with Start on Rule.
    /// </summary>
    private void FadeInAnim(Dojo_List curWndList)
    {
        dispTitle_1.GetComponent<AnimationSolver>().FadeIn(0.33f, 0.33f, new Vector3(100.0F, 0.0F, 0), new Vector3(0, 0, 0), 0.0f, 1.0f);
        if (curWndList != Dojo_List.Dojo_Char)
        {
            focusInfoRoot.GetComponent<AnimationSolver>().FadeIn(0.33f, 0.33f, new Vector3(-100.0F, 0.0F, 0), new Vector3(0, 0, 0), 0.0f, 1.0f);
        }
        switch (curWndList)
        {
            case Dojo_List.Dojo_Char:
                m_btnB.GetComponent<AnimationSolver>().FadeIn(0.5f, 0.4f, new Vector3(-700.0F, -502.0F, 0), new Vector3(-700.0F, -482.0F, 0), 0.0f, 1.0f);
                m_btnSelect.GetComponent<AnimationSolver>().FadeIn(0.5f, 0.4f, new Vector3(700.0F, -502.0F, 0), new Vector3(700.0F, -482.0F, 0), 0.0f, 1.0f);
                break;
            case Dojo_List.Dojo_Rule:
                m_btnB.GetComponent<AnimationSolver>().FadeIn(0.5f, 0.4f, new Vector3(-700.0F, -502.0F, 0), new Vector3(-700.0F, -482.0F, 0), 0.0f, 1.0f);
                m_btnStart.GetComponent<AnimationSolver>().FadeIn(0.5f, 0.4f, new Vector3(700.0F, -502.0F, 0), new Vector3(700.0F, -482.0F, 0), 0.0f, 1.0f);
                break;
        }
    }

    /// <summary>
    /// The title drifts up to y 20 while its alpha goes from 1 to 0, and the other widgets use the
    /// alpha-only FadeIn overload. The 0.33 s hide delay falls just after the 0.3 values passed to
    /// these fades.
    /// </summary>
    private void FadeOutAnim(Dojo_List curWndList)
    {
        dispTitle_1.GetComponent<AnimationSolver>().FadeIn(0.0F, 0.3f, new Vector3(0, 0, 0), new Vector3(0.0F, 20.0F, 0), 1.0f, 0.0f);
        focusInfoRoot.GetComponent<AnimationSolver>().FadeIn(0.0F, 0.3f, 1.0f, 0.0f);
        switch (curWndList)
        {
            case Dojo_List.Dojo_Char:
                m_btnSelect.GetComponent<AnimationSolver>().FadeIn(0.0F, 0.3f, 1.0f, 0.0f);
                m_btnB.GetComponent<AnimationSolver>().FadeIn(0.0F, 0.3f, 1.0f, 0.0f);
                break;
            case Dojo_List.Dojo_Rule:
                m_btnB.GetComponent<AnimationSolver>().FadeIn(0.0F, 0.3f, 1.0f, 0.0f);
                m_btnStart.GetComponent<AnimationSolver>().FadeIn(0.0F, 0.3f, 1.0f, 0.0f);
                break;
        }
        StartCoroutine(HidePanel(0.33f));
        m_wndSelect = Dojo_List.Dojo_Char;
    }

    /// <summary>
    /// The order matters. Tweens are stripped first, and the panel alpha is put back to 1 so the
    /// next activation isn't invisible. The object is then deactivated, and global keys are
    /// re-enabled last; that step still runs because the coroutine doesn't yield again after
    /// SetActive(false).
    /// </summary>
    IEnumerator HidePanel(float delay)
    {
        yield return new WaitForSeconds(delay);
        DestroyBeforeAnimation();
        this.transform.GetComponent<UIPanel>().alpha = 1.0f;
        this.gameObject.SetActive(false);
        GameRes.g_GameRes.EnableKey(true);
    }

    /// <summary>
    /// A delayed wrapper so a caller can start MyDestroy after a wait through StartCoroutine.
    /// </summary>
    public IEnumerator MyDestroy_(float delay)
    {
        yield return new WaitForSeconds(delay);
        MyDestroy();
    }

    /// <summary>
    /// Keys are locked first so no command lands during the fade-out. Then the active tab tears
    /// itself down, and FadeOutAnim both animates the window out and schedules HidePanel.
    /// </summary>
    public void MyDestroy()
    {
        isEnableKey = false;
        switch (m_wndSelect)
        {
            case Dojo_List.Dojo_Char:
                dojoCharTab.GetComponent<DojoCharTab>().MyDestroy();
                break;
            case Dojo_List.Dojo_Rule:
                dojoRuleTab.GetComponent<DojoRuleTab>().MyDestroy();
                break;
        }
        this.FadeOutAnim(m_wndSelect);
    }

    /// <summary>
    /// The button and focus visibility changes are idempotent, because they check the current
    /// alpha. The tab logic compares nNewWnd with the previous m_wndSelect, which is only
    /// overwritten at the end. Choosing Char while already on Char changes nothing beyond the
    /// buttons. Choosing Rule always runs Initialize1; coming from Char it also swaps tabs, while
    /// Rule to Rule runs Initialize2.
    /// </summary>
    public void ChangeWnd(Dojo_List nNewWnd)
    {
        this.m_wndTemp = nNewWnd;
        ShowCmdButton(nNewWnd);
        ShowHideFocusTexture(nNewWnd);

        isEnableKey = false;
        dojoRuleTab.GetComponent<DojoRuleTab>().isEnableKey = false;
        dojoRuleTab.GetComponent<DojoRuleTab>().isEnableKey = false;

        switch (nNewWnd)
        {
            case Dojo_List.Dojo_Char:
                if (m_wndSelect == Dojo_List.Dojo_Rule)
                {
                    dojoRuleTab.GetComponent<DojoRuleTab>().MyDestroy();
                    dojoCharTab.GetComponent<DojoCharTab>().Initialize();
                    dojoCharTab.GetComponent<DojoCharTab>().OnShowWindow();
                    // The incoming title grows from scale 0.9 to 1 as its alpha goes from 0 to 1
                    // over 0.5, while the outgoing title shrinks from 1 to 0.9 and fades over
                    // 0.33.
                    dispTitles[1].GetComponent<AnimationSolver>().FadeIn(0.0f, 0.5f, 0, 1, Vector3.one * 0.9f, Vector3.one);
                    dispTitles[2].GetComponent<AnimationSolver>().FadeIn(0.0f, 0.33f, 1, 0, Vector3.one, Vector3.one * 0.9f);
                }
                break;

            case Dojo_List.Dojo_Rule:
                dojoRuleTab.GetComponent<DojoRuleTab>().Initialize1();
                if (m_wndSelect == Dojo_List.Dojo_Char)
                {
                    dojoCharTab.GetComponent<DojoCharTab>().MyDestroy();
                    dojoRuleTab.GetComponent<DojoRuleTab>().OnShowWindow();
                    dispTitles[2].GetComponent<AnimationSolver>().FadeIn(0.0f, 0.5f, 0, 1, Vector3.one * 0.9f, Vector3.one);
                    dispTitles[1].GetComponent<AnimationSolver>().FadeIn(0.0f, 0.33f, 1, 0, Vector3.one, Vector3.one * 0.9f);
                }
                else
                {
                    dojoRuleTab.GetComponent<DojoRuleTab>().Initialize2();
                }
                break;
            default:
                break;
        }

        m_wndSelect = nNewWnd;

        StartCoroutine(ChangeLockState());
    }

    /// <summary>
    /// Chooses which right-hand button is visible for each tab: Select on Char, Start on Rule. B is
    /// shown in both, and m_btnFormat is hidden in both cases here.
    /// </summary>
    public void ShowCmdButton(Dojo_List nextWnd)
    {
        switch (nextWnd)
        {
            case Dojo_List.Dojo_Char:
                ShowHideCmdButton(m_btnFormat, new Vector3(700.0F, -482.0F, 0), new Vector3(700.0F, -482.0F, 0), false);
                ShowHideCmdButton(m_btnStart, new Vector3(700.0F, -482.0F, 0), new Vector3(700.0F, -482.0F, 0), false);
                ShowHideCmdButton(m_btnB, new Vector3(-700.0F, -502.0F, 0), new Vector3(-700.0F, -482.0F, 0), true);
                ShowHideCmdButton(m_btnSelect, new Vector3(700.0F, -502.0F, 0), new Vector3(700.0F, -482.0F, 0), true);
                break;

            case Dojo_List.Dojo_Rule:
                ShowHideCmdButton(m_btnFormat, new Vector3(700.0F, -482.0F, 0), new Vector3(700.0F, -482.0F, 0), false);
                ShowHideCmdButton(m_btnStart, new Vector3(700.0F, -502.0F, 0), new Vector3(700.0F, -482.0F, 0), true);
                ShowHideCmdButton(m_btnB, new Vector3(-700.0F, -502.0F, 0), new Vector3(-700.0F, -482.0F, 0), true);
                ShowHideCmdButton(m_btnSelect, new Vector3(700.0F, -502.0F, 0), new Vector3(700.0F, -482.0F, 0), false);
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Returns early when the alpha already equals the target exactly (1 for show, 0 for hide), so
    /// repeated switches don't restart a finished fade. A button caught mid-fade fails both checks
    /// and is animated again. The hide branch uses the alpha-only overload, so startPos and
    /// targetPos are ignored there.
    /// </summary>
    private void ShowHideCmdButton(GameObject target, Vector3 startPos, Vector3 targetPos, bool shState)
    {
        if (shState && target.GetComponent<UITexture>().alpha == 1.0f)
        {
            return;
        }
        if (!shState && target.GetComponent<UITexture>().alpha == 0.0f)
        {
            return;
        }

        if (shState)
        {
            target.GetComponent<AnimationSolver>().FadeIn(
                0.5f, 0.4f,
               startPos,
               targetPos,
                0f, 1f);

        }
        else if (!shState)
        {
            target.GetComponent<AnimationSolver>().FadeIn(0.0f, 0.33f, 1.0f, 0.0f);
        }
    }

    /// <summary>
    /// Uses the same exact-alpha checks as ShowHideCmdButton, hiding the focus panel on the
    /// character tab and showing it in place at the origin on the rule tab.
    /// </summary>
    public void ShowHideFocusTexture(Dojo_List nextWnd)
    {
        switch (nextWnd)
        {
            case Dojo_List.Dojo_Char:
                if (focusInfoRoot.GetComponent<UIWidget>().alpha == 0.0f)
                {
                    break;
                }
                focusInfoRoot.GetComponent<AnimationSolver>().FadeIn(0.0f, 0.33f, 1.0f, 0.0f);
                break;
            case Dojo_List.Dojo_Rule:
                if (focusInfoRoot.GetComponent<UIWidget>().alpha == 1.0f)
                {
                    break;
                }
                focusInfoRoot.GetComponent<AnimationSolver>().FadeIn(0.0f, 0.33f, new Vector3(0, 0, 0), new Vector3(0, 0, 0), 0.0f, 1.0f);
                break;
        }
    }

    /// <summary>
    /// Loads a Texture from the Resources path UI/D1/ plus the given name. The "as" cast gives null
    /// if the asset is missing or isn't a Texture, and that null is then assigned as mainTexture.
    /// The widget fades out while moving from x 0 to 16 over 1/12 s (about 0.083), and comes back
    /// from x -16 to 0. The texture swap waits 0.1 s, the same value passed first to the second
    /// FadeIn call.
    /// </summary>
    public void SetFocusTexture(string focusTexName)
    {
        Texture texCur = Resources.Load("UI/D1/" + focusTexName) as Texture;

        focusInfoObj.GetComponent<AnimationSolver>().FadeIn(0.0F, 1.0f / 12.0f, new Vector3(0.0F, -385.0F, 0), new Vector3(16.0F, -385.0F, 0), 1.0f, 0.0f);

        StartCoroutine(ChangeFocusTexture(texCur, 0.1f));
        focusInfoObj.GetComponent<AnimationSolver>().FadeIn(0.1F, 1.0f / 12.0f, new Vector3(-16.0F, -385.0F, 0), new Vector3(0.0F, -385.0F, 0), 0.0f, 1.0f);
    }

    IEnumerator ChangeFocusTexture(Texture tex, float t)
    {
        yield return new WaitForSeconds(t);
        focusInfoObj.GetComponent<UITexture>().mainTexture = tex;
    }

    /// <summary>
    /// Treats at least two characters as unlocked, even if GetDojoLocked reports fewer. Any
    /// selection index at or above that count counts as locked. For example, a result of 0 is
    /// raised to 2, so index 1 is allowed and index 2 is locked; a result of 5 allows indices 0 to
    /// 4.
    /// </summary>
    private bool IsLockedCharacter()
    {
        int numOfUnlocked = Global.g_userInfo.GetDojoLocked();
        if(numOfUnlocked < 2)
        {
            numOfUnlocked = 2;
        }
        int select = dojoCharTab.GetComponent<DojoCharTab>().m_nDojoCharSelect;
        if (select >= numOfUnlocked)
        {
            return true;
        }
        return false;
    }
    //-------------------------------------------------------------------
    // UI - commond

    // ボタンイベント
    public void OnCommand(string objName)
    {
        // Both on-screen buttons and Update route through here, so this single check blocks every
        // command while keys are locked.
        if (!isEnableKey) { return; }

        switch (objName)
        {
            // From the character tab, back leaves the window through the parent's ShogiWndMgr;
            // from the rule tab it returns to the character tab.
            case "btnB":
                SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_CANCEL);
                if (m_wndSelect == Dojo_List.Dojo_Char)
                {
                    MyDestroy();
                    transform.parent.GetComponent<ShogiWndMgr>().SwitchWindow(1, 3);
                }
                else if (m_wndSelect == Dojo_List.Dojo_Rule)
                {
                    ChangeWnd(Dojo_List.Dojo_Char);
                }
                break;

            case "btnStart":
                // When CheckPauseData returns true, the command stops with no sound and no state
                // change.
                if (dojoCharTab.GetComponent<DojoCharTab>().CheckPauseData())
                {
                    return;
                }
                SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_SET);
                Global.g_userInfo.SetGameMode(Global.GAME_MODE.GAME_MODE_DOJO_NEW);
                // The tab writes its settings into DojoRuleTab.rule_dojo, which is then shared as
                // both the play rule and the saved dojo rule set.
                dojoRuleTab.GetComponent<DojoRuleTab>().SetparamsToRuleSetInfo();

                Global.g_playRule = DojoRuleTab.rule_dojo;
                Global.g_ruleSetInfo.ruleset_dojo = DojoRuleTab.rule_dojo;

                // Clamps the stored character to 0 to 7 before indexing DOJO_LEVELS, which
                // therefore needs at least eight entries. For example, -1 becomes 0 and 9 becomes
                // 7.
                int nDojoChara = Global.g_userInfo.GetDojoChara();
                if (nDojoChara < 0) nDojoChara = 0;
                if (nDojoChara >= 8) nDojoChara = 7;
                Global.g_playRule.nCpuLevel = Global.DOJO_LEVELS[nDojoChara];

                // 安全のため、対局開始時に明示的にキーを無効化しておく
                dojoRuleTab.GetComponent<DojoRuleTab>().isEnableKey = false;
                // The chosen rules and character are saved before the window changes.
                ShogiSaveData.g_shogiSaveData.SaveSysData();

                // コメントとボイスを世界感のONOFF判定に従って再生と停止を行う
                OptionTab.ME.UpdateUIToSettingValue(true);

                // コメント、ボイスの音量の状態をAudioManagerに送る
                PlayerInfoRootControl.ME.UpdateValueToSetting();

                // This fetches this same component, so the window starts its own fade-out and hide
                // before the manager switches windows.
                gameObject.GetComponent<DojoSettingWnd>().MyDestroy();

                ShogiWndMgr.Instance.SwitchWindow(0, 19);
                break;
            case "btnSelect":
                // The lock check is repeated here because a button click reaches OnCommand without
                // passing through Update.
                if (IsLockedCharacter())
                {
                    SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_NO);
                    return;
                }

                if (dojoCharTab.GetComponent<DojoCharTab>().CheckPauseData())
                {
                    return;
                }
                SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_SET);
                dojoCharTab.GetComponent<DojoCharTab>().SetFocus();
                dojoCharTab.GetComponent<DojoCharTab>().ShowSelectedPlayerInfo();
                dojoCharTab.GetComponent<DojoCharTab>().ShowMyInfo();

                // The chosen index is stored here; btnStart later reads it back through
                // GetDojoChara to pick the CPU level.
                Global.g_userInfo.SetDojoChara(dojoCharTab.GetComponent<DojoCharTab>().m_nDojoCharSelect);
    
                ChangeWnd(Dojo_List.Dojo_Rule);

                break;
        }
    }

    /// <summary>
    /// Sets this window's flag and that of the active tab only; the inactive tab's flag stays as it
    /// was.
    /// </summary>
    public void EnableKey(bool enable)
    {
        isEnableKey = enable;
        switch (m_wndSelect)
        {
            case Dojo_List.Dojo_Char:
                dojoCharTab.GetComponent<DojoCharTab>().isEnableKey = enable;
                break;
            case Dojo_List.Dojo_Rule:
                dojoRuleTab.GetComponent<DojoRuleTab>().isEnableKey = enable;
                break;
        }
    }

    public bool IsEnableKey()
    {
        return isEnableKey;
    }
    /// <summary>
    /// B triggers back. A, Return, KeypadEnter or Space trigger Select on the character tab and
    /// Start on the rule tab. A locked character is rejected before ClickCmdButton, so the button
    /// doesn't animate for a refused press.
    /// </summary>
    void Update()
    {
        if (!isEnableKey) { return; }

        if (Input.GetKeyUp(KeyCode.B))
        {
            m_btnB.GetComponent<AnimationSolver>().ClickCmdButton();
            OnCommand("btnB");
        }
        else if (Input.GetKeyUp(KeyCode.A) || Input.GetKeyUp(KeyCode.Return) || Input.GetKeyUp(KeyCode.KeypadEnter) || Input.GetKeyUp(KeyCode.Space))
        {
            if (m_wndSelect == Dojo_List.Dojo_Char)
            {
                if(IsLockedCharacter())
                {
                    SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_NO);
                    return;
                }
                m_btnSelect.GetComponent<AnimationSolver>().ClickCmdButton();
                OnCommand("btnSelect");
            }
            else if (m_wndSelect == Dojo_List.Dojo_Rule)
            {
                m_btnStart.GetComponent<AnimationSolver>().ClickCmdButton();
                OnCommand("btnStart");
            }
        }
    }
    /// <summary>
    /// Plays the cursor sound effect for callers outside this class.
    /// </summary>
    public void PlayCursorAudio()
    {
        SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_CURSOR);
    }
}
