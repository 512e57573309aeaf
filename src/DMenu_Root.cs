/*
 * Runs a four-button menu opened over the game board. ShowWindow fades the menu in, turns off the
 * global key handling and focuses the button at selectedIdx. Update then moves that index with the
 * arrow keys or confirms it. PressedButton plays the click animation, schedules tween cleanup and
 * acts on the pressed object's name. The restart, character and exit paths close through
 * MyDestroy, which turns global keys back on at once but hides the panel only after 0.35 seconds.
 */
using System.Collections;
using UnityEngine;
public class DMenu_Root : MonoBehaviour
{
	public bool isEnableKey;

	public GameObject dojoObj;

	public GameObject saveKifuBtn;

	public GameObject restartBtn;

	public GameObject selectCharacterBtn;

	public GameObject exitBtn;

	/// <summary>
	/// Ranges over 0 to 3, mapped in order to saveKifuBtn, restartBtn, selectCharacterBtn and
	/// exitBtn in SetFocus, Update and PressedButton. Any other value focuses nothing.
	/// </summary>
	private int selectedIdx;

	private void Start()
	{
		// AnimationSolver is added wherever it is missing, because the later methods fetch it
		// without null checks.
		if (base.transform.GetComponent<AnimationSolver>() == null)
		{
			base.gameObject.AddComponent<AnimationSolver>();
		}
		if (saveKifuBtn.GetComponent<AnimationSolver>() == null)
		{
			saveKifuBtn.AddComponent<AnimationSolver>();
		}
		if (restartBtn.GetComponent<AnimationSolver>() == null)
		{
			restartBtn.AddComponent<AnimationSolver>();
		}
		if (selectCharacterBtn.GetComponent<AnimationSolver>() == null)
		{
			selectCharacterBtn.AddComponent<AnimationSolver>();
		}
		if (exitBtn.GetComponent<AnimationSolver>() == null)
		{
			exitBtn.AddComponent<AnimationSolver>();
		}
		selectedIdx = 0;
	}

