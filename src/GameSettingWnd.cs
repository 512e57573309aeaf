/*
 * Runs a settings window that hosts five child tabs (game menu, opponent select and three rule-set
 * tabs), a title strip of four left/right image pairs, a focus-info texture and three command
 * buttons. m_wndSelect holds the current tab and decides which child receives key locks, teardown
 * and commands. ChangeWnd swaps tabs by tearing down the outgoing one, showing the incoming one
 * and cross-fading the titles, then re-enables input one second later through ChangeLockState.
 * OnShowWindow is the entry when the panel appears, and MyDestroy fades everything out,
 * deactivates the object after 0.33 s and resets the selection to WND_GAMESET. Input arrives
 * through OnCommand and the B key in Update, and both are gated by isEnableKey.
 */
using System.Collections;
using Game;
using UnityEngine;

public class GameSettingWnd : MonoBehaviour
{
	/// <summary>
	/// WND_NONE is -1, so the real tabs number from 0. No switch in this class has a case for it,
	/// so it falls through to defaults everywhere.
	/// </summary>
	public enum WND_LIST
	{
		WND_NONE = -1,
		WND_GAMESET,
		WND_SELOPP,
		WND_RULESETPVC,
		WND_RULESETPVP,
		WND_RULESET,
		WND_KIFU_LOAD
	}

	private string IDS_AUTOSAVE_TITLE = "このアニメーションの表示中はオートセーブを行っています。\nデータが破損する可能性がありますので、\n電源を切らないようにしてください。";

	private string IDS_JOYCON_SET_ERROR = "Joy-Con(ジョイコン)を2本用意してください。\n横持ちでご利用の場合は、Joy-Conを各1本ずつ無線でつないでください。";

	/// <summary>
	/// Gates OnCommand and the B key in Update. It becomes true only through EnableKey(true), which
	/// ChangeLockState calls one second after a show or a tab switch. ChangeWnd and MyDestroy clear
	/// it at once.
	/// </summary>
	private bool isEnableKey;

	/// <summary>
	/// Assigned in Awake, so it refers to whichever instance awoke most recently.
	/// </summary>
	public static GameSettingWnd Instance;

	/// <summary>
	/// Current tab. It picks the child that receives EnableKey and MyDestroy, the branch taken in
	/// OnCommand, and the outgoing side of each ChangeWnd transition.
	/// </summary>
	public WND_LIST m_wndSelect;

	/// <summary>
	/// Set to every target passed to ChangeWnd, including ones that hit the default branch, and set
	/// to WND_GAMESET in Awake.
	/// </summary>
	public WND_LIST m_wndTemp;

	public GameObject gameMenuTab;

	public GameObject selOppTab;

	public GameObject ruleSetTab;

	public GameObject ruleSetTabPVC;

	public GameObject ruleSetTabPVP;

	public GameObject m_btnSelect;

	public GameObject m_btnStart;

	public GameObject m_btnB;

	public GameObject focusInfoRoot;

	public GameObject focusInfoObj;

	/// <summary>
	/// SetTitle and Awake index both title arrays 0 to 3, so each needs at least four elements.
	/// Pair 0 belongs to the game menu, 1 to opponent select, 2 to all three rule-set tabs and 3 to
	/// WND_KIFU_LOAD.
	/// </summary>
	public GameObject[] dispTitleL;

	public GameObject[] dispTitleR;

	public GameObject dispTitle_Root;

	public GameObject fadeBlack;

	/// <summary>
	/// Adds an AnimationSolver wherever one is missing before anything animates, because every
	/// later GetComponent&lt;AnimationSolver&gt;() call here uses the result without a null check.
	/// </summary>
	private void Awake()
	{
		Instance = this;
		m_wndSelect = WND_LIST.WND_GAMESET;
		if (m_btnB.GetComponent<AnimationSolver>() == null)
		{
			m_btnB.AddComponent<AnimationSolver>();
		}
		if (m_btnSelect.GetComponent<AnimationSolver>() == null)
		{
			m_btnSelect.AddComponent<AnimationSolver>();
		}
		if (m_btnStart.GetComponent<AnimationSolver>() == null)
		{
			m_btnStart.AddComponent<AnimationSolver>();
		}
		if (focusInfoRoot.GetComponent<AnimationSolver>() == null)
		{
			focusInfoRoot.AddComponent<AnimationSolver>();
		}
		if (focusInfoObj.GetComponent<AnimationSolver>() == null)
		{
			focusInfoObj.AddComponent<AnimationSolver>();
		}
		if (dispTitle_Root.GetComponent<AnimationSolver>() == null)
		{
			dispTitle_Root.AddComponent<AnimationSolver>();
		}
		for (int i = 0; i < 4; i++)
		{
			if (dispTitleL[i].GetComponent<AnimationSolver>() == null)
			{
				dispTitleL[i].AddComponent<AnimationSolver>();
			}
			if (dispTitleR[i].GetComponent<AnimationSolver>() == null)
			{
				dispTitleR[i].AddComponent<AnimationSolver>();
			}
		}
		if (fadeBlack.GetComponent<AnimationSolver>() == null)
		{
			fadeBlack.AddComponent<AnimationSolver>();
		}
		// OnInitWindow parks every animated object at its hidden starting pose. DeactivePanel then
		// waits 1.5 s, restores the panel alpha to 1 and deactivates the object, so it is already
		// at full alpha the next time it is activated.
		m_wndTemp = WND_LIST.WND_GAMESET;
		OnInitWindow();
		StartCoroutine(DeactivePanel(1.5f));
	}

