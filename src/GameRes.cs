/*
 * Drives the on-screen side of the shogi board scene and relays between the UI and the static
 * Game.GameEngine state. Awake publishes the instance through g_GameRes, caches named child
 * objects and loads piece textures. After that, FixedUpdate works as a message pump: it reads the
 * single pending Game.GameEngine.m_eEngineUserMsg, clears it and dispatches, using the shared
 * wParam and lParam fields. Update turns keyboard input into OnKeyPress1 calls, with auto-repeat
 * for arrow keys. Confirmation windows pass an ID to MessageControl.OnShowWindow, and
 * OnClick_MessageControl switches on that same ID to resume the matching flow.
 */
using System;
using System.Collections;
using UnityEngine;

public class GameRes : MonoBehaviour, MessageControlEvent
{
	/// <summary>
	/// Set to the most recent instance in Awake, so any static access before Awake runs finds the
	/// previous value or null.
	/// </summary>
	public static GameRes g_GameRes;
	public GameObject loadingObj;
	public GameObject boardBGMusic;
	public EVNEVAN.CustomAsset.AudioItem boardBGMusics;
	public GameObject boardBG;
	public EVNEVAN.CustomAsset.TextureSequence boardBGImages;
	public GameObject playerInfo_Root;
	public GameObject gameStatus;
	public GameObject cpuStatus_Root;
	public GameObject gameMes_Root;
	public GameObject board_Root;
	public GameObject boardObj;
	public GameObject analysis_Root;
	public GameObject controlButton_Root;
	public GameObject menu_Root;
	public GameObject dMenu_Root;
	public GameObject pMenu_Root;
	public GameObject pMenuWin_Root;
	public GameObject cr_Root;
	public GameObject tr_Root;
	public GameObject dojo_Root;
	public GameObject pair_Root;
	public GameObject event_Root;
	public GameObject arrow_root;
	public GameObject arrowPrefab;
	public GameObject modeTitle;
	/// <summary>
	/// Created with a default MOVE when the component is constructed; no method here reads or
	/// writes it.
	/// </summary>
	public Game.GameEngine.MOVE movePlayForHumanMove = new Game.GameEngine.MOVE();
	public Vector3[] jongjokStartPos = new Vector3[3];
	public Vector3[] jongjokEndPos = new Vector3[3];
	public Color32[] jongjokColors = new Color32[3];
	public GameObject[] playerInfoRoots;
	public GameObject[] kifuRoot;
	public GameObject gameMesRoot;
	public GameObject gameRoot;
	public GameObject[] boardNum;
	public GameObject menuRoot;
	public GameObject[] menuButtons;
	public GameObject analysisRoot;
	public GameObject controlButtonRoot;
	public GameObject[] controlButtons;
	public GameObject dojoT_chrText;
	public GameObject dojoT_chrAvatar;
	public GameObject pairT_chrText;
	public GameObject pairT_chrAvatar;
	public GameObject pGameMesStart;
	public GameObject pGameMesWin;
	public GameObject pGameMesLose;
	public GameObject pGameMesDrow;
	public GameObject pFuriKomaRoot;
	public GameObject pGameMesOute;
	public GameObject pGameMesOuteP;
	/// <summary>
	/// Two-dimensional arrays are not serialized by Unity, so these are never filled from the
	/// inspector and stay null unless assigned at runtime.
	/// </summary>
	public GameObject[,] komaObj;
	public GameObject[,] board_pos;
	public GameObject[] upDai_pos;
	public GameObject[] downDai_pos;
	public GameObject cpuThinkStatus;
	public GameObject[] upDaiNum;
	public GameObject[] downDaiNum;
	public GameObject cursor1;
	public GameObject cursor2;
	/// <summary>
	/// Indexed as [set 0..6, side 0..1, slot 0..16] and filled by LoadImg_Koma; slots 0 and 13 stay
	/// null for every set and side.
	/// </summary>
	public Texture[,,] imgpKoma;
	/// <summary>
	/// Indexed as [side 0..1, slot 0..18] and filled by LoadImg_KomaNum; slots 0 and 1 stay null.
	/// </summary>
	public Texture[,] imgpKomaNum;
	public Texture[] imgpMoveMark;
	public Texture[] imgpKikiMark;
	public Texture imgTrans;
	public Coroutine cTimeProc;
	public Coroutine cReplay;
	public int nCountSec;
	public int nCountSecTickCount;
	public int jongjokCount;
	public Camera uiCamera;
	public GameObject GameMenuObj;
	public GameObject ruleSetTabPVC;
	public GameObject ruleSetTabPVP;
	public GameObject selOppTabObj;
	public GameObject settingObj;
	private GameObject CPUprogressImg_1;
	/// <summary>
	/// Starts at -1 and holds the button index chosen in the message with ID 1001 once that message
	/// is answered.
	/// </summary>
	public int messageAnswer = -1;
	public GameObject uiRootObj;
	public GameObject messageObj;
	public GameObject[] cancelKomaObj;
	public GameObject[] autoGameMode_log;
	/// <summary>
	/// Parameters for the message handled in FixedUpdate; they are written outside this class and
	/// read on the next tick that finds a pending message.
	/// </summary>
	public int wParam;
	public int lParam;
	public int nRetCodeForComMove;
	public Game.GameEngine.MM_TURN_1P2P curTurnForComMove;
	public float delaySec;
	private bool isEnableKey;
	/// <summary>
	/// Frame counter for arrow-key auto-repeat in Update. It is reset to 1 on a fresh press and to
	/// 0 each time a repeat fires.
	/// </summary>
	private int m_nFrameNumber;
	/// <summary>
	/// Indexed directly by SetModeTitle's curGameMode, so only modes 0 to 7 are valid.
	/// </summary>
	private string[] modeTitleTexture = new string[]
	{
			"I1_modeTitleTex_01",
			"I1_modeTitleTex_02",
			"I1_modeTitleTex_03",
			"I1_modeTitleTex_04",
			"I1_modeTitleTex_05",
			"I1_modeTitleTex_06",
			"I1_modeTitleTex_07",
			"I1_modeTitleTex_08"
	};
	private string[] playerIconTexture = new string[]
	{
			"I1_playerInfoIcon_1_1",
			"I1_playerInfoIcon_1_2",
			"I1_playerInfoIcon_2_1",
			"I1_playerInfoIcon_2_2"
	};
	private string[] playerName = new string[]
	{
			"プレイヤー１",
			"プレイヤー２"
	};
	/// <summary>
	/// Index 0 is used for moves whose text contains Game.GameEngine.senteChar and index 1 for all
	/// others (see GetKifuIconFromArray).
	/// </summary>
	private string[] kifuWindKomaIcon = new string[]
	{
			"I1_kifuWindKomaIcon1",
			"I1_kifuWindKomaIcon2"
	};
	/// <summary>
	/// Kifu display slots: index 0 shows the move before the latest one and index 1 shows the
	/// latest move, as UpdateKifuInfo fills them.
	/// </summary>
	private GameObject[] kifuIcon = new GameObject[2];
	private GameObject[] kifuText_1 = new GameObject[2];
	private GameObject[] kifuText_2 = new GameObject[2];
	private GameObject[] startKifuText = new GameObject[2];
	/// <summary>
	/// Rebuilt with ten entries by each call to InitAnalysisRoot, one per row of the analysis kifu
	/// list (Container_1 to Container_10).
	/// </summary>
	public GameObject[] containerObjs;
	private GameObject[] fadeInPlayInfo = new GameObject[2];
	private GameObject progress;
	private GameObject analysisKifu;
	/// <summary>
	/// Selects which menu component EnableMenuKey targets; Update also ignores all input while it
	/// is GAME_WND_EVENT.
	/// </summary>
	public GameRes.GAME_WND_ID eGameWndId;

	public void SetGameWndId(GameRes.GAME_WND_ID eWndId)
	{
		this.eGameWndId = eWndId;
	}

