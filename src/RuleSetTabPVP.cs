/*
 * The rule page for a game between two players: RuleSetTabPVC without the computer's level (item 1).
 * Items 2 to 9 (first player, handicap, then each side's time, byoyomi and time count) are held in
 * itemObj[0] to itemObj[7], two on the first page and three on each of the others, and are written
 * to Global.g_ruleSetInfo.ruleSet_2p.
 */
using UnityEngine;
using System.Collections;

public class RuleSetTabPVP : MonoBehaviour {
	public bool isEnableKey;
	public static RuleSetTabPVP Instance;

	public GameObject[] pageRootObj;
	/// <summary>
	/// Item n (2..9) lives in itemObj[n - 2]; SetTexture, PressedLRButton and the Active helpers
	/// rely on this offset.
	/// </summary>
	public GameObject[] itemObj;
	/// <summary>
	/// Three page dots; ChangePageIndexAnimation selects the one for curActivePageNum.
	/// </summary>
	public GameObject[] pageIndexerObj;
	public GameObject leftArrow;
	public GameObject rightArrow;

	/// <summary>
	/// Cycles through 0..2; the value 2 disables the handicap item, and while a handicap is set
	/// OnChange2 skips 2.
	/// </summary>
	[HideInInspector]
	public int nFirstPlayer = 2;

	/// <summary>
	/// Handicap index, wrapping within 0..7; 0 selects the no-handicap titles and focus texts.
	/// </summary>
	[HideInInspector]
	public int nTeaihatsu;

	/// <summary>
	/// Index in 0..16; 0 forces 1P's byoyomi and count to 0.
	/// </summary>
	[HideInInspector]
	public int n1PHaveTime;

	[HideInInspector]
	public int n1PBoyomi;

	[HideInInspector]
	public int n1PTimeCount;

	/// <summary>
	/// Index in 0..17, one step more than 1P's; 17 forces 2P's byoyomi to 7 and count to 11 and
	/// locks items 8 and 9.
	/// </summary>
	[HideInInspector]
	public int n2PHaveTime = 17;

	[HideInInspector]
	public int n2PBoyomi = 7;

	[HideInInspector]
	public int n2PTimeCount = 11;

	int tmpParam2 = 2;
	int tmpParam3;
	int tmpParam4;
	/// <summary>
	/// Last non-zero 1P byoyomi and count, restored when 1P's have time leaves 0.
	/// </summary>
	int saved1PBoyomi = 3;
	int saved1PTimeCount = 10;
	int tmpParam7;
	/// <summary>
	/// The same for 2P; SetParamTex7 does not store the forced values 7 and 11 here and stores the
	/// defaults 3 and 10 instead of 0.
	/// </summary>
	int saved2PBoyomi = 3;
	int saved2PTimeCount = 10;

	/// <summary>
	/// Page 0..2; page 0 holds items 2..3, page 1 holds 4..6 and page 2 holds 7..9.
	/// </summary>
	public int curActivePageNum = 0;

	public static Global.StRuleSetInfo rule_2p;

	/// <summary>
	/// An item number (2..9), not an itemObj index.
	/// </summary>
	private int curSelectedItemIdx = 2;

	private bool state2 = true;
	/// <summary>
	/// True while have time is 0; SetParamTex4 and SetParamTex7 use it to restore saved values only
	/// on the first step away from a locked value.
	/// </summary>
	private bool is1PBoyomiLocked = true;
	private bool is2PBoyomiLocked = true;

	Texture tex;

