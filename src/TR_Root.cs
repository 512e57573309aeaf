/*
 * Runs one tsume-shogi (mate problem) screen. It loads the problem file for the current index,
 * configures the engine with a human attacker (player type 0) and an engine-played defender
 * (player type 1), and tracks the move limit for that problem. Each human move goes through
 * ProcHumanMove and each engine reply through OnRecvMove, OnThinkedMove and ProcComputerMove.
 * Either path ends in ChangeTurn or GameEnd. Turn changes are posted as engine messages, and
 * OnChangeTurn then enforces the limit and the always-give-check rule. Failures open
 * MessageControl dialogs with IDs 1001–1006, whose answers return through OnClick_MessageControl
 * to reload the problem, undo a move or leave the screen. The fields m_nProblemNum, m_nMaxKifu,
 * m_bCorrectFlag, m_bGameEnd and isEnableKey carry state between these calls.
 */
using System.IO;
using UnityEngine;
using System.Threading;
using System.Collections;
using Game;
using GameExtern;

/// <summary>
/// Implementing MessageControlEvent lets the dialogs opened here call back into
/// OnClick_MessageControl with the message ID and the pressed button.
/// </summary>
public class TR_Root : MonoBehaviour, MessageControlEvent
{
	/// <summary>
	/// Set in Awake, so the most recently awakened component is the one other code reaches.
	/// </summary>
	public static TR_Root Instance;

	/// <summary>
	/// Local keyboard gate read by Update. It is cleared whenever a dialog opens and set again only
	/// on the dialog answers that resume play.
	/// </summary>
	public bool isEnableKey;
	private bool m_bAnimThink = false;
	/// <summary>
	/// Makes OnShowWindow do its setup only once. OnCreate clears it so that the next OnInitWindow
	/// shows the setup again.
	/// </summary>
	private bool m_bFirstInited = false;

	/// <summary>
	/// Move limit of the loaded problem, taken from g_tume_length and sometimes lowered by one. It
	/// is compared with the engine's current position to detect an over-long solution and to show
	/// the remaining count.
	/// </summary>
	public int m_nMaxKifu = 0;
	/// <summary>
	/// True once the problem is solved. While it is set, Update ignores every other gate and only
	/// listens for confirm keys that restart the problem.
	/// </summary>
	public bool m_bCorrectFlag = false;
	/// <summary>
	/// Zero-based problem index. File names and labels use it plus one, so index 0 loads 001.dat
	/// and shows 1.
	/// </summary>
	private int m_nProblemNum;

	/// <summary>
	/// Set by GameEnd and cleared by OnNewGame. While it is set, the BACK command is refused, so a
	/// finished game cannot be undone.
	/// </summary>
	private bool m_bGameEnd = false;

	public GameObject charaObj;
	public GameObject circleObj;
	public GameObject okMsObj;

	public GameObject Q_num_text_2;
	public GameObject Q_Title;
	public GameObject Q_Remainder_text_2;
	
    /// <summary>
    /// Dialog texts. Each one is shown with its own message ID, and OnClick_MessageControl
    /// dispatches on that ID.
    /// </summary>
    private string IDS_CONFIRM_EXIT = "問題選択画面に戻ります。\nよろしいですか？";
    private string IDS_SURENARU = "成りますか？";
    private string IDS_OTE_SENNITITE = "連続王手の千日手です。";
    private string IDS_SENNITITE_END = "千日手になったので\nこの対局は無効となります。";
    private string IDS_NOT_OTE = "王手になっていませんよ！\n詰将棋では必ず王手になるように\n指すんでしたよね。";
    private string IDS_OVER_LEN = "制限手数を超えちゃいましたね。\nもう一度考えてみましょう。";
    private string IDS_UTIFU = "その手は打ち歩詰めといいます。\n持ち駒の歩で詰ましてしまうのは\n反則になってしまうんですよ。";

	/// <summary>
	/// Registers the singleton and makes the panel opaque, then deactivates the object so the
	/// screen stays hidden until something activates it.
	/// </summary>
	void Awake()
	{
		Instance = this;
		gameObject.GetComponent<UIPanel>().alpha = 1.0f;
		gameObject.SetActive(false);
	}

	void Start()
	{
	}

	/// <summary>
	/// Resets the per-problem flags and clears the engine's drawn hint and candidate moves. It must
	/// run before OnNewGame, because the problem index is copied here from TumeWnd.
	/// </summary>
	private void OnCreate()
    {
        m_bFirstInited = false;
        m_bAnimThink = false; /* 解析ボタンオフ */
        m_nMaxKifu = 0; /* 制限手数 */
        m_bCorrectFlag = false; /* 正解ならtrue */
        m_nProblemNum = TumeWnd.Instance.g_nTume; /* 問題番号 */
        m_bGameEnd = false;
        GameEngine.InitDrawJongjokMoves();
        GameEngine.InitDrawHintMoves(); /* ヒント設定 */
        GameEngine.InitBestWorstMoves();
		GameRes.g_GameRes.HideCursor();
    }

    /// <summary>
    /// Sets up the whole screen: board reset, state reset, key enable, window ID, music, board
    /// drawing and finally the first problem.
    /// </summary>
    public void OnInitWindow()
    {
        GameEngine.ResetMainBoard();

        OnCreate();

        isEnableKey = true;

        GameRes.g_GameRes.SetGameWndId(GameRes.GAME_WND_ID.GAME_WND_TR);

        // BGM type 0 plays the tsume music; any other setting stops the music.
        if (Global.g_optionSetInfo.GetBgmType() == 0)
        {
            SoundManager.m_pYomiSound.PlayBGM(GameEngine.WSD_BGM_TSUME);
        }
        else
        {
            SoundManager.m_pYomiSound.StopBGM();
        }

        m_bAnimThink = false;

        GameEngine.UpdateBackground();
        GameEngine.UpdateBoardOption();
        GameEngine.UpdateBoard(GameEngine.DRAW_TYPE.ALL_BOARD);

        OnNewGame();
    }