	/// <summary>
	/// Removes any tween components still on the focus and title roots so that no earlier motion
	/// keeps running, then hides the focus root with alpha 0. The (bool) cast uses Unity's object
	/// truth test, which is false for a missing or destroyed component.
	/// </summary>
	public void DestroyBeforeAnimation()
	{
		if ((bool)focusInfoRoot.GetComponent<TweenPosition>())
		{
			Object.Destroy(focusInfoRoot.GetComponent<TweenPosition>());
		}
		if ((bool)focusInfoRoot.GetComponent<TweenAlpha>())
		{
			Object.Destroy(focusInfoRoot.GetComponent<TweenAlpha>());
		}
		if ((bool)focusInfoRoot.GetComponent<TweenScale>())
		{
			Object.Destroy(focusInfoRoot.GetComponent<TweenScale>());
		}
		if ((bool)dispTitle_Root.GetComponent<TweenPosition>())
		{
			Object.Destroy(dispTitle_Root.GetComponent<TweenPosition>());
		}
		if ((bool)dispTitle_Root.GetComponent<TweenAlpha>())
		{
			Object.Destroy(dispTitle_Root.GetComponent<TweenAlpha>());
		}
		if ((bool)dispTitle_Root.GetComponent<TweenScale>())
		{
			Object.Destroy(dispTitle_Root.GetComponent<TweenScale>());
		}
		focusInfoRoot.GetComponent<UIWidget>().alpha = 0f;
	}

	/// <summary>
	/// Deactivating the GameObject also stops every coroutine still running on this MonoBehaviour.
	/// </summary>
	public IEnumerator DeactivePanel(float delay)
	{
		yield return new WaitForSeconds(delay);
		base.gameObject.GetComponent<UIPanel>().alpha = 1f;
		base.gameObject.SetActive(false);
	}

	/// <summary>
	/// Each FadeIn call here passes equal start and end positions, zero timing values and alpha 0
	/// to 0. That snaps the object, hidden, to the offset that FadeInAnim later slides from; for
	/// example, the title root sits at x=100 and later slides to 0. After that, every tab is
	/// initialised and its keys are locked.
	/// </summary>
	public void OnInitWindow()
	{
		dispTitle_Root.GetComponent<AnimationSolver>().FadeIn(0f, 0f, new Vector3(100f, 0f, 0f), new Vector3(100f, 0f, 0f), 0f, 0f);
		focusInfoRoot.GetComponent<AnimationSolver>().FadeIn(0f, 0f, new Vector3(-100f, 0f, 0f), new Vector3(-100f, 0f, 0f), 0f, 0f);
		m_btnB.GetComponent<AnimationSolver>().FadeIn(0f, 0f, new Vector3(-700f, -502f, 0f), new Vector3(-700f, -502f, 0f), 0f, 0f);
		m_btnSelect.GetComponent<AnimationSolver>().FadeIn(0f, 0f, new Vector3(700f, -502f, 0f), new Vector3(700f, -502f, 0f), 0f, 0f);
		m_btnStart.GetComponent<AnimationSolver>().FadeIn(0f, 0f, new Vector3(700f, -502f, 0f), new Vector3(700f, -502f, 0f), 0f, 0f);
		gameMenuTab.GetComponent<GameMenuTab>().OnInitWindow();
		selOppTab.GetComponent<SelOppTab>().OnInitWindow();
		ruleSetTab.GetComponent<RuleSetTab>().OnInitWindow();
		ruleSetTabPVC.GetComponent<RuleSetTabPVC>().OnInitWindow();
		ruleSetTabPVP.GetComponent<RuleSetTabPVP>().OnInitWindow();
		gameMenuTab.GetComponent<GameMenuTab>().EnableKey(false);
		selOppTab.GetComponent<SelOppTab>().EnableKey(false);
		ruleSetTabPVC.GetComponent<RuleSetTabPVC>().EnableKey(false);
		ruleSetTabPVP.GetComponent<RuleSetTabPVP>().EnableKey(false);
		ruleSetTab.GetComponent<RuleSetTab>().EnableKey(false);
	}

	/// <summary>
	/// Maps a tab to a title index, and the three rule-set tabs share index 2. WND_NONE matches no
	/// case, so titleIdx stays 0 and the game-menu title shows. Example: for WND_RULESETPVP the
	/// index is 2, so pairs 0, 1 and 3 get alpha 0 and pair 2 gets alpha 1.
	/// </summary>
	public void SetTitle(WND_LIST wndList)
	{
		int titleIdx = 0;
		switch (wndList)
		{
		case WND_LIST.WND_GAMESET:
			titleIdx = 0;
			break;
		case WND_LIST.WND_SELOPP:
			titleIdx = 1;
			break;
		case WND_LIST.WND_RULESETPVC:
			titleIdx = 2;
			break;
		case WND_LIST.WND_RULESETPVP:
			titleIdx = 2;
			break;
		case WND_LIST.WND_RULESET:
			titleIdx = 2;
			break;
		case WND_LIST.WND_KIFU_LOAD:
			titleIdx = 3;
			break;
		}
		for (int i = 0; i < 4; i++)
		{
			if (i == titleIdx)
			{
				dispTitleL[i].GetComponent<UITexture>().alpha = 1f;
				dispTitleR[i].GetComponent<UITexture>().alpha = 1f;
			}
			else
			{
				dispTitleL[i].GetComponent<UITexture>().alpha = 0f;
				dispTitleR[i].GetComponent<UITexture>().alpha = 0f;
			}
		}
	}

