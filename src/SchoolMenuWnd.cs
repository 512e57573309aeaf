/*
 * Drives the shogi school menu window. It holds 17 lessons, indexed 0 to 16, shown three per page
 * over six pages, and the last page holds only two. The selected lesson is kept in the static
 * g_nRoom and written to Global after each change. InitMenu derives the page and slot from it and
 * refreshes the arrows, focus and button textures. OnShowWindow resets the widgets, plays the
 * entrance animation and unlocks input half a second later. Button commands arrive through
 * OnCommand and keys through Update; choosing a lesson opens a video or quiz window through the
 * parent ShogiWndMgr, and each exit fades out and relocks input.
 */
using System.Collections;
using UnityEngine;
using Game;

public class SchoolMenuWnd : MonoBehaviour
{
	// 切り替え先ウィンドウ（将棋教室メニュー = APP_WND_RMAIN）
	public enum WM
	{
		WM_SCHOOL_FREE_STEP = (int)ShogiWndMgr.APP_WND_ID.APP_WND_RMAIN
	}

	/// <summary>
	/// Input gate checked first by OnCommand and Update. It turns true through ChangeLockState
	/// after OnShowWindow or through EnableKey, and false whenever the window switches away.
	/// </summary>
	private bool isEnableKey;

	private const int ROOM_ITEM_COUNT = 3;

	public GameObject m_btnPageUp;
	public GameObject m_btnPageDown;

	public int m_nPageCount = 3;
	/// <summary>
	/// Page of the current lesson, g_nRoom / 3, from 0 to 5. Page 5 is the short last page, where
	/// the third button is hidden.
	/// </summary>
	public int m_nPageIndex;

	/// <summary>
	/// Slot 0 to 2 on the page, g_nRoom % 3; the button in this slot gets focus.
	/// </summary>
	public int m_nSelectedItem;

	/// <summary>
	/// The three slot buttons are reused on every page; only their text textures change.
	/// </summary>
	public GameObject[] m_btnMenus = new GameObject[3];

	public GameObject m_btnB;
    
	public GameObject menuRoot;
	public GameObject dispTitle;
	public GameObject focusText;
	public GameObject fadeBlack;

    public static SchoolMenuWnd Instance = null;
    
	/// <summary>
	/// Button text textures for the 17 lessons, loaded from Resources under UI/CR1/ by lesson
	/// index.
	/// </summary>
	private string[] szTexNames_CR1_Wnd = new string[]
	{
		"CR_btn_01",
		"CR_btn_02",
		"CR_btn_03",
		"CR_btn_04",
		"CR_btn_05",
		"CR_btn_06",
		"CR_btn_07",
		"CR_btn_08",
		"CR_btn_09",
		"CR_btn_10",
		"CR_btn_11",
		"CR_btn_12",
		"CR_btn_13",
		"CR_btn_14",
		"CR_btn_15",
		"CR_btn_16",
		"CR_btn_17"
	};

	/// <summary>
	/// Video per lesson index. An empty entry means the lesson has no video, and nQuizIndex is
	/// checked instead.
	/// </summary>
	private string[] szVideoNames = new string[]
	{
		"CR_01_C01",
		"CR_02_C02",
		"CR_03_C03",
		string.Empty,
		"CR_04_C05",
		string.Empty,
		"CR_05_C07",
		string.Empty,
		"CR_06_C09",
		"CR_07_C10",
		string.Empty,
		"CR_08_C12",
		string.Empty,
		"CR_09_C14",
		string.Empty,
		"CR_10_C16",
		string.Empty
	};

	/// <summary>
	/// Quiz number per lesson index, with -1 for a video lesson. Lesson 7, for example, has no
	/// video and maps to quiz 2.
	/// </summary>
	private int[] nQuizIndex = new int[]
	{
		-1,
		-1,
		-1,
		0,
		-1,
		1,
		-1,
		2,
		-1,
		-1,
		3,
		-1,
		4,
		-1,
		5,
		-1,
		6
	};

	/// <summary>
	/// Selected lesson index, 0 to 16. OnInitWindow reloads it from Global.GetSchoolItemNo, and
	/// each change is written back with Global.SetSchoolItemNo.
	/// </summary>
	public static int g_nRoom = 0;