    /// <summary>
    /// Runs its body only on the first call after OnCreate. Later calls return at once, so the
    /// character texture, the button root and the key enable are applied only once.
    /// </summary>
    public void OnShowWindow(bool bShowHide = false)
    {
        if (m_bFirstInited)
        {
            return;
        }

		charaObj.GetComponent<UITexture>().mainTexture = Resources.Load("UI/COMMON/COMN_chr08_act1") as Texture;

        InitAnimation();

        if (!m_bFirstInited)
        {
            m_bFirstInited = true;
        }

        ControlButton_Root.Instance.ShowSelctedButtonRoot(ControlButton_Root.BUTTON_ROOT.TUME);

        GameRes.g_GameRes.EnableKey(true);

        UpdateButtonStates(-1);
    }

    private void InitAnimation()
    {
	}

    /// <summary>
    /// Hides the solved circle, resets the character picture and recomputes the button states. The
    /// nStatus argument is not read here.
    /// </summary>
    public void UpdateButtonStates(int nStatus = -1)
    {
		circleObj.SetActive(false);

		charaObj.GetComponent<UITexture>().mainTexture = Resources.Load("UI/COMMON/COMN_chr08_act1") as Texture;

        SetTumeButtons(GameEngine.m_bAnimThink, TumeWnd.Instance.g_nTume);
    }

    /// <summary>
    /// If the side to move has player type 1, all buttons are deactivated and the method returns,
    /// so the human cannot press anything while the engine plays. Otherwise NEXT is enabled for
    /// indexes below 99, which makes 99 the last problem. BACK is enabled only when the engine
    /// position is above 1: at position 1 it stays disabled, at position 2 it is enabled.
    /// </summary>
    private void SetTumeButtons(int nStatus, int nTume)
    {
        GameEngine.SHOGI_PLAYER_INFO turnPlayer = GameEngine.MM_GetTurnPlayer();
        if (turnPlayer.m_nPlayerType == 1)
        {
            ControlButton_Root.Instance.DeactivateButtons(false);
            return;
        }

        ControlButton_Root.Instance.ActivateButtons();

        if (nTume < 99)
        {
            ControlButton_Root.Instance.EnableButton(0.2f, ControlButton_Root.Instance.vsTumeBtns[(int)TR_BUTTON_INDEX.NEXT], true);
        }
        else
        {
            ControlButton_Root.Instance.EnableButton(0.2f, ControlButton_Root.Instance.vsTumeBtns[(int)TR_BUTTON_INDEX.NEXT], false);
        }

        int pos = ShogiDXLib.DoSS_GetCurrentPos();

        if (pos > 1 && turnPlayer.m_nPlayerType != 1)
        {
            // go back
            ControlButton_Root.Instance.EnableButton(0.2f, ControlButton_Root.Instance.vsTumeBtns[(int)TR_BUTTON_INDEX.BACK], true);
        }
        else
        {
            ControlButton_Root.Instance.EnableButton(0.2f, ControlButton_Root.Instance.vsTumeBtns[(int)TR_BUTTON_INDEX.BACK], false);
        }
    }

	public void EnableKey(bool enable)
	{
		isEnableKey = enable;
	}

	/// <summary>
	/// Checks run in a fixed order. With m_bCorrectFlag set, confirm keys go to OnCircleClicked
	/// even when isEnableKey is false. With both flags false, nothing is read. After that the
	/// global ControlButton_Root gate must also be open before X, B and Y map to next, back and
	/// select.
	/// </summary>
	void Update()
    {
	    if (!m_bCorrectFlag && !isEnableKey)
	    {
		    return;
	    }

	    if (m_bCorrectFlag)
	    {
		    if (Input.GetKeyUp (KeyCode.A) || Input.GetKeyUp (KeyCode.Return) || Input.GetKeyUp (KeyCode.KeypadEnter) ||
		        Input.GetKeyUp (KeyCode.Space)) 
		    {
			    OnCircleClicked();
		    }
		    return;
	    }

	    if (!ControlButton_Root.Instance.isEnableKey)
	    {
		    return;
	    }

	    if (Input.GetKeyUp (KeyCode.X))
	    {
		    OnCommand ("ID_BTN_TUME_NEXT");
	    }
	    else if (Input.GetKeyUp(KeyCode.B))
	    {
		    OnCommand ("ID_BTN_TUME_BACK");
	    }
	    else if (Input.GetKeyUp(KeyCode.Y))
	    {
		    OnCommand ("ID_BTN_TUME_SELECT");
	    } 
	    else if(Input.GetKeyUp(KeyCode.A) || Input.GetKeyUp(KeyCode.Return) || Input.GetKeyUp(KeyCode.KeypadEnter) ||
	        Input.GetKeyUp(KeyCode.Space))
        {
            // RestartGame acts only when m_bCorrectFlag is set, and that flag is false at this
            // point.
            RestartGame();
        }
    }

	/// <summary>
	/// Closes the solved display (circle and character picture) and restarts the same problem.
	/// </summary>
	public void OnCircleClicked()
	{
		circleObj.SetActive(false);

		charaObj.GetComponent<UITexture>().mainTexture = Resources.Load("UI/COMMON/COMN_chr08_act1") as Texture;

        RestartGame();
    }

    /// <summary>
    /// The flag is checked before OnNewGame clears it, so a second call does nothing. The held
    /// piece is released after the board has been reloaded.
    /// </summary>
    private void RestartGame()
    {
        if (m_bCorrectFlag)
        {
            m_bCorrectFlag = false;
            OnNewGame();
            GameEngine.ReleaseKoma(true);
        }
    }

    public void OnCommand(string szCommand)
    {
        // 通信中は何も受け付けません
        if (ShogiDXLib.DoSS_IsThinking() != 0)
        {
            return;
        }

        OnCommandMenuButton(szCommand);
    }

