/*
 * Drives the settings screen: it pins the title, focus caption and three command buttons to hidden
 * start positions, fades them in, and unlocks input after half a second. Key presses in Update and
 * clicks routed from SettingWndButton both end in OnCommand, which cancels, saves through the
 * option tab and save data, or opens a confirmation whose answer comes back through
 * OnClick_MessageControl with ID 1001. The isEnableKey flag is shared state that gates every
 * command. It is cleared while a close or confirmation is pending and mirrored onto the option
 * tab. Closing fades everything out, hides the panel at 0.33 s and re-enables the game's keys at
 * 0.66 s.
 */
using System.Collections;
using UnityEngine;

public class SettingWnd : MonoBehaviour, MessageControlEvent
{
	/// <summary>
	/// Gate checked by Update, OnCommand and SettingWndButton; it stays false until
	/// ChangeLockState's 0.5 s delay has passed after showing.
	/// </summary>
	private bool isEnableKey;

	/// <summary>
	/// Message shown in the confirmation dialog opened by the btnFormat command.
	/// </summary>
	private string IDS_INIT_OPTIONS = "すべてのゲーム設定を初期状態に戻します。\nよろしいですか？";

	public GameObject optionTab;

	public GameObject m_btnSelect;

	public GameObject m_btnFormat;

	public GameObject m_btnB;

	public GameObject focusInfoRoot;

	public GameObject focusInfoObj;

	public GameObject dispTitle_Root;

	public GameObject fadeBlack;

	/// <summary>
	/// Set in Awake, so it refers to the most recently awakened window.
	/// </summary>
	public static SettingWnd Instance;

	/// <summary>
	/// Remembered from OnInitWindow so that cancelling restores the game BGM only when this window
	/// had switched to the settings BGM.
	/// </summary>
	private bool m_bUpdateSound;

	/// <summary>
	/// Finds children by fixed names and makes sure each has an AnimationSolver, because later
	/// methods call GetComponent&lt;AnimationSolver&gt;() without null checks. optionTab and
	/// fadeBlack are never looked up, so they must already be assigned; a missing child makes Find
	/// return null and throws here.
	/// </summary>
	private void Awake()
	{
		Instance = this;
		m_btnB = base.transform.Find("btnB").gameObject;
		if (m_btnB.GetComponent<AnimationSolver>() == null)
		{
			m_btnB.AddComponent<AnimationSolver>();
		}
		m_btnSelect = base.transform.Find("btnSelect").gameObject;
		if (m_btnSelect.GetComponent<AnimationSolver>() == null)
		{
			m_btnSelect.AddComponent<AnimationSolver>();
		}
		m_btnFormat = base.transform.Find("btnFormat").gameObject;
		if (m_btnFormat.GetComponent<AnimationSolver>() == null)
		{
			m_btnFormat.AddComponent<AnimationSolver>();
		}
		if (optionTab.GetComponent<AnimationSolver>() == null)
		{
			optionTab.AddComponent<AnimationSolver>();
		}
		focusInfoRoot = base.transform.Find("FocusInfo").gameObject;
		if (focusInfoRoot.GetComponent<AnimationSolver>() == null)
		{
			focusInfoRoot.AddComponent<AnimationSolver>();
		}
		focusInfoObj = base.transform.Find("FocusInfo/FocusInfoText").gameObject;
		if (focusInfoObj.GetComponent<AnimationSolver>() == null)
		{
			focusInfoObj.AddComponent<AnimationSolver>();
		}
		// The title root is looked up by name only when it has not already been assigned.
		if (dispTitle_Root == null)
		{
			dispTitle_Root = base.transform.Find("DispTitle").gameObject;
		}
		if (dispTitle_Root.GetComponent<AnimationSolver>() == null)
		{
			dispTitle_Root.AddComponent<AnimationSolver>();
		}
		if (fadeBlack.GetComponent<AnimationSolver>() == null)
		{
			fadeBlack.AddComponent<AnimationSolver>();
		}
	}

	private void Start()
	{
	}