	/// <summary>
	/// The steps run in this order: start the BGM, set the title, refresh the tab's button state,
	/// show the current tab, make the panel visible, start the fade-in, and unlock keys one second
	/// later. WND_KIFU_LOAD has no show case, so only the shared elements appear for it.
	/// </summary>
	public void OnShowWindow()
	{
		SoundManager.m_pYomiSound.PlayBGM(GameEngine.WSD_BGM_SETTING);
		SetTitle(m_wndSelect);
		SetBtnInitStatus(m_wndSelect);
		switch (m_wndSelect)
		{
		case WND_LIST.WND_GAMESET:
			gameMenuTab.GetComponent<GameMenuTab>().OnShowWindow();
			break;
		case WND_LIST.WND_SELOPP:
			selOppTab.GetComponent<SelOppTab>().OnShowWindow();
			break;
		case WND_LIST.WND_RULESETPVP:
			ruleSetTabPVP.GetComponent<RuleSetTabPVP>().OnShowWindow();
			break;
		case WND_LIST.WND_RULESETPVC:
			ruleSetTabPVC.GetComponent<RuleSetTabPVC>().OnShowWindow();
			break;
		case WND_LIST.WND_RULESET:
			ruleSetTab.GetComponent<RuleSetTab>().OnShowWindow();
			break;
		}
		// The Transform lookup resolves back to this same GameObject, so this sets this panel's
		// alpha.
		GetComponent<Transform>().GetComponent<UIPanel>().alpha = 1f;
		FadeInAnim(m_wndSelect);
		StartCoroutine(ChangeLockState());
	}

	/// <summary>
	/// The wait is one second. The slowest button fade in this class has timing values 0.5 and 0.4,
	/// so input resumes only after it. If HidePanel deactivates the object first, this coroutine
	/// stops and the keys stay locked.
	/// </summary>
	private IEnumerator ChangeLockState()
	{
		yield return new WaitForSeconds(1f);
		EnableKey(true);
	}

	/// <summary>
	/// Only the current tab is unlocked or locked. For WND_KIFU_LOAD and WND_NONE just the local
	/// flag changes.
	/// </summary>
	public void EnableKey(bool enable)
	{
		isEnableKey = enable;
		switch (m_wndSelect)
		{
		case WND_LIST.WND_GAMESET:
			gameMenuTab.GetComponent<GameMenuTab>().EnableKey(enable);
			break;
		case WND_LIST.WND_SELOPP:
			selOppTab.GetComponent<SelOppTab>().EnableKey(enable);
			break;
		case WND_LIST.WND_RULESET:
			ruleSetTab.GetComponent<RuleSetTab>().EnableKey(enable);
			break;
		case WND_LIST.WND_RULESETPVC:
			ruleSetTabPVC.GetComponent<RuleSetTabPVC>().EnableKey(enable);
			break;
		case WND_LIST.WND_RULESETPVP:
			ruleSetTabPVP.GetComponent<RuleSetTabPVP>().EnableKey(enable);
			break;
		}
	}

	public bool IsEnableKey()
	{
		return isEnableKey;
	}

	/// <summary>
	/// The flag is cleared first, so input stops even when the object is already inactive. In that
	/// case nothing else happens: no tab teardown, no fade and no reset of m_wndSelect.
	/// </summary>
	public void MyDestroy()
	{
		isEnableKey = false;
		if (!base.gameObject.activeSelf)
		{
			return;
		}
		switch (m_wndSelect)
		{
		case WND_LIST.WND_GAMESET:
			gameMenuTab.GetComponent<GameMenuTab>().MyDestroy();
			break;
		case WND_LIST.WND_SELOPP:
			selOppTab.GetComponent<SelOppTab>().MyDestroy();
			break;
		case WND_LIST.WND_RULESETPVC:
			ruleSetTabPVC.GetComponent<RuleSetTabPVC>().MyDestroy();
			break;
		case WND_LIST.WND_RULESETPVP:
			ruleSetTabPVP.GetComponent<RuleSetTabPVP>().MyDestroy();
			break;
		case WND_LIST.WND_RULESET:
			ruleSetTab.GetComponent<RuleSetTab>().MyDestroy();
			break;
		}
		// FadeOutAnim resets m_wndSelect to WND_GAMESET, so it must run after the tab teardown
		// above, which still needs the current value.
		FadeOutAnim(m_wndSelect);
	}