    private void OnCommandMenuButton(string wCmd)
    {
        switch (wCmd)
        {
            // A finished game cannot be undone; the sound and OnMata are skipped.
            case "ID_BTN_TUME_BACK":
                if (m_bGameEnd)
                {
                    return;
                }
                PlaySE(GameEngine.WSD_SE_SYOGI_CANCEL);
                OnMata();
                break;
            case "ID_BTN_TUME_NEXT":
                PlaySE(GameEngine.WSD_SE_SYOGI_SET);
                OnNextProblem();
                break;
            case "ID_BTN_TUME_SELECT":
                PlaySE(GameEngine.WSD_SE_SYOGI_SET);
                OnBtnMenu();
                break;
        }
    }

    /// <summary>
    /// Ignored while a piece is held. At index 99 nothing happens. The index is also written to
    /// TumeWnd.g_nTume, because OnNewGame looks up the move limit with that value.
    /// </summary>
    private void OnNextProblem()
    {
        if (GameEngine.IsKomaPickked() != 0)
            return;

        if (m_nProblemNum < 99)
        {
            m_nProblemNum++;
            TumeWnd.Instance.g_nTume = m_nProblemNum;
            // Keeps the problem menu scrolled near the current problem. With g_nTumeMenu at 0,
            // moving to index 15 gives 15 > 14, so the menu start becomes 5.
            if (TumeWnd.Instance.g_nTume > TumeWnd.Instance.g_nTumeMenu + 14)
            {
                TumeWnd.Instance.g_nTumeMenu += 5;
            }

            // The load waits 0.2 s before running.
            StartCoroutine(OnNewGame(0.2f));
        }
    }

    /// <summary>
    /// Coroutine wrapper that waits the given number of seconds and then reloads the problem.
    /// </summary>
    private IEnumerator OnNewGame(float delay)
    {
        yield return new WaitForSeconds(delay);

        OnNewGame();
    }

    /// <summary>
    /// Refused while a piece is held or another move is animating. Both the local and the global
    /// key gates are closed before dialog 1001 opens; only its NO answer opens them again.
    /// </summary>
    private void OnBtnMenu()
    {
        if (GameEngine.IsKomaPickked() != 0 ||
            GameEngine.MM_IsOtherMoving() != 0)
        {
            return;
        }

        SetKeyLock();
        isEnableKey = false;

        GameRes.g_GameRes.EnableKey(false);

        MessageControl.OnShowWindow(IDS_CONFIRM_EXIT, 0, 1001, this, -1);
    }

    /// <summary>
    /// Reloads the current problem from scratch. It clears the flags, shows the OK mark if this
    /// problem was solved before, loads the file, configures and saves the engine, sets the move
    /// limit, replays to the start and then refreshes the labels, buttons and board.
    /// </summary>
    private void OnNewGame()
    {
        string smallKyokumen_relative = string.Empty;

        m_bAnimThink = false;

        m_bCorrectFlag = false;

        m_bGameEnd = false;

        if (Global.g_userInfo.GetTumeFlag(m_nProblemNum) != 0)
        {
            okMsObj.SetActive(true);
        }
        else
        {
            okMsObj.SetActive(false);
        }

        smallKyokumen_relative = "data/tume/" + (m_nProblemNum + 1).ToString("D3") + ".dat";

		// The path becomes streamingAssetsPath + "/Contents/data/tume/NNN.dat". When that path is
		// rooted, Path.Combine returns it unchanged as full_path.
		smallKyokumen_relative = Application.streamingAssetsPath + "/Contents/" + smallKyokumen_relative;
		var full_path = System.IO.Path.Combine(Application.streamingAssetsPath, smallKyokumen_relative);
		GameEngine.LoadTumiKifu(full_path);

        // SetEngineParam stores players and settings with mode 0. The engine type is then switched
        // before Save_SS_Interface runs.
        SetEngineParam();
        ShogiDXLib.DoSS_SetEngineType(GameEngine.SS_ENGINE_HITSITAISEN);
		GameEngine.Save_SS_Interface();

        GameEngine.SHOGI_PLAY_SETTING tempPlaySetting = new GameEngine.SHOGI_PLAY_SETTING();
        // Reads the settings just written and stores them again, this time with the second
        // argument 2.
        GameEngine.MM_GetPlayInfo(ref tempPlaySetting);
        GameEngine.MM_SetPlayInfo(tempPlaySetting, 2, string.Empty, string.Empty);

        // Indexed by g_nTume, which OnNextProblem keeps equal to m_nProblemNum.
        m_nMaxKifu = TumeWnd.Instance.g_tume_length[TumeWnd.Instance.g_nTume];

        GameEngine.MOVE lastMove = new GameEngine.MOVE();
        ShogiDXLib.DoSS_GetLastMove(lastMove);
        // When the loaded record's last move has exactly these source and destination values, the
        // limit is lowered by one, for example from 3 to 2.
        if (lastMove.nSrcPos == 255 && lastMove.nDstPos == 0)
        {
            m_nMaxKifu--;
        }

        // Must run before the labels are set. It puts the engine back at the first position with
        // status 2, which OnChangeTurn and OnThinkedMove require.
        ReplayGame();

        string tempStr = string.Empty;

        tempStr = (m_nProblemNum + 1).ToString();

        Q_num_text_2.GetComponent<UILabel>().text = tempStr;

        tempStr = m_nMaxKifu.ToString() + "手詰問題";

        Q_Title.GetComponent<UILabel>().text = tempStr;
        
		GameEngine.SetStartCursorPos();

        DrawMoveNum();
        UpdateButtonStates(-1);
        GameEngine.UpdateBoard(GameEngine.DRAW_TYPE.ALL_BOARD);
		GameEngine.blockTouch = false;
        GameEngine.ThinkAnimation(0, 0);
    }

    /// <summary>
    /// Shows the moves left: the limit minus the engine position, floored at 0. With a limit of 3,
    /// position 1 shows 2 and position 4 shows 0.
    /// </summary>
    private void DrawMoveNum()
    {
        string tempStr = string.Empty;

        int remainder = m_nMaxKifu - ShogiDXLib.DoSS_GetCurrentPos();
        if (remainder < 0)
        {
            remainder = 0;
        }

        tempStr = remainder.ToString();

        Q_Remainder_text_2.GetComponent<UILabel>().text = tempStr;
    }