	public void OnInitWindow(bool fNewSound = true)
	{
		m_bUpdateSound = fNewSound;
		if (fNewSound)
		{
			SoundManager.m_pYomiSound.PlayBGM(Game.GameEngine.WSD_BGM_SETTING);
		}
		// Zero-duration fades with equal start and end positions and alpha 0 snap each element,
		// hidden, to the offset FadeInAnim slides it from; for example, the title waits 100 units
		// to the right.
		dispTitle_Root.GetComponent<AnimationSolver>().FadeIn(0f, 0f, new Vector3(100f, 0f, 0f), new Vector3(100f, 0f, 0f), 0f, 0f);
		focusInfoRoot.GetComponent<AnimationSolver>().FadeIn(0f, 0f, new Vector3(-100f, 0f, 0f), new Vector3(-100f, 0f, 0f), 0f, 0f);
		m_btnB.GetComponent<AnimationSolver>().FadeIn(0f, 0f, new Vector3(-700f, -502f, 0f), new Vector3(-700f, -502f, 0f), 0f, 0f);
		m_btnFormat.GetComponent<AnimationSolver>().FadeIn(0f, 0f, new Vector3(0f, -502f, 0f), new Vector3(0f, -502f, 0f), 0f, 0f);
		m_btnSelect.GetComponent<AnimationSolver>().FadeIn(0f, 0f, new Vector3(700f, -502f, 0f), new Vector3(700f, -502f, 0f), 0f, 0f);
		optionTab.GetComponent<OptionTab>().OnInitWindow();
	}

	public void SetTitle()
	{
	}

	/// <summary>
	/// Order matters: register as the current window, snap elements, show the tab, make the panel
	/// visible, then start the fade-in. Input unlocks only after 0.5 s, so commands are ignored
	/// during the first part of the animation.
	/// </summary>
	public void OnShowWindow(bool fNewSound = true)
	{
		ShogiWndMgr.Instance.SetCurrentWndId(ShogiWndMgr.APP_WND_ID.APP_WND_SETTINGS);
		OnInitWindow(fNewSound);
		optionTab.GetComponent<OptionTab>().OnShowWindow();
		base.transform.GetComponent<UIPanel>().alpha = 1f;
		FadeInAnim();
		optionTab.GetComponent<OptionTab>().OnInitWindow();
		StartCoroutine(ChangeLockState());
	}

	private IEnumerator ChangeLockState()
	{
		yield return new WaitForSeconds(0.5f);
		isEnableKey = true;
	}

	/// <summary>
	/// Clears the gate at once so repeated presses do nothing. After 0.66 s, which is past the 0.3
	/// s fades and the 0.33 s panel hide, keys go back to GameRes.
	/// </summary>
	private IEnumerator MyDestroy()
	{
		isEnableKey = false;
		optionTab.GetComponent<OptionTab>().MyDestroy();
		FadeOutAnim();
		yield return new WaitForSeconds(0.66f);
		GameRes.g_GameRes.EnableKey(true);
	}

	public void ShowCmdButton()
	{
		ShowHideCmdButton(m_btnSelect, new Vector3(700f, -502f, 0f), new Vector3(700f, -482f, 0f), true);
		ShowHideCmdButton(m_btnFormat, new Vector3(0f, -502f, 0f), new Vector3(0f, -482f, 0f), true);
		ShowHideCmdButton(m_btnB, new Vector3(-700f, -502f, 0f), new Vector3(-700f, -482f, 0f), true);
	}