	/// <summary>
	/// Locks all five tabs regardless of which is current, then handles only the listed origin and
	/// target pairs. In each pair the outgoing title fades 1 to 0 and scales 1 to 0.9 using timing
	/// value 0.33, while the incoming title fades 0 to 1 and scales 0.9 to 1 using 0.5. An unlisted
	/// pair, such as WND_RULESETPVC requested from WND_GAMESET, updates only the buttons and
	/// m_wndSelect and swaps no tab.
	/// </summary>
	public void ChangeWnd(WND_LIST nNewWnd)
	{
		m_wndTemp = nNewWnd;
		ShowCmdButton(nNewWnd);
		ShowHideFocusTexture(nNewWnd);
		isEnableKey = false;
		gameMenuTab.GetComponent<GameMenuTab>().EnableKey(false);
		selOppTab.GetComponent<SelOppTab>().EnableKey(false);
		ruleSetTabPVC.GetComponent<RuleSetTabPVC>().EnableKey(false);
		ruleSetTabPVP.GetComponent<RuleSetTabPVP>().EnableKey(false);
		ruleSetTab.GetComponent<RuleSetTab>().EnableKey(false);
		switch (nNewWnd)
		{
		// Inside this case m_wndSelect still holds the old tab while the branch tests it; the
		// assignment after the switch then sets WND_GAMESET.
		case WND_LIST.WND_GAMESET:
			SetBtnInitStatus(nNewWnd);
			if (m_wndSelect == WND_LIST.WND_SELOPP)
			{
				selOppTab.GetComponent<SelOppTab>().MyDestroy();
				gameMenuTab.GetComponent<GameMenuTab>().OnShowWindow();
				dispTitleL[1].GetComponent<AnimationSolver>().FadeIn(0f, 0.33f, 1f, 0f, Vector3.one, Vector3.one * 0.9f);
				dispTitleR[1].GetComponent<AnimationSolver>().FadeIn(0f, 0.33f, 1f, 0f, Vector3.one, Vector3.one * 0.9f);
				dispTitleL[0].GetComponent<AnimationSolver>().FadeIn(0f, 0.5f, 0f, 1f, Vector3.one * 0.9f, Vector3.one);
				dispTitleR[0].GetComponent<AnimationSolver>().FadeIn(0f, 0.5f, 0f, 1f, Vector3.one * 0.9f, Vector3.one);
			}
			else if (m_wndSelect == WND_LIST.WND_RULESET)
			{
				ruleSetTab.GetComponent<RuleSetTab>().MyDestroy();
				gameMenuTab.GetComponent<GameMenuTab>().OnShowWindow();
				dispTitleL[2].GetComponent<AnimationSolver>().FadeIn(0f, 0.33f, 1f, 0f, Vector3.one, Vector3.one * 0.9f);
				dispTitleR[2].GetComponent<AnimationSolver>().FadeIn(0f, 0.33f, 1f, 0f, Vector3.one, Vector3.one * 0.9f);
				dispTitleL[0].GetComponent<AnimationSolver>().FadeIn(0f, 0.5f, 0f, 1f, Vector3.one * 0.9f, Vector3.one);
				dispTitleR[0].GetComponent<AnimationSolver>().FadeIn(0f, 0.5f, 0f, 1f, Vector3.one * 0.9f, Vector3.one);
			}
			break;
		case WND_LIST.WND_SELOPP:
			SetBtnInitStatus(nNewWnd);
			if (m_wndSelect == WND_LIST.WND_RULESETPVC)
			{
				m_wndSelect = WND_LIST.WND_SELOPP;
				ruleSetTabPVC.GetComponent<RuleSetTabPVC>().MyDestroy();
				selOppTab.GetComponent<SelOppTab>().OnShowWindow();
				dispTitleL[2].GetComponent<AnimationSolver>().FadeIn(0f, 0.33f, 1f, 0f, Vector3.one, Vector3.one * 0.9f);
				dispTitleR[2].GetComponent<AnimationSolver>().FadeIn(0f, 0.33f, 1f, 0f, Vector3.one, Vector3.one * 0.9f);
				dispTitleL[1].GetComponent<AnimationSolver>().FadeIn(0f, 0.5f, 0f, 1f, Vector3.one * 0.9f, Vector3.one);
				dispTitleR[1].GetComponent<AnimationSolver>().FadeIn(0f, 0.5f, 0f, 1f, Vector3.one * 0.9f, Vector3.one);
			}
			else if (m_wndSelect == WND_LIST.WND_RULESETPVP)
			{
				m_wndSelect = WND_LIST.WND_SELOPP;
				ruleSetTabPVP.GetComponent<RuleSetTabPVP>().MyDestroy();
				selOppTab.GetComponent<SelOppTab>().OnShowWindow();
				dispTitleL[2].GetComponent<AnimationSolver>().FadeIn(0f, 0.33f, 1f, 0f, Vector3.one, Vector3.one * 0.9f);
				dispTitleR[2].GetComponent<AnimationSolver>().FadeIn(0f, 0.33f, 1f, 0f, Vector3.one, Vector3.one * 0.9f);
				dispTitleL[1].GetComponent<AnimationSolver>().FadeIn(0f, 0.5f, 0f, 1f, Vector3.one * 0.9f, Vector3.one);
				dispTitleR[1].GetComponent<AnimationSolver>().FadeIn(0f, 0.5f, 0f, 1f, Vector3.one * 0.9f, Vector3.one);
			}
			else if (m_wndSelect == WND_LIST.WND_GAMESET)
			{
				m_wndSelect = WND_LIST.WND_SELOPP;
				gameMenuTab.GetComponent<GameMenuTab>().MyDestroy();
				selOppTab.GetComponent<SelOppTab>().OnShowWindow();
				dispTitleL[0].GetComponent<AnimationSolver>().FadeIn(0f, 0.33f, 1f, 0f, Vector3.one, Vector3.one * 0.9f);
				dispTitleR[0].GetComponent<AnimationSolver>().FadeIn(0f, 0.33f, 1f, 0f, Vector3.one, Vector3.one * 0.9f);
				dispTitleL[1].GetComponent<AnimationSolver>().FadeIn(0f, 0.5f, 0f, 1f, Vector3.one * 0.9f, Vector3.one);
				dispTitleR[1].GetComponent<AnimationSolver>().FadeIn(0f, 0.5f, 0f, 1f, Vector3.one * 0.9f, Vector3.one);
			}
			break;
		// Initialize runs before OnShowWindow, so the rule-set tab is rebuilt on every entry from
		// the game menu.
		case WND_LIST.WND_RULESET:
			SetBtnInitStatus(nNewWnd);
			if (m_wndSelect == WND_LIST.WND_GAMESET)
			{
				m_wndSelect = WND_LIST.WND_RULESET;
				gameMenuTab.GetComponent<GameMenuTab>().MyDestroy();
				ruleSetTab.GetComponent<RuleSetTab>().Initialize();
				ruleSetTab.GetComponent<RuleSetTab>().OnShowWindow();
				dispTitleL[0].GetComponent<AnimationSolver>().FadeIn(0f, 0.33f, 1f, 0f, Vector3.one, Vector3.one * 0.9f);
				dispTitleR[0].GetComponent<AnimationSolver>().FadeIn(0f, 0.33f, 1f, 0f, Vector3.one, Vector3.one * 0.9f);
				dispTitleL[2].GetComponent<AnimationSolver>().FadeIn(0f, 0.5f, 0f, 1f, Vector3.one * 0.9f, Vector3.one);
				dispTitleR[2].GetComponent<AnimationSolver>().FadeIn(0f, 0.5f, 0f, 1f, Vector3.one * 0.9f, Vector3.one);
			}
			break;
		// The PVC and PVP rule tabs can only be entered from opponent select, and this case does
		// not call SetBtnInitStatus.
		case WND_LIST.WND_RULESETPVC:
			if (m_wndSelect == WND_LIST.WND_SELOPP)
			{
				m_wndSelect = WND_LIST.WND_RULESETPVC;
				selOppTab.GetComponent<SelOppTab>().MyDestroy();
				ruleSetTabPVC.GetComponent<RuleSetTabPVC>().Initialize();
				ruleSetTabPVC.GetComponent<RuleSetTabPVC>().OnShowWindow();
				dispTitleL[1].GetComponent<AnimationSolver>().FadeIn(0f, 0.33f, 1f, 0f, Vector3.one, Vector3.one * 0.9f);
				dispTitleR[1].GetComponent<AnimationSolver>().FadeIn(0f, 0.33f, 1f, 0f, Vector3.one, Vector3.one * 0.9f);
				dispTitleL[2].GetComponent<AnimationSolver>().FadeIn(0f, 0.5f, 0f, 1f, Vector3.one * 0.9f, Vector3.one);
				dispTitleR[2].GetComponent<AnimationSolver>().FadeIn(0f, 0.5f, 0f, 1f, Vector3.one * 0.9f, Vector3.one);
			}
			break;
		case WND_LIST.WND_RULESETPVP:
			if (m_wndSelect == WND_LIST.WND_SELOPP)
			{
				m_wndSelect = WND_LIST.WND_RULESETPVP;
				selOppTab.GetComponent<SelOppTab>().MyDestroy();
				ruleSetTabPVP.GetComponent<RuleSetTabPVP>().Initialize();
				ruleSetTabPVP.GetComponent<RuleSetTabPVP>().OnShowWindow();
				dispTitleL[1].GetComponent<AnimationSolver>().FadeIn(0f, 0.33f, 1f, 0f, Vector3.one, Vector3.one * 0.9f);
				dispTitleR[1].GetComponent<AnimationSolver>().FadeIn(0f, 0.33f, 1f, 0f, Vector3.one, Vector3.one * 0.9f);
				dispTitleL[2].GetComponent<AnimationSolver>().FadeIn(0f, 0.5f, 0f, 1f, Vector3.one * 0.9f, Vector3.one);
				dispTitleR[2].GetComponent<AnimationSolver>().FadeIn(0f, 0.5f, 0f, 1f, Vector3.one * 0.9f, Vector3.one);
			}
			break;
		case WND_LIST.WND_KIFU_LOAD:
			SetBtnInitStatus(nNewWnd);
			break;
		// WND_NONE returns here after keys were already locked, so m_wndSelect stays unchanged and
		// no ChangeLockState is started to unlock them.
		default:
			return;
		}
		// Every matched case reaches this line, so m_wndSelect becomes nNewWnd even when no tab
		// was swapped.
		m_wndSelect = nNewWnd;
		StartCoroutine(ChangeLockState());
	}