    /// <summary>
    /// Rewinds the loaded record to its start, then sets status 2 in PM_TSUME_TAISEN mode.
    /// </summary>
    private void ReplayGame()
    {
        ShogiDXLib.DoSS_Replay_Rel(GameEngine.SS_REPLAY_START);
        ShogiDXLib.DoSS_SetStatus(2, GameEngine.PM_TSUME_TAISEN, 1);
    }

    /// <summary>
    /// Builds the play settings with player 1 as type 0 and player 2 as type 1, both at normal
    /// level. The branch on player1_waittime means a non-negative value would be treated as minutes
    /// and multiplied by 60, for example 5 becomes 300.
    /// </summary>
    private void SetEngineParam()
    {
        GameEngine.SHOGI_PLAY_SETTING stPlaySetting = new GameEngine.SHOGI_PLAY_SETTING();
        stPlaySetting.nFirstPlayer = (int)MENU_SELECT_TYPE.SELECT_1P;
        stPlaySetting.nTeaiHatu = GameEngine.SS_TEAIHATU_HIRATE;
        stPlaySetting.nPlayToEnd = 1;
        stPlaySetting.nUseJoseki = GameEngine.SS_USE_JOSEKI;
        stPlaySetting.nPatternUse = GameEngine.SS_NO_PATTERN;
        stPlaySetting.nRandomize = 1;
        stPlaySetting.nViewJongJok = 1;

        GameEngine.SHOGI_PLAYER_INFO pPlayer1 = new GameEngine.SHOGI_PLAYER_INFO();
        GameEngine.SHOGI_PLAYER_INFO pPlayer2 = new GameEngine.SHOGI_PLAYER_INFO();

        pPlayer1.m_nPlayerType = 0;
        pPlayer2.m_nPlayerType = 1;
        pPlayer1.m_nPlayerLevel = (int)MENU_SELECT_TYPE.SELECT_LV_NORMAL;
        pPlayer2.m_nPlayerLevel = (int)MENU_SELECT_TYPE.SELECT_LV_NORMAL;

        // 持ち時間
        int player1_waittime = -1;

        int byoyomi_waittime = 0;
        int koryoCount = 0;

        if (player1_waittime < 0)
        {
            // With the local value at -1, both main times are stored as -1.
            pPlayer1.m_cMainTime = pPlayer2.m_cMainTime = player1_waittime;
        }
        else
        {
            pPlayer1.m_cMainTime = pPlayer2.m_cMainTime = (player1_waittime * 60);
        }
        pPlayer1.m_cByoyomi = pPlayer2.m_cByoyomi = byoyomi_waittime;
        pPlayer1.m_cKouryoTime = pPlayer2.m_cKouryoTime = 60;
        pPlayer1.m_cKouryoCount = pPlayer2.m_cKouryoCount = koryoCount;
        pPlayer1.m_cTimeSet = pPlayer2.m_cTimeSet = -1;

        bool ret = true;

        if (ret)
        {
            pPlayer1.m_nRemainKouryoCount = pPlayer2.m_nRemainKouryoCount = 0;
            GameEngine.MM_SetPlayerInfos(pPlayer1, pPlayer2);
        }

        GameEngine.MM_SetPlayInfo(stPlaySetting, 0, string.Empty, string.Empty);
    }

    private void SetKeyLock()
    {
    }

    /// <summary>
    /// Undo is refused while a piece is held or at position 0 or below. The order matters: the
    /// piece is released and the display reset, then thinking is stopped before DoSS_Mata rewinds,
    /// and the turn change is posted 0.2 s later.
    /// </summary>
    public void OnMata()
    {
        if (GameEngine.IsKomaPickked() != 0)
        {
            return;
        }

        int nPos = ShogiDXLib.DoSS_GetCurrentPos();
        if (nPos <= 0)
        {
            return;
        }

        GameEngine.ReleaseKoma(true);
        UpdateButtonStates(-1);
        GameEngine.ThinkAnimation(0, 0);
        GameEngine.BackCursorPos();
        ShogiDXLib.DoSS_StopThink(0, 1);
        ShogiDXLib.DoSS_Mata();
        GameEngine.UpdateBoard(GameEngine.DRAW_TYPE.ALL_BOARD);
		StartCoroutine(ChangeTurn(0.2f));
    }

	/// <summary>
	/// Delays the turn-change message, then moves the cursor to the new side.
	/// </summary>
	private IEnumerator ChangeTurn(float delay)
	{
		yield return new WaitForSeconds(delay);
		
		ChangeTurn();
		GameEngine.ChangeCursorPos();
	}

    /// <summary>
    /// Only posts WM_CHANGE_TUME_TURN to the engine queue and does no turn work itself.
    /// </summary>
    private void ChangeTurn()
    {
        GameEngine.PostMessage(GameEngine.EngineUserMessage.WM_CHANGE_TUME_TURN, 0, 0);
    }