	/// <summary>
	/// Focus texts used without a handicap; focusText2 is used with one, and entries 1 and 10 are
	/// the same in both.
	/// </summary>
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
		if (transform.GetComponent<AnimationSolver>() == null)
		{
			gameObject.AddComponent<AnimationSolver>();
		}
	}

	void Start () {
	}

	void Init()
	{
		// Clears both locks before the redraw, so a have time of 1 or 16 shows the current fields
		// instead of the saved ones, while a have time of 0 sets its lock again.
		curActivePageNum = 0;
		curSelectedItemIdx = 2;
		is1PBoyomiLocked = false;
		is2PBoyomiLocked = false;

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

		// Shrinks the panel and hides it for the coming FadeInAnim.
		transform.localScale = (new Vector3(1, 1, 1)) * 0.875f;
		transform.GetComponent<UIWidget>().alpha = 0;
	}

	public void GetparamsFromRuleSetInfo()
	{
		// A new game starts from the stored two-player rule set; any other game starts from the
		// rule in play.
		if (Global.IsNewGame())
			rule_2p = Global.g_ruleSetInfo.ruleSet_2p;
		else
			rule_2p = Global.g_playRule;
		nFirstPlayer = rule_2p.nFirstPlayer;
		nTeaihatsu = rule_2p.nTeaihatsu;
		n1PHaveTime = rule_2p.n1PHaveTime;
		n1PBoyomi = rule_2p.n1PBoyomi;
		n1PTimeCount = rule_2p.n1PTimeCount;
		n2PHaveTime = rule_2p.n2PHaveTime;
		n2PBoyomi = rule_2p.n2PBoyomi;
		n2PTimeCount = rule_2p.n2PTimeCount;
	}

	public void SetparamsToRuleSetInfo()
	{
		rule_2p = Global.g_ruleSetInfo.ruleSet_2p;
		rule_2p.nFirstPlayer = nFirstPlayer;
		rule_2p.nTeaihatsu = nTeaihatsu;
		rule_2p.n1PHaveTime = n1PHaveTime;
		rule_2p.n1PBoyomi = n1PBoyomi;
		rule_2p.n1PTimeCount = n1PTimeCount;
		rule_2p.n2PHaveTime = n2PHaveTime;
		rule_2p.n2PBoyomi = n2PBoyomi;
		rule_2p.n2PTimeCount = n2PTimeCount;
	}

	public void SetParamTitle(int kind)
	{
		// kind 1 loads the no-handicap titles and kind 2 the handicap titles; title entry i labels
		// itemObj[i - 1] for i = 1..8, and any other kind changes nothing.
		if (kind == 1)
		{
			for (int i = 1; i < 9; i++)
				itemObj[i - 1].transform.Find("SetParamSet_1").GetComponent<UITexture>().mainTexture = Resources.Load("UI/D1/" + RuleConfig.ruleSetTitle_1[i]) as Texture;
		}
		else if ( kind == 2 )
		{
			for (int i = 1; i < 9; i++)
				itemObj[i - 1].transform.Find("SetParamSet_1").GetComponent<UITexture>().mainTexture = Resources.Load("UI/D1/" + RuleConfig.ruleSetTitle_2[i]) as Texture;
		}
	}

	public void Active3(bool active)
	{
		// Item 3, the handicap.
		itemObj[1].GetComponent<IndivSetItemAction>().HighLight( active );
	}

	public void Active56(bool active)
	{
		itemObj[3].GetComponent<IndivSetItemAction>().HighLight(active);
		itemObj[4].GetComponent<IndivSetItemAction>().HighLight(active);
	}

	public void Active89(bool active)
	{
		itemObj[6].GetComponent<IndivSetItemAction>().HighLight( active );
		itemObj[7].GetComponent<IndivSetItemAction>().HighLight( active );
	}

	void PressedLRButton(bool isLeft)
	{
		int direction;
		if (isLeft)
			direction = 0;
		else
			direction = 1;

		// Items whose highlight was turned off by Active3, Active56 or Active89 ignore left and
		// right.
		if (!itemObj[curSelectedItemIdx - 2].transform.GetComponent<IndivSetItemAction>().ishighLight)
			return;

		switch (curSelectedItemIdx)
		{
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

	public void OnChange2(int direction)
	{
		// Left from 0 gives -1 and wraps to 2; with a handicap 2 becomes 1, so only 0 and 1
		// remain. Right from 1 with a handicap gives 2, which becomes 0.
		if (0 == direction)
		{
			nFirstPlayer--;
			if (nFirstPlayer < 0)
			{
				nFirstPlayer = 2;
			}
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
		// The handicap item is disabled when nFirstPlayer is 2 or the game is continued.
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
		// With 2P's have time at 17, items 7..9 are redrawn with their 17, 7 and 11 textures, or
		// 18, 8 and 12 with a handicap; the fields stay at 7 and 11 either way.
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

		// This check also disables the handicap item when the first page chose entry 1 or 2.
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
		// Have time 0 sets byoyomi and count to 0, disables items 5 and 6, and keeps their
		// non-zero values in saved1P*.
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

	/// <summary>
	/// Byoyomi cycles through 1..6; only the have-time lock sets it to 0. It is saved at once so
	/// that a later lock and unlock returns it.
	/// </summary>
	public void OnChange5(int direction)
	{
		if (0 == direction)
		{
			n1PBoyomi--;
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

	/// <summary>
	/// Unlike byoyomi, the count's range 0..10 includes 0.
	/// </summary>
	public void OnChange6(int direction)
	{
		if (0 == direction)
		{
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
		// Have time 0 zeroes byoyomi and count. The forced values 7 and 11 are not saved, and a 0
		// is saved as the defaults 3 and 10.
		if (n2PHaveTime == 0)
		{
			is2PBoyomiLocked = true;
			Active89(false);
			SetTexture(7, 0);
			SetTexture(8, 0);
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
			// Have time 17 locks items 8 and 9 and sets byoyomi 7 and count 11; the textures
			// depend on the handicap as in SetParamTex3.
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
			// The lock is set after 0 or 17: from 17, Left gives 16 and restores saved2P*, while
			// Right wraps to 0; from 0, Right gives 1 and Left gives 17.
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

	/// <summary>
	/// parentIdx is an item number (2..9). Items 7..9 reuse the 1P tables 4..6, and indices past
	/// their ranges read ruleSetContent_7: item 7 index 17 reads [0] and 18 reads [1], item 8 index
	/// 7 reads [0] and 8 reads [1], item 9 index 11 reads [0] and 12 reads [1].
	/// </summary>
	public void SetTexture(int parentIdx, int childIdx)
	{
		switch (parentIdx)
		{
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

		// tex is a field, so a parentIdx outside the cases writes the previously loaded texture.
		itemObj[parentIdx - 2].transform.Find("SetParamParam_1").GetComponent<UITexture>().mainTexture = tex;
	}

	public void OnClickedBigArrow(int direction)
	{
		if (0 == direction)
		{
			// Pages wrap within 0..2 in both directions.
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
				// Each page change moves the selection to that page's first item and reapplies the
				// have-time-17 textures and values.
				curSelectedItemIdx = FirstItem();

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
	/// focusIndex is the item number minus 1; Initialize passes curSelectedItemIdx - 1.
	/// </summary>
	public void ChangeFoucsTexture(int focusIndex)
	{
		if (nTeaihatsu == 0)
			transform.parent.GetComponent<GameSettingWnd>().SetFocusTexture(focusText1[focusIndex]);
		else
			transform.parent.GetComponent<GameSettingWnd>().SetFocusTexture(focusText2[focusIndex]);
	}

	int FirstItem()
	{
		// Page 0 starts at item 2, page 1 at 4 and page 2 at 7.
		return (curActivePageNum == 0) ? 2 : (curActivePageNum * 3) + 1;
	}

	public void SetCurrentSelectedItemIdx(int idx)
	{
		curSelectedItemIdx = idx;
	}

	public void OnInitWindow()
	{
		// Replaces Global.g_ruleSetInfo with the system data's rule info; the fields themselves
		// are reloaded only by Initialize.
		Global.g_ruleSetInfo = Game.GameEngine.m_sysData.m_InfoRule;
		Init();
	}

	public void Initialize()
	{
		// The focus text is chosen before the fields are reloaded, so it reflects the nTeaihatsu
		// already held.
		ChangeFoucsTexture(curSelectedItemIdx - 1);
		GetparamsFromRuleSetInfo();
		Init();
	}

	public void OnShowWindow()
	{
		FadeInAnim();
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
		isEnableKey = false;
		FadeOutAnim();
		StartCoroutine(HidePanel(0.33f));
	}

	IEnumerator HidePanel(float delay)
	{
		yield return new WaitForSeconds(delay);
		transform.GetComponent<UIWidget>().alpha = 0.0f;
		// The first child's alpha is zeroed as well as the panel's own.
		transform.GetChild(0).GetComponent<UIWidget>().alpha = 0.0f;
	}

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
			// Up wraps within the page: on page 1, Up from 4 gives 3, which is below 4, so the
			// selection becomes 6.
			curSelectedItemIdx -= 1;
			if (curSelectedItemIdx < FirstItem())
				curSelectedItemIdx = (curActivePageNum + 1) * 3;
			// Objects are named Root<page>/SetParam_<item> with the item number, not the itemObj
			// index.
			GameObject activeObj = transform.Find("Root" + curActivePageNum.ToString() + "/SetParam_" + curSelectedItemIdx.ToString()).gameObject;
			transform.Find("Root" + curActivePageNum.ToString()).GetComponent<SetParamRootAction>().SelectSetParm(activeObj);
		}
		else if (Input.GetKeyUp(KeyCode.DownArrow))
		{
			SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_CURSOR);
			// On page 0, Down from 3 gives 4, which is above 3, so the selection wraps to 2.
			curSelectedItemIdx += 1;
			if (curSelectedItemIdx > ((curActivePageNum + 1) * 3))
				curSelectedItemIdx = FirstItem();
			GameObject activeObj = transform.Find("Root" + curActivePageNum.ToString() + "/SetParam_" + curSelectedItemIdx.ToString()).gameObject;
			transform.Find("Root" + curActivePageNum.ToString()).GetComponent<SetParamRootAction>().SelectSetParm(activeObj);
		}
		else if( Input.GetKeyUp(KeyCode.L) )
		{
			// L and R act through the page arrow buttons instead of calling OnClickedBigArrow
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
			// Confirming plays the Start button's click and sends the btnStart command to
			// GameSettingWnd.
			GameSettingWnd.Instance.m_btnStart.GetComponent<AnimationSolver>().ClickCmdButton();
			GameSettingWnd.Instance.OnCommand("btnStart");
		}
	}
}
