/*
 * Runs the first page of the game settings window, a four-entry vertical menu whose focused entry
 * is g_nMainMenuSelect. OnInitWindow shrinks and hides the panel. OnShowWindow refocuses the
 * remembered entry, updates the parent GameSettingWnd's focus text, fades in and unlocks keys one
 * second later. Up and Down wrap the selection, and Select either switches the settings window to
 * another page or, for entries 1 and 2, closes the settings window and opens the load window.
 * MyDestroy locks keys, fades out and zeroes alpha after 0.33 s.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 対局設定 最初のページ（対局する / 棋譜を読み込む（続き・再生） / 棋譜入力）
/// </summary>
public class GameMenuTab : MonoBehaviour
{
	/// <summary>
	/// Set in Awake, so it holds the most recently awakened instance; RuleSetTabPVP reads
	/// g_nMainMenuSelect through it.
	/// </summary>
	public static GameMenuTab ME;

	/// <summary>
	/// Gates Update: set by ChangeLockState one second after OnShowWindow and cleared by MyDestroy.
	/// </summary>
	public bool isEnableKey;

	public GameObject menuBtnRoot;		// 子：MenuBtn_1～MenuBtn_4

	/// <summary>
	/// Indexes both menuBtnRoot's children and focusText; Update's wrap keeps it within
	/// 0..MENU_COUNT-1.
	/// </summary>
	public int g_nMainMenuSelect = 0;	// 0:対局 1:棋譜読込（再生） 2:棋譜読込（続きから） 3:棋譜入力

	private const int MENU_COUNT = 4;

	/// <summary>
	/// One focus texture per menu entry, in the same order as menuBtnRoot's children.
	/// </summary>
	private string[] focusText = new string[] { "D2_FocusElementText_01",
												"D2_FocusElementText_02",
												"D2_FocusElementText_03",
												"D2_FocusElementText_04" };

	void Awake()
	{
		ME = this;
		// The component is added only when absent, so the later GetComponent<AnimationSolver>()
		// calls on this object and on the first MENU_COUNT buttons find one.
		if (transform.GetComponent<AnimationSolver>() == null)
		{
			gameObject.AddComponent<AnimationSolver>();
		}
		for (int i = 0; i < MENU_COUNT; i++)
		{
			// menuBtnRoot needs at least MENU_COUNT children, or GetChild throws.
			if (menuBtnRoot.transform.GetChild(i).GetComponent<AnimationSolver>() == null)
			{
				menuBtnRoot.transform.GetChild(i).gameObject.AddComponent<AnimationSolver>();
			}
		}
	}

	public void OnInitWindow()
	{
		// Starts at 0.875 scale with zero alpha, the same scale that FadeInAnim passes as its
		// first scale argument.
		transform.localScale = Vector3.one * 0.875f;
		transform.GetComponent<UIWidget>().alpha = 0;
		menuBtnRoot.GetComponent<UIWidget>().alpha = 1;
	}

	public void OnShowWindow()
	{
		menuBtnRoot.GetComponent<UIWidget>().alpha = 1;	// a record loaded for replay hides them (GameEngine.InitForLoadKifu)
		SetBtnInitStatus();
		UpdateComment();
		FadeInAnim();
		// Each show starts a new one-second wait before keys respond.
		StartCoroutine(ChangeLockState());
	}

	IEnumerator ChangeLockState()
	{
		yield return new WaitForSeconds(1.0f);
		isEnableKey = true;
	}

	public void EnableKey(bool enable)
	{
		isEnableKey = enable;
	}

	/// <summary>フォーカス セット</summary>
	public void SetBtnInitStatus()
	{
		for (int i = 0; i < MENU_COUNT; i++)
		{
			// Exactly one entry gets focus and every other entry loses it, so focus left over from
			// the last show is cleared.
			if (i == g_nMainMenuSelect)
				menuBtnRoot.transform.GetChild(i).GetComponent<AnimationSolver>().SetFocus();
			else
				menuBtnRoot.transform.GetChild(i).GetComponent<AnimationSolver>().LooseFocus();
		}
	}

	public void UpdateComment()
	{
		transform.parent.GetComponent<GameSettingWnd>().SetFocusTexture(focusText[g_nMainMenuSelect]);
	}

	void FadeInAnim()
	{
		transform.GetComponent<AnimationSolver>().FadeIn(0.3f, 0.5f, 0.0f, 1.0f, Vector3.one * 0.875f, Vector3.one);
	}

	void FadeOutAnim()
	{
		if (!gameObject.activeSelf)
			return;
		transform.GetComponent<AnimationSolver>().FadeIn(0.0f, 0.3f, 1.0f, 0.0f, Vector3.one, Vector3.one * 0.9f);
	}

	public void MyDestroy()
	{
		isEnableKey = false;
		FadeOutAnim();
		StartCoroutine(HidePanel(0.33f));
	}

	IEnumerator HidePanel(float delay)
	{
		yield return new WaitForSeconds(delay);
		transform.GetComponent<UIWidget>().alpha = 0.0f;
	}

	private void Select(int nSelect)
	{
		// Stored so that the same entry is focused the next time the page is shown.
		g_nMainMenuSelect = nSelect;
		SetBtnInitStatus();
		menuBtnRoot.transform.GetChild(nSelect).GetComponent<AnimationSolver>().On_Click();
		SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_SET);
		switch (nSelect)
		{
			case 0:
				GameSettingWnd.Instance.ChangeWnd(GameSettingWnd.WND_LIST.WND_SELOPP);
				break;
			// Entries 1 and 2 pass their own index through OpenPanelManager.codeNumber, close the
			// whole settings window and switch the app to the load window.
			case 1:
			case 2:
				OpenPanelManager.Instance.codeNumber = nSelect;
				GameSettingWnd.Instance.MyDestroy();
				ShogiWndMgr.Instance.SwitchWindow(0, (int)ShogiWndMgr.APP_WND_ID.APP_WND_LOAD);
				break;
			case 3:
				GameSettingWnd.Instance.ChangeWnd(GameSettingWnd.WND_LIST.WND_RULESET);
				break;
		}
	}

	void Update()
	{
		if (!isEnableKey)
			return;

		if (Input.GetKeyUp(KeyCode.UpArrow))
		{
			SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_CURSOR);
			// Adding MENU_COUNT - 1 instead of subtracting 1 keeps the value non-negative before
			// the modulo: from 0, (0 + 3) % 4 = 3, so Up wraps to the last entry.
			g_nMainMenuSelect = (g_nMainMenuSelect + MENU_COUNT - 1) % MENU_COUNT;
			SetBtnInitStatus();
			UpdateComment();
		}
		else if (Input.GetKeyUp(KeyCode.DownArrow))
		{
			SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_CURSOR);
			// From 3, (3 + 1) % 4 = 0, so Down wraps to the first entry.
			g_nMainMenuSelect = (g_nMainMenuSelect + 1) % MENU_COUNT;
			SetBtnInitStatus();
			UpdateComment();
		}
		else if (Input.GetKeyUp(KeyCode.A) || Input.GetKeyUp(KeyCode.Return) || Input.GetKeyUp(KeyCode.KeypadEnter) || Input.GetKeyUp(KeyCode.Space))
		{
			// A, Return, keypad Enter and Space all confirm the focused entry.
			Select(g_nMainMenuSelect);
		}
	}
}