    /// <summary>
    /// Acts only in status 2. First, a position past the limit shows the over-length dialog 0.5 s
    /// later, and its OK answer reloads the problem. Then, if the defender (type 1) is to move
    /// while the king is not in check, the attacker's last move was not check, and dialog 1003
    /// undoes it.
    /// </summary>
    public void OnChangeTurn()
    {
        int gameStatus = 0;

        int nStatus = ShogiDXLib.DoSS_GetStatus(ref gameStatus);
        if (nStatus != 2)
        {
            return;
        }

        GameRes.g_GameRes.CancelKoma(false);

        // With a limit of 3, position 4 triggers the message and position 3 does not.
        if (ShogiDXLib.DoSS_GetCurrentPos() > m_nMaxKifu)
        {
			StartCoroutine(ShowOverLenMsg(0.5f));
            return;
        }

        GameEngine.SHOGI_PLAYER_INFO turnPlayer = GameEngine.MM_GetTurnPlayer();
        if (turnPlayer.m_nPlayerType == 1)
        {
            if (ShogiDXLib.DoSS_CheckOute() == 0)
            {
				// 王手になっていない
				isEnableKey = false;
				GameRes.g_GameRes.EnableKey(false);
				
				MessageControl.OnShowWindow(IDS_NOT_OTE, 1, 1003, this, -1);
				return;
            }
        }
		

        if (turnPlayer.m_nPlayerType == 1)
		{
			GameEngine.ThinkAnimation(1, 0);
		}
		else
		{
			GameEngine.ThinkAnimation(0, 0);
		}
        DrawMoveNum();

		UpdateButtonStates(-1);

        // On the engine's turn the buttons are locked, WM_TUMI_THINK is posted and a new thread
        // runs GameEngine.OnThreadFunc.
        if (turnPlayer.m_nPlayerType == 1)
        {
            ControlButton_Root.Instance.DeactivateButtons(false);

            GameEngine.PostMessage(GameEngine.EngineUserMessage.WM_TUMI_THINK, 0, 0);
			GameEngine._thread = new System.Threading.Thread(new System.Threading.ThreadStart(GameEngine.OnThreadFunc));
			GameEngine._thread.Start();
        }
    }

	private IEnumerator ShowOverLenMsg(float delay) {
		yield return new WaitForSeconds(delay);

		PlaySE(GameEngine.WSD_SE_NG);
		
		isEnableKey = false;
		GameRes.g_GameRes.EnableKey(false);
        MessageControl.OnShowWindow(IDS_OVER_LEN, 1, 1002, this, -1);
    }

    /// <summary>
    /// Starts engine thinking only when player 1 is current and the status is 2. It returns the
    /// engine code when that code is 0, 2 or 3, and -1 in every other case.
    /// </summary>
    public int StartThink(bool bKaiseki = false)
    {
        int gameStatus = 0;

		if (ShogiDXLib.DoSS_GetCurrentPlayer() == 1 &&
		    ShogiDXLib.DoSS_GetStatus(ref gameStatus) == 2)
		{
			int thinkPlayer1 = -2;
			int thinkPlayer2 = -2;

	        SetKeyLock();

	        int nRetCode = ShogiDXLib.DoSS_StartThink(thinkPlayer2, thinkPlayer1, 0, 0, (bKaiseki ? 1 : 0));
	        if (nRetCode == 0 ||
	            nRetCode == 2 ||
	            nRetCode == 3)
	        {
	            return nRetCode;				
	        }
		}

        return -1;
    }

	/// <summary>
	/// Only a received move for player type 1 is processed; types 0 and 2 are ignored.
	/// </summary>
	public void OnRecvMove(int nPlaceType)
	{
        GameEngine.SHOGI_PLAYER_INFO turnPlayer = GameEngine.MM_GetTurnPlayer();
        switch (turnPlayer.m_nPlayerType)
        {
            case 1:
	            OnThinkedMove();
                break;
            case 0:
                break;
            case 2:
                break;
        }
	}

    /// <summary>
    /// Returns early only when the status is neither 2 nor 1 and the game status is also not
    /// PM_KENTOU.
    /// </summary>
    private void OnThinkedMove()
    {
        int gameStatus = 0;

        int nStatus = ShogiDXLib.DoSS_GetStatus(ref gameStatus);
		if (nStatus != 2 &&
			nStatus != 1 &&
			gameStatus != GameEngine.PM_KENTOU /* 詰将棋終了でも、最後にコンピュータは読み返す */)
        {
            return;
        }

        GameEngine.MOVE[] ThinkedMove = new GameEngine.MOVE[40];
        GameEngine.MOVE ThinkedState = new GameEngine.MOVE();
        int nRetCode;
        int nThinkRet = 0;
        int nMoveAttr = 0;

		ShogiDXLib.DoSS_StopThink(0, 0);

        // The engine fills up to 40 moves of 11 ints each. Element 0's nSrcPos holds the number of
        // moves that follow, so a count of 3 converts entries 1 to 3, and entry 1 is the move that
        // gets played.
        int[] moveArray = new int[40 * 11];
        int[] stateArray = new int[11];
        nRetCode = ShogiDXLib.DoSS_GetMove(moveArray, stateArray, ref nThinkRet, ref nMoveAttr);

        ThinkedMove[0] = GameEngine.ArrayToMove(moveArray, 0);

        for (int i = 0; i < ThinkedMove[0].nSrcPos; i++)
        {
            ThinkedMove[i + 1] = GameEngine.ArrayToMove(moveArray, (i + 1));
        }

        ThinkedState = GameEngine.ArrayToMove(stateArray, 0);

        GameEngine.MOVE tempMove = ThinkedMove[1];

        // The move is flipped to match the rotated board before it is applied.
        if (ShogiDXLib.DoSS_IsRotated() != 0)
        {
            ShogiDXLib.DoRotateMove(tempMove);
        }

		ProcComputerMove(tempMove, nRetCode, nThinkRet, ThinkedMove, ThinkedMove[0].nSrcPos, nMoveAttr);
    }

