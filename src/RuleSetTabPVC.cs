/*
 * Holds the nine rule values for a match against the computer, loads them from and writes them to
 * the global rule set, and shows each value as a texture picked from the RuleConfig tables by
 * index. Items are numbered 1 to 9, three per page. The left and right keys or buttons call
 * OnChangeN, which steps its value with wraparound and then calls SetParamTexN to redraw it and to
 * dim or re-enable the items that depend on it. Initialize or OnInitWindow must run before
 * OnShowWindow, because Init resets the page and selection and sets the scale and alpha that the
 * fade-in starts from. Keys are read in Update only while isEnableKey is true.
 */
using UnityEngine;
using System.Collections;

public class RuleSetTabPVC : MonoBehaviour {
	/// <summary>
	/// Gates all keyboard handling in Update. OnShowWindow sets it one second after the fade
	/// starts, and MyDestroy clears it before fading out.
	/// </summary>
	public bool isEnableKey;
	/// <summary>
	/// Assigned in Awake, so the last instance to wake replaces any earlier one.
	/// </summary>
	public static RuleSetTabPVC Instance;

	/// <summary>
	/// Three page roots, indexed by curActivePageNum (0 to 2).
	/// </summary>
	public GameObject[] pageRootObj;
	/// <summary>
	/// Nine setting items, indexed by item number minus one, so item 7 is itemObj[6].
	/// </summary>
	public GameObject[] itemObj;
	/// <summary>
	/// One indicator per page, the same order as pageRootObj.
	/// </summary>
	public GameObject[] pageIndexerObj;
	public GameObject leftArrow;
	public GameObject rightArrow;

	[HideInInspector]
	public int nCpuLevel;

	[HideInInspector]
	public int nFirstPlayer = 2;

	[HideInInspector]
	public int nTeaihatsu;

	[HideInInspector]
	public int n1PHaveTime;

	[HideInInspector]
	public int n1PBoyomi;

	[HideInInspector]
	public int n1PTimeCount;

	/// <summary>
	/// The defaults 17, 7 and 11 for the second side are the special combination that SetParamTex7
	/// and ChangePage recognise, shown with the ruleSetContent_7 textures and with items 8 and 9
	/// dimmed.
	/// </summary>
	[HideInInspector]
	public int n2PHaveTime = 17;

	[HideInInspector]
	public int n2PBoyomi = 7;

	[HideInInspector]
	public int n2PTimeCount = 11;

	/// <summary>
	/// saved1PBoyomi/saved1PTimeCount and saved2PBoyomi/saved2PTimeCount keep the last byoyomi and time-count
	/// values while that side's main time is 0, so they can be restored when the main time leaves
	/// 0. The defaults are 3 and 10.
	/// </summary>
	int tmpParam1;
	int tmpParam2 = 2;
	int tmpParam3;
	int tmpParam4;
	int saved1PBoyomi = 3;
	int saved1PTimeCount = 10;
	int tmpParam7;
	int saved2PBoyomi = 3;
	int saved2PTimeCount = 10;

	/// <summary>
	/// Zero-based page index. Each page shows items curActivePageNum*3+1 to curActivePageNum*3+3.
	/// </summary>
	public int curActivePageNum = 0;

	/// <summary>
	/// Static, so whichever instance calls GetparamsFromRuleSetInfo or SetparamsToRuleSetInfo last
	/// decides what it refers to.
	/// </summary>
	public static Global.StRuleSetInfo rule_cpu;

	/// <summary>
	/// One-based item number (1 to 9), kept inside the current page by ChangePage and by the up and
	/// down keys.
	/// </summary>
	private int curSelectedItemIdx = 1;

	private bool state2 = true;
	/// <summary>
	/// True while the first side's main time is 0. SetParamTex4 reads it to know that stepping to 1
	/// or 16 has just left 0 and the saved values must come back.
	/// </summary>
	private bool is1PBoyomiLocked = true;
	private bool is2PBoyomiLocked = true;

	Texture tex;

	private string[] focusText1 = new string[]{ "D4_FocusElementText_01_01",
												"D4_FocusElementText_02_01",
												"D4_FocusElementText_03_01",
												"D4_FocusElementText_04_01",
												"D4_FocusElementText_05_01",
												"D4_FocusElementText_06_01",
												"D4_FocusElementText_07_01",
												"D4_FocusElementText_08_01",
												"D4_FocusElementText_09_01",
												"D4_FocusElementText_10_01"};