	/// <summary>
	/// Wires up the scene once. It sets the singleton, replaces several inspector fields with
	/// children found by name, adds WMG_Node components to the board and stand cells, loads the
	/// piece textures and builds the analysis rows. If a named child is missing, Find returns null
	/// and the .gameObject access throws, which stops Awake before the later steps run.
	/// </summary>
	public void Awake()
	{
		GameRes.g_GameRes = this;
		// These assignments overwrite whatever the inspector held for cpuThinkStatus and the three
		// menu tabs, so scene edits to those fields have no effect.
		this.cpuThinkStatus = this.cpuStatus_Root.transform.GetChild(0).gameObject;
		this.ruleSetTabPVC = this.GameMenuObj.transform.Find("RuleSetTabPVC").gameObject;
		this.ruleSetTabPVP = this.GameMenuObj.transform.Find("RuleSetTabPVP").gameObject;
		this.selOppTabObj = this.GameMenuObj.transform.Find("SelOppTab").gameObject;
		this.kifuIcon[0] = this.kifuRoot[0].transform.Find("kifuIcon").gameObject;
		this.kifuIcon[1] = this.kifuRoot[1].transform.Find("kifuIcon").gameObject;
		this.kifuText_1[0] = this.kifuRoot[0].transform.Find("kifuText_1").gameObject;
		this.kifuText_1[1] = this.kifuRoot[1].transform.Find("kifuText_1").gameObject;
		this.kifuText_2[0] = this.kifuRoot[0].transform.Find("kifuText_2").gameObject;
		this.kifuText_2[1] = this.kifuRoot[1].transform.Find("kifuText_2").gameObject;
		this.startKifuText[0] = this.kifuRoot[0].transform.Find("startKifuText").gameObject;
		this.startKifuText[1] = this.kifuRoot[1].transform.Find("startKifuText").gameObject;
		this.fadeInPlayInfo[0] = this.playerInfoRoots[0].transform.Find("FadeIn").gameObject;
		this.fadeInPlayInfo[1] = this.playerInfoRoots[1].transform.Find("FadeIn").gameObject;
		this.CPUprogressImg_1 = this.cpuThinkStatus.transform.Find("CPUprogressImg_1").gameObject;
		this.arrow_root = this.board_Root.transform.Find("Arrows").gameObject;
		// Stops at childCount - 1, so the last child of boardObj gets no WMG_Node. Each node
		// scales and colours its own GameObject.
		for (int i = 0; i < this.boardObj.transform.childCount - 1; i++)
		{
			this.boardObj.transform.GetChild(i).gameObject.AddComponent<WMG_Node>();
			this.boardObj.transform.GetChild(i).gameObject.GetComponent<WMG_Node>().objectToScale = this.boardObj.transform.GetChild(i).gameObject;
			this.boardObj.transform.GetChild(i).gameObject.GetComponent<WMG_Node>().objectToColor = this.boardObj.transform.GetChild(i).gameObject;
		}
		// Children 0 and 1 of board_Root are taken as the upper and lower stands. On each stand,
		// only children 2 to 8 (seven cells) become nodes.
		GameObject upDai = this.board_Root.transform.GetChild(0).gameObject;
		GameObject downDai = this.board_Root.transform.GetChild(1).gameObject;
		for (int j = 2; j < 9; j++)
		{
			upDai.transform.GetChild(j).gameObject.AddComponent<WMG_Node>();
			upDai.transform.GetChild(j).gameObject.GetComponent<WMG_Node>().objectToScale = upDai.transform.GetChild(j).gameObject;
			upDai.transform.GetChild(j).gameObject.GetComponent<WMG_Node>().objectToColor = upDai.transform.GetChild(j).gameObject;
			downDai.transform.GetChild(j).gameObject.AddComponent<WMG_Node>();
			downDai.transform.GetChild(j).gameObject.GetComponent<WMG_Node>().objectToScale = downDai.transform.GetChild(j).gameObject;
			downDai.transform.GetChild(j).gameObject.GetComponent<WMG_Node>().objectToColor = downDai.transform.GetChild(j).gameObject;
		}
		// imgpKomaNum is allocated here before loading, so the null check inside LoadImg_KomaNum
		// only matters when it is called from elsewhere.
		this.LoadImg_Koma();
		this.imgpKomaNum = new Texture[2, 19];
		this.LoadImg_KomaNum();
		this.InitAnalysisRoot();
		this.cTimeProc = null;
		this.cReplay = null;
	}

	/// <summary>
	/// Assumes autoGameMode_log has at least six entries; a shorter array throws
	/// IndexOutOfRangeException before keys are enabled.
	/// </summary>
	private void Start()
	{
		for (int i = 0; i < 6; i++)
		{
			this.autoGameMode_log[i].SetActive(false);
		}
		this.isEnableKey = true;
	}

	/// <summary>
	/// Handles at most one engine message per physical step. The message field is set back to
	/// WM_NONE before each handler runs, so a handler that posts a new message leaves it pending
	/// for the next step instead of having it wiped.
	/// </summary>
	private void FixedUpdate()
	{
		// Time.frameCount counts rendered frames, not physical steps. A forced collection
		// therefore runs on each physical step that falls in a frame whose number is a multiple of
		// 30, which can be zero, one or several times for that frame.
		if (Time.frameCount % 30 == 0)
		{
			GC.Collect();
		}
		// While board_Root is inactive, the pending message is left untouched and is handled once
		// the board becomes active again.
		if (!this.board_Root.activeSelf)
		{
			return;
		}
		switch (Game.GameEngine.m_eEngineUserMsg)
		{
		// Both timeout messages end the game the same way: m_bMustCountTime is set to 1 first,
		// then GameEnd is called with the shared wParam and lParam and SS_TIME_OUT as the reason.
		case Game.GameEngine.EngineUserMessage.WM_HINT_TIMEOUTTED:
			Game.GameEngine.m_eEngineUserMsg = Game.GameEngine.EngineUserMessage.WM_NONE;
			Game.GameEngine.m_bMustCountTime = 1;
			Game.GameEngine.GameEnd(this.wParam, this.lParam, Game.GameEngine.SS_TIME_OUT);
			break;
		case Game.GameEngine.EngineUserMessage.WM_THINK_TIMEOUTTED:
			Game.GameEngine.m_eEngineUserMsg = Game.GameEngine.EngineUserMessage.WM_NONE;
			Game.GameEngine.m_bMustCountTime = 1;
			Game.GameEngine.GameEnd(this.wParam, this.lParam, Game.GameEngine.SS_TIME_OUT);
			break;
		case Game.GameEngine.EngineUserMessage.WM_CHANGE_TURN:
			Game.GameEngine.m_eEngineUserMsg = Game.GameEngine.EngineUserMessage.WM_NONE;
			Game.GameEngine.OnChangeTurn();
			break;
		case Game.GameEngine.EngineUserMessage.WM_CHANGE_TUME_TURN:
			Game.GameEngine.m_eEngineUserMsg = Game.GameEngine.EngineUserMessage.WM_NONE;
			TR_Root.Instance.OnChangeTurn();
			break;
		// wParam carries the kind of received move. A value of 2 ends the game as a draw with
		// SS_SENITITE, 3 goes to GameEnd_SenititeOte(2), and any other value is processed as a
		// normal move.
		case Game.GameEngine.EngineUserMessage.WM_RECV_MOVE:
			Game.GameEngine.m_eEngineUserMsg = Game.GameEngine.EngineUserMessage.WM_NONE;
			if (this.wParam == 2)
			{
				Game.GameEngine.GameEnd(Game.GameEngine.SS_GAMEDRAW, 0, Game.GameEngine.SS_SENITITE);
			}
			else if (this.wParam == 3)
			{
				Game.GameEngine.GameEnd_SenititeOte(2);
			}
			else
			{
				Game.GameEngine.OnRecvMove(0);
			}
			break;
		// Same three-way split on wParam as WM_RECV_MOVE, but routed to TR_Root.Instance instead
		// of the main engine.
		case Game.GameEngine.EngineUserMessage.WM_RECV_MOVE_TUMI:
			Game.GameEngine.m_eEngineUserMsg = Game.GameEngine.EngineUserMessage.WM_NONE;
			if (this.wParam == 2)
			{
				TR_Root.Instance.GameEnd(Game.GameEngine.SS_GAMEDRAW, 0, Game.GameEngine.SS_SENITITE);
			}
			else if (this.wParam == 3)
			{
				TR_Root.Instance.GameEnd_SenititeOte(2);
			}
			else
			{
				TR_Root.Instance.OnRecvMove(0);
			}
			break;
		// After the hint is processed, the control buttons and the keyboard are turned back on
		// here.
		case Game.GameEngine.EngineUserMessage.WM_RECV_HINT:
			Game.GameEngine.m_eEngineUserMsg = Game.GameEngine.EngineUserMessage.WM_NONE;
			Game.GameEngine.OnRecvHint();
			ControlButton_Root.Instance.ActivateButtons();
			GameRes.g_GameRes.EnableKey(true);
			break;
		case Game.GameEngine.EngineUserMessage.WM_SHOWCANDI:
			Game.GameEngine.m_eEngineUserMsg = Game.GameEngine.EngineUserMessage.WM_NONE;
			Game.GameEngine.OnShowCandiProc();
			break;
		// Buttons come back only when the human side is to move. Outside pair mode that means
		// player type 0 holds the turn; in pair mode it means the pair turn is ID_PAIR_TURN_HUMAN.
		case Game.GameEngine.EngineUserMessage.WM_SHOWCANDI_END:
			Game.GameEngine.m_eEngineUserMsg = Game.GameEngine.EngineUserMessage.WM_NONE;
			Game.GameEngine.OnShowCandiEnd(0);
			if (!Global.IsPairMode())
			{
				if (Game.GameEngine.MM_GetTurnPlayer().m_nPlayerType == 0)
				{
					ControlButton_Root.Instance.ActivateButtons();
				}
			}
			else
			{
				if (Game.GameEngine.MM_GetPairTurn() == Game.GameEngine.MM_PAIR_TURN.ID_PAIR_TURN_HUMAN)
				{
					ControlButton_Root.Instance.ActivateButtons();
				}
			}
			break;
		// Calls the same end handler as WM_SHOWCANDI_END but with argument 1, and does not
		// reactivate any buttons.
		case Game.GameEngine.EngineUserMessage.WM_SEND_BWEND:
			Game.GameEngine.m_eEngineUserMsg = Game.GameEngine.EngineUserMessage.WM_NONE;
			Game.GameEngine.OnShowCandiEnd(1);
			break;
		// Reads wParam through the static g_GameRes rather than this; both refer to the same
		// object once Awake has run.
		case Game.GameEngine.EngineUserMessage.WM_RECV_SITUATION:
			Game.GameEngine.m_eEngineUserMsg = Game.GameEngine.EngineUserMessage.WM_NONE;
			Game.GameEngine.OnRecvSituation(GameRes.g_GameRes.wParam);
			break;
		}
	}