	/// <summary>
	/// curTurn1P2P is the side opposite the one returned by MM_GetTurn_1P2P. End codes are handled
	/// before any piece moves. Code -2 ends the game only when the last move is a king from
	/// POS_DAI, and it returns without moving in every case. Code -1 is the continuous-check
	/// repetition. Codes -4, -3 and 3 all reach GameEnd with code 3, which counts as solved.
	/// </summary>
	private void ProcComputerMove(GameEngine.MOVE pMove, int nRetCode, int nThinkRet, GameEngine.MOVE[] pMoveNext, int nNextMoveCount, int nMoveAtrr)
	{
		GameEngine.MM_TURN_1P2P curTurn = GameEngine.MM_GetTurn_1P2P();
		GameEngine.MM_TURN_1P2P curTurn1P2P = GameEngine.MM_TURN_1P2P.MM_TURN_1P;
		curTurn1P2P = (curTurn == GameEngine.MM_TURN_1P2P.MM_TURN_1P) ? GameEngine.MM_TURN_1P2P.MM_TURN_2P : GameEngine.MM_TURN_1P2P.MM_TURN_1P;

		GameEngine.BackCursorPos();

		switch (nRetCode)
		{
		    case -2:
		        GameEngine.MOVE lastMove = new GameEngine.MOVE();
		        ShogiDXLib.DoSS_GetLastMove(lastMove);
		        if ((lastMove.nSrcKind & (int)ShogiConst.KOMA_TYPE.BIT_MASK_1) == (int)GameEngine.KOMA_TYPE.OU && lastMove.nSrcPos == GameEngine.POS_DAI)
		        {
			        if (curTurn1P2P == GameEngine.MM_TURN_1P2P.MM_TURN_1P)
			        {
				        GameEnd(1, 0, nRetCode);
			        }
			        else
			        {
				        GameEnd(0, 0, nRetCode);
			        }
		        }
		        return;
		    case -1:
		        GameEnd_SenititeOte(0);
		        return;
		    case -4:
		    case -3:
		    case 3:
		        if (curTurn1P2P == GameEngine.MM_TURN_1P2P.MM_TURN_1P)
		        {
			        GameEnd(0, 0, 3);
		        }
		        else
		        {
			        GameEnd(1, 0, 3);
		        }
		        return;
		}

		// 駒移動
		GameEngine.MoveKoma(GameEngine.PLACE_TYPE.PLACE_MOVE, pMove, 1, 1);

		// CPU用の表示で
		GameRes.g_GameRes.StartCoroutine(GameEngine.MoveKomaAniForCpu(pMove, nRetCode, nThinkRet, pMoveNext,
            nNextMoveCount, nMoveAtrr, curTurn, true));
	}

	/// <summary>
	/// Takes the engine return code after the computer's move. Code 2 ends the game by side, 5 ends
	/// with winner -1, and 4 or an engine repetition result of 2 ends it as a plain repetition
	/// (dialog 1006). A result of 3 is a continuous-check repetition. Any other case passes the
	/// turn.
	/// </summary>
	public void ProcComputerMove1(GameEngine.MOVE pMove, int nRetCode, int nThinkRet, GameEngine.MOVE[] pMoveNext, int nNextMoveCount, int nMoveAtrr, GameEngine.MM_TURN_1P2P curTurn)
	{
		GameEngine.UpdateBoard(GameEngine.DRAW_TYPE.ALL_BOARD);

	    int nSennitite = 0;

		if (nRetCode == 2)
		{
			if (curTurn == GameEngine.MM_TURN_1P2P.MM_TURN_1P)
			{
				GameEnd(0, 0, nRetCode);
			}
			else
			{
				GameEnd(1, 0, nRetCode);
			}
			return;
		}
		else if (nRetCode == 5)
		{
            GameEnd(-1, 0, nRetCode);
            return;
        }
		else if (nRetCode == 4)
		{
			GameEnd(2, 0, nRetCode);
			return;
		}
		else if ((nSennitite = ShogiDXLib.DoSS_CheckSennichite()) == 2)
		{
			GameEnd(2, 0, 4);
			return;
		}
		else if (nSennitite == 3)
		{
            GameEnd_SenititeOte(2);
            return;
		}
        
		ChangeTurn();
		GameEngine.ChangeCursorPos();
    }