	private string[] focusText2 = new string[]{ "D4_FocusElementText_01_01",
												"D4_FocusElementText_02_02",
												"D4_FocusElementText_03_01",
												"D4_FocusElementText_04_02",
												"D4_FocusElementText_05_02",
												"D4_FocusElementText_06_02",
												"D4_FocusElementText_07_02",
												"D4_FocusElementText_08_02",
												"D4_FocusElementText_09_02",
												"D4_FocusElementText_10_01"};

	void Awake()
	{
		Instance = this;
		// The fade methods and HidePanel call AnimationSolver on this object, so one is added if
		// it is missing.
		if (transform.GetComponent<AnimationSolver>() == null)
		{
			gameObject.AddComponent<AnimationSolver>();
		}
	}

	// Use this for initialization
	void Start () {
	}

	void Init()
	{
		curActivePageNum = 0;
		curSelectedItemIdx = 1;
		is1PBoyomiLocked = false;
		is2PBoyomiLocked = false;

		SetParamTex1();
		SetParamTex2();
		SetParamTex3();
		SetParamTex4();
		SetParamTex5();
		SetParamTex6();
		SetParamTex7();
		SetParamTex8();
		SetParamTex9();

		ChangePageIndexAnimation();
		ChangePage();

		// Starts at 0.875 scale and zero alpha, the same start state FadeInAnim animates from.
		transform.localScale = (new Vector3(1, 1, 1)) * 0.875f;
		transform.GetComponent<UIWidget>().alpha = 0;
	}

	public void GetparamsFromRuleSetInfo()
	{
		// A new game starts from the saved CPU rule set, while any other case resumes from the
		// rules currently in play.
		if (Global.IsNewGame())
			rule_cpu = Global.g_ruleSetInfo.ruleSet_cpu;
		else
			rule_cpu = Global.g_playRule;
		nCpuLevel = rule_cpu.nCpuLevel;
		nFirstPlayer = rule_cpu.nFirstPlayer;
		nTeaihatsu = rule_cpu.nTeaihatsu;
		n1PHaveTime = rule_cpu.n1PHaveTime;
		n1PBoyomi = rule_cpu.n1PBoyomi;
		n1PTimeCount = rule_cpu.n1PTimeCount;
		n2PHaveTime = rule_cpu.n2PHaveTime;
		n2PBoyomi = rule_cpu.n2PBoyomi;
		n2PTimeCount = rule_cpu.n2PTimeCount;
	}

	public void SetparamsToRuleSetInfo()
	{
		// Points rule_cpu at the saved CPU rule set and then copies every displayed value into it.
		rule_cpu = Global.g_ruleSetInfo.ruleSet_cpu;
		rule_cpu.nCpuLevel = nCpuLevel;
		rule_cpu.nFirstPlayer = nFirstPlayer;
		rule_cpu.nTeaihatsu = nTeaihatsu;
		rule_cpu.n1PHaveTime = n1PHaveTime;
		rule_cpu.n1PBoyomi = n1PBoyomi;
		rule_cpu.n1PTimeCount = n1PTimeCount;
		rule_cpu.n2PHaveTime = n2PHaveTime;
		rule_cpu.n2PBoyomi = n2PBoyomi;
		rule_cpu.n2PTimeCount = n2PTimeCount;
	}

	/// <summary>
	/// Kind 1 uses the ruleSetTitle_1 labels (no handicap), and kind 2 uses ruleSetTitle_2. Any
	/// other kind leaves the labels unchanged.
	/// </summary>
	public void SetParamTitle(int kind)
	{
		if (kind == 1)
		{
			for (int i = 0; i < 9; i++)
				itemObj[i].transform.Find("SetParamSet_1").GetComponent<UITexture>().mainTexture = Resources.Load("UI/D1/" + RuleConfig.ruleSetTitle_1[i]) as Texture;
		}
		else if ( kind == 2 )
		{
			for (int i = 0; i < 9; i++)
				itemObj[i].transform.Find("SetParamSet_1").GetComponent<UITexture>().mainTexture = Resources.Load("UI/D1/" + RuleConfig.ruleSetTitle_2[i]) as Texture;
		}
	}

	/// <summary>
	/// HighLight(false) dims the item. PressedLRButton then ignores left and right presses on it.
	/// </summary>
	public void Active3(bool active)
	{
		itemObj[2].GetComponent<IndivSetItemAction>().HighLight( active );
	}