    /// <summary>
    /// Registers the instance and gives each animated widget an AnimationSolver so that later
    /// FadeIn calls find one. It then deactivates the window after 0.33 s.
    /// </summary>
    private void Awake()
	{
        Instance = this;

		if (dispTitle.GetComponent<AnimationSolver>() == null)
		{
			dispTitle.AddComponent<AnimationSolver>();
		}
        if (focusText.GetComponent<AnimationSolver>() == null)
        {
            focusText.AddComponent<AnimationSolver>();
        }
		if (m_btnPageUp.GetComponent<AnimationSolver>() == null)
		{
			m_btnPageUp.AddComponent<AnimationSolver>();
		}
		if (m_btnPageDown.GetComponent<AnimationSolver>() == null)
		{
			m_btnPageDown.AddComponent<AnimationSolver>();
		}
		if (menuRoot.GetComponent<AnimationSolver>() == null)
		{
			menuRoot.AddComponent<AnimationSolver>();
		}
		// Only three buttons are checked, so m_btnMenus must hold three assigned objects.
		for (int i = 0; i < 3; i++)
		{
			if (m_btnMenus[i].GetComponent<AnimationSolver>() == null)
			{
				m_btnMenus[i].AddComponent<AnimationSolver>();
			}
		}
		if (m_btnB.GetComponent<AnimationSolver>() == null)
		{
			m_btnB.AddComponent<AnimationSolver>();
		}
		if (fadeBlack.GetComponent<AnimationSolver>() == null)
		{
			fadeBlack.AddComponent<AnimationSolver>();
        }

		StartCoroutine(HidePanel(0.33f));
	}

	/// <summary>
	/// Removes leftover tweens from each slot button, from its first child and from that child's
	/// first child, so earlier animations stop moving them. It then restores focus and enables
	/// buttons 1 and 2. Button 2 is not touched on page 5, where it is hidden.
	/// </summary>
	public void SetBtnInitStatus()
	{
		for (int i = 0; i < 3; i++)
		{
			if (m_btnMenus[i].GetComponent<TweenPosition>() != null)
			{
				Destroy(m_btnMenus[i].GetComponent<TweenPosition>());
			}
			if (m_btnMenus[i].GetComponent<TweenScale>() != null)
			{
				Destroy(m_btnMenus[i].GetComponent<TweenScale>());
			}
			if (m_btnMenus[i].GetComponent<TweenAlpha>() != null)
			{
				Destroy(m_btnMenus[i].GetComponent<TweenAlpha>());
			}
			if (m_btnMenus[i].transform.GetChild(0).gameObject.GetComponent<TweenPosition>() != null)
			{
				Destroy(m_btnMenus[i].transform.GetChild(0).gameObject.GetComponent<TweenPosition>());
			}
			if (m_btnMenus[i].transform.GetChild(0).gameObject.GetComponent<TweenScale>() != null)
			{
				Destroy(m_btnMenus[i].transform.GetChild(0).gameObject.GetComponent<TweenScale>());
			}
			if (m_btnMenus[i].transform.GetChild(0).gameObject.GetComponent<TweenAlpha>() != null)
			{
				Destroy(m_btnMenus[i].transform.GetChild(0).gameObject.GetComponent<TweenAlpha>());
			}
			if (m_btnMenus[i].transform.GetChild(0).gameObject.transform.GetChild(0).gameObject.GetComponent<TweenAlpha>() != null)
			{
				Destroy(m_btnMenus[i].transform.GetChild(0).gameObject.transform.GetChild(0).gameObject.GetComponent<TweenAlpha>());
			}
		}
		for (int j = 0; j < 3; j++)
		{
			if (j == m_nSelectedItem)
			{
				m_btnMenus[j].GetComponent<SchoolMenuItem>().SetFocus(true);
			}
			else
			{
				m_btnMenus[j].GetComponent<SchoolMenuItem>().SetFocus(false);
			}
		}
		m_btnMenus[1].GetComponent<SchoolMenuItem>().SetEnable(true);
		if (m_nPageIndex != 5)
		{
			m_btnMenus[2].GetComponent<SchoolMenuItem>().SetEnable(true);
		}
	}