	/// <summary>
	/// A null pMove takes the move from GameEngine.GetHumanMove. A supplied move is treated as
	/// given: any check code other than 2 becomes 0, and its own nNaru decides promotion. Status 3
	/// places the move in edit mode and returns without any rules check.
	/// </summary>
	public void ProcHumanMove(GameEngine.MOVE pMove)
	{
        int gameStatus = 0;

        int nResult = ShogiDXLib.DoSS_GetStatus(ref gameStatus);

		GameEngine.MOVE tempMove = new GameEngine.MOVE();
		bool nInitShougi = false;

		if (pMove == null)
		{
			tempMove = GameEngine.GetHumanMove();
		}
		else
		{
			tempMove = pMove;
			nInitShougi = true;
		}

		if (nResult == 3)
		{
			GameEngine.PlaceEditMove(tempMove);
			GameEngine.UpdateBoard(GameEngine.DRAW_TYPE.ALL_BOARD);
			return;
		}

		int[] pKomaOnBan;
		int[] pMoti1P;
		int[] pMoti2P;
		ShogiDXLib.DoSS_GetBoard(out pKomaOnBan, out pMoti1P, out pMoti2P);

        int nEngineType = ShogiDXLib.DoSS_GetEngineType();
        int nRetCode;

		bool nbNaru = false;

		if (nInitShougi)
		{
			nRetCode = ShogiDXLib.DoSS_CheckMoveable(pKomaOnBan, pMoti1P, pMoti2P, tempMove.nSrcPos, tempMove.nDstPos, tempMove.nSrcKind);
			if (nRetCode != 2)
			{
				nRetCode = 0;
				if (tempMove.nNaru > 0)
				{
					nbNaru = true;
				}
			}
		}
		else if (nResult == 2 && gameStatus == GameEngine.PM_TSUME_TAISEN &&
		         nEngineType == GameEngine.SS_ENGINE_TSUMETAISEN)
		{
			nRetCode = ShogiDXLib.DoSS_CheckMoveable(pKomaOnBan, pMoti1P, pMoti2P, tempMove.nSrcPos, tempMove.nDstPos, tempMove.nSrcKind);
		}
		else
		{
			nRetCode = ShogiDXLib.DoSS_CheckMoveable(pKomaOnBan, pMoti1P, pMoti2P, tempMove.nSrcPos, tempMove.nDstPos, tempMove.nSrcKind);
		}

        int nSrcKindOld = tempMove.nSrcKind;

		// Codes 0, 1 and 2 are legal moves, where 1 means promotion is optional and 2 means it is
		// forced. Any other code cancels the held piece.
		switch (nRetCode)
		{
		    case 0:
		    case 1:
		    case 2:
				// With no answer yet (-1), the promotion dialog opens and the method returns
				// without moving, so only a later call that finds an answer stored in
				// messageAnswer completes the move. Answer 0 promotes; any other answer does not.
				// Both paths reset the answer and clear the cursor images.
				if (nRetCode == 1)
				{
					if (GameRes.g_GameRes.messageAnswer == -1)
					{
						GameRes.g_GameRes.ShowNaruConfirmWnd();
						GameEngine.m_bNaruDlgEnabled = true;
                        
						return;
					}
					else if (GameRes.g_GameRes.messageAnswer == 0)
					{
						GameRes.g_GameRes.messageAnswer = -1;
						GameEngine.m_bNaruDlgEnabled = false;
						nbNaru = true;
                        GameRes.g_GameRes.cursor1.transform.GetChild(1).gameObject.GetComponent<UITexture>().mainTexture = GameRes.g_GameRes.imgTrans;
                        GameRes.g_GameRes.cursor2.transform.GetChild(1).gameObject.GetComponent<UITexture>().mainTexture = GameRes.g_GameRes.imgTrans;
                    }
					else
					{
						GameRes.g_GameRes.messageAnswer = -1;
						GameEngine.m_bNaruDlgEnabled = false;
                        GameRes.g_GameRes.cursor1.transform.GetChild(1).gameObject.GetComponent<UITexture>().mainTexture = GameRes.g_GameRes.imgTrans;
                        GameRes.g_GameRes.cursor2.transform.GetChild(1).gameObject.GetComponent<UITexture>().mainTexture = GameRes.g_GameRes.imgTrans;
                    }
				}
				else
				{
					if (nRetCode == 2)
					{
						nbNaru = true;
					}
				}

				GameEngine.ThinkAnimation(0, 1);
				GameEngine.BackCursorPos();

				GameEngine.MOVE PrevMove = new GameEngine.MOVE();
                ShogiDXLib.DoSS_GetLastMove(PrevMove);

				GameEngine.MOVE move = new GameEngine.MOVE();

				move.nSrcPos = tempMove.nSrcPos;
				move.nDstPos = tempMove.nDstPos;
				// Worked case: when promoting a piece whose kind has low four bits equal to 10,
				// the stored kind drops by 8 to 2. The promotion is recorded as 8 in nNaru.
				move.nDstKind = pKomaOnBan[tempMove.nDstPos];
				// 先手と後手を解いていてから成る場合、後手に指した時、１３を足していけないので、８引く
				if ((nbNaru == true) &&
				    (nSrcKindOld & 15) > 8)
				{
					nSrcKindOld -= 8;
				}
				move.nSrcKind = nSrcKindOld;
				move.nNaru = nbNaru ? 8 : 0;
				move.nTime = 0;

				GameEngine.MoveKoma(GameEngine.PLACE_TYPE.PLACE_MOVE, move, 1, 0);
				GameRes.g_GameRes.StartCoroutine(GameEngine.MoveKomaAniForHuman(move, false));

				int nTurn = ShogiDXLib.DoSS_GetTurn();

				if (ShogiDXLib.DoSS_IsRotated() != 0)
				{
					nTurn = (nTurn == 0) ? 1 : 0;
				}

                GameEngine.GAME_RESULT eGameResult = GameEngine.GAME_RESULT.NONE;
				int peResult = (int)eGameResult;
                // Asks the engine to judge the new position. Mate ends with code -3, which GameEnd
                // treats as solved. Mate by a pawn drop ends with code -2, continuous check calls
                // GameEnd_SenititeOte, and repetition ends with code 4. The cursor change and turn
                // change below still run after any of these results.
                ShogiDXLib.DoSS_BeforeThink(-2, -2, ref peResult);
                eGameResult = (GameEngine.GAME_RESULT)peResult;

				if (eGameResult != GameEngine.GAME_RESULT.NONE)
				{
                    bool bTurn_2P = GameEngine.MM_GetTurn_1P2P() == GameEngine.MM_TURN_1P2P.MM_TURN_2P;

                    switch (eGameResult)
                    {
                        case GameEngine.GAME_RESULT.TUMI:
                            if (bTurn_2P == true)
                            {
                                GameEnd(0, 0, -3);
                            }
                            else
                            {
                                GameEnd(1, 0, -3);
                            }
                            break;
                        case GameEngine.GAME_RESULT.UTIFU_TUMI:
                            if (bTurn_2P == true)
                            {
                                GameEnd(1, 0, -2);
                            }
                            else
                            {
                                GameEnd(0, 0, -2);
                            }
                            break;
                        case GameEngine.GAME_RESULT.CONTINUE_OUTE:
                            GameEnd_SenititeOte(0);
                            break;
                        case GameEngine.GAME_RESULT.SENNICHITE:
                            GameEnd(2, 0, 4);
                            break;
                        default:
                            break;
                    }
				}

				GameEngine.ChangeCursorPos();

				ChangeTurn();
				break;
			// Illegal move: the buttons are unlocked, the picked piece is put back and the board
			// is redrawn.
			default:
				ControlButton_Root.Instance.ActivateButtons();
				GameRes.g_GameRes.CancelKoma(true);
                SetTumeButtons(GameEngine.m_bAnimThink, TumeWnd.Instance.g_nTume);
                GameEngine.UpdateBoard(GameEngine.DRAW_TYPE.ALL_BOARD);
				break;
		}
	}

	/// <summary>
	/// The game-cursor and menu-open sounds are suppressed. Every other sound stops the effect
	/// already playing before it starts.
	/// </summary>
	public void PlaySE(int nSeID)
	{
		if (nSeID == GameEngine.WSD_SE_SYOGI_GAMECURSOR ||
		    nSeID == GameEngine.WSD_SE_SYOGI_MENUOPEN)
		{
			return;
		}

		if (nSeID != GameEngine.WSD_SE_SYOGI_GAMECURSOR)
		{
            SoundManager.m_pYomiSound.StopSE();
		}

		SoundManager.m_pYomiSound.PlaySE(nSeID);
	}
	