	public void Active56(bool active)
	{
		itemObj[4].GetComponent<IndivSetItemAction>().HighLight(active);
		itemObj[5].GetComponent<IndivSetItemAction>().HighLight(active);
	}

	public void Active89(bool active)
	{
		itemObj[7].GetComponent<IndivSetItemAction>().HighLight( active );
		itemObj[8].GetComponent<IndivSetItemAction>().HighLight( active );
	}

	void PressedLRButton(bool isLeft)
	{
		int direction;
		if (isLeft)
			direction = 0;
		else
			direction = 1;

		// A dimmed item does not apply, so its value cannot be changed from the keyboard.
		if (!itemObj[curSelectedItemIdx - 1].transform.GetComponent<IndivSetItemAction>().ishighLight)
			return;

		switch (curSelectedItemIdx)
		{
			case 1:
				OnChange1(direction);
				break;
			case 2:
				OnChange2(direction);
				break;
			case 3:
				OnChange3(direction);
				break;
			case 4:
				OnChange4(direction);
				break;
			case 5:
				OnChange5(direction);
				break;
			case 6:
				OnChange6(direction);
				break;
			case 7:
				OnChange7(direction);
				break;
			case 8:
				OnChange8(direction);
				break;
			case 9:
				OnChange9(direction);
				break;
		}
	}

	public void OnChange1(int direction)
	{
		if (0 == direction)
		{
			// Level wraps within 0 to 15, so stepping left from 0 gives 15.
			nCpuLevel--;
			if (nCpuLevel < 0)
			{
				nCpuLevel = 15;
			}

		}
		else if (1 == direction)
		{
			nCpuLevel++;
			if (nCpuLevel > 15)
			{
				nCpuLevel = 0;
			}
		}
		tmpParam1 = nCpuLevel;
		SetParamTex1();
	}

	void SetParamTex1()
	{
		SetTexture(1, nCpuLevel);
	}

	public void OnChange2(int direction)
	{
		if (0 == direction)
		{
			nFirstPlayer--;
			if (nFirstPlayer < 0)
			{
				nFirstPlayer = 2;
			}
			// With a handicap, value 2 is skipped in both directions. Stepping left from 0 wraps
			// to 2 and becomes 1, and stepping right from 1 reaches 2 and wraps to 0.
			if (nTeaihatsu != 0 && nFirstPlayer == 2)
				nFirstPlayer = 1;

		}
		else if (1 == direction)
		{
			nFirstPlayer++;
			if (nFirstPlayer > 2)
			{
				nFirstPlayer = 0;
			}
			if (nTeaihatsu != 0 && nFirstPlayer == 2)
				nFirstPlayer = 0;
		}
		tmpParam2 = nFirstPlayer;
		SetParamTex2();
	}

	void SetParamTex2()
	{
		// The handicap item (3) is dimmed when the first-player value is 2 or when a game is being
		// continued.
		if( nFirstPlayer == 2 || Game.GameEngine.isContinueGame )
		{
			Active3(false);
		}
		else
		{
			Active3(true);
		}
		SetTexture(2, nFirstPlayer);
	}

	public void OnChange3(int direction)
	{
		if (0 == direction)
		{
			nTeaihatsu--;
			if (nTeaihatsu < 0)
			{
				nTeaihatsu = 7;
			}

		}
		else if (1 == direction)
		{
			nTeaihatsu++;
			if (nTeaihatsu > 7)
			{
				nTeaihatsu = 0;
			}
		}
		tmpParam3 = nTeaihatsu;
		SetParamTex3();
	}

	void SetParamTex3()
	{
		// The handicap decides which label set the items use. If the second side's time is the
		// special 17, its three items are redrawn with the matching special textures: 17, 7 and 11
		// without a handicap, or 18, 8 and 12 with one. The stored values stay 7 and 11 in both
		// cases.
		if (nTeaihatsu == 0)
		{
			SetParamTitle(1);
			if( n2PHaveTime == 17 )
			{
				SetTexture(7, 17);
				SetTexture(8, 7);
				n2PBoyomi = 7;
				SetTexture(9, 11);
				n2PTimeCount = 11;
			}
		}
		else
		{
			SetParamTitle(2);
			if (n2PHaveTime == 17)
			{
				SetTexture(7, 18);
				SetTexture(8, 8);
				n2PBoyomi = 7;
				SetTexture(9, 12);
				n2PTimeCount = 11;
			}
		}

		// The handicap is dimmed when the first-player value is 2 or when the main menu selection
		// is 1 or 2. These conditions differ from the ones SetParamTex2 checks.
		if (nFirstPlayer == 2 || GameMenuTab.ME.g_nMainMenuSelect == 1
			|| GameMenuTab.ME.g_nMainMenuSelect == 2)
		{
			Active3(false);
		}
		else
		{
			Active3(true);
		}
		SetTexture(3, nTeaihatsu);
	}