	public void ShowWindow()
	{
		SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_MENUOPEN);
		// Global keys stay off while the menu is open. MyDestroy turns them back on.
		GameRes.g_GameRes.EnableKey(false);
		isEnableKey = true;
		SetFocus();
		EnableShowAllBtns();
		base.transform.GetComponent<AnimationSolver>().FadeIn(0f, 0.16666667f, 0f, 1f);
		GameRes.g_GameRes.SetGameWndId(GameRes.GAME_WND_ID.GAME_WND_DMENU);
	}

	public void EnableKey()
	{
		isEnableKey = true;
	}

	public void HideWindow()
	{
		// Uses the same fade call as ShowWindow with the alpha endpoints swapped, 1 to 0, and the
		// first argument raised from 0 to 1/6.
		base.transform.GetComponent<AnimationSolver>().FadeIn(0.16666667f, 0.16666667f, 1f, 0f);
	}

	private void LooseFocusAll()
	{
		saveKifuBtn.GetComponent<AnimationSolver>().LooseFocus();
		restartBtn.GetComponent<AnimationSolver>().LooseFocus();
		selectCharacterBtn.GetComponent<AnimationSolver>().LooseFocus();
		exitBtn.GetComponent<AnimationSolver>().LooseFocus();
	}

	public void SetFocus()
	{
		// Clearing every button first leaves just one focused.
		LooseFocusAll();
		switch (selectedIdx)
		{
		case 0:
			saveKifuBtn.GetComponent<AnimationSolver>().SetFocus();
			break;
		case 1:
			restartBtn.GetComponent<AnimationSolver>().SetFocus();
			break;
		case 2:
			selectCharacterBtn.GetComponent<AnimationSolver>().SetFocus();
			break;
		case 3:
			exitBtn.GetComponent<AnimationSolver>().SetFocus();
			break;
		}
	}

	/// <summary>
	/// The 0.33 s default delay lets the click animation play before the tweens are removed.
	/// GetChild(0) requires each button to have a child.
	/// </summary>
	private IEnumerator RemoveComponent(GameObject obj, float delay = 0.33f)
	{
		yield return new WaitForSeconds(delay);
		if (obj.GetComponent<TweenScale>() != null)
		{
			Object.Destroy(obj.GetComponent<TweenScale>());
		}
		if (obj.transform.GetChild(0).gameObject.GetComponent<TweenAlpha>() != null)
		{
			Object.Destroy(obj.transform.GetChild(0).gameObject.GetComponent<TweenAlpha>());
		}
	}

	public void PressedButton(GameObject obj)
	{
		// Blocking keys first keeps further presses from reaching the menu while the chosen action
		// runs.
		isEnableKey = false;
		SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_SET);
		obj.GetComponent<AnimationSolver>().On_Click();
		StartCoroutine(RemoveComponent(obj));
		switch (obj.name)
		{
		case "DMenuBtn_SaveKifu":
			selectedIdx = 0;
			SetFocus();
			Game.GameEngine.m_nOpenSaveKifu = 1;
			// This branch hides the menu without MyDestroy, so global keys stay off and the window
			// id is not reset here.
			base.gameObject.SetActive(false);
			GameRes.g_GameRes.OpenSaveDialog();
			break;
		case "DMenuBtn_Restart":
			selectedIdx = 1;
			Game.GameEngine.OnNewGame();
			MyDestroy();
			break;
		case "DMenuBtn_SelectCharacter":
			selectedIdx = 2;
			MyDestroy();
			// The character and exit branches both stop the move-end timer, reset the time count
			// and deactivate the board before switching windows.
			Game.GameEngine.KillTimer(Game.GameEngine.TimeReplay.ID_TIMER_MOVEEND1);
			Game.GameEngine.ResetTimeCount();
			Game.GameEngine.DeactiveGameBoard();
			DojoSettingWnd.Instance.m_wndSelect = DojoSettingWnd.Dojo_List.Dojo_Char;
			dojoObj.transform.Find("FocusInfo").GetComponent<UIWidget>().alpha = 0f;
			ShogiWndMgr.Instance.SwitchWindow(1, 6);
			dojoObj.transform.Find("FocusInfo").GetComponent<UIWidget>().alpha = 0f;
			break;
		case "DMenuBtn_Exit":
			selectedIdx = 3;
			MyDestroy();
			Game.GameEngine.KillTimer(Game.GameEngine.TimeReplay.ID_TIMER_MOVEEND1);
			Game.GameEngine.ResetTimeCount();
			Game.GameEngine.DeactiveGameBoard();
			ShogiWndMgr.Instance.SwitchWindow(1, 3);
			dojoObj.SetActive(true);
			dojoObj.GetComponent<DojoSettingWnd>().ChangeWnd(DojoSettingWnd.Dojo_List.Dojo_Char);
			dojoObj.transform.Find("RuleTab").GetComponent<UIWidget>().alpha = 0f;
			dojoObj.GetComponent<DojoSettingWnd>().MyDestroy();
			break;
		}
	}

	private void Update()
	{
		// Menu keys are ignored while gameMes_Root has any child.
		if (GameRes.g_GameRes.gameMes_Root.transform.childCount == 0 && isEnableKey)
		{
			if (Input.GetKeyUp(KeyCode.UpArrow))
			{
				SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_CURSOR);
				selectedIdx--;
				if (selectedIdx < 0)
				{
					// Wraps around: Up at 0 gives -1, which becomes 3, the exit button. Down at 3
					// likewise becomes 0.
					selectedIdx = 3;
				}
				SetFocus();
			}
			else if (Input.GetKeyUp(KeyCode.DownArrow))
			{
				SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_CURSOR);
				selectedIdx++;
				if (selectedIdx > 3)
				{
					selectedIdx = 0;
				}
				SetFocus();
			}
			else if (Input.GetKeyUp(KeyCode.A) || Input.GetKeyUp(KeyCode.Return) || Input.GetKeyUp(KeyCode.KeypadEnter) || Input.GetKeyUp(KeyCode.Space))
			{
				switch (selectedIdx)
				{
				case 0:
					PressedButton(saveKifuBtn);
					break;
				case 1:
					PressedButton(restartBtn);
					break;
				case 2:
					PressedButton(selectCharacterBtn);
					break;
				case 3:
					PressedButton(exitBtn);
					break;
				}
			}
		}
	}

	public void MyDestroy()
	{
		isEnableKey = false;
		StartCoroutine(HidePanel(0.35f));
		GameRes.g_GameRes.EnableKey(true);
	}

	private IEnumerator HidePanel(float delay)
	{
		yield return new WaitForSeconds(delay);
		base.transform.GetComponent<UIPanel>().alpha = 0f;
		// StopAllCoroutines ends any coroutine on this behaviour that is still pending. A
		// RemoveComponent started at the same press has already run, since 0.33 s is less than
		// 0.35 s.
		StopAllCoroutines();
		base.gameObject.SetActive(false);
		GameRes.g_GameRes.SetGameWndId(GameRes.GAME_WND_ID.GAME_WND_NONE);
	}

	private void EnableShowAllBtns()
	{
		// Resets each button's texture to full opacity before the menu fades in.
		saveKifuBtn.GetComponent<UITexture>().alpha = 1f;
		restartBtn.GetComponent<UITexture>().alpha = 1f;
		selectCharacterBtn.GetComponent<UITexture>().alpha = 1f;
		exitBtn.GetComponent<UITexture>().alpha = 1f;
	}
}