	/// <summary>
	/// Keeps this component's flag and ControlButton_Root's flag in step, so both key gates open
	/// and close together.
	/// </summary>
	public void EnableKey(bool enable)
	{
		this.isEnableKey = enable;
		ControlButton_Root.Instance.isEnableKey = enable;
	}

	public bool IsEnableKey()
	{
		return this.isEnableKey;
	}

	/// <summary>
	/// Only the root that matches eGameWndId is changed. GAME_WND_NONE matches no case and leaves
	/// every menu as it was.
	/// </summary>
	public void EnableMenuKey(bool enable)
	{
		switch (this.eGameWndId)
		{
		case GameRes.GAME_WND_ID.GAME_WND_MENU:
			this.menu_Root.GetComponent<Menu_Root>().isEnableKey = enable;
			break;
		case GameRes.GAME_WND_ID.GAME_WND_DMENU:
			this.dMenu_Root.GetComponent<DMenu_Root>().isEnableKey = enable;
			break;
		case GameRes.GAME_WND_ID.GAME_WND_PMENU:
			this.pMenu_Root.GetComponent<PMenu_Root>().isEnableKey = enable;
			break;
		case GameRes.GAME_WND_ID.GAME_WND_PMENUWIN:
			this.pMenuWin_Root.GetComponent<PMenuWin_Root>().isEnableKey = enable;
			break;
		case GameRes.GAME_WND_ID.GAME_WND_EVENT:
			this.event_Root.GetComponent<Event_Root>().isEnableKey = enable;
			break;
		case GameRes.GAME_WND_ID.GAME_WND_TR:
			this.tr_Root.GetComponent<TR_Root>().isEnableKey = enable;
			break;
		}
	}

	/// <summary>
	/// On a frame where a key goes down, each guard below can return from Update entirely. That
	/// also skips the hold-repeat block for that frame.
	/// </summary>
	private void Update()
	{
		if (this.eGameWndId == GameRes.GAME_WND_ID.GAME_WND_EVENT)
		{
			return;
		}
		if (!this.isEnableKey)
		{
			return;
		}
		// Keys are accepted only while the board is visible, no game message objects are present,
		// the CPU status panel sits at local x 1200, the save, open and loading overlays are
		// inactive, and TR_Root is not active with m_bCorrectFlag set.
		if (Input.anyKeyDown)
		{
			if (!this.board_Root.activeSelf)
			{
				return;
			}
			if (this.gameMes_Root.transform.childCount != 0)
			{
				return;
			}
			if (this.cpuThinkStatus.transform.localPosition.x != 1200f)
			{
				return;
			}
			if (SavePanelManager.Instance.gameObject.activeSelf)
			{
				return;
			}
			if (OpenPanelManager.Instance.gameObject.activeSelf)
			{
				return;
			}
			if (TR_Root.Instance.gameObject.activeSelf && TR_Root.Instance.m_bCorrectFlag)
			{
				return;
			}
			if (this.loadingObj.activeSelf)
			{
				return;
			}
			// Walks every KeyCode and sends each one pressed this frame to OnKeyPress1. The menu,
			// analysis and settings-alpha checks run before the first key is tested, so if any of
			// them holds, no key is sent this frame.
			foreach (KeyCode key in Enum.GetValues(typeof(KeyCode)))
			{
				if (this.menu_Root.activeSelf)
				{
					return;
				}
				if (this.analysis_Root.activeSelf)
				{
					return;
				}
				if (SettingWnd.Instance.gameObject.GetComponent<UIPanel>().alpha != 0f)
				{
					return;
				}
				if (Input.GetKeyDown(key))
				{
					// A fresh arrow press sets the counter to 1. The hold block below then counts
					// from there, so the first repeat comes only after the key has been held for
					// several more frames.
					if (key == KeyCode.UpArrow || key == KeyCode.DownArrow || key == KeyCode.LeftArrow || key == KeyCode.RightArrow)
					{
						this.m_nFrameNumber = 1;
					}
					Game.GameEngine.OnKeyPress1(key, 0);
				}
			}
		}
		// On frames with no new key-down, only the window check and isEnableKey guard this block.
		// All arrow keys share one counter.
		if (Input.anyKey)
		{
			foreach (KeyCode key in Enum.GetValues(typeof(KeyCode)))
			{
				if (Input.GetKey(key))
				{
					if (key == KeyCode.UpArrow || key == KeyCode.DownArrow || key == KeyCode.LeftArrow || key == KeyCode.RightArrow)
					{
						// Repeat trace: the counter is 1 after a fresh press and is incremented
						// every held frame. When a check finds it at 10, it resets to 0, fires
						// OnKeyPress1 and then increments to 1, so a held arrow fires once every
						// 10 frames.
						if (this.m_nFrameNumber % 10 == 0)
						{
							this.m_nFrameNumber = 0;
							Game.GameEngine.OnKeyPress1(key, 0);
						}
						this.m_nFrameNumber++;
					}
				}
			}
		}
	}

	/// <summary>
	/// Loads UI/I1/&lt;name&gt; from Resources. If no such texture exists, the `as Texture` cast
	/// yields null and the title is left blank.
	/// </summary>
	public void SetModeTitle(int curGameMode)
	{
		this.modeTitle.GetComponent<UITexture>().mainTexture = (Resources.Load("UI/I1/" + this.modeTitleTexture[curGameMode]) as Texture);
	}

	public void InitPlayerInfo(int playerIdx, string playerName)
	{
		int turnIdx = (Game.GameEngine.MM_GetTurn_1P2P() != Game.GameEngine.MM_TURN_1P2P.ID_TURN_1P) ? 1 : 0;
		if (turnIdx == 0)
		{
			turnIdx |= playerIdx;
		}
		else
		{
			turnIdx &= playerIdx;
		}
		Game.GameEngine.UpdatePlayerInfo_MotiJikan(null);
	}