	public void OnChange4(int direction)
	{
		if (0 == direction)
		{
			// Main time wraps within 0 to 16, where 0 means no main time.
			n1PHaveTime--;
			if (n1PHaveTime < 0)
			{
				n1PHaveTime = 16;
			}
		}
		else if (1 == direction)
		{
			n1PHaveTime++;
			if (n1PHaveTime > 16)
			{
				n1PHaveTime = 0;
			}
		}
		SetParamTex4();
	}

	void SetParamTex4()
	{
		// At 0 the byoyomi and time-count items are dimmed and forced to 0. Non-zero values are
		// saved first, so they can come back later. Example: byoyomi 4 is saved in saved1PBoyomi
		// before it is zeroed.
		if (n1PHaveTime == 0)
		{
			is1PBoyomiLocked = true;
			Active56(false);
			SetTexture(4, 0);
			SetTexture(5, 0);
			if (n1PBoyomi != 0)
				saved1PBoyomi = n1PBoyomi;
			n1PBoyomi = 0;
			SetTexture(6, 0);
			if (n1PTimeCount != 0)
				saved1PTimeCount = n1PTimeCount;
			n1PTimeCount = 0;
		}
		else if ((n1PHaveTime == 1 || n1PHaveTime == 16) && is1PBoyomiLocked)
		{
			is1PBoyomiLocked = false;
			Active56(true);
			SetTexture(4, n1PHaveTime);
			SetTexture(5, saved1PBoyomi);
			n1PBoyomi = saved1PBoyomi;
			SetTexture(6, saved1PTimeCount);
			n1PTimeCount = saved1PTimeCount;
		}
		else
		{
			is1PBoyomiLocked = false;
			Active56(true);
			SetTexture(4, n1PHaveTime);
			SetTexture(5, n1PBoyomi);
			SetTexture(6, n1PTimeCount);
		}
	}

	public void OnChange5(int direction)
	{
		if (0 == direction)
		{
			n1PBoyomi--;
			// Byoyomi wraps within 1 to 6 and never reaches 0 here, because 0 is only set by
			// SetParamTex4 when main time is off.
			if (n1PBoyomi < 1)
			{
				n1PBoyomi = 6;
			}
		}
		else if (1 == direction)
		{
			n1PBoyomi++;
			if (n1PBoyomi > 6)
			{
				n1PBoyomi = 1;
			}
		}
		saved1PBoyomi = n1PBoyomi;
		SetParamTex5();
	}

	void SetParamTex5()
	{
		SetTexture(5, n1PBoyomi);
	}

	public void OnChange6(int direction)
	{
		if (0 == direction)
		{
			// Time count wraps within 0 to 10, and 0 is a normal choice here.
			n1PTimeCount--;
			if (n1PTimeCount < 0)
			{
				n1PTimeCount = 10;
			}
		}
		else if (1 == direction)
		{
			n1PTimeCount++;
			if (n1PTimeCount > 10)
			{
				n1PTimeCount = 0;
			}
		}
		saved1PTimeCount = n1PTimeCount;
		SetParamTex6();
	}

	void SetParamTex6()
	{
		SetTexture(6, n1PTimeCount);
	}

	public void OnChange7(int direction)
	{
		if (0 == direction)
		{
			// Wraps within 0 to 17. The extra value 17 is the special combination handled in
			// SetParamTex7.
			n2PHaveTime--;
			if (n2PHaveTime < 0)
			{
				n2PHaveTime = 17;
			}
		}
		else if (1 == direction)
		{
			n2PHaveTime++;
			if (n2PHaveTime > 17)
			{
				n2PHaveTime = 0;
			}
		}
		SetParamTex7();
	}