	/// <summary>
	/// Removes any position, alpha or scale tween left on the title.
	/// </summary>
	public void DestroyBeforeAnimation()
	{
		if (dispTitle.GetComponent<TweenPosition>() != null)
		{
			Destroy(dispTitle.GetComponent<TweenPosition>());
		}
		if (dispTitle.GetComponent<TweenAlpha>() != null)
		{
			Destroy(dispTitle.GetComponent<TweenAlpha>());
		}
		if (dispTitle.GetComponent<TweenScale>() != null)
		{
			Destroy(dispTitle.GetComponent<TweenScale>());
		}
	}

	/// <summary>
	/// Resets the widgets and animates them in. Keys unlock after 0.5 s, so input during the
	/// entrance is dropped.
	/// </summary>
	public void OnShowWindow()
	{
		OnInitWindow();
		FadeInAnim();
		StartCoroutine(ChangeLockState());
	}

	public void OnInitWindow()
	{
		SoundManager.m_pYomiSound.PlayBGM(GameEngine.WSD_BGM_SETTING);

		// Example: saved lesson 10 gives page 3 and slot 1.
		g_nRoom = Global.GetSchoolItemNo();
		m_nPageIndex = g_nRoom / 3;
		m_nSelectedItem = g_nRoom % 3;

		// Start and end positions are equal in these calls, so they set each widget's starting
		// state; FadeInAnim then animates from it.
		dispTitle.GetComponent<AnimationSolver>().FadeIn(0f, 0f, new Vector3(100f, 0f, 0f), new Vector3(100f, 0f, 0f), 0f, 0f);
		menuRoot.GetComponent<AnimationSolver>().FadeIn(0f, 0f, new Vector3(0f, -50f, 0f), new Vector3(0f, -50f, 0f), 0f, 0f, Vector3.one, Vector3.one);
		m_btnMenus[0].GetComponent<AnimationSolver>().FadeIn(0f, 0f, new Vector3(420f, 232f, 0f), new Vector3(420f, 232f, 0f), 1f, 1f, Vector3.one, Vector3.one);
		m_btnMenus[1].GetComponent<AnimationSolver>().FadeIn(0f, 0f, new Vector3(420f, 88f, 0f), new Vector3(420f, 88f, 0f), 1f, 1f, Vector3.one, Vector3.one);
		// Button 2 is skipped on page 5, because InitMenu deactivates it there.
		if (m_nPageIndex != 5)
		{
			m_btnMenus[2].GetComponent<AnimationSolver>().FadeIn(0f, 0f, new Vector3(420f, -56f, 0f), new Vector3(420f, -56f, 0f), 1f, 1f, Vector3.one, Vector3.one);
		}
		m_btnB.GetComponent<AnimationSolver>().FadeIn(0f, 0f, new Vector3(-700f, -488f, 0f), new Vector3(-700f, -488f, 0f), 0f, 0f, Vector3.one, Vector3.one);
        focusText.GetComponent<AnimationSolver>().FadeIn(0f, 0f, new Vector3(0f, -330f, 0f), new Vector3(0f, -330f, 0f), 0f, 0f, Vector3.one * 0.5f, Vector3.one * 0.5f);

		SetBtnInitStatus();
		InitMenu(g_nRoom);
	}

	/// <summary>
	/// Recomputes page and slot from a lesson index and redraws the page. Button 2 is reactivated
	/// first, so leaving page 5 brings it back.
	/// </summary>
	public void InitMenu(int selectedItemNum)
	{
		this.m_nPageIndex = selectedItemNum / 3;
		this.m_nSelectedItem = selectedItemNum % 3;
		m_btnMenus[2].SetActive(true);
		// The up arrow is hidden on the first page; the down arrow and the third button are hidden
		// on the last.
		if (this.m_nPageIndex == 0)
		{
			ShowHidePageUpButton(false);
		}
		else
		{
			ShowHidePageUpButton(true);
		}
		if (this.m_nPageIndex == 5)
		{
			ShowHidePageDownButton(false);
			m_btnMenus[2].SetActive(false);
		}
		else
		{
			ShowHidePageDownButton(true);
		}
		for (int i = 0; i < 3; i++)
		{
			if (i == this.m_nSelectedItem)
			{
				m_btnMenus[i].GetComponent<SchoolMenuItem>().SetFocus(true);
			}
			else
			{
				m_btnMenus[i].GetComponent<SchoolMenuItem>().SetFocus(false);
			}
		}
		SetPageButtonText(this.m_nPageIndex);
	}