	public void InitKifuInfos()
	{
		this.InitKifuInfo(0);
		this.InitKifuInfo(1);
	}

	/// <summary>
	/// Clears one kifu slot: its icon and both labels are hidden. Only slot 1 shows its start text,
	/// so a cleared display shows a single start line.
	/// </summary>
	private void InitKifuInfo(int playerIdx)
	{
		this.kifuIcon[playerIdx].SetActive(false);
		this.kifuText_1[playerIdx].gameObject.SetActive(false);
		this.kifuText_2[playerIdx].gameObject.SetActive(false);
		if (playerIdx == 1)
		{
			this.startKifuText[playerIdx].SetActive(true);
		}
		else
		{
			this.startKifuText[playerIdx].SetActive(false);
		}
	}

	/// <summary>
	/// Shows the latest move (kifuNum) in slot 1 and the previous move in slot 0. For example,
	/// kifuNum 5 puts "5手" and entry 5 in slot 1, and "4手" and entry 4 in slot 0. Entries come
	/// straight from m_sKifuStrings[kifuNum], so the list needs at least kifuNum + 1 items.
	/// </summary>
	public void UpdateKifuInfo(int kifuNum)
	{
		if (!this.playerInfo_Root.activeSelf)
		{
			return;
		}
		// Negative move numbers are ignored and leave the display as it was.
		if (kifuNum < 0)
		{
			return;
		}
		this.ShowKifuInfo(kifuNum);
		if (kifuNum > 1)
		{
			this.kifuIcon[0].GetComponent<UITexture>().mainTexture = (Resources.Load("UI/I1/" + this.kifuWindKomaIcon[this.GetKifuIconFromArray(kifuNum - 1)]) as Texture);
			this.kifuText_1[0].GetComponent<UILabel>().text = kifuNum - 1 + "手";
			this.kifuText_2[0].GetComponent<UILabel>().text = this.GetKifuStringFromArray(kifuNum - 1);
		}
		// Slot 1 is written for every kifuNum of 0 or more. When kifuNum is 0, ShowKifuInfo has
		// just hidden these objects, so the writes are not visible.
		this.kifuIcon[1].GetComponent<UITexture>().mainTexture = (Resources.Load("UI/I1/" + this.kifuWindKomaIcon[this.GetKifuIconFromArray(kifuNum)]) as Texture);
		this.kifuText_1[1].GetComponent<UILabel>().text = kifuNum + "手";
		// Entry 0 is never shown as move text; at kifuNum 0 slot 1 keeps its old label text.
		if (kifuNum > 0)
		{
			this.kifuText_2[1].GetComponent<UILabel>().text = this.GetKifuStringFromArray(kifuNum);
		}
	}

	/// <summary>
	/// Returns the icon index for one move: 0 when its text contains senteChar, 1 when it does not.
	/// A negative number or an empty list also gives 0.
	/// </summary>
	private int GetKifuIconFromArray(int nKifuNum)
	{
		if (nKifuNum < 0 || Game.GameEngine.m_sKifuStrings.Count == 0)
		{
			return 0;
		}
		int sentePos = -1;
		char[] kifuChars = Game.GameEngine.m_sKifuStrings[nKifuNum].ToCharArray();
		sentePos = Game.GameEngine.GetPosFromCharArray(kifuChars, Game.GameEngine.senteChar);
		if (sentePos == -1)
		{
			return 1;
		}
		return 0;
	}

	/// <summary>
	/// Returns the move text after the side marker. It searches for senteChar first and falls back
	/// to goteChar. For example, a marker at index 3 returns the text from index 4 on.
	/// </summary>
	private string GetKifuStringFromArray(int nKifuNum)
	{
		int markPos = -1;
		string kifuString = Game.GameEngine.m_sKifuStrings[nKifuNum];
		char[] kifuChars = kifuString.ToCharArray();
		markPos = Game.GameEngine.GetPosFromCharArray(kifuChars, Game.GameEngine.senteChar);
		if (markPos == -1)
		{
			markPos = Game.GameEngine.GetPosFromCharArray(kifuChars, Game.GameEngine.goteChar);
		}
		// If neither marker is found, markPos stays -1, so Substring(0) returns the whole entry.
		return kifuString.Substring(markPos + 1);
	}

	/// <summary>
	/// Sets which objects in the two slots are visible. At 2 or more, both slots show moves. At
	/// exactly 1, slot 0 falls back to its start text. At 0 or below, both slots are cleared
	/// through InitKifuInfos.
	/// </summary>
	private void ShowKifuInfo(int kifuNum)
	{
		this.startKifuText[1].SetActive(false);
		this.kifuIcon[1].gameObject.SetActive(true);
		this.kifuText_1[1].SetActive(true);
		this.kifuText_2[1].SetActive(true);
		if (kifuNum > 1)
		{
			this.startKifuText[0].SetActive(false);
			this.kifuIcon[0].SetActive(true);
			this.kifuText_1[0].SetActive(true);
			this.kifuText_2[0].SetActive(true);
		}
		else if (kifuNum == 1)
		{
			this.startKifuText[0].SetActive(true);
			this.kifuIcon[0].SetActive(false);
			this.kifuText_1[0].SetActive(false);
			this.kifuText_2[0].SetActive(false);
		}
		else
		{
			this.InitKifuInfos();
		}
	}

	/// <summary>
	/// Hides both coordinate overlays first, so that at most one shows. Overlay 0 is for the normal
	/// orientation and overlay 1 for the rotated board, and neither shows while bShowSujiDan is 0.
	/// </summary>
	public void DrawBoardNum()
	{
		this.boardNum[0].SetActive(false);
		this.boardNum[1].SetActive(false);
		if (Game.GameEngine.m_boardOption.bShowSujiDan != 0)
		{
			if (GameExtern.ShogiDXLib.DoSS_IsRotated() == 0)
			{
				this.boardNum[0].SetActive(true);
			}
			else
			{
				this.boardNum[1].SetActive(true);
			}
		}
	}

	public void InitGameStatus(int curLevel)
	{
		this.gameStatus.transform.Find("gamestatTex").GetComponent<UILabel>().text = "レベル" + curLevel;
	}

	/// <summary>
	/// The spinner starts rotating before the thinking panel is shown, and HideCpuRootStatus
	/// reverses that order.
	/// </summary>
	public void ShowCpuRootStatus()
	{
		this.CPUprogressImg_1.GetComponent<RotateObj>().bRotate = true;
		this.cpuThinkStatus.GetComponent<ShowCpuStatus>().ShowCpuThinking();
	}

	public void HideCpuRootStatus()
	{
		this.cpuThinkStatus.GetComponent<ShowCpuStatus>().HideCpuThinking();
		this.CPUprogressImg_1.GetComponent<RotateObj>().bRotate = false;
	}

	public void UpdateCpuStatus(string msg)
	{
		this.cpuThinkStatus.transform.Find("CPUstatusTex").GetComponent<UILabel>().text = msg;
	}

	/// <summary>
	/// An index of -1 clears both highlights. Any other value is ignored and replaced by the side
	/// to move: SS_DOWN maps to 0 and the other side to 1, and a rotated board swaps them. For
	/// example, SS_DOWN on a rotated board highlights panel 1.
	/// </summary>
	public void UpdatePlayerFocus(int index)
	{
		if (index == -1)
		{
			this.fadeInPlayInfo[0].GetComponent<TweenAlpha>().enabled = false;
			this.fadeInPlayInfo[0].GetComponent<UITexture>().alpha = 0f;
			this.fadeInPlayInfo[1].GetComponent<TweenAlpha>().enabled = false;
			this.fadeInPlayInfo[1].GetComponent<UITexture>().alpha = 0f;
			return;
		}
		if (GameExtern.ShogiDXLib.DoSS_GetTurn() == Game.GameEngine.SS_DOWN)
		{
			index = 0;
		}
		else
		{
			index = 1;
		}
		if (GameExtern.ShogiDXLib.DoSS_IsRotated() != 0)
		{
			index = ((index != 0) ? 0 : 1);
		}
		// The tween is restarted from its beginning so the fade plays again on each turn change,
		// while the other panel's tween stops and its alpha is forced to 0.
		this.fadeInPlayInfo[index].GetComponent<TweenAlpha>().enabled = true;
		this.fadeInPlayInfo[index].GetComponent<TweenAlpha>().ResetToBeginning();
		this.fadeInPlayInfo[index].GetComponent<TweenAlpha>().PlayForward();
		this.fadeInPlayInfo[1 - index].GetComponent<TweenAlpha>().enabled = false;
		this.fadeInPlayInfo[1 - index].GetComponent<UITexture>().alpha = 0f;
	}