	void SetParamTex7()
	{
		if (n2PHaveTime == 0)
		{
			is2PBoyomiLocked = true;
			Active89(false);
			SetTexture(7, 0);
			SetTexture(8, 0);
			// When main time becomes 0, byoyomi is saved unless it holds the special 7. A byoyomi
			// of 0 is saved as the default 3, and a time count of 0 as the default 10.
			if (n2PBoyomi != 7)
			{
				if (n2PBoyomi == 0)
				{
					saved2PBoyomi = 3;
				}
				else
				{
					saved2PBoyomi = n2PBoyomi;
				}
			}
			n2PBoyomi = 0;
			SetTexture(9, 0);
			if (n2PTimeCount != 11)
			{
				if (n2PTimeCount == 0)
				{
					saved2PTimeCount = 10;
				}
				else
				{
					saved2PTimeCount = n2PTimeCount;
				}
			}
			n2PTimeCount = 0;
		}
		else if (n2PHaveTime == 17)
		{
			is2PBoyomiLocked = true;
			Active89(false);
			if (nTeaihatsu == 0)
			{
				SetTexture(7, 17);
				SetTexture(8, 7);
				if (n2PBoyomi != 7)
				{
					n2PBoyomi = 7;
				}
				SetTexture(9, 11);
				if (n2PTimeCount != 11)
				{
					n2PTimeCount = 11;
				}
			}
			else
			{
				SetTexture(7, 18);
				SetTexture(8, 8);
				if (n2PBoyomi != 7)
				{
					n2PBoyomi = 7;
				}
				SetTexture(9, 12);
				if (n2PTimeCount != 11)
				{
					n2PTimeCount = 11;
				}
			}

		}
		else if ((n2PHaveTime == 1 || n2PHaveTime == 16) && is2PBoyomiLocked)
		{
			is2PBoyomiLocked = false;
			Active89(true);
			SetTexture(7, n2PHaveTime);
			SetTexture(8, saved2PBoyomi);
			n2PBoyomi = saved2PBoyomi;
			SetTexture(9, saved2PTimeCount);
			n2PTimeCount = saved2PTimeCount;
		}
		else
		{
			is2PBoyomiLocked = false;
			Active89(true);
			SetTexture(7, n2PHaveTime);
			SetTexture(8, n2PBoyomi);
			SetTexture(9, n2PTimeCount);
		}
	}

	public void OnChange8(int direction)
	{
		if (0 == direction)
		{
			n2PBoyomi--;
			if (n2PBoyomi < 1)
			{
				n2PBoyomi = 6;
			}
		}
		else if (1 == direction)
		{
			n2PBoyomi++;
			if (n2PBoyomi > 6)
			{
				n2PBoyomi = 1;
			}
		}
		saved2PBoyomi = n2PBoyomi;
		SetParamTex8();
	}

	void SetParamTex8()
	{
		SetTexture(8, n2PBoyomi);
	}

	public void OnChange9(int direction)
	{
		if (0 == direction)
		{
			n2PTimeCount--;
			if (n2PTimeCount < 0)
			{
				n2PTimeCount = 10;
			}
		}
		else if (1 == direction)
		{
			n2PTimeCount++;
			if (n2PTimeCount > 10)
			{
				n2PTimeCount = 0;
			}
		}
		saved2PTimeCount = n2PTimeCount;
		SetParamTex9();
	}

	void SetParamTex9()
	{
		SetTexture(9, n2PTimeCount);
	}