	/// <summary>
	/// Returns early when alpha already equals exactly 1 for show or 0 for hide, so repeated calls
	/// don't restart the animation. Showing rises 20 units over 0.4 s after a 0.5 s delay, and
	/// hiding fades over 0.33 s in place.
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
			target.GetComponent<AnimationSolver>().FadeIn(0.5f, 0.4f, startPos, targetPos, 0f, 1f);
		}
		else if (!shState)
		{
			target.GetComponent<AnimationSolver>().FadeIn(0f, 0.33f, 1f, 0f);
		}
	}

	public void SetBtnInitStatus()
	{
	}

	/// <summary>
	/// Crossfades the caption. It fades out while moving 16 units right over 1/12 s, swaps the
	/// texture at 0.1 s, then fades in from 16 units left. A matching texture name returns early,
	/// so refocusing the same item does nothing.
	/// </summary>
	public void SetFocusTexture(string focusTexName)
	{
		if (focusInfoObj.GetComponent<UITexture>().mainTexture.name == focusTexName)
		{
			return;
		}
		// Loaded now but applied by ChangeFocusTexture only after the outgoing fade has finished,
		// at about 0.083 s.
		Texture texture = Resources.Load("UI/OP1/" + focusTexName) as Texture;
		focusInfoObj.GetComponent<AnimationSolver>().FadeIn(0f, 0.083333336f, new Vector3(0f, -385f), new Vector3(16f, -385f), 1f, 0f);
		StartCoroutine(ChangeFocusTexture(texture, 0.1f));
		focusInfoObj.GetComponent<AnimationSolver>().FadeIn(0.1f, 0.083333336f, new Vector3(-16f, -385f), new Vector3(0f, -385f), 0f, 1f);
	}

	/// <summary>
	/// Uses the same name check and Resources path as SetFocusTexture, but assigns immediately.
	/// </summary>
	public void SetFocusTextureWithoutAnimation(string focusTexName)
	{
		if (!(focusInfoObj.GetComponent<UITexture>().mainTexture.name == focusTexName))
		{
			focusInfoObj.GetComponent<UITexture>().mainTexture = Resources.Load("UI/OP1/" + focusTexName) as Texture;
		}
	}

	private IEnumerator ChangeFocusTexture(Texture tex, float t)
	{
		yield return new WaitForSeconds(t);
		focusInfoObj.GetComponent<UITexture>().mainTexture = tex;
	}

	/// <summary>
	/// The title and caption slide 100 units horizontally to the origin over 0.33 s after 0.33 s.
	/// The buttons rise from -502 to -482 over 0.4 s after 0.5 s, all fading from 0 to 1.
	/// </summary>
	public void FadeInAnim()
	{
		dispTitle_Root.GetComponent<AnimationSolver>().FadeIn(0.33f, 0.33f, new Vector3(100f, 0f, 0f), new Vector3(0f, 0f, 0f), 0f, 1f);
		focusInfoRoot.GetComponent<AnimationSolver>().FadeIn(0.33f, 0.33f, new Vector3(-100f, 0f, 0f), new Vector3(0f, 0f, 0f), 0f, 1f);
		
		m_btnB.GetComponent<AnimationSolver>().FadeIn(0.5f, 0.4f, new Vector3(-700f, -502f, 0f), new Vector3(-700f, -482f, 0f), 0f, 1f);
		m_btnFormat.GetComponent<AnimationSolver>().FadeIn(0.5f, 0.4f, new Vector3(0f, -502f, 0f), new Vector3(0f, -482f, 0f), 0f, 1f);
		m_btnSelect.GetComponent<AnimationSolver>().FadeIn(0.5f, 0.4f, new Vector3(700f, -502f, 0f), new Vector3(700f, -482f, 0f), 0f, 1f);
	}

	/// <summary>
	/// Every element fades to 0 within 0.3 s and the title also drifts up 20 units; the panel alpha
	/// is zeroed at 0.33 s, just after the fades end.
	/// </summary>
	public void FadeOutAnim()
	{
		dispTitle_Root.GetComponent<AnimationSolver>().FadeIn(0f, 0.3f, new Vector3(0f, 0f, 0f), new Vector3(0f, 20f, 0f), 1f, 0f);
		focusInfoRoot.GetComponent<AnimationSolver>().FadeIn(0f, 0.3f, 1f, 0f);
		
		m_btnB.GetComponent<AnimationSolver>().FadeIn(0f, 0.3f, 1f, 0f);
		m_btnSelect.GetComponent<AnimationSolver>().FadeIn(0f, 0.3f, 1f, 0f);
		m_btnFormat.GetComponent<AnimationSolver>().FadeIn(0f, 0.3f, 1f, 0f);
		StartCoroutine(HidePanel(0.33f));
	}

	private IEnumerator HidePanel(float delay)
	{
		yield return new WaitForSeconds(delay);
		base.transform.GetComponent<UIPanel>().alpha = 0f;
	}

	public void OnCommand(string objName)
	{
		if (isEnableKey)
		{
			switch (objName)
			{
			case "btnB":
				SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_CANCEL);
				StartCoroutine(MyDestroy());
				// When GameRes's first child is inactive, another window is switched in; otherwise
				// the game BGM is restored if this window replaced it.
				if (!GameRes.g_GameRes.gameObject.transform.GetChild(0).gameObject.activeSelf)
				{
					ShogiWndMgr.Instance.SwitchWindow(1, 3);
				}
				else if (m_bUpdateSound)
				{
					Game.GameEngine.PlayBGM_ByState(true);
				}
				break;
			case "btnSelect":
				SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_SET);
				// Tab values are applied before every piece of user data is saved, so the save
				// holds the new settings.
				optionTab.GetComponent<OptionTab>().SetVal();
				ShogiSaveData.g_shogiSaveData.SaveAllUserData();
				if (GameRes.g_GameRes.board_Root.activeSelf)
				{
					Game.GameEngine.OnMenu_Option();
				}
				StartCoroutine(MyDestroy());
				if (!GameRes.g_GameRes.gameObject.transform.GetChild(0).gameObject.activeSelf)
				{
					ShogiWndMgr.Instance.SwitchWindow(1, 3);
				}
				break;
			case "btnFormat":
				SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_SET);
				// Both this window and the option tab stay locked until OnClick_MessageControl
				// handles the dialog's answer.
				isEnableKey = false;
				optionTab.GetComponent<OptionTab>().isEnableKey = false;
				MessageControl.OnShowWindow(IDS_INIT_OPTIONS, 0, 1001, this);
				break;
			}
		}
	}

	/// <summary>
	/// Keeps the window's flag and the option tab's flag in step.
	/// </summary>
	public void EnableKey(bool enable)
	{
		isEnableKey = enable;
		optionTab.GetComponent<OptionTab>().isEnableKey = enable;
	}

	public bool IsEnableKey()
	{
		return isEnableKey;
	}

	/// <summary>
	/// Key-up checks in an else-if chain run at most one command per frame, with B first, then Y,
	/// then the confirm keys.
	/// </summary>
	private void Update()
	{
		if (!isEnableKey)
		{
			return;
		}
		if (Input.GetKeyUp(KeyCode.B))
		{
			m_btnB.GetComponent<AnimationSolver>().ClickCmdButton();
			OnCommand("btnB");
		}
		else if (Input.GetKeyUp(KeyCode.Y))
		{
			m_btnFormat.GetComponent<AnimationSolver>().ClickCmdButton();
			OnCommand("btnFormat");
		}
		else if (Input.GetKeyUp(KeyCode.A) || Input.GetKeyUp(KeyCode.Return) || Input.GetKeyUp(KeyCode.KeypadEnter) || Input.GetKeyUp(KeyCode.Space))
		{
			m_btnSelect.GetComponent<AnimationSolver>().ClickCmdButton();
			OnCommand("btnSelect");
		}
	}

	/// <summary>
	/// Button 0 resets the tab, saves system data and unlocks; button 1 only unlocks. Any other
	/// index, including 2, leaves both flags locked.
	/// </summary>
	public void OnClick_MessageControl(int messageID, int btnIndex)
	{
		if (messageID != 1001)
		{
			return;
		}
		switch (btnIndex)
		{
		case 0:
			optionTab.GetComponent<OptionTab>().Reset();
			ShogiSaveData.g_shogiSaveData.SaveSysData();
			isEnableKey = true;
			optionTab.GetComponent<OptionTab>().isEnableKey = true;
			break;
		case 1:
			isEnableKey = true;
			optionTab.GetComponent<OptionTab>().isEnableKey = true;
			break;
		case 2:
			break;
		}
	}
}