	/// <summary>
	/// Sets the buttons for each target. The game menu and opponent select show only B, WND_RULESET
	/// shows B and Select, and the PVC and PVP tabs show B and Start. A shown button rises from
	/// y=-502 to -482. WND_KIFU_LOAD leaves all three buttons as they are.
	/// </summary>
	public void ShowCmdButton(WND_LIST nextWnd)
	{
		switch (nextWnd)
		{
		case WND_LIST.WND_GAMESET:
			ShowHideCmdButton(m_btnSelect, new Vector3(700f, -482f, 0f), new Vector3(700f, -482f, 0f), shState: false);
			ShowHideCmdButton(m_btnStart, new Vector3(700f, -482f, 0f), new Vector3(700f, -482f, 0f), shState: false);
			ShowHideCmdButton(m_btnB, new Vector3(-700f, -502f, 0f), new Vector3(-700f, -482f, 0f), shState: true);
			break;
		case WND_LIST.WND_SELOPP:
			ShowHideCmdButton(m_btnSelect, new Vector3(700f, -482f, 0f), new Vector3(700f, -482f, 0f), shState: false);
			ShowHideCmdButton(m_btnStart, new Vector3(700f, -482f, 0f), new Vector3(700f, -482f, 0f), shState: false);
			ShowHideCmdButton(m_btnB, new Vector3(-700f, -502f, 0f), new Vector3(-700f, -482f, 0f), shState: true);
			break;
		case WND_LIST.WND_RULESET:
			ShowHideCmdButton(m_btnSelect, new Vector3(700f, -502f, 0f), new Vector3(700f, -482f, 0f), shState: true);
			ShowHideCmdButton(m_btnStart, new Vector3(700f, -482f, 0f), new Vector3(700f, -482f, 0f), shState: false);
			ShowHideCmdButton(m_btnB, new Vector3(-700f, -502f, 0f), new Vector3(-700f, -482f, 0f), shState: true);
			break;
		case WND_LIST.WND_RULESETPVC:
		case WND_LIST.WND_RULESETPVP:
			ShowHideCmdButton(m_btnSelect, new Vector3(700f, -482f, 0f), new Vector3(700f, -482f, 0f), shState: false);
			ShowHideCmdButton(m_btnStart, new Vector3(700f, -502f, 0f), new Vector3(700f, -482f, 0f), shState: true);
			ShowHideCmdButton(m_btnB, new Vector3(-700f, -502f, 0f), new Vector3(-700f, -482f, 0f), shState: true);
			break;
		}
	}