	/// <summary>
	/// Only nGameResult selects the outcome. Codes -4, -3 and 3 mark the problem solved: they store
	/// the flag, show the circle and the OK mark, and save the system data. Codes -2, -1 and 4 play
	/// the failure sound and open dialog 1004, 1005 or 1006, and they return before the piece is
	/// released. Any other code only releases the piece.
	/// </summary>
	public void GameEnd(int nWhoWin, int nType, int nGameResult )
	{
		GameEngine.ThinkAnimation(0, 0);

        // Set before the switch, so BACK stays blocked on every outcome until OnNewGame.
        m_bGameEnd = true;
		ControlButton_Root.Instance.EnableButton(0.2f, ControlButton_Root.Instance.vsTumeBtns[(int)TR_BUTTON_INDEX.BACK], false);

		int gameStatus = 0;

        ShogiDXLib.DoSS_GetStatus(ref gameStatus);

        GameEngine.MOVE m = new GameEngine.MOVE();
		m.nSrcPos = m.nDstPos = m.nNaru = m.nSrcKind = m.nDstKind = m.nTime =
			m.nProperty = m.nFrequency = m.nRating = m.nMode = -1;
		m.byType = 0xFF;

		switch (nGameResult)
		{
		    case -4:
		    case -3:
		    case 3:
			    PlaySE(GameEngine.WSD_SE_OK);
			    m_bCorrectFlag = true;

			    Global.g_userInfo.SetTumeFlag(m_nProblemNum);

				circleObj.SetActive(true);
				okMsObj.SetActive(true);

				charaObj.GetComponent<UITexture>().mainTexture = Resources.Load("UI/COMMON/COMN_chr08_act6") as Texture;

				/* 情報保存 */
				ShogiSaveData.g_shogiSaveData.SaveSysData();
			    break;
		    case -2:
			    PlaySE(GameEngine.WSD_SE_NG);
			    isEnableKey = false;
				GameRes.g_GameRes.EnableKey(false);
			    MessageControl.OnShowWindow(IDS_UTIFU, 1, 1004, this, -1);
			    return;
			case -1:
				PlaySE(GameEngine.WSD_SE_NG);
				isEnableKey = false;
				GameRes.g_GameRes.EnableKey(false);
				MessageControl.OnShowWindow(IDS_OTE_SENNITITE, 1, 1005, this, -1);
				return;
			case 4:
				PlaySE(GameEngine.WSD_SE_NG);
				isEnableKey = false;
				GameRes.g_GameRes.EnableKey(false);
				MessageControl.OnShowWindow(IDS_SENNITITE_END, 1, 1006, this, -1);
				return;
			default:
				break;
		}

		GameEngine.ReleaseKoma(true);
	}

	/// <summary>
	/// Passes 0 when the continuous check was given by 1P and 1 otherwise. Result -1 always opens
	/// the continuous-check dialog.
	/// </summary>
	public void GameEnd_SenititeOte(int nType)
	{
		if (GameEngine.MM_GetContinueOtePlayer_1P2P() == GameEngine.MM_TURN_1P2P.MM_TURN_1P)
		{
			GameEnd(0, nType, -1);
		}
		else
		{
			GameEnd(1, nType, -1);
		}
	}
	
	/// <summary>
	/// Leaves the screen. It closes the key gates, writes the room command, clears the window ID,
	/// stops the replay timer and the time count, hides the board, switches windows and hides all
	/// control buttons.
	/// </summary>
	private void MyDestroy()
	{
		GameRes.g_GameRes.EnableKey(false);
		SetKeyLock();
        
		isEnableKey = false;

		Global.g_userInfo.SetRoomCmd(SchoolMenuWnd.g_nRoom, 1);

		GameRes.g_GameRes.SetGameWndId(GameRes.GAME_WND_ID.GAME_WND_NONE);

		GameEngine.KillTimer(GameEngine.TimeReplay.WM_REPLAY);

        GameEngine.ResetTimeCount();
        GameEngine.DeactiveGameBoard();
		ShogiWndMgr.Instance.SwitchWindow(1, 13);

		ControlButton_Root.Instance.HideAllButtons();
	}

	/// <summary>
	/// Routes dialog answers by the ID given when the dialog was shown. 1001 is the exit
	/// confirmation, 1002 the over-length message, 1003 the not-in-check message, and 1004–1006 the
	/// foul or repetition endings.
	/// </summary>
	public void OnClick_MessageControl(int messageID, int btnIndex)
    {
        switch (messageID)
        {
            case 1001:
                switch ((MESSAGE_CONTROL_BTN)btnIndex) 
                {
                    case MESSAGE_CONTROL_BTN.YES:
                        MyDestroy();
                        break;
                    case MESSAGE_CONTROL_BTN.NO:
						isEnableKey = true;
						GameRes.g_GameRes.EnableKey(true);
                        break;
                    default:
                        break;
                }
                break;
            case 1002:
				// Only OK reloads the problem and reopens the local gate. Any other button reopens
				// only the global key gate.
				if ((MESSAGE_CONTROL_BTN)btnIndex == MESSAGE_CONTROL_BTN.OK)
                {
                    OnNewGame();
					isEnableKey = true;
                }

				GameRes.g_GameRes.EnableKey(true);
				break;
            case 1003:
				if ((MESSAGE_CONTROL_BTN)btnIndex == MESSAGE_CONTROL_BTN.OK) 
                {
                    // OK takes back the move that gave no check, so the attacker can try again
                    // from the previous position.
                    OnMata();
					isEnableKey = true;
                }
				
				GameRes.g_GameRes.EnableKey(true);
				break;
		    case 1004:
		    case 1005:
		    case 1006:
			    // OK reloads the problem and releases any held piece, so a foul or repetition
			    // always restarts from the initial position.
			    if ((MESSAGE_CONTROL_BTN)btnIndex == MESSAGE_CONTROL_BTN.OK) 
			    {
				    OnNewGame();
					GameEngine.ReleaseKoma(true);
					isEnableKey = true;
				}
				
				GameRes.g_GameRes.EnableKey(true);
				break;
		}
	}
}