	public void SetTexture(int parentIdx, int childIdx)
	{
		// Parents 7, 8 and 9 reuse the first side's tables (4, 5, 6) for normal values. Values
		// above each table's range index ruleSetContent_7 instead: 17 and 18 give entries 0 and 1
		// for item 7, 7 and 8 for item 8, and 11 and 12 for item 9.
		switch (parentIdx)
		{
			case 1:
				tex = Resources.Load("UI/D1/" + RuleConfig.ruleSetContent_1[childIdx]) as Texture;
				break;
			case 2:
				tex = Resources.Load("UI/D1/" + RuleConfig.ruleSetContent_2[childIdx]) as Texture;
				break;
			case 3:
				tex = Resources.Load("UI/D1/" + RuleConfig.ruleSetContent_3[childIdx]) as Texture;
				break;
			case 4:
				tex = Resources.Load("UI/D1/" + RuleConfig.ruleSetContent_4[childIdx]) as Texture;
				break;
			case 5:
				tex = Resources.Load("UI/D1/" + RuleConfig.ruleSetContent_5[childIdx]) as Texture;
				break;
			case 6:
				tex = Resources.Load("UI/D1/" + RuleConfig.ruleSetContent_6[childIdx]) as Texture;
				break;
			case 7:
				if (childIdx > 16)
					tex = Resources.Load("UI/D1/" + RuleConfig.ruleSetContent_7[childIdx - 17]) as Texture;
				else
					tex = Resources.Load("UI/D1/" + RuleConfig.ruleSetContent_4[childIdx]) as Texture;
				break;
			case 8:
				if (childIdx > 6)
					tex = Resources.Load("UI/D1/" + RuleConfig.ruleSetContent_7[childIdx - 7]) as Texture;
				else
					tex = Resources.Load("UI/D1/" + RuleConfig.ruleSetContent_5[childIdx]) as Texture;
				break;
			case 9:
				if (childIdx > 10)
					tex = Resources.Load("UI/D1/" + RuleConfig.ruleSetContent_7[childIdx - 11]) as Texture;
				else
					tex = Resources.Load("UI/D1/" + RuleConfig.ruleSetContent_6[childIdx]) as Texture;
				break;
		}

		itemObj[parentIdx - 1].transform.Find("SetParamParam_1").GetComponent<UITexture>().mainTexture = tex;
	}

	public void OnClickedBigArrow(int direction)
	{
		// Pages wrap, so going left from page 0 opens page 2. Any non-zero direction moves right.
		if (0 == direction)
		{
			curActivePageNum--;
			if (curActivePageNum < 0)
			{
				curActivePageNum = 2;
			}
		}
		else
		{
			curActivePageNum++;
			if (curActivePageNum > 2)
			{
				curActivePageNum = 0;
			}
		}
		ChangePageIndexAnimation();
		ChangePage();
	}

	public void OnClickPageIndex(int idx)
	{
		curActivePageNum = idx;
		ChangePageIndexAnimation();
		ChangePage();
	}

	void ChangePageIndexAnimation()
	{
		for (int i = 0; i < 3; i++)
		{
			if (i == curActivePageNum)
				pageIndexerObj[i].GetComponent<PageIndexerController>().Selected();
			else
				pageIndexerObj[i].GetComponent<PageIndexerController>().Deselected();
		}
	}

	void ChangePage()
	{
		
		for (int i = 0; i < 3; i++)
		{
			if (i == curActivePageNum)
			{
				pageRootObj[i].GetComponent<SetParamRootAction>().ActiveRoot(1);
				// Selection moves to the first item of the shown page, for example item 4 on page
				// 1.
				curSelectedItemIdx = (curActivePageNum * 3) + 1;

				// Redraws the special second-side combination on every page change, matching the
				// current handicap. These are the same textures and values SetParamTex3 sets.
				if (nTeaihatsu == 0 && n2PHaveTime == 17)
				{
					SetTexture(7, 17);
					SetTexture(8, 7);
					n2PBoyomi = 7;
					SetTexture(9, 11);
					n2PTimeCount = 11;
				}
				else if (n2PHaveTime == 17)
				{
					SetTexture(7, 18);
					SetTexture(8, 8);
					n2PBoyomi = 7;
					SetTexture(9, 12);
					n2PTimeCount = 11;
				}

				
			}
			else
				pageRootObj[i].GetComponent<SetParamRootAction>().ActiveRoot(0);
		}
	}

	/// <summary>
	/// focusIndex is zero-based. The handicap chooses between the two focus text lists, which
	/// differ only in some entries.
	/// </summary>
	public void ChangeFoucsTexture(int focusIndex)
	{
		if (nTeaihatsu == 0)
			transform.parent.GetComponent<GameSettingWnd>().SetFocusTexture(focusText1[focusIndex]);
		else
			transform.parent.GetComponent<GameSettingWnd>().SetFocusTexture(focusText2[focusIndex]);
	}

	public void SetCurrentSelectedItemIdx(int idx)
	{
		curSelectedItemIdx = idx;
	}

	public void OnInitWindow()
	{
		// Takes the rule set from the engine's system data. Unlike Initialize, it does not reload
		// the displayed values from it before Init redraws them.
		Global.g_ruleSetInfo = Game.GameEngine.m_sysData.m_InfoRule;
		Init();
	}