	/// <summary>
	/// Called by ChangeWnd on every switch; its body is empty.
	/// </summary>
	public void ShowHideFocusTexture(WND_LIST nextWnd)
	{
	}

	/// <summary>
	/// Does nothing when the button's alpha already equals the requested end state, so repeated
	/// calls do not restart a fade. Because the test is exact, a button caught partway through a
	/// fade passes it and its animation is restarted.
	/// </summary>
	private void ShowHideCmdButton(GameObject target, Vector3 startPos, Vector3 targetPos, bool shState)
	{
		if (shState && target.GetComponent<UITexture>().alpha == 1f)
		{
			return;
		}
		if (!shState && target.GetComponent<UITexture>().alpha == 0f)
		{
			return;
		}
		if (shState)
		{
			// Shows the button with timing values 0.5 and 0.4, moving from startPos to targetPos
			// while alpha goes 0 to 1.
			target.GetComponent<AnimationSolver>().FadeIn(0.5f, 0.4f, startPos, targetPos, 0f, 1f);
		}
		else if (!shState)
		{
			// Hides the button with alpha 1 to 0 using timing value 0.33 and leaves its position
			// untouched, so the positions passed for a hide have no effect.
			target.GetComponent<AnimationSolver>().FadeIn(0f, 0.33f, 1f, 0f);
		}
	}

	/// <summary>
	/// Only the game-menu and opponent-select tabs refresh their comment and button state. The
	/// rule-set tabs and WND_KIFU_LOAD are left alone.
	/// </summary>
	public void SetBtnInitStatus(WND_LIST wndCurrent)
	{
		switch (wndCurrent)
		{
		case WND_LIST.WND_GAMESET:
			gameMenuTab.GetComponent<GameMenuTab>().UpdateComment();
			gameMenuTab.GetComponent<GameMenuTab>().SetBtnInitStatus();
			break;
		case WND_LIST.WND_SELOPP:
			selOppTab.GetComponent<SelOppTab>().UpdateComment();
			selOppTab.GetComponent<SelOppTab>().SetBtnInitStatus();
			break;
		case WND_LIST.WND_RULESETPVC:
		case WND_LIST.WND_RULESETPVP:
		case WND_LIST.WND_RULESET:
			break;
		}
	}

