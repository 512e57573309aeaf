/*
 * Drives a three-page settings panel of nine numbered rule items. Values are read from
 * Global.g_ruleSetInfo.ruleset_dojo into fields and cycled by OnChange1–9, which arrow keys reach
 * through PressedLRButton. Each change is drawn by SetTexture into the matching itemObj entry.
 * Items 4 and 7 gate items 5–6 and 8–9: a value of 0 zeroes and greys the dependents while
 * remembering their last values, and a 2P value of 17 pins 8–9. OnShowWindow loads the rules,
 * redraws everything through Init and enables keys after half a second; MyDestroy disables keys,
 * fades out and hides the panel.
 */
using System.Collections;
using UnityEngine;

public class DojoRuleTab : MonoBehaviour
{
	/// <summary>
	/// Set in Awake to the most recently awakened instance.
	/// </summary>
	public static DojoRuleTab Instance;

	/// <summary>
	/// Gates all keyboard handling in Update; turned on 0.5 s after OnShowWindow and off in
	/// MyDestroy.
	/// </summary>
	public bool isEnableKey;

	/// <summary>
	/// Indexed by page number 0–2 in ChangePage.
	/// </summary>
	public GameObject[] pageRootObj;

	/// <summary>
	/// Indexed by item number minus one (0–8). Each entry needs an IndivSetItemAction and UITexture
	/// children named "SetParamSet_1" and "SetParamParam_1".
	/// </summary>
	public GameObject[] itemObj;

	/// <summary>
	/// One per page, toggled in ChangePageIndexAnimation.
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
	/// 17 is the top of this value's range; at 17, items 8 and 9 are pinned to 7 and 11.
	/// </summary>
	[HideInInspector]
	public int n2PHaveTime = 17;

	[HideInInspector]
	public int n2PBoyomi = 7;

	[HideInInspector]
	public int n2PTimeCount = 11;

	private int tmpParam1;

	private int tmpParam2 = 2;

	private int tmpParam3;

	private int tmpParam4;

	/// <summary>
	/// Values restored when n1PHaveTime leaves 0 for 1 or 16; updated by every user change to items
	/// 5 and 6.
	/// </summary>
	private int saved1PBoyomi = 3;

	private int saved1PTimeCount = 10;

	private int tmpParam7;

	/// <summary>
	/// The 2P counterparts, except that 3 and 10 are rewritten as defaults when the 2P value was 0
	/// at lock time.
	/// </summary>
	private int saved2PBoyomi = 3;

	private int saved2PTimeCount = 10;

	public int curActivePageNum;

	/// <summary>
	/// 1-based item number (1–9) that left/right act on. Item i is itemObj[i-1] and child
	/// "Root{page}/SetParam_{i}".
	/// </summary>
	private int curSelectedItemIdx = 2;

	public static Global.StRuleSetInfo rule_dojo;

	private bool state2 = true;

	/// <summary>
	/// True while n1PHaveTime is 0; SetParamTex4 restores saved values only on a locked-to-1-or-16
	/// transition.
	/// </summary>
	private bool is1PBoyomiLocked = true;

	private bool is2PBoyomiLocked = true;

	private Texture tex;

	/// <summary>
	/// Indexed by ChangeFoucsTexture's focus index when nTeaihatsu is 0; focusText2 is used
	/// otherwise.
	/// </summary>
	private string[] focusText1 = new string[10]
	{
		"D4_FocusElementText_01_01", "D4_FocusElementText_02_01", "D4_FocusElementText_03_01", "D4_FocusElementText_04_01", "D4_FocusElementText_05_01", "D4_FocusElementText_06_01", "D4_FocusElementText_07_01", "D4_FocusElementText_08_01", "D4_FocusElementText_09_01", "D4_FocusElementText_10_01"
	};

	private string[] focusText2 = new string[10]
	{
		"D4_FocusElementText_01_01", "D4_FocusElementText_02_02", "D4_FocusElementText_03_01", "D4_FocusElementText_04_02", "D4_FocusElementText_05_02", "D4_FocusElementText_06_02", "D4_FocusElementText_07_02", "D4_FocusElementText_08_02", "D4_FocusElementText_09_02", "D4_FocusElementText_10_01"
	};

