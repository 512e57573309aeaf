/*
 * Runs the opponent-choice tab of the game settings window, whose two buttons under menuBtnRoot
 * are focused one at a time through idx (0 computer, 1 two players). OnShowWindow takes the
 * starting focus from Global.Is2PGame, shows the matching focus text on the parent GameSettingWnd,
 * fades the tab in and lets Update read keys only a second later. Up or Down moves the focus, and
 * a confirm key clicks the focused button and runs OnCommand, the same path a button command
 * takes. OnCommand sets the game mode and asks GameSettingWnd.Instance to switch to the matching
 * rule tab. MyDestroy turns keys off, fades out and clears the widget's alpha.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 対局設定 対戦相手の選択（MenuBtn_1:コンピュータと対局 MenuBtn_2:2人で対局）
/// </summary>
public class SelOppTab : MonoBehaviour
{
	/// <summary>
	/// Awake overwrites this, so with more than one SelOppTab the last one to wake is the one
	/// reached through it.
	/// </summary>
	public static SelOppTab Instance;

	public bool isEnableKey;

	public GameObject menuBtnRoot;		// 子：MenuBtn_1, MenuBtn_2

	/// <summary>
	/// 対局画面(19)へ移る時の扱い。0:新しく始める 1:対局中に設定を変えて再開 -1:設定を変えずに対局へ戻る
	/// </summary>
	public int g_nSelOppTabButtonSelect = 0;

	private int idx = 0;				// 0:コンピュータ 1:2人

	private const int MENU_COUNT = 2;

	private string[] focusText = new string[] { "D3_FocusElementText_01",
												"D3_FocusElementText_02" };

	void Awake()
	{
		Instance = this;
		if (transform.GetComponent<AnimationSolver>() == null)
		{
			gameObject.AddComponent<AnimationSolver>();
		}
		// menuBtnRoot must be assigned before Awake and have at least MENU_COUNT children, because
		// GetChild with an index out of range throws.
		for (int i = 0; i < MENU_COUNT; i++)
		{
			if (menuBtnRoot.transform.GetChild(i).GetComponent<AnimationSolver>() == null)
			{
				menuBtnRoot.transform.GetChild(i).gameObject.AddComponent<AnimationSolver>();
			}
		}
	}

	public void OnInitWindow()
	{
		// The 0.875 scale matches the start scale FadeInAnim grows from, so the first shown frame
		// does not jump in size.
		transform.localScale = Vector3.one * 0.875f;
		transform.GetComponent<UIWidget>().alpha = 0;
	}

	public void OnShowWindow()
	{
		idx = Global.Is2PGame() ? 1 : 0;
		SetBtnInitStatus();
		UpdateComment();
		FadeInAnim();
		// isEnableKey becomes true one second after showing, whatever EnableKey set in between.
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

	public bool IsEnableKey()
	{
		return isEnableKey;
	}

	/// <summary>フォーカス セット</summary>
	public void SetBtnInitStatus()
	{
		for (int i = 0; i < MENU_COUNT; i++)
		{
			if (i == idx)
				menuBtnRoot.transform.GetChild(i).GetComponent<AnimationSolver>().SetFocus();
			else
				menuBtnRoot.transform.GetChild(i).GetComponent<AnimationSolver>().LooseFocus();
		}
	}

	public void UpdateComment()
	{
		transform.parent.GetComponent<GameSettingWnd>().SetFocusTexture(focusText[idx]);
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
		// The object stays active; only its alpha goes to 0 after 0.33 s.
		StartCoroutine(HidePanel(0.33f));
	}

	IEnumerator HidePanel(float delay)
	{
		yield return new WaitForSeconds(delay);
		transform.GetComponent<UIWidget>().alpha = 0.0f;
	}

	/// <summary>対局中の設定変更なら続きの対局、それ以外は新しい対局</summary>
	public void OnCommand(string cmd)
	{
		// Read at press time: true gives the _CONT mode, false the _NEW one, for either button.
		bool bCont = Game.GameEngine.isContinueGame;
		switch (cmd)
		{
			// An unknown command string matches no case, so idx and the game mode are left as they
			// were.
			case "MenuBtn_1":
				idx = 0;
				Global.g_userInfo.SetGameMode(bCont ? Global.GAME_MODE.MODE_CPU_CONT : Global.GAME_MODE.MODE_CPU_NEW);
				SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_SET);
				GameSettingWnd.Instance.ChangeWnd(GameSettingWnd.WND_LIST.WND_RULESETPVC);
				break;
			case "MenuBtn_2":
				idx = 1;
				Global.g_userInfo.SetGameMode(bCont ? Global.GAME_MODE.MODE_2P_CONT : Global.GAME_MODE.MODE_2P_NEW);
				SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_SET);
				GameSettingWnd.Instance.ChangeWnd(GameSettingWnd.WND_LIST.WND_RULESETPVP);
				break;
		}
	}

	void Update()
	{
		if (!isEnableKey)
			return;

		if (Input.GetKeyUp(KeyCode.UpArrow) || Input.GetKeyUp(KeyCode.DownArrow))
		{
			SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_CURSOR);
			// With two items, 1 - idx flips 0 to 1 and 1 to 0, so Up and Down act alike.
			idx = 1 - idx;
			SetBtnInitStatus();
			UpdateComment();
		}
		else if (Input.GetKeyUp(KeyCode.A) || Input.GetKeyUp(KeyCode.Return) || Input.GetKeyUp(KeyCode.KeypadEnter) || Input.GetKeyUp(KeyCode.Space))
		{
			menuBtnRoot.transform.GetChild(idx).gameObject.GetComponent<AnimationSolver>().On_Click();
			OnCommand(idx == 0 ? "MenuBtn_1" : "MenuBtn_2");
		}
	}
}