	/// <summary>
	/// Returns early when the requested texture name is already shown. Otherwise it loads from
	/// Resources under "UI/D1/". The current image slides x from 0 to 16 while fading out, the
	/// coroutine swaps the texture after 0.1 s, and the second FadeIn, whose first value is that
	/// same 0.1, slides the new image in from x=-16 to 0. The value 0.083333336 is 1/12. If the
	/// load fails, the `as` cast yields null and a null texture is assigned.
	/// </summary>
	public void SetFocusTexture(string focusTexName)
	{
		if (focusInfoObj.GetComponent<UITexture>().mainTexture.name == focusTexName)
		{
			return;
		}
		Texture tex = Resources.Load("UI/D1/" + focusTexName) as Texture;
		focusInfoObj.GetComponent<AnimationSolver>().FadeIn(0f, 0.083333336f, new Vector3(0f, -385f, 0f), new Vector3(16f, -385f, 0f), 1f, 0f);
		StartCoroutine(ChangeFocusTexture(tex, 0.1f));
		focusInfoObj.GetComponent<AnimationSolver>().FadeIn(0.1f, 0.083333336f, new Vector3(-16f, -385f, 0f), new Vector3(0f, -385f, 0f), 0f, 1f);
	}

	private IEnumerator ChangeFocusTexture(Texture tex, float t)
	{
		yield return new WaitForSeconds(t);
		focusInfoObj.GetComponent<UITexture>().mainTexture = tex;
	}

	/// <summary>
	/// Slides the title root in from x=100 and the focus root from x=-100 to the origin, with alpha
	/// 0 to 1. B is brought in for the three tabs listed, and Select only for WND_RULESET. The PVC
	/// and PVP tabs and WND_KIFU_LOAD get no button animation here.
	/// </summary>
	public void FadeInAnim(WND_LIST curWndList)
	{
		dispTitle_Root.GetComponent<AnimationSolver>().FadeIn(0.33f, 0.33f, new Vector3(100f, 0f, 0f), new Vector3(0f, 0f, 0f), 0f, 1f);
		focusInfoRoot.GetComponent<AnimationSolver>().FadeIn(0.33f, 0.33f, new Vector3(-100f, 0f, 0f), new Vector3(0f, 0f, 0f), 0f, 1f);
		switch (curWndList)
		{
		case WND_LIST.WND_GAMESET:
			m_btnB.GetComponent<AnimationSolver>().FadeIn(0.5f, 0.4f, new Vector3(-700f, -502f, 0f), new Vector3(-700f, -482f, 0f), 0f, 1f);
			break;
		case WND_LIST.WND_SELOPP:
			m_btnB.GetComponent<AnimationSolver>().FadeIn(0.5f, 0.4f, new Vector3(-700f, -502f, 0f), new Vector3(-700f, -482f, 0f), 0f, 1f);
			break;
		case WND_LIST.WND_RULESET:
			m_btnB.GetComponent<AnimationSolver>().FadeIn(0.5f, 0.4f, new Vector3(-700f, -502f, 0f), new Vector3(-700f, -482f, 0f), 0f, 1f);
			m_btnSelect.GetComponent<AnimationSolver>().FadeIn(0.5f, 0.4f, new Vector3(700f, -502f, 0f), new Vector3(700f, -482f, 0f), 0f, 1f);
			break;
		}
	}

	/// <summary>
	/// Lifts the title root from y=0 to 20 while fading it, and fades the focus root and the
	/// current tab's buttons. The panel is then deactivated after 0.33 s.
	/// </summary>
	public void FadeOutAnim(WND_LIST curWndList)
	{
		dispTitle_Root.GetComponent<AnimationSolver>().FadeIn(0f, 0.3f, new Vector3(0f, 0f, 0f), new Vector3(0f, 20f, 0f), 1f, 0f);
		focusInfoRoot.GetComponent<AnimationSolver>().FadeIn(0f, 0.3f, 1f, 0f);
		switch (curWndList)
		{
		case WND_LIST.WND_GAMESET:
			m_btnB.GetComponent<AnimationSolver>().FadeIn(0f, 0.3f, 1f, 0f);
			break;
		case WND_LIST.WND_SELOPP:
			m_btnB.GetComponent<AnimationSolver>().FadeIn(0f, 0.3f, 1f, 0f);
			break;
		case WND_LIST.WND_RULESETPVC:
		case WND_LIST.WND_RULESETPVP:
			m_btnB.GetComponent<AnimationSolver>().FadeIn(0f, 0.3f, 1f, 0f);
			m_btnStart.GetComponent<AnimationSolver>().FadeIn(0f, 0.3f, 1f, 0f);
			break;
		case WND_LIST.WND_RULESET:
			m_btnB.GetComponent<AnimationSolver>().FadeIn(0f, 0.3f, 1f, 0f);
			m_btnSelect.GetComponent<AnimationSolver>().FadeIn(0f, 0.3f, 1f, 0f);
			break;
		}
		StartCoroutine(HidePanel(0.33f));
		// Resetting to WND_GAMESET makes the next OnShowWindow start on the game menu.
		m_wndSelect = WND_LIST.WND_GAMESET;
	}

	private IEnumerator HidePanel(float delay)
	{
		yield return new WaitForSeconds(delay);
		base.gameObject.SetActive(false);
	}