	/// <summary>
	/// Freezes the board while the promotion question is open: the hang-on timer is killed, touch
	/// is blocked and keys are disabled (TR_Root's keys as well in tume mode).
	/// OnClick_MessageControl case 1001 reverses all of this.
	/// </summary>
	public void ShowNaruConfirmWnd()
	{
		Game.GameEngine.KillTimer(Game.GameEngine.TimeReplay.Timer_HangOnTimer);
		Game.GameEngine.blockTouch = true;
		this.EnableKey(false);
		if (Global.g_userInfo.GetGameMode() == Global.GAME_MODE.GAME_MODE_TUME)
		{
			TR_Root.Instance.EnableKey(false);
		}
		// "%s" in the prompt is replaced by the name of the picked piece. The name is indexed by
		// the low four bits of m_byKomaPick, for example 0x1A & 15 = 10, so the index always lies
		// between 0 and 15.
		MessageControl.OnShowWindow(Game.GameEngine.IDS_SURENARU.Replace("%s", Game.GameEngine.g_sKomaName_Brd[Game.GameEngine.m_byKomaPick & 15]), 0, 1001, this, 0, true);
	}

	/// <summary>
	/// Resets the menu intro pose each time it is called. AnimationSolver is added only where it is
	/// missing, so repeated calls do not stack components. The menu root starts at alpha 0, the
	/// background at 0.8627451 (220/255), and the six buttons at y = 275, 136, -3, -142, -281 and
	/// -420, which are 139 apart.
	/// </summary>
	public void InitMenuRoot()
	{
		if (this.menuRoot.GetComponent<AnimationSolver>() == null)
		{
			this.menuRoot.AddComponent<AnimationSolver>();
		}
		this.menuRoot.GetComponent<UIWidget>().alpha = 0f;
		if (this.menuRoot.transform.Find("MenuBg").GetComponent<AnimationSolver>() == null)
		{
			this.menuRoot.transform.Find("MenuBg").gameObject.AddComponent<AnimationSolver>();
		}
		if (this.menuRoot.transform.Find("MenuTitle").GetComponent<AnimationSolver>() == null)
		{
			this.menuRoot.transform.Find("MenuTitle").gameObject.AddComponent<AnimationSolver>();
		}
		// A button's child 0 gets an AnimationSolver only in the same call that adds one to the
		// button. A button that already had one leaves its child as it is, and the later
		// GetChild(0) lookups do not touch that solver.
		for (int i = 0; i < this.menuButtons.Length; i++)
		{
			if (this.menuButtons[i].GetComponent<AnimationSolver>() == null)
			{
				this.menuButtons[i].AddComponent<AnimationSolver>();
				if (this.menuButtons[i].transform.GetChild(0).GetComponent<AnimationSolver>() == null)
				{
					this.menuButtons[i].transform.GetChild(0).gameObject.AddComponent<AnimationSolver>();
				}
			}
		}
		this.menuRoot.transform.Find("MenuBg").GetComponent<AnimationSolver>().SetInit(Vector3.zero, 0.8627451f, Vector3.one);
		this.menuRoot.transform.Find("MenuTitle").GetComponent<AnimationSolver>().SetInit(new Vector3(-8f, 400f, 0f), 1f, Vector3.one);
		// Uses fixed indices 0 to 5, so menuButtons needs at least six entries no matter what the
		// loop above covered.
		this.menuButtons[0].GetComponent<AnimationSolver>().SetInit(new Vector3(0f, 275f, 0f), 1f, Vector3.one);
		this.menuButtons[0].transform.GetChild(0).GetComponent<UITexture>().color = new Color(1f, 1f, 1f, 1f);
		this.menuButtons[1].GetComponent<AnimationSolver>().SetInit(new Vector3(0f, 136f, 0f), 1f, Vector3.one);
		this.menuButtons[1].transform.GetChild(0).GetComponent<UITexture>().color = new Color(1f, 1f, 1f, 1f);
		this.menuButtons[2].GetComponent<AnimationSolver>().SetInit(new Vector3(0f, -3f, 0f), 1f, Vector3.one);
		this.menuButtons[2].transform.GetChild(0).GetComponent<UITexture>().color = new Color(1f, 1f, 1f, 1f);
		this.menuButtons[3].GetComponent<AnimationSolver>().SetInit(new Vector3(0f, -142f, 0f), 1f, Vector3.one);
		this.menuButtons[3].transform.GetChild(0).GetComponent<UITexture>().color = new Color(1f, 1f, 1f, 1f);
		this.menuButtons[4].GetComponent<AnimationSolver>().SetInit(new Vector3(0f, -281f, 0f), 1f, Vector3.one);
		this.menuButtons[4].transform.GetChild(0).GetComponent<UITexture>().color = new Color(1f, 1f, 1f, 1f);
		this.menuButtons[5].GetComponent<AnimationSolver>().SetInit(new Vector3(0f, -420f, 0f), 1f, Vector3.one);
		this.menuButtons[5].transform.GetChild(0).GetComponent<UITexture>().color = new Color(1f, 1f, 1f, 1f);
	}

	/// <summary>
	/// Collects the ten analysis rows by name, mapping Container_1 to index 0 up to Container_10 at
	/// index 9.
	/// </summary>
	public void InitAnalysisRoot()
	{
		if (this.analysisRoot.GetComponent<AnimationSolver>() == null)
		{
			this.analysisRoot.AddComponent<AnimationSolver>();
		}
		this.containerObjs = new GameObject[10];
		this.analysisKifu = this.analysisRoot.transform.Find("AnalysisKifu").gameObject;
		for (int i = 1; i <= 10; i++)
		{
			this.containerObjs[i - 1] = this.analysisKifu.transform.Find("Container_" + i).gameObject;
		}
	}

	/// <summary>
	/// Fills the ten rows with moves startIdx to startIdx + 9. The bound comes from
	/// m_sKifuStrings.Count while the text comes from m_MoveArray, so m_MoveArray must be at least
	/// as long. For example, startIdx 10 with 15 kifu strings fills rows 0 to 4 with moves 10 to 14
	/// and leaves rows 5 to 9 cleared and without icons.
	/// </summary>
	public void UpdateAnalysisKifuInfo(int startIdx)
	{
		// Clears every row first, so rows past the end of the kifu keep no text from the previous
		// page.
		this.InitAnalysisKifuInfo();
		for (int i = 0; i < 10; i++)
		{
			GameObject iconObj = this.containerObjs[i].transform.GetChild(0).gameObject;
			if (i + startIdx < Game.GameEngine.m_sKifuStrings.Count)
			{
				int moveIdx = i + startIdx;
				this.containerObjs[i].transform.GetChild(1).gameObject.GetComponent<UILabel>().text = Game.GameEngine.m_MoveArray[moveIdx].szNo;
				this.containerObjs[i].transform.GetChild(2).gameObject.GetComponent<UILabel>().text = Game.GameEngine.m_MoveArray[moveIdx].szMoves;
				this.containerObjs[i].transform.GetChild(3).gameObject.GetComponent<UILabel>().text = Game.GameEngine.m_MoveArray[moveIdx].szProp;
				this.containerObjs[i].transform.GetChild(4).gameObject.GetComponent<UILabel>().text = Game.GameEngine.m_MoveArray[moveIdx].szBranch;
				// The very first row of the first page (move 0) never gets a side icon.
				if (i == 0 && startIdx == 0)
				{
					iconObj.GetComponent<UITexture>().enabled = false;
				}
				else
				{
					iconObj.gameObject.GetComponent<UITexture>().enabled = true;
					string moves = string.Empty;
					// NUL characters are stripped before the empty check, so a null or NUL-only
					// move text counts as empty and hides the icon.
					if (Game.GameEngine.m_MoveArray[moveIdx].szMoves != null)
					{
						moves = Game.GameEngine.m_MoveArray[moveIdx].szMoves.Replace("\0", string.Empty);
					}
					if (moves.Equals(string.Empty))
					{
						iconObj.GetComponent<UITexture>().enabled = false;
					}
					else
					{
						// The icon follows the first character of szWho: senteChar picks icon 0
						// and anything else picks icon 1. An empty szWho would throw here.
						char c = Game.GameEngine.m_MoveArray[moveIdx].szWho.ToCharArray()[0];
						if (c == Game.GameEngine.senteChar)
						{
							iconObj.GetComponent<UITexture>().mainTexture = (Resources.Load("UI/I1/" + this.kifuWindKomaIcon[0]) as Texture);
						}
						else
						{
							iconObj.GetComponent<UITexture>().mainTexture = (Resources.Load("UI/I1/" + this.kifuWindKomaIcon[1]) as Texture);
						}
					}
				}
			}
			else
			{
				iconObj.GetComponent<UITexture>().enabled = false;
			}
		}
	}