	private void Awake()
	{
		Instance = this;
		// FadeInAnim and FadeOutAnim fetch AnimationSolver without checking for it, so it is
		// ensured here and again in Start.
		if (base.transform.GetComponent<AnimationSolver>() == null)
		{
			base.gameObject.AddComponent<AnimationSolver>();
		}
	}

	private void Start()
	{
		if (base.transform.GetComponent<AnimationSolver>() == null)
		{
			base.gameObject.AddComponent<AnimationSolver>();
		}
	}

	/// <summary>
	/// Unlocks both groups before redrawing, so SetParamTex4/7 re-lock on 0 and take their plain
	/// branch on 1 or 16 instead of restoring saved values. ChangePage then sets the selection to 2
	/// on page 0, so the focus call gets index 1.
	/// </summary>
	private void Init()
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
		// Scale 0.875 and alpha 0 match the starting values FadeInAnim passes to FadeIn.
		base.transform.localScale = Vector3.one * 0.875f;
		base.transform.GetComponent<UIWidget>().alpha = 0f;
		ChangeFoucsTexture(curSelectedItemIdx - 1);
	}

	/// <summary>
	/// Copies all nine values, nCpuLevel included, and caches rule_dojo.
	/// </summary>
	public void GetparamsFromRuleSetInfo()
	{
		rule_dojo = Global.g_ruleSetInfo.ruleset_dojo;
		nCpuLevel = rule_dojo.nCpuLevel;
		nFirstPlayer = rule_dojo.nFirstPlayer;
		nTeaihatsu = rule_dojo.nTeaihatsu;
		n1PHaveTime = rule_dojo.n1PHaveTime;
		n1PBoyomi = rule_dojo.n1PBoyomi;
		n1PTimeCount = rule_dojo.n1PTimeCount;
		n2PHaveTime = rule_dojo.n2PHaveTime;
		n2PBoyomi = rule_dojo.n2PBoyomi;
		n2PTimeCount = rule_dojo.n2PTimeCount;
	}

	/// <summary>
	/// Copies every value into rule_dojo except nCpuLevel.
	/// </summary>
	public void SetparamsToRuleSetInfo()
	{
		rule_dojo = Global.g_ruleSetInfo.ruleset_dojo;
		rule_dojo.nFirstPlayer = nFirstPlayer;
		rule_dojo.nTeaihatsu = nTeaihatsu;
		rule_dojo.n1PHaveTime = n1PHaveTime;
		rule_dojo.n1PBoyomi = n1PBoyomi;
		rule_dojo.n1PTimeCount = n1PTimeCount;
		rule_dojo.n2PHaveTime = n2PHaveTime;
		rule_dojo.n2PBoyomi = n2PBoyomi;
		rule_dojo.n2PTimeCount = n2PTimeCount;
	}

	/// <summary>
	/// Swaps the title textures of all nine items; kind 1 or 2 picks the table, and any other kind
	/// changes nothing.
	/// </summary>
	public void SetParamTitle(int kind)
	{
		switch (kind)
		{
		case 1:
			for (int j = 0; j < 9; j++)
			{
				itemObj[j].transform.Find("SetParamSet_1").GetComponent<UITexture>().mainTexture = (Resources.Load("UI/D1/" + RuleConfig.ruleSetTitle_1[j]) as Texture);
			}
			break;
		case 2:
			for (int i = 0; i < 9; i++)
			{
				itemObj[i].transform.Find("SetParamSet_1").GetComponent<UITexture>().mainTexture = (Resources.Load("UI/D1/" + RuleConfig.ruleSetTitle_2[i]) as Texture);
			}
			break;
		}
	}

	/// <summary>
	/// The highlight state set here is what PressedLRButton checks, so unhighlighted items ignore
	/// left/right.
	/// </summary>
	public void Active3(bool active)
	{
		itemObj[2].GetComponent<IndivSetItemAction>().HighLight(active);
	}

	public void Active56(bool active)
	{
		itemObj[4].GetComponent<IndivSetItemAction>().HighLight(active);
		itemObj[5].GetComponent<IndivSetItemAction>().HighLight(active);
	}

	public void Active89(bool active)
	{
		itemObj[7].GetComponent<IndivSetItemAction>().HighLight(active);
		itemObj[8].GetComponent<IndivSetItemAction>().HighLight(active);
	}

	/// <summary>
	/// Direction 0 decrements and 1 increments; any other value only redraws. The range is 0–14
	/// with wrap, so 0 stepped left gives 14.
	/// </summary>
	public void OnChange1(int direction)
	{
		if (direction == 0)
		{
			nCpuLevel--;
			if (nCpuLevel < 0)
			{
				nCpuLevel = 14;
			}
		}
		else if (direction == 1)
		{
			nCpuLevel++;
			if (nCpuLevel > 14)
			{
				nCpuLevel = 0;
			}
		}
		tmpParam1 = nCpuLevel;
		SetParamTex1();
	}

	private void SetParamTex1()
	{
		SetTexture(1, nCpuLevel);
	}

	/// <summary>
	/// The range is 0–2, but while nTeaihatsu is nonzero, 2 is skipped. Stepping left from 0 wraps
	/// to 2 and then becomes 1; stepping right from 1 reaches 2 and then becomes 0.
	/// </summary>
	public void OnChange2(int direction)
	{
		if (direction == 0)
		{
			nFirstPlayer--;
			if (nFirstPlayer < 0)
			{
				nFirstPlayer = 2;
			}
			if (nTeaihatsu != 0 && nFirstPlayer == 2)
			{
				nFirstPlayer = 1;
			}
		}
		else if (direction == 1)
		{
			nFirstPlayer++;
			if (nFirstPlayer > 2)
			{
				nFirstPlayer = 0;
			}
			if (nTeaihatsu != 0 && nFirstPlayer == 2)
			{
				nFirstPlayer = 0;
			}
		}
		tmpParam2 = nFirstPlayer;
		SetParamTex2();
	}

	/// <summary>
	/// A value of 2 greys out item 3.
	/// </summary>
	private void SetParamTex2()
	{
		if (nFirstPlayer == 2)
		{
			Active3(false);
		}
		else
		{
			Active3(true);
		}
		SetTexture(2, nFirstPlayer);
	}

	/// <summary>
	/// Wraps within 0–7.
	/// </summary>
	public void OnChange3(int direction)
	{
		if (direction == 0)
		{
			nTeaihatsu--;
			if (nTeaihatsu < 0)
			{
				nTeaihatsu = 7;
			}
		}
		else if (direction == 1)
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

	/// <summary>
	/// Picks the title set by whether nTeaihatsu is 0. If the 2P value is 17, items 7–9 are redrawn
	/// with textures 17/7/11 or 18/8/12, while the stored values stay 7 and 11 in both cases.
	/// </summary>
	private void SetParamTex3()
	{
		if (nTeaihatsu == 0)
		{
			SetParamTitle(1);
			if (n2PHaveTime == 17)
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
		if (nFirstPlayer == 2)
		{
			Active3(false);
		}
		else
		{
			Active3(true);
		}
		SetTexture(3, nTeaihatsu);
	}

	/// <summary>
	/// Wraps within 0–16.
	/// </summary>
	public void OnChange4(int direction)
	{
		if (direction == 0)
		{
			n1PHaveTime--;
			if (n1PHaveTime < 0)
			{
				n1PHaveTime = 16;
			}
		}
		else if (direction == 1)
		{
			n1PHaveTime++;
			if (n1PHaveTime > 16)
			{
				n1PHaveTime = 0;
			}
		}
		SetParamTex4();
	}

	/// <summary>
	/// For example, stepping from 1 to 0 with n1PBoyomi 4 stores 4, zeroes the value and greys
	/// items 5–6. Stepping on to 1, or left to 16, restores 4. The != 0 checks keep the zeros from
	/// overwriting saved values.
	/// </summary>
	private void SetParamTex4()
	{
		if (n1PHaveTime == 0)
		{
			is1PBoyomiLocked = true;
			Active56(false);
			SetTexture(4, 0);
			SetTexture(5, 0);
			if (n1PBoyomi != 0)
			{
				saved1PBoyomi = n1PBoyomi;
			}
			n1PBoyomi = 0;
			SetTexture(6, 0);
			if (n1PTimeCount != 0)
			{
				saved1PTimeCount = n1PTimeCount;
			}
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

	/// <summary>
	/// 0 is excluded from the 1–6 cycle; it appears only as the locked value.
	/// </summary>
	public void OnChange5(int direction)
	{
		if (direction == 0)
		{
			n1PBoyomi--;
			if (n1PBoyomi < 1)
			{
				n1PBoyomi = 6;
			}
		}
		else if (direction == 1)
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

	private void SetParamTex5()
	{
		SetTexture(5, n1PBoyomi);
	}

	/// <summary>
	/// Wraps within 0–10.
	/// </summary>
	public void OnChange6(int direction)
	{
		if (direction == 0)
		{
			n1PTimeCount--;
			if (n1PTimeCount < 0)
			{
				n1PTimeCount = 10;
			}
		}
		else if (direction == 1)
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

	private void SetParamTex6()
	{
		SetTexture(6, n1PTimeCount);
	}

	/// <summary>
	/// Wraps within 0–17: stepping right from 17 gives 0, and stepping left from 0 gives 17.
	/// </summary>
	public void OnChange7(int direction)
	{
		if (direction == 0)
		{
			n2PHaveTime--;
			if (n2PHaveTime < 0)
			{
				n2PHaveTime = 17;
			}
		}
		else if (direction == 1)
		{
			n2PHaveTime++;
			if (n2PHaveTime > 17)
			{
				n2PHaveTime = 0;
			}
		}
		SetParamTex7();
	}

	/// <summary>
	/// Four cases: 0 locks and zeroes; 17 locks and pins 7/11; 1 or 16 coming from a locked state
	/// restores saved values; anything else just redraws. For example, stepping left from 17
	/// reaches 16 while locked, so saved values come back.
	/// </summary>
	private void SetParamTex7()
	{
		if (n2PHaveTime == 0)
		{
			is2PBoyomiLocked = true;
			Active89(false);
			SetTexture(7, 0);
			SetTexture(8, 0);
			// 7 and 11 are the pinned values from the 17 state, so they are not saved; a prior 0
			// stores the defaults 3 and 10.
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

	/// <summary>
	/// Wraps within 1–6 and records the choice for later restores.
	/// </summary>
	public void OnChange8(int direction)
	{
		if (direction == 0)
		{
			n2PBoyomi--;
			if (n2PBoyomi < 1)
			{
				n2PBoyomi = 6;
			}
		}
		else if (direction == 1)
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

	private void SetParamTex8()
	{
		SetTexture(8, n2PBoyomi);
	}

	/// <summary>
	/// Wraps within 0–10 and records the choice for later restores.
	/// </summary>
	public void OnChange9(int direction)
	{
		if (direction == 0)
		{
			n2PTimeCount--;
			if (n2PTimeCount < 0)
			{
				n2PTimeCount = 10;
			}
		}
		else if (direction == 1)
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

	private void SetParamTex9()
	{
		SetTexture(9, n2PTimeCount);
	}

	/// <summary>
	/// parentIdx 1–9 selects the table. Items 7–9 reuse the 1P tables for in-range values and read
	/// ruleSetContent_7 for the pinned ones: 17→0 and 18→1, 7→0 and 8→1, 11→0 and 12→1. Any other
	/// parentIdx reuses the previously loaded tex.
	/// </summary>
	public void SetTexture(int parentIdx, int childIdx)
	{
		switch (parentIdx)
		{
		case 1:
			tex = (Resources.Load("UI/D1/" + RuleConfig.ruleSetContent_1[childIdx]) as Texture);
			break;
		case 2:
			tex = (Resources.Load("UI/D1/" + RuleConfig.ruleSetContent_2[childIdx]) as Texture);
			break;
		case 3:
			tex = (Resources.Load("UI/D1/" + RuleConfig.ruleSetContent_3[childIdx]) as Texture);
			break;
		case 4:
			tex = (Resources.Load("UI/D1/" + RuleConfig.ruleSetContent_4[childIdx]) as Texture);
			break;
		case 5:
			tex = (Resources.Load("UI/D1/" + RuleConfig.ruleSetContent_5[childIdx]) as Texture);
			break;
		case 6:
			tex = (Resources.Load("UI/D1/" + RuleConfig.ruleSetContent_6[childIdx]) as Texture);
			break;
		case 7:
			if (childIdx > 16)
			{
				tex = (Resources.Load("UI/D1/" + RuleConfig.ruleSetContent_7[childIdx - 17]) as Texture);
			}
			else
			{
				tex = (Resources.Load("UI/D1/" + RuleConfig.ruleSetContent_4[childIdx]) as Texture);
			}
			break;
		case 8:
			if (childIdx > 6)
			{
				tex = (Resources.Load("UI/D1/" + RuleConfig.ruleSetContent_7[childIdx - 7]) as Texture);
			}
			else
			{
				tex = (Resources.Load("UI/D1/" + RuleConfig.ruleSetContent_5[childIdx]) as Texture);
			}
			break;
		case 9:
			if (childIdx > 10)
			{
				tex = (Resources.Load("UI/D1/" + RuleConfig.ruleSetContent_7[childIdx - 11]) as Texture);
			}
			else
			{
				tex = (Resources.Load("UI/D1/" + RuleConfig.ruleSetContent_6[childIdx]) as Texture);
			}
			break;
		}
		itemObj[parentIdx - 1].transform.Find("SetParamParam_1").GetComponent<UITexture>().mainTexture = tex;
	}

	/// <summary>
	/// Direction 0 goes back; any other value goes forward. Pages wrap within 0–2.
	/// </summary>
	public void OnClickedBigArrow(int direction)
	{
		if (direction == 0)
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

	/// <summary>
	/// idx is used as given; no range check is done.
	/// </summary>
	public void OnClickPageIndex(int idx)
	{
		curActivePageNum = idx;
		ChangePageIndexAnimation();
		ChangePage();
	}

	private void ChangePageIndexAnimation()
	{
		for (int i = 0; i < 3; i++)
		{
			if (i == curActivePageNum)
			{
				pageIndexerObj[i].GetComponent<PageIndexerController>().Selected();
			}
			else
			{
				pageIndexerObj[i].GetComponent<PageIndexerController>().Deselected();
			}
		}
	}

	/// <summary>
	/// Picks the first selectable item of the shown page: page 0 gives 2, page 1 gives 4, page 2
	/// gives 7. It also re-pins the 2P items if their value is 17.
	/// </summary>
	private void ChangePage()
	{
		for (int i = 0; i < 3; i++)
		{
			if (i == curActivePageNum)
			{
				pageRootObj[i].GetComponent<SetParamRootAction>().ActiveRoot(1);
				if (curActivePageNum == 0)
				{
					curSelectedItemIdx = curActivePageNum * 3 + 2;
				}
				else
				{
					curSelectedItemIdx = curActivePageNum * 3 + 1;
				}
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
			{
				pageRootObj[i].GetComponent<SetParamRootAction>().ActiveRoot(0);
			}
		}
	}

	/// <summary>
	/// focusIndex must be 0–9, and the parent must carry a DojoSettingWnd.
	/// </summary>
	public void ChangeFoucsTexture(int focusIndex)
	{
		if (nTeaihatsu == 0)
		{
			base.transform.parent.GetComponent<DojoSettingWnd>().SetFocusTexture(focusText1[focusIndex]);
		}
		else
		{
			base.transform.parent.GetComponent<DojoSettingWnd>().SetFocusTexture(focusText2[focusIndex]);
		}
	}

	public void SetCurrentSelectedItemIdx(int idx)
	{
		curSelectedItemIdx = idx;
	}

	/// <summary>
	/// Loads and redraws without fading or enabling keys.
	/// </summary>
	public void OnInitWindow()
	{
		GetparamsFromRuleSetInfo();
		Init();
	}

	public void Initialize1()
	{
	}

	public void Initialize2()
	{
	}

	/// <summary>
	/// Replaces Global.g_ruleSetInfo with the system data before reading, so fields reflect
	/// m_InfoRule.
	/// </summary>
	public void OnShowWindow()
	{
		FadeInAnim();
		Initialize2();
		StartCoroutine(ChangeLockState());
		Global.g_ruleSetInfo = Game.GameEngine.m_sysData.m_InfoRule;
		GetparamsFromRuleSetInfo();
		Init();
	}

	/// <summary>
	/// Delays key input so presses during the 0.5 s fade-in are ignored.
	/// </summary>
	private IEnumerator ChangeLockState()
	{
		yield return new WaitForSeconds(0.5f);
		isEnableKey = true;
	}

	private void FadeInAnim()
	{
		base.transform.GetComponent<AnimationSolver>().FadeIn(0.5f, 0.5f, 0f, 1f, Vector3.one * 0.875f, Vector3.one);
	}

	private void FadeOutAnim()
	{
		if (!base.gameObject.activeSelf)
		{
			return;
		}
		base.transform.GetComponent<AnimationSolver>().FadeIn(0f, 0.33f, 1f, 0f, Vector3.one, Vector3.one * 0.9f);
	}

	/// <summary>
	/// StopAllCoroutines cancels a pending ChangeLockState, so keys cannot be re-enabled after
	/// closing. The hide waits 0.33 s, the fade-out length.
	/// </summary>
	public void MyDestroy()
	{
		StopAllCoroutines();
		isEnableKey = false;
		FadeOutAnim();
		StartCoroutine(HidePanel(0.33f));
	}

	/// <summary>
	/// Zeroes alpha on this widget and on its first child.
	/// </summary>
	private IEnumerator HidePanel(float delay)
	{
		yield return new WaitForSeconds(delay);
		transform.GetComponent<UIWidget>().alpha = 0f;
		transform.GetChild(0).GetComponent<UIWidget>().alpha = 0f;
	}

	private void OnCommand(int nCommand)
	{
	}

	/// <summary>
	/// Acts only on key release, and the else-if chain handles at most one key per frame.
	/// </summary>
	private void Update()
	{
		if (!isEnableKey)
		{
			return;
		}
		if (Input.GetKeyUp(KeyCode.LeftArrow))
		{
			SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_CURSOR);
			PressedLRButton(isLeft: true);
		}
		else if (Input.GetKeyUp(KeyCode.RightArrow))
		{
			SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_CURSOR);
			PressedLRButton(isLeft: false);
		}
		else if (Input.GetKeyUp(KeyCode.UpArrow))
		{
			SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_CURSOR);
			// Page 0 cycles only items 2–3: stepping up from 2 gives 1, then 3. On other pages,
			// from the top item (e.g. 4) it drops to 3 and adds 3, giving 6.
			curSelectedItemIdx--;
			if (curActivePageNum == 0)
			{
				if (curSelectedItemIdx <= 1)
				{
					curSelectedItemIdx = 3;
				}
			}
			else if (curSelectedItemIdx <= curActivePageNum * 3)
			{
				curSelectedItemIdx += 3;
			}
			GameObject activeObj = base.transform.Find("Root" + curActivePageNum + "/SetParam_" + curSelectedItemIdx).gameObject;
			base.transform.Find("Root" + curActivePageNum).GetComponent<SetParamRootAction>().SelectSetParm(activeObj);
		}
		else if (Input.GetKeyUp(KeyCode.DownArrow))
		{
			SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_CURSOR);
			// On page 0, stepping down from 3 gives 2. On page p, going past (p+1)*3 subtracts 3,
			// e.g. 7 becomes 4.
			curSelectedItemIdx++;
			if (curActivePageNum == 0)
			{
				if (curSelectedItemIdx > 3)
				{
					curSelectedItemIdx = 2;
				}
			}
			else if (curSelectedItemIdx > (curActivePageNum + 1) * 3)
			{
				curSelectedItemIdx -= 3;
			}
			GameObject activeObj = base.transform.Find("Root" + curActivePageNum + "/SetParam_" + curSelectedItemIdx).gameObject;
			base.transform.Find("Root" + curActivePageNum).GetComponent<SetParamRootAction>().SelectSetParm(activeObj);
		}
		else if (Input.GetKeyUp(KeyCode.L))
		{
			base.transform.Find("PageArrowL").GetComponent<BigArrowButton>().PressedArrowLeft();
		}
		else if (Input.GetKeyUp(KeyCode.R))
		{
			base.transform.Find("PageArrowR").GetComponent<BigArrowButton>().PressedArrowRight();
		}
	}

	/// <summary>
	/// Left maps to direction 0 (decrement) and right to 1. A greyed-out item, such as item 3 while
	/// nFirstPlayer is 2, ignores the press.
	/// </summary>
	private void PressedLRButton(bool isLeft)
	{
		int direction = 0;
		direction = ((!isLeft) ? 1 : 0);
		if (!itemObj[curSelectedItemIdx - 1].transform.GetComponent<IndivSetItemAction>().ishighLight)
		{
			return;
		}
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
}
