/*
 * Runs the two-button menu shown after a win, with the same focus, key and click flow as the pause
 * menu. ShowWindow takes input from the game and fades in. Update moves the focus between save and
 * story and confirms with A, Enter or Space. Save hides the menu and opens the save dialog. Story
 * calls MyDestroy, whose delayed HidePanel hides the panel and then ShowEvent resets the board and
 * opens the event window.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PMenuWin_Root : MonoBehaviour
{
    /// <summary>
    /// Update handles keys only while this is true. PressedButton clears it, so a click cannot be
    /// triggered twice.
    /// </summary>
    public bool isEnableKey = false;
    public GameObject pairObj;
    public GameObject saveKifuBtn;
    public GameObject storyBtn;
    /// <summary>
    /// 0 is save and 1 is story. It is kept between openings because only Start resets it.
    /// </summary>
    private int selectedIdx = 0;

	/// <summary>
	/// AnimationSolver must be on the root and both buttons, because the focus, click and fade
	/// calls fetch it without a null check.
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
		if (storyBtn.GetComponent<AnimationSolver>() == null)
		{
			storyBtn.AddComponent<AnimationSolver>();
		}

        selectedIdx = 0;
	}

    public void ShowWindow()
    {
        SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_MENUOPEN);
        isEnableKey = true;
		GameRes.g_GameRes.EnableKey(false);
        // Marks the win menu as the active window before focus and fade-in.
        GameRes.g_GameRes.SetGameWndId(GameRes.GAME_WND_ID.GAME_WND_PMENUWIN);
        SetFocus();
        EnableShowAllBtns();
        transform.GetComponent<AnimationSolver>().FadeIn(0f, 0.1667f, 0f, 1f);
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
        storyBtn.GetComponent<AnimationSolver>().LooseFocus();
    }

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
					storyBtn.GetComponent<AnimationSolver>().SetFocus();
				}
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Waits, then deletes any TweenScale on the button and any TweenAlpha on its first child. The
    /// button needs at least one child.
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

    public void PressedButton(GameObject obj)
    {
		isEnableKey = false;
		SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_SET);
		obj.GetComponent<AnimationSolver>().On_Click();
		StartCoroutine(RemoveComponent(obj, 0.33f));

		// Buttons are matched by GameObject name, so these strings must match the scene objects.
		switch (obj.name) {
        case "PMenuWinBtn_SaveKifu":
            {
                selectedIdx = 0;
                SetFocus();

                // 3 marks a save request from the win menu, where the pause menu uses 2.
                // isEnableKey stays false until EnableKey is called.
                Game.GameEngine.m_nOpenSaveKifu = 3;
                gameObject.SetActive(false);
                GameRes.g_GameRes.OpenSaveDialog();
            }
            break;
        case "PMenuWinBtn_Story":
            {
                selectedIdx = 1;
                MyDestroy();
            }
            break;
        default:
            break;
        }
    }

    /// <summary>
    /// Key presses are skipped while a message panel is visible or game messages exist.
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
            // Up from 0 wraps to 1, and Down from 1 wraps to 0.
            if (selectedIdx < 0)
                selectedIdx = 1;
            SetFocus();
        }
        else if (Input.GetKeyUp(KeyCode.DownArrow))
        {
            SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_CURSOR);
            selectedIdx++;
            if (selectedIdx > 1)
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
                    PressedButton(storyBtn);
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// The board is reset and the pair and player info roots are hidden before the event window is
    /// initialised and shown.
    /// </summary>
    void ShowEvent()
    {
        Game.GameEngine.ResetMainBoard();
        GameRes.g_GameRes.pair_Root.SetActive(false);
        GameRes.g_GameRes.playerInfo_Root.SetActive(false);
        GameRes.g_GameRes.event_Root.SetActive(true);
        GameRes.g_GameRes.event_Root.GetComponent<Event_Root>().OnInitWindow(false, false);
        GameRes.g_GameRes.event_Root.GetComponent<Event_Root>().OnShowWindow(false);
    }

	/// <summary>
	/// Unlike the pause menu, this does not re-enable GameRes keys. Input passes to the event
	/// window opened by ShowEvent.
	/// </summary>
	public void MyDestroy ()
	{
		isEnableKey = false;
		StartCoroutine(HidePanel(0.35f));
	}

	/// <summary>
	/// Runs 0.35 s later, after RemoveComponent's 0.33 s wait. The window id is cleared before
	/// ShowEvent switches to the event screen.
	/// </summary>
	IEnumerator HidePanel(float delay)
	{		
		yield return new WaitForSeconds(delay);
		transform.GetComponent<UIPanel>().alpha = 0f;
		StopAllCoroutines();
        gameObject.SetActive(false);
        GameRes.g_GameRes.SetGameWndId(GameRes.GAME_WND_ID.GAME_WND_NONE);

        ShowEvent();
	}

    private void EnableShowAllBtns()
    {
		saveKifuBtn.GetComponent<UITexture>().alpha = 1f;
		storyBtn.GetComponent<UITexture>().alpha = 1f;
    }
}