	/// <summary>
	/// Finds each row's labels and icon by the names AnaText_NN_1 to _4 and AnaIcon_NN_1, where NN
	/// is the row number padded to two digits (row index 0 gives "01"). UpdateAnalysisKifuInfo
	/// reaches the same row by child order instead, so the names and the child order have to point
	/// at the same objects.
	/// </summary>
	public void InitAnalysisKifuInfo()
	{
		for (int i = 0; i < 10; i++)
		{
			string rowNo = string.Format("{0:D2}", i + 1);
			this.containerObjs[i].transform.Find("AnaText_" + rowNo + "_1").gameObject.GetComponent<UILabel>().text = string.Empty;
			this.containerObjs[i].transform.Find("AnaText_" + rowNo + "_2").gameObject.GetComponent<UILabel>().text = string.Empty;
			this.containerObjs[i].transform.Find("AnaText_" + rowNo + "_3").gameObject.GetComponent<UILabel>().text = string.Empty;
			this.containerObjs[i].transform.Find("AnaText_" + rowNo + "_4").gameObject.GetComponent<UILabel>().text = string.Empty;
			this.containerObjs[i].transform.Find("AnaIcon_" + rowNo + "_1").gameObject.GetComponent<UITexture>().enabled = false;
		}
	}

	/// <summary>
	/// Path pattern: set i + 1, side 0 or 1, and a two-digit slot. For example, set index 2, side
	/// 1, slot 5 loads "UI/I1/koma3_1_05". The array is created only once, and later calls reload
	/// into it.
	/// </summary>
	public void LoadImg_Koma()
	{
		if (this.imgpKoma == null)
		{
			this.imgpKoma = new Texture[7, 2, 17];
		}
		for (int i = 0; i < 7; i++)
		{
			this.imgpKoma[i, 0, 0] = null;
			this.imgpKoma[i, 0, 1] = Resources.Load<Texture>("UI/I1/koma" + (i + 1).ToString() + "_0_01");
			this.imgpKoma[i, 0, 2] = Resources.Load<Texture>("UI/I1/koma" + (i + 1).ToString() + "_0_02");
			this.imgpKoma[i, 0, 3] = Resources.Load<Texture>("UI/I1/koma" + (i + 1).ToString() + "_0_03");
			this.imgpKoma[i, 0, 4] = Resources.Load<Texture>("UI/I1/koma" + (i + 1).ToString() + "_0_04");
			this.imgpKoma[i, 0, 5] = Resources.Load<Texture>("UI/I1/koma" + (i + 1).ToString() + "_0_05");
			this.imgpKoma[i, 0, 6] = Resources.Load<Texture>("UI/I1/koma" + (i + 1).ToString() + "_0_06");
			this.imgpKoma[i, 0, 7] = Resources.Load<Texture>("UI/I1/koma" + (i + 1).ToString() + "_0_07");
			this.imgpKoma[i, 0, 8] = Resources.Load<Texture>("UI/I1/koma" + (i + 1).ToString() + "_0_08");
			this.imgpKoma[i, 0, 9] = Resources.Load<Texture>("UI/I1/koma" + (i + 1).ToString() + "_0_09");
			this.imgpKoma[i, 0, 10] = Resources.Load<Texture>("UI/I1/koma" + (i + 1).ToString() + "_0_10");
			this.imgpKoma[i, 0, 11] = Resources.Load<Texture>("UI/I1/koma" + (i + 1).ToString() + "_0_11");
			this.imgpKoma[i, 0, 12] = Resources.Load<Texture>("UI/I1/koma" + (i + 1).ToString() + "_0_12");
			// Slot 13 is left null on both sides, just like slot 0.
			this.imgpKoma[i, 0, 13] = null;
			this.imgpKoma[i, 0, 14] = Resources.Load<Texture>("UI/I1/koma" + (i + 1).ToString() + "_0_14");
			this.imgpKoma[i, 0, 15] = Resources.Load<Texture>("UI/I1/koma" + (i + 1).ToString() + "_0_15");
			this.imgpKoma[i, 0, 16] = Resources.Load<Texture>("UI/I1/koma" + (i + 1).ToString() + "_0_16");
			this.imgpKoma[i, 1, 0] = null;
			this.imgpKoma[i, 1, 1] = Resources.Load<Texture>("UI/I1/koma" + (i + 1).ToString() + "_1_01");
			this.imgpKoma[i, 1, 2] = Resources.Load<Texture>("UI/I1/koma" + (i + 1).ToString() + "_1_02");
			this.imgpKoma[i, 1, 3] = Resources.Load<Texture>("UI/I1/koma" + (i + 1).ToString() + "_1_03");
			this.imgpKoma[i, 1, 4] = Resources.Load<Texture>("UI/I1/koma" + (i + 1).ToString() + "_1_04");
			this.imgpKoma[i, 1, 5] = Resources.Load<Texture>("UI/I1/koma" + (i + 1).ToString() + "_1_05");
			this.imgpKoma[i, 1, 6] = Resources.Load<Texture>("UI/I1/koma" + (i + 1).ToString() + "_1_06");
			this.imgpKoma[i, 1, 7] = Resources.Load<Texture>("UI/I1/koma" + (i + 1).ToString() + "_1_07");
			this.imgpKoma[i, 1, 8] = Resources.Load<Texture>("UI/I1/koma" + (i + 1).ToString() + "_1_08");
			this.imgpKoma[i, 1, 9] = Resources.Load<Texture>("UI/I1/koma" + (i + 1).ToString() + "_1_09");
			this.imgpKoma[i, 1, 10] = Resources.Load<Texture>("UI/I1/koma" + (i + 1).ToString() + "_1_10");
			this.imgpKoma[i, 1, 11] = Resources.Load<Texture>("UI/I1/koma" + (i + 1).ToString() + "_1_11");
			this.imgpKoma[i, 1, 12] = Resources.Load<Texture>("UI/I1/koma" + (i + 1).ToString() + "_1_12");
			this.imgpKoma[i, 1, 13] = null;
			this.imgpKoma[i, 1, 14] = Resources.Load<Texture>("UI/I1/koma" + (i + 1).ToString() + "_1_14");
			this.imgpKoma[i, 1, 15] = Resources.Load<Texture>("UI/I1/koma" + (i + 1).ToString() + "_1_15");
			this.imgpKoma[i, 1, 16] = Resources.Load<Texture>("UI/I1/koma" + (i + 1).ToString() + "_1_16");
		}
	}

