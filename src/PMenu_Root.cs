/*
 * Runs the four-button pause menu shown over a shogi game. ShowWindow takes keyboard input from
 * the game, fades the panel in and focuses the remembered button. Update moves the focus with the
 * arrow keys and confirms with A, Enter or Space, and PressedButton then runs the chosen action.
 * Save hides the menu and opens the save dialog. Restart, character select and exit go through
 * MyDestroy, whose delayed HidePanel hides the panel and hands input and the window id back to
 * GameRes. isEnableKey and selectedIdx are the state every path shares.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PMenu_Root : MonoBehaviour
{
    /// <summary>
    /// Gates all key handling in Update. ShowWindow and EnableKey set it, and PressedButton clears
    /// it, so a second confirm key during a click is ignored.
    /// </summary>
    public bool isEnableKey = false;
    public GameObject pairObj;
    public GameObject saveKifuBtn;
    public GameObject restartBtn;
    public GameObject selectCharacterBtn;
    public GameObject exitBtn;
    /// <summary>
    /// Ranges 0 to 3 for save, restart, character select and exit. Only Start resets it, so a
    /// reopened menu keeps the last focused button.
    /// </summary>
    private int selectedIdx = 0;

	/// <summary>
	/// Every button and the root need an AnimationSolver, because the focus, click and fade calls
	/// fetch it with GetComponent and would throw on null.
	/// </summary>
	void Start()
	{
		if (transform.GetComponent<AnimationSolver>() == null)
		{
			gameObject.AddComponent<AnimationSolver>();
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

    /// <summary>
    /// Game keys are switched off before the menu takes focus, and the window id marks the pause
    /// menu as the active window.
    /// </summary>
    public void ShowWindow()
    {
        SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_MENUOPEN);
        isEnableKey = true;
		GameRes.g_GameRes.EnableKey(false);
        SetFocus();
		EnableShowAllBtns();
        transform.GetComponent<AnimationSolver>().FadeIn(0f, 0.1667f, 0f, 1f);
        GameRes.g_GameRes.SetGameWndId(GameRes.GAME_WND_ID.GAME_WND_PMENU);
    }

    public void EnableKey()
    {
        isEnableKey = true;
    }

    public void HideWindow()
    {
        transform.GetComponent<AnimationSolver>().FadeIn(0.1667f, 0.1667f, 1f, 0f);
    }

    void LooseFocusAll()
    {
        saveKifuBtn.GetComponent<AnimationSolver>().LooseFocus();
        restartBtn.GetComponent<AnimationSolver>().LooseFocus();
        selectCharacterBtn.GetComponent<AnimationSolver>().LooseFocus();
        exitBtn.GetComponent<AnimationSolver>().LooseFocus();
    }

    /// <summary>
    /// All four buttons lose focus first, so exactly one is focused afterwards. An index outside 0
    /// to 3 leaves none focused.
    /// </summary>
    public void SetFocus()
    {
        LooseFocusAll();
        switch (selectedIdx)
        {
            case 0:
				{
					saveKifuBtn.GetComponent<AnimationSolver>().SetFocus();
				}
                break;
            case 1:
				{	
					restartBtn.GetComponent<AnimationSolver>().SetFocus();	
				}
                break;
            case 2:
				{
					selectCharacterBtn.GetComponent<AnimationSolver>().SetFocus();
				}
                break;
            case 3:
				{
					exitBtn.GetComponent<AnimationSolver>().SetFocus();
				}
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// After the delay, removes any TweenScale on the button and any TweenAlpha on its first child.
    /// The button must have at least one child.
    /// </summary>
    IEnumerator RemoveComponent(GameObject obj, float delay = 0.33f)
    {
        yield return new WaitForSeconds(delay);
        if (obj.GetComponent<TweenScale>() != null)
        {
            Destroy(obj.GetComponent<TweenScale>());
        }
        if (obj.transform.GetChild(0).gameObject.GetComponent<TweenAlpha>() != null)
        {
            Destroy(obj.transform.GetChild(0).gameObject.GetComponent<TweenAlpha>());
        }
    }

    /// <summary>
    /// Dispatch goes by the GameObject name, so renaming a button in the scene silently disables
    /// its action.
    /// </summary>
    public void PressedButton(GameObject obj)
    {
		isEnableKey = false;
		SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_SET);
		obj.GetComponent<AnimationSolver>().On_Click();
		StartCoroutine(RemoveComponent(obj, 0.33f));

		switch (obj.name) {
        case "PMenuBtn_SaveKifu":
            {
                selectedIdx = 0;
                SetFocus();

                // 2 here and 3 in the win menu mark which menu asked to save. isEnableKey stays
                // false after this, so EnableKey must be called before the menu reacts to keys
                // again.
                Game.GameEngine.m_nOpenSaveKifu = 2;
                gameObject.SetActive(false);
                GameRes.g_GameRes.OpenSaveDialog();
            }
            break;
        case "PMenuBtn_Restart":
            {
                selectedIdx = 1;
                Game.GameEngine.OnNewGame();
                MyDestroy();
            }
            break;
        case "PMenuBtn_SelectCharacter":
            {
                selectedIdx = 2;
                MyDestroy();

                // Replay timer and time count are cleared before the board is deactivated and the
                // window switches, so no timer keeps running for the abandoned game.
                Game.GameEngine.KillTimer(Game.GameEngine.TimeReplay.TIME_REPLAY_0);
                Game.GameEngine.ResetTimeCount();
                Game.GameEngine.DeactiveGameBoard();
                ShogiWndMgr.Instance.SwitchWindow(1, 14);
            }
            break;
        case "PMenuBtn_Exit":
            {
                selectedIdx = 3;
                MyDestroy();

                Game.GameEngine.KillTimer(Game.GameEngine.TimeReplay.TIME_REPLAY_0);
                Game.GameEngine.ResetTimeCount();
                Game.GameEngine.DeactiveGameBoard();
                ShogiWndMgr.Instance.SwitchWindow(1, 3);    

                // The pair window is activated first so that its MyDestroy can run on an active
                // object.
                pairObj.SetActive(true);
                pairObj.GetComponent<PairSettingWnd>().MyDestroy();
            }
            break;
        default:
            break;
        }
    }

    /// <summary>
    /// Keys are ignored while a message panel is visible or any game message exists, so one confirm
    /// press cannot reach both a message and the menu.
    /// </summary>
    void Update()
    {
        if (MessageControl.ME.gameObject.GetComponent<UIPanel>().alpha > 0f)
            return;
        if (GameRes.g_GameRes.gameMes_Root.transform.childCount != 0)
            return;
        if (isEnableKey == false)
            return;
    
        if (Input.GetKeyUp(KeyCode.UpArrow))
        {
            SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_CURSOR);
            selectedIdx--;
            // The index wraps around, for example Up from 0 gives 3 and Down from 3 gives 0.
            if (selectedIdx < 0)
                selectedIdx = 3;
            SetFocus();
        }
        else if (Input.GetKeyUp(KeyCode.DownArrow))
        {
            SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_CURSOR);
            selectedIdx++;
            if (selectedIdx > 3)
                selectedIdx = 0;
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
                default:
                    break;
            }
        }
    }

	public void MyDestroy ()
	{
		// Input is blocked at once, and the panel hides 0.35 s later, after RemoveComponent's 0.33
		// s wait has finished.
		isEnableKey = false;
		StartCoroutine(HidePanel(0.35f));
		GameRes.g_GameRes.EnableKey(true);
	}

	IEnumerator HidePanel(float delay)
	{		
		yield return new WaitForSeconds(delay);
		transform.GetComponent<UIPanel>().alpha = 0f;
		// StopAllCoroutines runs before deactivation and ends any coroutine still pending on this
		// menu.
		StopAllCoroutines();
        gameObject.SetActive(false);
		GameRes.g_GameRes.EnableKey(true);
        GameRes.g_GameRes.SetGameWndId(GameRes.GAME_WND_ID.GAME_WND_NONE);
	}

    private void EnableShowAllBtns()
    {
		saveKifuBtn.GetComponent<UITexture>().alpha = 1f;
		restartBtn.GetComponent<UITexture>().alpha = 1f;
		selectCharacterBtn.GetComponent<UITexture>().alpha = 1f;
		exitBtn.GetComponent<UITexture>().alpha = 1f;
    }
}