	/// <summary>
	/// Loads the texture for each visible slot from szTexNames_CR1_Wnd[page * 3 + slot]. Page 5
	/// loads only slots 0 and 1 (lessons 15 and 16), because a third slot would read index 17, past
	/// the 17-entry table.
	/// </summary>
	public void SetPageButtonText(int pageIndex)
	{
		if (pageIndex == 5)
		{
			for (int m = 0; m < 2; m++)
			{
                m_btnMenus[m].GetComponent<SchoolMenuItem>().menuBtnText.GetComponent<UITexture>().mainTexture = (Resources.Load("UI/CR1/" + szTexNames_CR1_Wnd[pageIndex * 3 + m]) as Texture);
			}
		}
		else
		{
			for (int m = 0; m < 3; m++)
			{
                m_btnMenus[m].GetComponent<SchoolMenuItem>().menuBtnText.GetComponent<UITexture>().mainTexture = (Resources.Load("UI/CR1/" + szTexNames_CR1_Wnd[pageIndex * 3 + m]) as Texture);
			}
		}
	}

	/// <summary>
	/// Unlocks input after the entrance animation has had 0.5 s to play.
	/// </summary>
	private IEnumerator ChangeLockState()
	{
		yield return new WaitForSeconds(0.5f);
		isEnableKey = true;
	}

	/// <summary>
	/// Only the arrow's texture is toggled; the object stays active and can still receive commands.
	/// </summary>
	private void ShowHidePageUpButton(bool bVisible)
	{
		if (bVisible)
		{
			m_btnPageUp.GetComponent<UITexture>().enabled = true;
		}
		else
		{
			m_btnPageUp.GetComponent<UITexture>().enabled = false;
		}
	}

	private void ShowHidePageDownButton(bool bVisible)
	{
		if (bVisible)
		{
			m_btnPageDown.GetComponent<UITexture>().enabled = true;
		}
		else
		{
			m_btnPageDown.GetComponent<UITexture>().enabled = false;
		}
	}

	/// <summary>
	/// Fades the window out; HidePanel deactivates the object afterwards.
	/// </summary>
	public void MyDestroy()
	{
		FadeoutAnim();
	}

	/// <summary>
	/// Restores the panel alpha, then staggers the entrance. Buttons 1 and 2 each get two chained
	/// calls that move them from their slot up to button 0's height (232) and back down. The title,
	/// menu, B button and focus text fade in at later delays.
	/// </summary>
	private void FadeInAnim()
	{
		base.transform.GetComponent<UIPanel>().alpha = 1f;
		dispTitle.GetComponent<AnimationSolver>().FadeIn(0.33f, 0.33f, new Vector3(100f, 0f, 0f), new Vector3(0f, 0f, 0f), 0f, 1f);
		menuRoot.GetComponent<AnimationSolver>().FadeIn(0.66f, 0.16f, 0f, 1f);
		m_btnMenus[1].GetComponent<AnimationSolver>().FadeIn(0f, 0.66f, new Vector3(420f, 88f, 0f), new Vector3(420f, 232f, 0f), 1f, 1f);
		m_btnMenus[1].GetComponent<AnimationSolver>().FadeIn(0.66f, 0.16f, new Vector3(420f, 232f, 0f), new Vector3(420f, 88f, 0f), 1f, 1f);
		if (m_nPageIndex != 5)
		{
			m_btnMenus[2].GetComponent<AnimationSolver>().FadeIn(0f, 0.66f, new Vector3(420f, -56f, 0f), new Vector3(420f, 232f, 0f), 1f, 1f);
			m_btnMenus[2].GetComponent<AnimationSolver>().FadeIn(0.66f, 0.16f, new Vector3(420f, 232f, 0f), new Vector3(420f, -56f, 0f), 1f, 1f);
		}
		m_btnB.GetComponent<AnimationSolver>().FadeIn(0.5f, 0.4f, new Vector3(-700f, -488f, 0f), new Vector3(-700f, -468f, 0f), 0f, 1f);
        focusText.GetComponent<AnimationSolver>().FadeIn(0.75f, 0.16f, new Vector3(0f, -330f, 0f), new Vector3(0f, -330f, 0f), 0f, 1f, Vector3.one * 0.5f, Vector3.one);
	}