	/// <summary>
	/// objName matches the button object names. Commands are ignored while isEnableKey is false,
	/// which covers the second after each show or switch.
	/// </summary>
	public void OnCommand(string objName)
	{
		if (!isEnableKey)
		{
			return;
		}
		switch (objName)
		{
		case "btnB":
			SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_SYOGI_CANCEL);
			if (m_wndSelect == WND_LIST.WND_GAMESET)
			{
				MyDestroy();
				ShogiWndMgr.Instance.SwitchWindow(1, 3);
			}
			else if (m_wndSelect == WND_LIST.WND_SELOPP)
			{
				// An opponent-select value of 1 leaves the settings window entirely and resets the
				// value to -1. Any other value steps back to the game menu.
				if (SelOppTab.Instance.g_nSelOppTabButtonSelect == 1)
				{
					SelOppTab.Instance.g_nSelOppTabButtonSelect = -1;
					Debug.Log("Game Mode on SettingWnd : " + Global.g_userInfo.GetGameMode());
					MyDestroy();
					ShogiWndMgr.Instance.SwitchWindow(0, 19);
				}
				else
				{
					ChangeWnd(WND_LIST.WND_GAMESET);
					m_wndSelect = WND_LIST.WND_GAMESET;
				}
			}
			else if (m_wndSelect == WND_LIST.WND_RULESET)
			{
				ChangeWnd(WND_LIST.WND_GAMESET);
				m_wndSelect = WND_LIST.WND_GAMESET;
			}
			else if (m_wndSelect == WND_LIST.WND_RULESETPVC)
			{
				ChangeWnd(WND_LIST.WND_SELOPP);
				m_wndSelect = WND_LIST.WND_SELOPP;
			}
			else if (m_wndSelect == WND_LIST.WND_RULESETPVP)
			{
				ChangeWnd(WND_LIST.WND_SELOPP);
				m_wndSelect = WND_LIST.WND_SELOPP;
			}
			break;
		// Only the PVC and PVP tabs copy their parameters into a rule, publish it to
		// Global.g_playRule and store it in the rule-set info; any other current tab falls
		// straight through. The rule is assigned before SaveSysData, so the saved data includes
		// it. The option and player displays are then refreshed, and MyDestroy runs before the
		// window switch.
		case "btnStart":
			SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_SYOGI_SET);
			if (m_wndSelect == WND_LIST.WND_RULESETPVC)
			{
				ruleSetTabPVC.GetComponent<RuleSetTabPVC>().SetparamsToRuleSetInfo();
				Global.g_playRule = RuleSetTabPVC.rule_cpu;
				Global.g_ruleSetInfo.ruleSet_cpu = RuleSetTabPVC.rule_cpu;
			}
			else if (m_wndSelect == WND_LIST.WND_RULESETPVP)
			{
				ruleSetTabPVP.GetComponent<RuleSetTabPVP>().SetparamsToRuleSetInfo();
				Global.g_playRule = RuleSetTabPVP.rule_2p;
				Global.g_ruleSetInfo.ruleSet_2p = RuleSetTabPVP.rule_2p;
			}
			ShogiSaveData.g_shogiSaveData.SaveSysData();
			OptionTab.ME.UpdateUIToSettingValue(true);
			PlayerInfoRootControl.ME.UpdateValueToSetting();
			MyDestroy();
			ShogiWndMgr.Instance.SwitchWindow(0, 19);
			break;
		// Select acts only on WND_RULESET. Besides storing the rule, it sets the game mode to
		// MODE_KIFU_INPUT before saving and leaving.
		case "btnSelect":
			SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_SYOGI_SET);
			if (m_wndSelect == WND_LIST.WND_RULESET)
			{
				ruleSetTab.GetComponent<RuleSetTab>().SetparamsToRuleSetInfo();
				Global.g_playRule = RuleSetTab.rule_kifuInput;
				Global.g_ruleSetInfo.ruleset_kifuInput = RuleSetTab.rule_kifuInput;
				Global.g_userInfo.SetGameMode(Global.GAME_MODE.MODE_KIFU_INPUT);
				ShogiSaveData.g_shogiSaveData.SaveSysData();
				OptionTab.ME.UpdateUIToSettingValue(true);
				PlayerInfoRootControl.ME.UpdateValueToSetting();
				MyDestroy();
				ShogiWndMgr.Instance.SwitchWindow(0, 19);
			}
			break;
		}
	}

	/// <summary>
	/// Releasing the B key mirrors the on-screen B button. It plays the click animation and takes
	/// the same OnCommand path, under the same isEnableKey gate.
	/// </summary>
	private void Update()
	{
		if (isEnableKey && Input.GetKeyUp(KeyCode.B))
		{
			m_btnB.GetComponent<AnimationSolver>().ClickCmdButton();
			OnCommand("btnB");
		}
	}

	/// <summary>
	/// Runs synchronously on the caller's thread. User data is saved only when CheckSysData returns
	/// a positive value.
	/// </summary>
	public void AutoSaveProcThread()
	{
		if (GameEngine.CheckSysData() > 0)
		{
			GameEngine.AutoSaveUserData();
		}
	}

	/// <summary>
	/// Plays the shared cursor sound effect for any caller.
	/// </summary>
	public void PlayCursorAudio()
	{
		SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_SYOGI_CURSOR);
	}
}