	/// <summary>
	/// Loads number textures for slots 2 to 18 on both sides, for example side index 1, slot 7
	/// loads "UI/I1/I1_komaNum_2_07". Slots 0 and 1 stay null.
	/// </summary>
	public void LoadImg_KomaNum()
	{
		if (this.imgpKomaNum == null)
		{
			this.imgpKomaNum = new Texture[2, 19];
		}
		for (int i = 0; i < 2; i++)
		{
			this.imgpKomaNum[i, 0] = null;
			this.imgpKomaNum[i, 1] = null;
			this.imgpKomaNum[i, 2] = Resources.Load<Texture>("UI/I1/I1_komaNum_" + (i + 1).ToString() + "_02");
			this.imgpKomaNum[i, 3] = Resources.Load<Texture>("UI/I1/I1_komaNum_" + (i + 1).ToString() + "_03");
			this.imgpKomaNum[i, 4] = Resources.Load<Texture>("UI/I1/I1_komaNum_" + (i + 1).ToString() + "_04");
			this.imgpKomaNum[i, 5] = Resources.Load<Texture>("UI/I1/I1_komaNum_" + (i + 1).ToString() + "_05");
			this.imgpKomaNum[i, 6] = Resources.Load<Texture>("UI/I1/I1_komaNum_" + (i + 1).ToString() + "_06");
			this.imgpKomaNum[i, 7] = Resources.Load<Texture>("UI/I1/I1_komaNum_" + (i + 1).ToString() + "_07");
			this.imgpKomaNum[i, 8] = Resources.Load<Texture>("UI/I1/I1_komaNum_" + (i + 1).ToString() + "_08");
			this.imgpKomaNum[i, 9] = Resources.Load<Texture>("UI/I1/I1_komaNum_" + (i + 1).ToString() + "_09");
			this.imgpKomaNum[i, 10] = Resources.Load<Texture>("UI/I1/I1_komaNum_" + (i + 1).ToString() + "_10");
			this.imgpKomaNum[i, 11] = Resources.Load<Texture>("UI/I1/I1_komaNum_" + (i + 1).ToString() + "_11");
			this.imgpKomaNum[i, 12] = Resources.Load<Texture>("UI/I1/I1_komaNum_" + (i + 1).ToString() + "_12");
			this.imgpKomaNum[i, 13] = Resources.Load<Texture>("UI/I1/I1_komaNum_" + (i + 1).ToString() + "_13");
			this.imgpKomaNum[i, 14] = Resources.Load<Texture>("UI/I1/I1_komaNum_" + (i + 1).ToString() + "_14");
			this.imgpKomaNum[i, 15] = Resources.Load<Texture>("UI/I1/I1_komaNum_" + (i + 1).ToString() + "_15");
			this.imgpKomaNum[i, 16] = Resources.Load<Texture>("UI/I1/I1_komaNum_" + (i + 1).ToString() + "_16");
			this.imgpKomaNum[i, 17] = Resources.Load<Texture>("UI/I1/I1_komaNum_" + (i + 1).ToString() + "_17");
			this.imgpKomaNum[i, 18] = Resources.Load<Texture>("UI/I1/I1_komaNum_" + (i + 1).ToString() + "_18");
		}
	}

	/// <summary>
	/// Replaces imgpMoveMark with a new two-element array on every call; only this method fills it.
	/// </summary>
	public void LoadImg_Board()
	{
		this.imgpMoveMark = new Texture[2];
		this.imgpMoveMark[0] = Resources.Load<Texture>("UI/I1/I1_moveMark_1");
		this.imgpMoveMark[1] = Resources.Load<Texture>("UI/I1/I1_newMark_1");
	}

	/// <summary>
	/// The Show*Mes methods create the prefab as a child of gameMesRoot through NGUITools.AddChild
	/// and place it at local (1, 1, 1).
	/// </summary>
	public void ShowGameMesStart()
	{
		NGUITools.AddChild(this.gameMesRoot, this.pGameMesStart).transform.localPosition = new Vector3(1f, 1f, 1f);
	}

	public void ShowFuriKomaMesStart()
	{
		NGUITools.AddChild(this.gameMesRoot, this.pFuriKomaRoot).transform.localPosition = new Vector3(1f, 1f, 1f);
	}

	/// <summary>
	/// Turns keys off before creating the check message; the message component receives index as
	/// its outTextNum.
	/// </summary>
	public void ShowWangShouMesForPlayer(int index)
	{
		g_GameRes.EnableKey(false);
		GameObject mesObj = NGUITools.AddChild(this.gameMesRoot, this.pGameMesOuteP);
		mesObj.GetComponent<GameMesOuteP>().outTextNum = index;
		mesObj.transform.localPosition = new Vector3(1f, 1f, 1f);
	}

	public void ShowWangShouMesForCpu(int index)
	{
		g_GameRes.EnableKey(false);
		GameObject mesObj = NGUITools.AddChild(this.gameMesRoot, this.pGameMesOute);
		mesObj.GetComponent<GameMesOute>().outTextNum = index;
		mesObj.transform.localPosition = new Vector3(1f, 1f, 1f);
	}

	/// <summary>
	/// The three flags are copied onto the new win message after it is placed. They can only affect
	/// behaviour that reads them after this call.
	/// </summary>
	public void ShowGameWinMes(int isPlayer = 0, bool isHint = false, bool isMata = false)
	{
		GameObject mesObj = NGUITools.AddChild(this.gameMesRoot, this.pGameMesWin);
		mesObj.transform.localPosition = new Vector3(1f, 1f, 1f);
		mesObj.GetComponent<GameMesWinPrefab>().isPlayer = isPlayer;
		mesObj.GetComponent<GameMesWinPrefab>().isHint = isHint;
		mesObj.GetComponent<GameMesWinPrefab>().isMata = isMata;
	}

	public void ShowGameLoseMes()
	{
		NGUITools.AddChild(this.gameMesRoot, this.pGameMesLose).transform.localPosition = new Vector3(1f, 1f, 1f);
	}

	public void ShowGameDrawMes()
	{
		NGUITools.AddChild(this.gameMesRoot, this.pGameMesDrow).transform.localPosition = new Vector3(1f, 1f, 1f);
	}

	/// <summary>
	/// Drops the current pick, then clears the destination, the touch block and both cursor images,
	/// and redraws the board. While the promotion dialog is open, it returns without changing
	/// anything, so a pending promotion answer still has the picked piece.
	/// </summary>
	public void CancelKoma(bool bactivebutton = true)
	{
		if (Game.GameEngine.m_bNaruDlgEnabled)
		{
			return;
		}
		Game.GameEngine.m_bPick = 0;
		Game.GameEngine.m_bFirstClick = 0;
		Game.GameEngine.m_ptDest = null;
		Game.GameEngine.blockTouch = false;
		this.cursor1.transform.GetChild(1).gameObject.GetComponent<UITexture>().mainTexture = this.imgTrans;
		this.cursor2.transform.GetChild(1).gameObject.GetComponent<UITexture>().mainTexture = this.imgTrans;
		if (bactivebutton)
		{
			ControlButton_Root.Instance.ActivateButtons();
		}
		this.SetCancelKomaObj(false);
		Game.GameEngine.DrawLastMove_Mark(Game.GameEngine.m_boardOption.bShowLastMoveMark);
		Game.GameEngine.DrawMainBoard();
	}

	/// <summary>
	/// Same reset as CancelKoma, but it also returns when keys are disabled, and it always
	/// reactivates the control buttons.
	/// </summary>
	public void CancelKomaFromEditor()
	{
		if (!this.isEnableKey)
		{
			return;
		}
		if (Game.GameEngine.m_bNaruDlgEnabled)
		{
			return;
		}
		Game.GameEngine.m_bPick = 0;
		Game.GameEngine.m_bFirstClick = 0;
		Game.GameEngine.m_ptDest = null;
		Game.GameEngine.blockTouch = false;
		this.cursor1.transform.GetChild(1).gameObject.GetComponent<UITexture>().mainTexture = this.imgTrans;
		this.cursor2.transform.GetChild(1).gameObject.GetComponent<UITexture>().mainTexture = this.imgTrans;
		ControlButton_Root.Instance.ActivateButtons();
		this.SetCancelKomaObj(false);
		Game.GameEngine.DrawLastMove_Mark(Game.GameEngine.m_boardOption.bShowLastMoveMark);
		Game.GameEngine.DrawMainBoard();
	}

	/// <summary>
	/// Expects cancelKomaObj to hold at least three objects; all three are switched together.
	/// </summary>
	public void SetCancelKomaObj(bool bActive)
	{
		this.cancelKomaObj[0].SetActive(bActive);
		this.cancelKomaObj[1].SetActive(bActive);
		this.cancelKomaObj[2].SetActive(bActive);
	}