	/// <summary>
	/// Fades out the title, menu, B button and focus text over 0.3 s. HidePanel then deactivates
	/// the object at 0.33 s, just after.
	/// </summary>
	private void FadeoutAnim()
	{
		dispTitle.GetComponent<AnimationSolver>().FadeIn(0f, 0.3f, Vector3.zero, new Vector3(0f, 20f, 0f), 1f, 0f);
		menuRoot.GetComponent<AnimationSolver>().FadeIn(0f, 0.3f, 1f, 0f, Vector3.one, Vector3.one * 1.15f);
		m_btnB.GetComponent<AnimationSolver>().FadeIn(0f, 0.3f, 1f, 0f);
        focusText.GetComponent<AnimationSolver>().FadeIn(0f, 0.3f, 1f, 0f);
		StartCoroutine(HidePanel(0.33f));
	}

	private IEnumerator HidePanel(float delay)
	{
		yield return new WaitForSeconds(delay);

		this.gameObject.SetActive(false);
	}

	/// <summary>
	/// Handles UI button commands by name; every command is ignored while input is locked.
	/// </summary>
	public void OnCommand(string cmd)
	{
		if (!isEnableKey)
		{
			return;
		}
		switch (cmd)
		{
		case "MenuBtn_1":
		case "MenuBtn_2":
		case "MenuBtn_3":
			SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_SYOGI_SET);
			// "MenuBtn_" is 8 characters, so "MenuBtn_2" gives slot 1. On page 2 that is lesson 7,
			// which has no video and opens quiz 2 through SwitchWindow(7, 11).
			this.m_nSelectedItem = int.Parse(cmd.Substring(8)) - 1;
			g_nRoom = this.m_nSelectedItem + this.m_nPageIndex * 3;
			Global.SetSchoolItemNo(g_nRoom);
			this.InitMenu(g_nRoom);
			// A video takes priority over a quiz. A lesson with neither only stays selected.
			if (this.szVideoNames[this.m_nSelectedItem + this.m_nPageIndex * 3] != string.Empty)
			{
				Global.SetSchoolVideoName(this.szVideoNames[this.m_nSelectedItem + this.m_nPageIndex * 3]);
				this.MyDestroy();
				base.transform.parent.GetComponent<ShogiWndMgr>().SwitchWindow(7, 10);
				isEnableKey = false;
			}
			else if (this.nQuizIndex[this.m_nSelectedItem + this.m_nPageIndex * 3] != -1)
			{
				Global.SetSchoolQuizIndex(this.nQuizIndex[this.m_nSelectedItem + this.m_nPageIndex * 3]);
				this.MyDestroy();
				base.transform.parent.GetComponent<ShogiWndMgr>().SwitchWindow(7, 11);
				isEnableKey = false;
			}
			break;
		case "PageArrowU":
			SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_SYOGI_CURSOR);
			this.ArrowUAnim();
			// There is no page above page 0, so the arrow is hidden instead.
			if (g_nRoom < 3)
			{
				this.ShowHidePageUpButton(false);
			}
			else
			{
				// Moves to the same slot one page up; for example, 8 becomes 5.
				g_nRoom -= 3;
				Global.SetSchoolItemNo(g_nRoom);
				this.InitMenu(g_nRoom);
			}
			break;
		case "PageArrowD":
			SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_SYOGI_CURSOR);
			this.ArrowDAnim();
			// Lessons 15 and 16 are on the last page.
			if (g_nRoom >= 15)
			{
				this.ShowHidePageDownButton(false);
			}
			else
			{
				g_nRoom += 3;
				// Page 5 has no third slot, so 14 + 3 = 17 is clamped to 16.
				if (g_nRoom > 16)
				{
					g_nRoom = 16;
				}
				Global.SetSchoolItemNo(g_nRoom);
				this.InitMenu(g_nRoom);
			}
			break;
		case "btnB":
			SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_SYOGI_CANCEL);
			this.MyDestroy();
			ShogiWndMgr.Instance.SwitchWindow(1, 3);
			isEnableKey = false;
			break;
		}
	}

    public void EnableKey(bool enable)
    {
        isEnableKey = enable;

    }
    
    /// <summary>
    /// Keyboard input, ignored while locked or while the panel is fully transparent. Up and Down
    /// step one lesson at a time and cross pages through InitMenu.
    /// </summary>
    private void Update()
	{
		if (!isEnableKey)
		{
			return;
		}
		if (base.gameObject.GetComponent<UIPanel>().alpha == 0f)
		{
			return;
		}
		if (Input.GetKeyUp(KeyCode.UpArrow))
		{
			SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_SYOGI_CURSOR);
            // At the first lesson the index is stored again, but the menu is not redrawn.
            if (g_nRoom <= 0)
			{
                g_nRoom = 0;
				Global.SetSchoolItemNo(g_nRoom);
				return;
			}
            g_nRoom--;
			Global.SetSchoolItemNo(g_nRoom);
			InitMenu(g_nRoom);
		}
		else if (Input.GetKeyUp(KeyCode.DownArrow))
		{
			SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_SYOGI_CURSOR);
			// At the last lesson the index is stored again, but the menu is not redrawn.
			if (g_nRoom >= 16)
			{
                g_nRoom = 16;
				Global.SetSchoolItemNo(g_nRoom);
				return;
			}
            g_nRoom++;
			Global.SetSchoolItemNo(g_nRoom);
			InitMenu(g_nRoom);
		}
		else if (Input.GetKeyUp(KeyCode.B))
		{
			OnCommand("btnB");
		}
		else if (Input.GetKeyUp(KeyCode.X) && g_nRoom < CR_Root.Instance.g_szCommand.GetLength(0))
		{
			// Reached only when X is released and g_nRoom is below the first dimension of
			// CR_Root's g_szCommand; it opens window (7, 19).
			SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_SYOGI_SET);
			MyDestroy();
			base.transform.parent.GetComponent<ShogiWndMgr>().SwitchWindow(7, 19);
			isEnableKey = false;
		}
		else
        {
            // Confirm keys make the same video-then-quiz choice as the buttons, indexing both
            // tables with g_nRoom directly.
            if (Input.GetKeyUp(KeyCode.A) ||
                Input.GetKeyUp(KeyCode.Return) ||
                Input.GetKeyUp(KeyCode.KeypadEnter) ||
                Input.GetKeyUp(KeyCode.Space))
			{
				SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_SYOGI_SET);
                Global.SetSchoolItemNo(g_nRoom);
                InitMenu(g_nRoom);
                if (szVideoNames[g_nRoom] != string.Empty)
				{
                    Global.SetSchoolVideoName(szVideoNames[g_nRoom]);
					MyDestroy();
					base.transform.parent.GetComponent<ShogiWndMgr>().SwitchWindow(7, 10);
					isEnableKey = false;
				}
                else if (nQuizIndex[g_nRoom] != -1)
				{
                    Global.SetSchoolQuizIndex(nQuizIndex[g_nRoom]);
					MyDestroy();
					base.transform.parent.GetComponent<ShogiWndMgr>().SwitchWindow(7, 11);
					isEnableKey = false;
				}
			}
		}
		
	}

	/// <summary>
	/// Two chained tweens of equal length move the up arrow from y -48 to -32 and back; the second
	/// starts when the first ends.
	/// </summary>
	private void ArrowUAnim()
	{
		m_btnPageUp.GetComponent<AnimationSolver>().FadeIn(0f, 0.083333336f, new Vector3(0f, -48f, 0f), new Vector3(0f, -32f, 0f), 1f, 1f);
		m_btnPageUp.GetComponent<AnimationSolver>().FadeIn(0.083333336f, 0.083333336f, new Vector3(0f, -32f, 0f), new Vector3(0f, -48f, 0f), 1f, 1f);
	}

	/// <summary>
	/// Same bounce as ArrowUAnim for the down arrow, moving from y 48 to 32 and back.
	/// </summary>
	private void ArrowDAnim()
	{
		m_btnPageDown.GetComponent<AnimationSolver>().FadeIn(0f, 0.083333336f, new Vector3(0f, 48f, 0f), new Vector3(0f, 32f, 0f), 1f, 1f);
		m_btnPageDown.GetComponent<AnimationSolver>().FadeIn(0.083333336f, 0.083333336f, new Vector3(0f, 32f, 0f), new Vector3(0f, 48f, 0f), 1f, 1f);
	}
}
