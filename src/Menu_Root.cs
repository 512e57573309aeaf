/*
 * Drives the in-game menu. One of three fixed item lists (normal game, record input, dojo) is
 * mapped by position onto GameRes.menuButtons, and each button's label texture is loaded from its
 * item's enum value. Opening the menu disables the game's keys, marks the menu as the current game
 * window, fades in and unlocks the menu's own keys after 0.33 s. A chosen item either closes the
 * menu and acts at once, or opens a MessageControl confirmation that is answered in
 * OnClick_MessageControl. MyDestroy fades out, and 0.35 s later it clears the window ID, can
 * return keys to the game and deactivates this object.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 対局中のメニュー（Y キー / メニューボタン）。GameRes.menuRoot の6つのボタン（GameRes.menuButtons）を使う
/// </summary>
public class Menu_Root : MonoBehaviour, MessageControlEvent
{
	/// <summary>
	/// Cleared while a press is handled, so one key press or click cannot run two items.
	/// </summary>
	public bool isEnableKey;

	/// <summary>
	/// Each value is used both as a label number (value + 1) and as the MessageControl message ID,
	/// so reordering the values changes both.
	/// </summary>
	private enum MENU_ITEM
	{
		RETURN = 0,		// 対局に戻る
		SAVE,			// 棋譜保存
		OPTION,			// 設定
		ROTATE,			// 盤面回転
		TORYO,			// 投了
		PAUSE,			// 中断
		INPUTEND,		// 棋譜入力完了
		EXIT			// メインメニューへ
	}

	/// <summary>
	/// Each list has six items, one per button; ShowWindow, SetFocus and PressedButton index
	/// menuButtons by list position.
	/// </summary>
	private static readonly MENU_ITEM[] MENU_DEFAULT = { MENU_ITEM.RETURN, MENU_ITEM.SAVE, MENU_ITEM.OPTION, MENU_ITEM.ROTATE, MENU_ITEM.TORYO, MENU_ITEM.EXIT };
	private static readonly MENU_ITEM[] MENU_INPUT = { MENU_ITEM.RETURN, MENU_ITEM.SAVE, MENU_ITEM.OPTION, MENU_ITEM.ROTATE, MENU_ITEM.INPUTEND, MENU_ITEM.EXIT };
	/// <summary>
	/// The dojo list drops SAVE and adds PAUSE; INPUTEND appears only in MENU_INPUT.
	/// </summary>
	private static readonly MENU_ITEM[] MENU_DOJO = { MENU_ITEM.RETURN, MENU_ITEM.OPTION, MENU_ITEM.ROTATE, MENU_ITEM.TORYO, MENU_ITEM.PAUSE, MENU_ITEM.EXIT };

	private MENU_ITEM[] m_items = MENU_DEFAULT;
	/// <summary>
	/// A position in m_items, not a MENU_ITEM value; reset to 0 each time the menu opens.
	/// </summary>
	private int selectedIdx;

	public void OnInitWindow()
	{
		ShowWindow(MENU_DEFAULT);
	}

	public void OnInitWindowForKifuInput()
	{
		ShowWindow(MENU_INPUT);
	}

	public void OnInitWindowForDojo()
	{
		ShowWindow(MENU_DOJO);
	}

	private void ShowWindow(MENU_ITEM[] items)
	{
		m_items = items;
		selectedIdx = 0;
		GameRes.g_GameRes.InitMenuRoot();
		for (int i = 0; i < m_items.Length; i++)
		{
			// Example: OPTION is 2, so the label loaded is UI/I1/I1_menuText_03, with D2 padding
			// the number to two digits.
			GameRes.g_GameRes.menuButtons[i].transform.GetChild(0).GetComponent<UITexture>().mainTexture = Resources.Load("UI/I1/I1_menuText_" + ((int)m_items[i] + 1).ToString("D2")) as Texture;
		}
		SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_MENUOPEN);
		// The game's keys come back only through HidePanel with bBackToGame set.
		GameRes.g_GameRes.EnableKey(false);
		GameRes.g_GameRes.SetGameWndId(GameRes.GAME_WND_ID.GAME_WND_MENU);
		transform.GetComponent<UIPanel>().alpha = 1f;
		GameRes.g_GameRes.menuRoot.GetComponent<AnimationSolver>().FadeIn(0f, 0.16666667f, 0f, 1f);
		SetFocus();
		StartCoroutine(ChangeLockState());
	}

	private IEnumerator ChangeLockState()
	{
		yield return new WaitForSeconds(0.33f);
		isEnableKey = true;
	}

	public void SetFocus()
	{
		for (int i = 0; i < m_items.Length; i++)
		{
			if (i == selectedIdx)
				GameRes.g_GameRes.menuButtons[i].GetComponent<AnimationSolver>().SetFocus();
			else
				GameRes.g_GameRes.menuButtons[i].GetComponent<AnimationSolver>().LooseFocus();
		}
	}

	public void PressedButton(GameObject obj)
	{
		if (!isEnableKey) return;
		// If obj matches none of the listed buttons, selectedIdx keeps its previous value and that
		// item runs.
		for (int i = 0; i < m_items.Length; i++)
		{
			if (GameRes.g_GameRes.menuButtons[i] == obj)
			{
				selectedIdx = i;
			}
		}
		SetFocus();
		// Keys stay locked after a confirmation opens, until OnClick_MessageControl either returns
		// them on No or closes the menu.
		isEnableKey = false;
		SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_SET);
		obj.GetComponent<AnimationSolver>().On_Click();

		switch (m_items[selectedIdx])
		{
		case MENU_ITEM.RETURN:
			MyDestroy(true);
			break;
		case MENU_ITEM.SAVE:
			// Closes without giving keys back to the game before the save dialog opens.
			MyDestroy(false);
			Game.GameEngine.m_nOpenSaveKifu = 0;
			GameRes.g_GameRes.OpenSaveDialog();
			break;
		case MENU_ITEM.OPTION:
			MyDestroy(false);
			SettingWnd.Instance.OnShowWindow(true);
			break;
		case MENU_ITEM.ROTATE:
			// The confirmation items keep the menu open and pass their enum value, which
			// OnClick_MessageControl casts back to MENU_ITEM.
			MessageControl.OnShowWindow(Game.GameEngine.IDS_ROTATE_SURE, 0, (int)MENU_ITEM.ROTATE, this, -1, false);
			break;
		case MENU_ITEM.TORYO:
			MessageControl.OnShowWindow(Game.GameEngine.IDS_CONFIRM_TORYO_GAME, 0, (int)MENU_ITEM.TORYO, this, -1, false);
			break;
		case MENU_ITEM.PAUSE:
			MessageControl.OnShowWindow(Game.GameEngine.IDS_CONFIRM_PAUSE_GAME, 0, (int)MENU_ITEM.PAUSE, this, -1, false);
			break;
		case MENU_ITEM.INPUTEND:
			MessageControl.OnShowWindow(Game.GameEngine.IDS_INPUTEND, 0, (int)MENU_ITEM.INPUTEND, this, -1, false);
			break;
		case MENU_ITEM.EXIT:
			// In dojo mode EXIT shows its own message; otherwise it reuses the pause confirmation
			// text.
			MessageControl.OnShowWindow(Global.IsDojoMode() ? Game.GameEngine.IDS_MSG_EXIT_DOUJOU : Game.GameEngine.IDS_CONFIRM_PAUSE_GAME, 0, (int)MENU_ITEM.EXIT, this, -1, false);
			break;
		}
	}

	public void OnClick_MessageControl(int messageID, int btnIndex)
	{
		// Any button other than index 0 counts as No: focus is redrawn, the menu stays open and
		// keys unlock at once.
		if (btnIndex != 0)		// いいえ
		{
			SetFocus();
			isEnableKey = true;
			return;
		}

		switch ((MENU_ITEM)messageID)
		{
		case MENU_ITEM.ROTATE:
			MyDestroy(true);
			GameExtern.ShogiDXLib.DoSS_RotateBoard();
			Game.GameEngine.UpdateBoard(Game.GameEngine.DRAW_TYPE.ALL_BOARD);
			break;
		case MENU_ITEM.TORYO:			// 手番の側の投了（1P から見た勝ち負け）; type 1 = 投了。対局中のみ
			MyDestroy(true);
			int nPlayMode = 0;
			if (GameExtern.ShogiDXLib.DoSS_GetStatus(ref nPlayMode) == Game.GameEngine.SS_MOVE)
				Game.GameEngine.GameEnd(Game.GameEngine.MM_GetTurn_1P2P() == Game.GameEngine.MM_TURN_1P2P.MM_TURN_2P ? Game.GameEngine.SS_GAMEWIN : Game.GameEngine.SS_GAMELOSE, 1, Game.GameEngine.SS_TUMI_ONCOM);
			break;
		case MENU_ITEM.PAUSE:
			// The state is prepared, exported (with the dojo flag in dojo mode, otherwise 0) and
			// the system data saved before the menu leaves for the main menu.
			Game.GameEngine.PreSaveGameState();
			Game.GameEngine.ExportPauseData(Global.IsDojoMode() ? (int)Game.GameEngine.PauseData.WSD_DOJO_DATA : 0);
			ShogiSaveData.g_shogiSaveData.SaveSysData();
			ExitToMainMenu();
			break;
		case MENU_ITEM.INPUTEND:
			MyDestroy(true);
			// The game state is set before the game is stopped, and then the replay control
			// buttons are shown.
			Game.GameEngine.SetGameState();
			Game.GameEngine.OnGameStop(false, false);
			ControlButton_Root.Instance.ShowSelctedButtonRoot(ControlButton_Root.BUTTON_ROOT.REPLAY);
			break;
		case MENU_ITEM.EXIT:
			ExitToMainMenu();
			break;
		}
	}

	private void ExitToMainMenu()
	{
		// Closes without returning keys to the game, then stops the replay timer, resets the time
		// count and deactivates the board before switching windows.
		MyDestroy(false);
		Game.GameEngine.KillTimer(Game.GameEngine.TimeReplay.ID_TIMER_MOVEEND1);
		Game.GameEngine.ResetTimeCount();
		Game.GameEngine.DeactiveGameBoard();
		ShogiWndMgr.Instance.SwitchWindow(1, 3);
	}

	/// <summary>メニューを閉じる。bBackToGame なら対局のキー操作を戻す</summary>
	private void MyDestroy(bool bBackToGame)
	{
		isEnableKey = false;
		GameRes.g_GameRes.menuRoot.GetComponent<AnimationSolver>().FadeIn(0.16666667f, 0.16666667f, 1f, 0f);
		// The object is deactivated only after the 0.35 s wait, so the fade-out has time to run.
		StartCoroutine(HidePanel(0.35f, bBackToGame));
	}

	private IEnumerator HidePanel(float delay, bool bBackToGame)
	{
		yield return new WaitForSeconds(delay);
		GameRes.g_GameRes.SetGameWndId(GameRes.GAME_WND_ID.GAME_WND_NONE);
		if (bBackToGame)
		{
			GameRes.g_GameRes.EnableKey(true);
		}
		// Deactivation also stops Update, so the menu reads no keys until it is shown again.
		gameObject.SetActive(false);
	}

	private void Update()
	{
		if (!isEnableKey)
			return;

		if (Input.GetKeyUp(KeyCode.UpArrow))
		{
			SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_CURSOR);
			// Same wrap as the settings menu, with six items: from 0, (0 + 5) % 6 = 5.
			selectedIdx = (selectedIdx + m_items.Length - 1) % m_items.Length;
			SetFocus();
		}
		else if (Input.GetKeyUp(KeyCode.DownArrow))
		{
			SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_CURSOR);
			selectedIdx = (selectedIdx + 1) % m_items.Length;
			SetFocus();
		}
		else if (Input.GetKeyUp(KeyCode.B) || Input.GetKeyUp(KeyCode.Y))
		{
			// B and Y press the first button, which is RETURN in every list, so they close the
			// menu back to the game.
			PressedButton(GameRes.g_GameRes.menuButtons[0]);
		}
		else if (Input.GetKeyUp(KeyCode.A) || Input.GetKeyUp(KeyCode.Return) || Input.GetKeyUp(KeyCode.KeypadEnter) || Input.GetKeyUp(KeyCode.Space))
		{
			// A, Return, keypad Enter and Space activate the focused item.
			PressedButton(GameRes.g_GameRes.menuButtons[selectedIdx]);
		}
	}
}