	/// <summary>
	/// The arrow is created under arrow_root, linked from start to end, coloured on both of its
	/// child sprites and repositioned before it is activated.
	/// </summary>
	public void DrawArrow(KomaBoard start, KomaBoard end, Color32 color)
	{
		GameObject arrowObj = NGUITools.AddChild(this.arrow_root, this.arrowPrefab);
		arrowObj.GetComponent<WMG_Link>().fromNode = start.gameObject;
		arrowObj.GetComponent<WMG_Link>().toNode = end.gameObject;
		arrowObj.transform.GetChild(0).gameObject.GetComponent<UISprite>().color = color;
		arrowObj.transform.GetChild(1).gameObject.GetComponent<UISprite>().color = color;
		arrowObj.GetComponent<WMG_Link>().Reposition();
		arrowObj.SetActive(true);
	}

	/// <summary>
	/// Child 0 of arrow_root is always kept, and every later child is destroyed. Destroy takes
	/// effect at the end of the frame, so childCount does not change during the loop: with 4
	/// children, indices 1, 2 and 3 are removed.
	/// </summary>
	public void RemoveArrow()
	{
		if (this.arrow_root.transform.childCount == 1)
		{
			return;
		}
		for (int i = 0; i < this.arrow_root.transform.childCount - 1; i++)
		{
			UnityEngine.Object.Destroy(this.arrow_root.transform.GetChild(i + 1).gameObject);
		}
	}

	/// <summary>
	/// Steps the game record forward with OnController(6, true): once at the start, then once per
	/// timeInterval until the returned position reaches the record size or is -1. For example, a
	/// size of 3 with returns 1, 2, 3 steps at 0, t and 2t, and the buttons come back at 3t.
	/// </summary>
	public IEnumerator ReplayKoma(float timeInterval)
	{
		int allPast = GameExtern.ShogiDXLib.DoSS_GetKifuSize(Game.GameEngine.SS_KIFU_ONLY);
		int curPast = Game.GameEngine.OnController(6, true);
		while (curPast < allPast && curPast != -1)
		{
			yield return new WaitForSeconds(timeInterval);
			curPast = Game.GameEngine.OnController(6, true);
		}
		yield return new WaitForSeconds(timeInterval);
		this.controlButton_Root.GetComponent<ControlButton_Root>().ActivateButtons();
		yield break;
	}

	public void HideCursor()
	{
		this.cursor1.SetActive(false);
		this.cursor2.SetActive(false);
	}

	/// <summary>
	/// Message ID 1002 offers three buttons, and OnClick_MessageControl gives each one its own
	/// path.
	/// </summary>
	public void ShowReplayComfirmWnd()
	{
		this.EnableKey(false);
		MessageControl.OnShowWindow("対局を再開します。対局設定を変更しますか？", 2, 1002, this, -1, false);
	}

	/// <summary>
	/// The AfxMessageBox variants disable keys while their message is shown; keys are enabled again
	/// in OnClick_MessageControl under the matching ID.
	/// </summary>
	public void AfxMessageBox(string msg)
	{
		this.EnableKey(false);
		MessageControl.OnShowWindow(msg, 1, 1000, this, -1, false);
	}

	public void AfxMessageBoxForOnGameEnd(string msg)
	{
		this.EnableKey(false);
		MessageControl.OnShowWindow(msg, 1, 1007, this, -1, true);
	}

	/// <summary>
	/// This method and AfxMessageBoxForAutoDojoMode show the same text with ID 1008, whose handler
	/// only re-enables keys, whichever button is pressed.
	/// </summary>
	public void AfxMessageBoxForAutoGameMode()
	{
		this.EnableKey(false);
		MessageControl.OnShowWindow("この設定モードでゲームを開始しますか?", 0, 1008, this, -1, false);
	}

	public void AfxMessageBoxForAutoDojoMode()
	{
		this.EnableKey(false);
		MessageControl.OnShowWindow("この設定モードでゲームを開始しますか?", 0, 1008, this, -1, false);
	}

	/// <summary>
	/// Callback from MessageControl. messageID is the ID given when the window was opened, and
	/// btnIndex is the button that was pressed.
	/// </summary>
	public void OnClick_MessageControl(int messageID, int btnIndex)
	{
		switch (messageID)
		{
		case 1000:
			this.EnableKey(true);
			break;
		// The promotion answer is stored in messageAnswer and keys are re-enabled before the move
		// is processed. In tume mode the move goes to TR_Root, otherwise to the main engine.
		case 1001:
			Game.GameEngine.StartTimer_();
			this.messageAnswer = btnIndex;
			this.EnableKey(true);
			if (Global.g_userInfo.GetGameMode() == Global.GAME_MODE.GAME_MODE_TUME)
			{
				TR_Root.Instance.ProcHumanMove(null);
				TR_Root.Instance.EnableKey(true);
			}
			else
			{
				Game.GameEngine.ProcHumanMove();
			}
			break;
		// Button 0 returns to the game. Button 1 opens opponent selection and hides the board
		// after 0.5 s. Button 2 resets the move pointer to the current position and restarts the
		// game. Keys are re-enabled here only for button 0.
		case 1002:
			if (btnIndex == 0)
			{
				this.EnableKey(true);
			}
			else if (btnIndex == 1)
			{
				Game.GameEngine.KillTimer(Game.GameEngine.TimeReplay.Timer_HangOnTimer);
				// The settings window state is set before SwitchWindow, so the window opens on the
				// opponent tab with button 1 preselected and the continue-game flag set.
				this.GameMenuObj.GetComponent<GameSettingWnd>().m_wndSelect = GameSettingWnd.WND_LIST.WND_SELOPP;
				SelOppTab.Instance.g_nSelOppTabButtonSelect = 1;
				Game.GameEngine.isContinueGame = true;
				ShogiWndMgr.Instance.SwitchWindow(1, 4);
				base.StartCoroutine(this.HideGameBoard(0.5f));
			}
			else if (btnIndex == 2)
			{
				Game.GameEngine.ResetMoveItemPtr(GameExtern.ShogiDXLib.DoSS_GetCurrentPos(0));
				this.controlButton_Root.SetActive(false);
				Game.GameEngine.GameRestart(true);
			}
			break;
		// OnGameEnd1 runs only for button 0, but keys come back for every button.
		case 1007:
			if (btnIndex == 0)
			{
				Game.GameEngine.OnGameEnd1();
			}
			this.EnableKey(true);
			break;
		case 1008:
			this.EnableKey(true);
			break;
		}
	}

	/// <summary>
	/// Pads single-digit numbers with a leading zero: 7 becomes "07", and 12 stays "12".
	/// </summary>
	public string ConvertIntToStr(int num)
	{
		return (num >= 10) ? num.ToString() : ("0" + num);
	}

	/// <summary>
	/// Waits sec seconds of scaled time before deactivating the board, which leaves time for the
	/// window switch to start.
	/// </summary>
	public IEnumerator HideGameBoard(float sec)
	{
		yield return new WaitForSeconds(sec);
		Game.GameEngine.DeactiveGameBoard();
		yield break;
	}

	/// <summary>
	/// Opens window 21 after 0.33 s; OpenSaveDialog starts this on this component, so disabling the
	/// component's GameObject stops the wait.
	/// </summary>
	public IEnumerator SaveDialog()
	{
		yield return new WaitForSeconds(0.33f);
		ShogiWndMgr.Instance.SwitchWindow(1, 21);
		yield break;
	}

	public void OpenSaveDialog()
	{
		base.StartCoroutine(this.SaveDialog());
	}

	/// <summary>
	/// Over about 0.83 s: after 0.33 s, obj is activated with its panel alpha at 0. After another
	/// 0.5 s, alpha is set back to 1 and obj is deactivated, so it ends hidden with full alpha.
	/// </summary>
	public IEnumerator CloseGameObjectWithoutWatch(GameObject obj)
	{
		yield return new WaitForSeconds(0.33f);
		obj.GetComponent<UIPanel>().alpha = 0f;
		obj.SetActive(true);
		yield return new WaitForSeconds(0.5f);
		obj.GetComponent<UIPanel>().alpha = 1f;
		obj.SetActive(false);
		yield break;
	}

	/// <summary>
	/// Values 0 to 6 in this order. EnableMenuKey maps each value except GAME_WND_NONE to one root
	/// component.
	/// </summary>
	public enum GAME_WND_ID
	{
		GAME_WND_NONE,
		GAME_WND_MENU,
		GAME_WND_DMENU,
		GAME_WND_PMENU,
		GAME_WND_PMENUWIN,
		GAME_WND_EVENT,
		GAME_WND_TR
	}
}