	public void Initialize()
	{
		// Uses the selection from before Init resets it to 1. The values are then loaded before
		// Init draws them.
		ChangeFoucsTexture(curSelectedItemIdx - 1);
		GetparamsFromRuleSetInfo();
		Init();
	}

	public void OnShowWindow()
	{
		FadeInAnim();
		// Keys stay locked for one second while the fade-in plays.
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

	void FadeInAnim()
	{
		transform.GetComponent<AnimationSolver>().FadeIn(0.3f, 0.5f, 0.0f, 1.0f, (new Vector3(1, 1, 1)) * 0.875f, (new Vector3(1, 1, 1)));
	}

	void FadeOutAnim()
	{
		if (!gameObject.activeSelf)
			return;
		transform.GetComponent<AnimationSolver>().FadeIn(0.0f, 0.3f, 1.0f, 0.0f, (new Vector3(1, 1, 1)), (new Vector3(1, 1, 1)) * 0.9f);
	}

	public void MyDestroy()
	{
		// Keys are locked first, so no input reaches the panel while it fades out.
		isEnableKey = false;
		FadeOutAnim();
		StartCoroutine(HidePanel(0.33f));
	}

	IEnumerator HidePanel(float delay)
	{
		// After the delay, the panel and its first child are made fully transparent regardless of
		// how the fade finished.
		yield return new WaitForSeconds(delay);
		transform.GetComponent<UIWidget>().alpha = 0.0f;
		transform.GetChild(0).GetComponent<UIWidget>().alpha = 0.0f;
	}

	// Update is called once per frame
	void Update () {
		if (!isEnableKey)
			return;

		if (Input.GetKeyUp( KeyCode.LeftArrow))
		{
			SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_CURSOR);
			PressedLRButton(true);
		}
		else if (Input.GetKeyUp( KeyCode.RightArrow))
		{
			SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_CURSOR);
			PressedLRButton(false);
		}
		else if (Input.GetKeyUp(KeyCode.UpArrow))
		{
			SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_CURSOR);
			// Up and down wrap within the three items of the current page. Example on page 1
			// (items 4 to 6): up from 4 gives 3, which is not above 3, so it becomes 6. Down from
			// 6 gives 7, which is above 6, so it becomes 4.
			curSelectedItemIdx -= 1;
			if (curSelectedItemIdx <= (curActivePageNum * 3))
				curSelectedItemIdx += 3;
			// Selection goes through the page root's child named by page and item number, so these
			// object names must match the numbering.
			GameObject activeObj = transform.Find("Root" + curActivePageNum.ToString() + "/SetParam_" + curSelectedItemIdx.ToString()).gameObject;
			transform.Find("Root" + curActivePageNum.ToString()).GetComponent<SetParamRootAction>().SelectSetParm(activeObj);
		}
		else if (Input.GetKeyUp(KeyCode.DownArrow))
		{
			SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_CURSOR);
			curSelectedItemIdx += 1;
			if (curSelectedItemIdx > ((curActivePageNum + 1) * 3))
				curSelectedItemIdx -= 3;
			GameObject activeObj = transform.Find("Root" + curActivePageNum.ToString() + "/SetParam_" + curSelectedItemIdx.ToString()).gameObject;
			transform.Find("Root" + curActivePageNum.ToString()).GetComponent<SetParamRootAction>().SelectSetParm(activeObj);
		}
		else if( Input.GetKeyUp(KeyCode.L) )
		{
			// L and R act like pressing the on-screen page arrows, not calling OnClickedBigArrow
			// directly.
			transform.Find("PageArrowL").GetComponent<BigArrowButton>().PressedArrowLeft();
		}
		else if( Input.GetKeyUp(KeyCode.R) )
		{
			transform.Find("PageArrowR").GetComponent<BigArrowButton>().PressedArrowRight();
		}
		else if( Input.GetKeyUp(KeyCode.A) ||
		         Input.GetKeyUp(KeyCode.Return) ||
		         Input.GetKeyUp(KeyCode.KeypadEnter) ||
		         Input.GetKeyUp(KeyCode.Space) )
		{
			// These keys play the start button's click animation and then send the same "btnStart"
			// command as clicking it.
			GameSettingWnd.Instance.m_btnStart.GetComponent<AnimationSolver>().ClickCmdButton();
			GameSettingWnd.Instance.OnCommand("btnStart");
		}
	}
}
