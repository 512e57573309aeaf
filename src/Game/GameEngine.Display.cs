/*
 * Draws the game screen's side panels and keeps the move list that the graph and record view read.
 * Pair_SetFace picks the pair partner's avatar, talk line and voice from either a score or an
 * event code. The player panel methods take names, clocks and icons from the top and bottom
 * players, which are found by reference. The cursor methods save and restore one board cursor per
 * side in m_ptCursor. AddMove, UpdateMoveString, DeleteItem and the graph window methods share
 * m_MoveArray, m_nRealCount and the visible range held in m_nSItem and m_nCItem.
 */
using UnityEngine;
using System;

namespace Game
{
public partial class GameEngine
{

	// Pair Mode
	private static void Pair_SetFace(int nScore, bool bException, bool showText, bool playVoice, bool bTumi)
	{
		// With bException false, nScore is an evaluation and picks one of five faces. With it
		// true, nScore is an event code, kept in m_nPairSetFace, that sets the face, the speaker
		// and the talk column itself. Some event paths hide the text box even when showText is
		// true.
		bool showTextTemp = showText;
		string string_resource_name = string.Empty;
		int nFace = -1;
		int nTextCol = 0;
		int nRand = 0;
		int nPairChara = Global.g_userInfo.GetPairChara();
		MM_PAIR_TURN nTurn = MM_GetPairTurn();
		int nCharaID = 0;
		// The speaker follows the pair turn: the human's turn shows character 8, the friend's turn
		// 7, and the two computer turns the chosen pair character and the one after it. A turn
		// matching no case leaves character 0.
		switch (nTurn)
		{
			case MM_PAIR_TURN.ID_PAIR_TURN_HUMAN:
				nCharaID = 7 + 1;
				break;
			case MM_PAIR_TURN.ID_PAIR_TURN_FRIEND:
				nCharaID = 7 + 0;
				break;
			case MM_PAIR_TURN.ID_PAIR_TURN_COMl:
				nCharaID = nPairChara;
				break;
			case MM_PAIR_TURN.ID_PAIR_TURN_COM2:
				nCharaID = nPairChara + 1;
				break;
		}

		// Reset before the branch so that an ordinary score update clears any event code left from
		// the previous call.
		m_nPairSetFace = -1;
		if (bException)
		{
			m_nPairSetFace = nScore;
			// Taken once here for events 5, 6 and 10, which speak as the previous speaker.
			int nCharaIDPRev = Pair_GetPrevCharaIndex();
			switch (nScore)
			{
				case 1:
					// nFace is still -1 at this point, so face 2 is what gets saved; event 10
					// later shows this saved face again.
					if (nFace == -1)
						m_nPairBackScoreFace = 2;
					else m_nPairBackScoreFace = nFace;
					// Event 1 shows face 7 with no text box.
					nFace = 7;
					showTextTemp = false;
					break;
				case 0:
					{
						SHOGI_PLAY_SETTING settingPlayInfo = new SHOGI_PLAY_SETTING();
						MM_GetPlayInfo(ref settingPlayInfo);
						// The speaker depends on nFirstPlayer: 0 gives the human's character 8,
						// any other value gives the pair character.
						bool bHirate = settingPlayInfo.nFirstPlayer == 0;
						nFace = 2;
						nTextCol = 0;
						nCharaID = bHirate ? 7 + 1 : nPairChara;
						break;
					}
				case 2:
					// Events 2, 3, 7 and 8 choose face 5 on a computer turn and face 6 otherwise.
					// All four speak as character 7, each with its own talk column.
					if (nTurn == MM_PAIR_TURN.ID_PAIR_TURN_COMl || nTurn == MM_PAIR_TURN.ID_PAIR_TURN_COM2)
						nFace = 5;
					else nFace = 6;
					nTextCol = 2;
					nCharaID = 7 + 0;
					break;
				case 3:
					if (nTurn == MM_PAIR_TURN.ID_PAIR_TURN_COMl || nTurn == MM_PAIR_TURN.ID_PAIR_TURN_COM2)
						nFace = 5;
					else nFace = 6;
					nTextCol = 1;
					nCharaID = 7 + 0;
					break;
				case 4:
					nFace = 2;
					nTextCol = 3;
					nCharaID = 7 + 0;
					break;
				case 7:
					if (nTurn == MM_PAIR_TURN.ID_PAIR_TURN_COMl || nTurn == MM_PAIR_TURN.ID_PAIR_TURN_COM2)
						nFace = 5;
					else nFace = 6;
					nTextCol = 4;
					// Random.Range with int bounds returns 0 to 99, so the modulo picks one of
					// three talk variants: 0, 1 or 2.
					nRand = (UnityEngine.Random.Range(0, 100) % 3);
					nCharaID = 7 + 0;
					break;
				case 8:
					if (nTurn == MM_PAIR_TURN.ID_PAIR_TURN_COMl || nTurn == MM_PAIR_TURN.ID_PAIR_TURN_COM2)
						nFace = 5;
					else nFace = 6;
					nTextCol = 5;
					nRand = (UnityEngine.Random.Range(0, 100) % 3);
					nCharaID = 7 + 0;
					break;
				case 9:
					// Here the random value picks the face rather than a talk variant.
					nFace = UnityEngine.Random.Range(0, 100) % 3;
					nTextCol = 6;
					nCharaID = 7 + 0;
					break;
				case 5:
					nFace = 0;
					// When the turn was passed to the partner, the partner answers; otherwise the
					// previous speaker does.
					if (m_bPass2Pair)
                    {
						nCharaID = 7 + 0;
					}
					else nCharaID = nCharaIDPRev;
					nTextCol = 12;
					nRand = (UnityEngine.Random.Range(0, 100) % 3);
					break;
				case 6:
					nFace = 0;
					nCharaID = nCharaIDPRev;
					nTextCol = 12;
					nRand = (UnityEngine.Random.Range(0, 100) % 3);
					break;
				case 10:
					// Brings back the face saved by event 1. nTextCol is still 0 here, so the text
					// box stays hidden for this event.
					nFace = m_nPairBackScoreFace;
					nCharaID = nCharaIDPRev;
					if (nTextCol == 0) showTextTemp = false;
					break;
				default:
					// Unknown event codes fall back to the neutral face 2 and column 0, spoken by
					// the current turn's speaker.
					nFace = 2;
					nTextCol = 0;
					break;
			}

		}
		else
		{
			// Score bands: 1000 and above gives face 0, 300 to 999 face 1, -300 to 299 face 2,
			// -1000 to -301 face 3, and anything lower face 4. Each band has its own talk column,
			// so a score of 450 gives face 1 and column 9.
			if (nScore >= 1000) { nFace = 0; nTextCol = 10; }
			else if (nScore >= 300) { nFace = 1; nTextCol = 9; }
			else if (nScore >= -300) { nFace = 2; nTextCol = 11; }
			else if (nScore >= -1000) { nFace = 3; nTextCol = 7; }
			else { nFace = 4; nTextCol = 8; }
			nRand = (UnityEngine.Random.Range(0, 100) % 3);
			// The clamp to ±3000 comes after the face is chosen, so it never changes the band;
			// later code only compares nScore with event codes.
			if (nScore > 3000) nScore = 3000;
			else if (nScore < -3000) nScore = -3000;
		}


		// Characters 0 to 6 each have their own image set, and 7 and 8 share one. The suffix is
		// the face plus 1, so character 2 with face 1 loads COMN_chr03_act2. A character outside 0
		// to 8 leaves the name empty.
		switch (nCharaID)
		{
			case 0:
				string_resource_name = "COMN_chr01_act" + ((nFace + 1));
				break;
			case 1:
				string_resource_name = "COMN_chr02_act" + (nFace + 1);
				break;
			case 2:
				string_resource_name = "COMN_chr03_act" + (nFace + 1);
				break;
			case 3:
				string_resource_name = "COMN_chr04_act" + (nFace + 1);
				break;
			case 4:
				string_resource_name = "COMN_chr05_act" + (nFace + 1);
				break;
			case 5:
				string_resource_name = "COMN_chr06_act" + (nFace + 1);
				break;
			case 6:
				string_resource_name = "COMN_chr07_act" + (nFace + 1);
				break;
			case 7:
			case 8:
				string_resource_name = "COMN_chr08_act" + (nFace + 1);
				break;
		}
		// Loaded from the Resources folder by name on every call; an asset that is missing gives a
		// null texture.
		GameRes.g_GameRes.pairT_chrAvatar.GetComponent<UITexture>().mainTexture = Resources.Load("UI/COMMON/" + string_resource_name) as Texture;


		if (showTextTemp)
		{
			ShowText();
			// Event 5 spoken by the human's character uses talk row 7 instead of 8. Talk returns
			// an empty line when any index is outside the table.
			if (bException && nScore == 5 && Pair_GetPrevCharaIndex() == 8)
				GameRes.g_GameRes.pairT_chrText.GetComponent<UILabel>().text = Talk(g_sz_pair_talk, 7, nTextCol, nRand);
			else
				GameRes.g_GameRes.pairT_chrText.GetComponent<UILabel>().text = Talk(g_sz_pair_talk, nCharaID, nTextCol, nRand);

			// 最善手の読み上げ
			if (nCharaID == 7 || nCharaID == 8)
			{

				// Voice plays only for characters 7 and 8, and only with game voice switched on in
				// the options.
				if (Global.g_optionSetInfo.IsGameVoiceOn())
				{
					// This return also skips the reset of m_bPass2Pair at the end of the method.
					if (nTextCol == 0 || !playVoice)
						return;

					if (!bException)
					{
						// For evaluations the voice plays only when the face band changes.
						// m_nPairPrevScoreFace holds the last band spoken, so a run of moves in
						// the same band stays silent. Event columns 1 to 6 are always spoken by
						// the friend voice.
						if (m_nPairPrevScoreFace != nFace)
						{
							if (nCharaID == 7)
								SoundManager.m_pYomiSound.PlayPairFriend(nTextCol, nRand);
							else if (nCharaID == 8)
								SoundManager.m_pYomiSound.PlayPairPlayer(nTextCol, nRand);
							m_nPairPrevScoreFace = nFace;
						}
					}
					else if (nTextCol > 0 && nTextCol < 7)
						SoundManager.m_pYomiSound.PlayPairFriend(nTextCol, nRand);
					else if (nTextCol == 12 || nTextCol == 13)
					{
						// Event columns 12 and 13 are spoken only while IsShowOuteDjWarn is
						// non-zero and bTumi is false.
						if (Global.g_optionSetInfo.IsShowOuteDjWarn() != 0)
						{
							if (!bTumi)
							{
								if (nCharaID == 7)
									SoundManager.m_pYomiSound.PlayPairFriend(nTextCol, nRand);
								else if (nCharaID == 8)
									SoundManager.m_pYomiSound.PlayPairPlayer(nTextCol, nRand);
							}
						}
					}
				}
			}
		}
		else
		{
			// With the text box hidden, events 1 and 10 leave at once so no voice plays for the
			// hidden line; that return also skips the m_bPass2Pair reset.
			ShowText(false);

			if (nScore == 1 || nScore == 10) // 嘘の表示の場合は　ここでスルー
				return;// 読み取り直後を避けます。

			// 「ナイスー！今の手。！！」発声。
			if (nTextCol == 0)
				if (nCharaID == 8 && playVoice)
					if (Global.g_optionSetInfo.IsGameVoiceOn())
						SoundManager.m_pYomiSound.PlayPairFriend(0, 0);

		}
		// Cleared by every call that reaches the end, so a pass affects one face update only.
		m_bPass2Pair = false;
	}

	/// <summary>
	/// Shows or hides the parent of the mode's text label. In modes other than dojo and pair
	/// nothing changes.
	/// </summary>
	public static void ShowText(bool bVisible = true)
    {
		if(Global.IsDojoMode())
        {
			GameRes.g_GameRes.dojoT_chrText.transform.parent.gameObject.SetActive(bVisible);
		}
		else if(Global.IsPairMode())
        {
			GameRes.g_GameRes.pairT_chrText.transform.parent.gameObject.SetActive(bVisible);
		}
    }

	/// <summary>
	/// Turns an engine score into the bottom player's view. When the bottom player has type 1, the
	/// sign is kept only when nTeaiHatu is non-zero. In every other case the sign flips, so 500
	/// becomes -500.
	/// </summary>
	public static int GetScore_Bottom(int nScore)
	{
		// 先手が自分かどうか
		bool bTop = (GetBottomPlayer().GetInfo().m_nPlayerType == 1);
		if (bTop)
		{
			SHOGI_PLAY_SETTING settingPlayInfo = new SHOGI_PLAY_SETTING();
			MM_GetPlayInfo(ref settingPlayInfo);
			if (settingPlayInfo.nTeaiHatu == 0)
				return -nScore; // 手合割が平手だったら、後手のほうが下に
			else
				return nScore; // 落ちはその逆
		}
		else
			return -nScore; // 通常の局面の場合には、後手のほうが下に
	}

	/// <summary>
	/// When bBack is true, saves the cursor of the side to move into m_ptCursor; it then always
	/// clears the cursor by setting null. ChangeCursorPos puts the saved square back once the turn
	/// has changed.
	/// </summary>
	public static void BackCursorPos(bool bBack = true)
    {
		KomaBoard pt = null;
		// 駒の位置を取っておく
		if(bBack)
        {
			int cTurn = GameExtern.ShogiDXLib.DoSS_GetTurn();
			if (cTurn == GameEngine.SS_UP)
				m_ptCursor[GameEngine.SS_UP] = GetCursorPos();
			else
				m_ptCursor[GameEngine.SS_DOWN] = GetCursorPos();
		}
		SetCursorPos(pt);
	}

	/// <summary>
	/// Restores the cursor saved for whichever side is now to move. A side that has never been
	/// saved keeps what SetStartCursorPos stored.
	/// </summary>
	public static void ChangeCursorPos()
    {
		int cTurn = GameExtern.ShogiDXLib.DoSS_GetTurn();
		if (cTurn == GameEngine.SS_UP)
			SetCursorPos( m_ptCursor[GameEngine.SS_UP]);
		else
			SetCursorPos( m_ptCursor[GameEngine.SS_DOWN]);
	}

	/// <summary>
	/// Sets each side's starting cursor square, swapping them when the board is rotated. It then
	/// places the cursor for the side to move and copies it to m_ptBackBoardPos.
	/// </summary>
	public static void SetStartCursorPos()
    {
		int cTurn = GameExtern.ShogiDXLib.DoSS_GetTurn();

		// SS_UP:0 SS_DOWN:1
		// 先手が上
		m_ptCursor[GameEngine.SS_UP] = KomaBoard.getObject(21, -1);
		m_ptCursor[GameEngine.SS_DOWN] = KomaBoard.getObject(149, -1);

		// 後手が上
		if (GameExtern.ShogiDXLib.DoSS_IsRotated() != 0)
		{
			m_ptCursor[GameEngine.SS_UP] = KomaBoard.getObject(149, -1);
			m_ptCursor[GameEngine.SS_DOWN] = KomaBoard.getObject(21, -1);
		}

		// 現在の手番を取得
		if (cTurn == GameEngine.SS_DOWN)
		{
			SetCursorPos( m_ptCursor[GameEngine.SS_DOWN]);
			m_ptBackBoardPos = m_ptCursor[GameEngine.SS_DOWN];
		}
		else
		{
			SetCursorPos( m_ptCursor[GameEngine.SS_UP]);
			m_ptBackBoardPos = m_ptCursor[GameEngine.SS_UP];
		}
	}

	public static void SetKifuCursorPos(int nKifuNum)
	{
		// Show Kifu Item
		int nLineNum = 1;
		int nUpCount = nKifuNum - nLineNum;
		int nDwCount = nUpCount + 2;
		if (nUpCount < 0)
			nUpCount = 0;
		if (nDwCount > m_sKifuStrings.Count)
			nDwCount = m_sKifuStrings.Count;

		// Records which move number the record view shows; OnController and SetKifuPos call this
		// after each step.
		m_nShowKifuNo = nKifuNum;
	}

	/// <summary>
	/// Names both players from their type and number through MakePlayerName. Call it after both
	/// types are set, because the human case compares the two.
	/// </summary>
	public static void SetPlayerNames()
	{
		int eType;

		eType = m_Player1.GetInfo().m_nPlayerType;
		m_Player1.SetPlayerName(MakePlayerName(eType, m_Player1.GetInfo().m_nPlayerNum));

		eType = m_Player2.GetInfo().m_nPlayerType;
		m_Player2.SetPlayerName(MakePlayerName(eType, m_Player2.GetInfo().m_nPlayerNum));
	}

	/// <summary>
	/// Builds a display name from a player type: 1 computer, 0 human and 2 remote, as the case
	/// labels say. Any other type gives an empty string.
	/// </summary>
	public static string MakePlayerName(int nPlayerType, int nPlayerNum = 0)
	{
		const string SZ_COMP = "CPU ";
		string szPlayerName = string.Empty;

		switch (nPlayerType)
		{
			case 1: // Computer
				// In pair mode the name index is offset by nPlayerNum, so player number 1 takes
				// the name after the chosen pair character.
				if (Global.IsDojoMode())			// 道場モードなら
					szPlayerName = SZ_DOJO_NAMES[Global.g_userInfo.GetDojoChara()];
				else if (Global.IsPairMode())
					szPlayerName = SZ_DOJO_NAMES[Global.g_userInfo.GetPairChara() + nPlayerNum];
				else
					szPlayerName = SZ_COMP + string.Empty + Global.g_playRule.GetCpuLevelText();
				break;
			case 0: // Human
				// The user's own name is shown in a computer game or when the two sides differ in
				// type. Two players of the same type get the fixed player 1 and player 2 labels by
				// number.
				if (Global.IsCpuGame() || m_Player1.GetInfo().m_nPlayerType != m_Player2.GetInfo().m_nPlayerType)	// or its record, replayed
					szPlayerName = GetUserName();
				else if (nPlayerNum == 0)
					szPlayerName = SZ_PLAYER1;
				else
					szPlayerName = SZ_PLAYER2;
				break;
			case 2: // Remote
				if (nPlayerNum == 0)
					szPlayerName = SZ_PLAYER1;
				else
					szPlayerName = SZ_PLAYER2;
				break;
		}

		return szPlayerName;
	}


	/// <summary>
	/// Maps a result code held in a move's nDstKind field to its text. A move with a non-zero nNaru
	/// returns empty, and so does any code not listed.
	/// </summary>
	public static string GetResultMoveText(MOVE pMove)
	{
		string szMessage = string.Empty;
		int nDstOpe = pMove.nDstKind;

		if (pMove.nNaru != 0)
			return szMessage;

		switch (nDstOpe)
		{
			case RESULT_STRING_TUMI:
				szMessage = IDS_TUMI;
				break;
			case RESULT_STRING_BANCHIK_MAKE:
				szMessage = IDS_BANCHIK_MAKE;
				break;
			case RESULT_STRING_SENICHITE:
				szMessage = IDS_SENICHITE;
				break;
			case RESULT_STRING_JISHOGI:
				szMessage = IDS_JISHOGI;
				break;
			case RESULT_STRING_TIMEOUT_MAKE:
				szMessage = IDS_TIMEOUT_MAKE;
				break;
			case RESULT_STRING_TORYO:
				szMessage = IDS_TORYO;
				break;
			case RESULT_STRING_FUZUMI:
				szMessage = IDS_FUZUMI;
				break;
			case RESULT_STRING_ERROR:
				szMessage = IDS_ERROR;
				break;
			case RESULT_STRING_KACHI:
				szMessage = IDS_KACHI;
				break;
			case RESULT_STRING_HIKIWAKE:
				szMessage = IDS_HIKIWAKE;
				break;
			// The J codes give fixed Japanese words and the E codes romanized ones; J_SENI is the
			// exception and uses IDS_SENNITITE.
			case RESULT_STRING_J_TORYO:
				szMessage = "投了";
				break;
			case RESULT_STRING_J_BANCHIK:
				szMessage = "反則負け";
				break;
			case RESULT_STRING_J_TIMEOUT:
				szMessage = "切れ負け";
				break;
			case RESULT_STRING_J_TUMI:
				szMessage = "詰み";
				break;
			case RESULT_STRING_J_WIN:
				szMessage = "勝ち";
				break;
			case RESULT_STRING_J_DRAW:
				szMessage = "引き分け";
				break;
			case RESULT_STRING_J_SENI:
				szMessage = IDS_SENNITITE;
				break;
			case RESULT_STRING_J_JISHOGI:
				szMessage = "持将棋";
				break;
			case RESULT_STRING_J_BREAK:
				szMessage = "中断";
				break;
			case RESULT_STRING_J_LOSE:
				szMessage = "負け";
				break;
			case RESULT_STRING_E_TORYO:
				szMessage = "TORYO";
				break;
			case RESULT_STRING_E_BANCHIK:
				szMessage = "HANSOKUMAKE";
				break;
			case RESULT_STRING_E_TIMEOUT:
				szMessage = "TIMEOUTMAKE";
				break;
			case RESULT_STRING_E_TUMI:
				szMessage = "TSUMI";
				break;
			case RESULT_STRING_E_WIN:
				szMessage = "KACHI";
				break;
			case RESULT_STRING_E_DRAW:
				szMessage = "HIKIWAKE";
				break;
			case RESULT_STRING_E_SENI:
				szMessage = "SENNICHITE";
				break;
			case RESULT_STRING_E_JISHOGI:
				szMessage = "JISHOGI";
				break;
			case RESULT_STRING_E_BREAK:
				szMessage = "CHUDAN";
				break;
			default:
				break;
		}

		return szMessage;
	}

	// Switch to windows
	public static bool SwitchWnd2Settings()
	{
		// m_bSwitching is raised only while the background music stops, and is 0 again when this
		// returns false.
		m_bSwitching = 1;
		SoundManager.m_pYomiSound.StopBGM();

		m_bSwitching = 0;
		return false;
	}

	// Menu
	public static void OnBtnMenu()
	{
		// The menu is refused while a piece is held, while another move is animating, or while
		// auto replay runs.
		if (IsKomaPickked() != 0 || MM_IsOtherMoving() != 0 || m_bAutoPlay != 0)
        {
			return;
        }

		GameEngine.MENU_TYPE menuType = GameEngine.MENU_TYPE.MENU_DEFAULT;
		int nMode = 0;
		int nStatus = GameExtern.ShogiDXLib.DoSS_GetStatus(ref nMode);
		// During play the menu depends on the mode: record input gets the input menu, exhibition,
		// dojo and pair get the extra-play menu, and the rest get the default. In record view,
		// record input reopens input, those three modes get no menu at all, and the rest get the
		// replay menu.
		switch (nStatus)
		{
			case SS_MOVE:	// 対局中
					// Kifu Input
				if (Global.IsKifuInput())
					menuType = GameEngine.MENU_TYPE.MENU_INPUT;
				else if (IsExGameMode() ||	// Exhibision
					Global.IsDojoMode() ||			// Dojo
					Global.IsPairMode())				// Pair
					menuType = GameEngine.MENU_TYPE.MENU_EXPLAY;
				else
					menuType = GameEngine.MENU_TYPE.MENU_DEFAULT;
				break;
			case SS_INPUT:	// 棋譜ウィンドウオープン
					// Kifu Input
				if (Global.IsKifuInput())
					menuType = GameEngine.MENU_TYPE.MENU_REINPUT;
				else
				{
					// Exhibision
					if (IsExGameMode() || Global.IsDojoMode() || Global.IsPairMode())
						return;
					else menuType = GameEngine.MENU_TYPE.MENU_REPLAY;
				}
				break;
		}

		if (nStatus == SS_INPUT && m_bAutoPlay == 1)
        {
			ShogiYomiage.Instance.YomiAgeSoundStop();
			OnController(4, true);
		}

		// Any other engine status keeps MENU_DEFAULT.
		OnMenu(menuType, true);


	}

	/// <summary>
	/// Returns at once unless bMaster is true.
	/// </summary>
	public static void OnMenu(GameEngine.MENU_TYPE menuType, bool bMaster)
	{
		bool bIsBan = IsMustPlayBuza();
		bool bRotated = false;

		if (!bMaster)
			return;

		if (bIsBan && bRotated)
		{
			int nMode = 0;
			if (GameExtern.ShogiDXLib.DoSS_GetStatus(ref nMode) == SS_MOVE)
			{
				PlayEM_Ex(WSD_SE_CHESCLOCK_TIMEUP);
			}
		}
	}

	/// <summary>
	/// The engine's top player info is compared with player 1's by reference, so this relies on
	/// MM_GetTopPlayer returning that same object; anything else counts as player 2.
	/// </summary>
	public static GameEngine.PlayerInfo GetTopPlayer()
	{
		if (ReferenceEquals(MM_GetTopPlayer(), m_Player1.GetInfo()))
			return m_Player1;
		return m_Player2;
	}

	/// <summary>
	/// UP_INFO and DOWN_INFO redraw only one side's clock, for the per-second tick. ALL_BOARD
	/// redraws the title, both player panels and the board.
	/// </summary>
	public static void UpdateBoard(DRAW_TYPE drawType)
    {
		switch(drawType)
        {
			case DRAW_TYPE.UP_INFO:
				UpdatePlayerInfo_MotiJikan(m_pUpPlayer);
				break;
			case DRAW_TYPE.DOWN_INFO:
				UpdatePlayerInfo_MotiJikan(m_pDownPlayer);
				break;
			case DRAW_TYPE.ALL_BOARD:
				UpdateTitleWnd();
				UpdatePlayerInfo();
				DrawMainBoard();
				break;

        }
    }

	/// <summary>
	/// Picks the title banner in order of precedence: pair, dojo, the preview state, then the
	/// engine status. Play is further split into record input and normal play.
	/// </summary>
	public static void UpdateTitleWnd()
	{
		string szTitleBG = string.Empty;
		int nMode = 0;
		int nStatus = GameExtern.ShogiDXLib.DoSS_GetStatus(ref nMode);

		if (Global.IsPairMode())
			szTitleBG = "I1_modeTitleTex_05";
		else if (Global.IsDojoMode())
			szTitleBG = "I1_modeTitleTex_06";
		else if (m_state == GameEngine.GAME_STATE.STATE_PREVIEW)
			szTitleBG = "I1_modeTitleTex_04";
		else if (nStatus == SS_MOVE)
			if(Global.IsKifuInput())
				szTitleBG = "I1_modeTitleTex_03";
			else
				szTitleBG = "I1_modeTitleTex_01";
		else if (nStatus == SS_INPUT)
			szTitleBG = "I1_modeTitleTex_02";
		
		((PlayerInfoRootControl.ME.modeTitleBG.transform.Find("modeTitle_1")).GetComponent<UITexture>()).mainTexture = Resources.Load("UI/I1/" + szTitleBG) as Texture;
	}

	/// <summary>
	/// Does nothing while the player panel is hidden. A null player updates both sides.
	/// </summary>
	public static void UpdatePlayerInfo(GameEngine.PlayerInfo pPlayer = null)
    {
		if (!PlayerInfoRootControl.ME.gameObject.activeSelf)
			return;

		UpdatePlayerInfo_Name(pPlayer);
		UpdatePlayerInfo_MotiJikan(pPlayer);        

	}

	/// <summary>
	/// The running count nCountSec belongs to the side to move. On the top player's turn it is
	/// passed to the top player's time texts, otherwise to the bottom player's, and the other side
	/// gets zero.
	/// </summary>
	public static void UpdatePlayerInfo_MotiJikan(GameEngine.PlayerInfo pPlayer = null)
	{
		string szMochiJikan, szYomi, szKouryoJikan;
		int uiFlag;

		System.TimeSpan tbMochiJikan = System.TimeSpan.Zero;
		System.TimeSpan tbYomi = System.TimeSpan.Zero;

		SHOGI_PLAY_SETTING settingPlayInfo = new SHOGI_PLAY_SETTING();
		MM_GetPlayInfo(ref settingPlayInfo);

		if (MM_GetTurn_TopBottom() == 0)
		{
			tbMochiJikan = new TimeSpan(0, 0, GameRes.g_GameRes.nCountSec);

		}
		else
			tbYomi = new TimeSpan(0, 0, GameRes.g_GameRes.nCountSec);

		PlayerInfo pTop = new PlayerInfo();
		pTop = (GetTopPlayer());

		if (pPlayer == null || pPlayer == pTop)
		{
			szMochiJikan = pTop.GetTimeText(tbMochiJikan);
			szYomi = pTop.GetByoyomiTimeText(tbMochiJikan);
			szKouryoJikan = pTop.GetKoryoTimeText(tbMochiJikan);

			// An m_cMainTime of -2 shows the main time with dashes for byoyomi and 考慮. A value of
			// -1 leaves this side's texts untouched, and any other value shows all three.
			uiFlag = pTop.GetInfo().m_cMainTime;
			switch (uiFlag)
			{//残し時間を算出
				case -2:
					PlayerInfoRootControl.ME.SetPlayer1Time(szMochiJikan);
					PlayerInfoRootControl.ME.SetPlayer1Yomi("-");
					PlayerInfoRootControl.ME.SetPlayer1Kouryo("--");
					break;
				case -1:

					break;
				default:
					PlayerInfoRootControl.ME.SetPlayer1Time(szMochiJikan);
					PlayerInfoRootControl.ME.SetPlayer1Yomi(szYomi);
					PlayerInfoRootControl.ME.SetPlayer1Kouryo(szKouryoJikan);
					break;
			}
		}

		// The same steps for the bottom panel, using the count held in tbYomi.
		PlayerInfo pBottom = GetBottomPlayer();
		if (pPlayer == null || pPlayer == pBottom)
		{
			szMochiJikan = (pBottom.GetTimeText(tbYomi));
			szYomi = (pBottom.GetByoyomiTimeText(tbYomi));
			szKouryoJikan = (pBottom.GetKoryoTimeText(tbYomi));

			uiFlag = pBottom.GetInfo().m_cMainTime;
			switch (uiFlag)
			{//残し時間を算出
				case -2:
					PlayerInfoRootControl.ME.SetPlayer2Time(szMochiJikan);
					PlayerInfoRootControl.ME.SetPlayer2Yomi("-");
					PlayerInfoRootControl.ME.SetPlayer2Kouryo("--");
					break;

				case -1:
					break;

				default:
					PlayerInfoRootControl.ME.SetPlayer2Time(szMochiJikan);
					PlayerInfoRootControl.ME.SetPlayer2Yomi(szYomi);
					PlayerInfoRootControl.ME.SetPlayer2Kouryo(szKouryoJikan);
					break;
			}
		}
	}

	/// <summary>
	/// Chooses each side's icon from GetSenGoTe; when that returns -1, the player number (0 or 1)
	/// is used instead. Values outside 0 to 3 leave the icon as it was.
	/// </summary>
	public static void UpdatePlayerIcon()
	{
		int nSenteGote;

		SHOGI_PLAY_SETTING settingPlayInfo = new SHOGI_PLAY_SETTING();
		MM_GetPlayInfo(ref settingPlayInfo);

		PlayerInfo player = GetTopPlayer();
		nSenteGote = player.GetSenGoTe(settingPlayInfo.nTeaiHatu == SS_TEAIHATU_HIRATE);
		// Play Mode
		if (nSenteGote == -1)
		{
			nSenteGote = player.GetInfo().m_nPlayerNum;
		}
		switch (nSenteGote)
		{

			case 0:
				PlayerInfoRootControl.ME.SetPlayer1Icon("I1_playerInfoIcon_1_1");

				break;
			case 1:
				PlayerInfoRootControl.ME.SetPlayer1Icon("I1_playerInfoIcon_1_2");
				break;
			case 2:
				PlayerInfoRootControl.ME.SetPlayer1Icon("I1_playerInfoIcon_2_1");
				break;
			case 3:
				PlayerInfoRootControl.ME.SetPlayer1Icon("I1_playerInfoIcon_2_2");
				break;
		}

		player = GetBottomPlayer();
		nSenteGote = player.GetSenGoTe(settingPlayInfo.nTeaiHatu == GameEngine.SS_TEAIHATU_HIRATE);
		// Play Mode
		if (nSenteGote == -1)
		{
			nSenteGote = player.GetInfo().m_nPlayerNum;
		}
		switch (nSenteGote)
		{

			case 0:
				PlayerInfoRootControl.ME.SetPlayer2Icon("I1_playerInfoIcon_1_1");

				break;
			case 1:
				PlayerInfoRootControl.ME.SetPlayer2Icon("I1_playerInfoIcon_1_2");
				break;
			case 2:
				PlayerInfoRootControl.ME.SetPlayer2Icon("I1_playerInfoIcon_2_1");
				break;
			case 3:
				PlayerInfoRootControl.ME.SetPlayer2Icon("I1_playerInfoIcon_2_2");
				break;
		}
	}

	/// <summary>
	/// Sets the background, name and icon for one or both panels; a null pPlayer updates both.
	/// Player number 0 gets background 2 and player number 1 gets background 1.
	/// </summary>
	public static void UpdatePlayerInfo_Name(GameEngine.PlayerInfo pPlayer = null)
	{
		// 先後を調整
		SHOGI_PLAY_SETTING settingPlayInfo = new SHOGI_PLAY_SETTING();
		MM_GetPlayInfo(ref settingPlayInfo);


		PlayerInfo player = GetTopPlayer();
		if (pPlayer == null || pPlayer == player)
		{
			if (player.GetInfo().m_nPlayerNum == 0)
				PlayerInfoRootControl.ME.SetPlayer1Back("I1_playerInfoBg_2");
			else
				PlayerInfoRootControl.ME.SetPlayer1Back("I1_playerInfoBg_1");

			// In a computer game the stored name is shown, except in pair mode, where the name
			// label is left unchanged. Other games build the name from type and number.
			if (Global.IsCpuGame())
			{
				if (!Global.IsPairMode())
				{
					PlayerInfoRootControl.ME.SetPlayer1Name(player.GetPlayerName());
				}
			}
			else
			{
				PlayerInfoRootControl.ME.SetPlayer1Name(MakePlayerName(player.GetInfo().m_nPlayerType, player.GetInfo().m_nPlayerNum));
			}

			// The same icon rule as UpdatePlayerIcon.
			int nSenteGote = player.GetSenGoTe(settingPlayInfo.nTeaiHatu == GameEngine.SS_TEAIHATU_HIRATE);
			// Play Mode
			if (nSenteGote == -1)
			{
				nSenteGote = player.GetInfo().m_nPlayerNum;
			}
			switch (nSenteGote)
			{
				case 0:
					PlayerInfoRootControl.ME.SetPlayer1Icon("I1_playerInfoIcon_1_1");

					break;
				case 1:
					PlayerInfoRootControl.ME.SetPlayer1Icon("I1_playerInfoIcon_1_2");
					break;
				case 2:
					PlayerInfoRootControl.ME.SetPlayer1Icon("I1_playerInfoIcon_2_1");
					break;
				case 3:
					PlayerInfoRootControl.ME.SetPlayer1Icon("I1_playerInfoIcon_2_2");
					break;
			}
		}

		player = GetBottomPlayer();
		if (pPlayer == null || pPlayer == player)
		{
			if (player.GetInfo().m_nPlayerNum == 0)
				PlayerInfoRootControl.ME.SetPlayer2Back("I1_playerInfoBg_2");
			else
				PlayerInfoRootControl.ME.SetPlayer2Back("I1_playerInfoBg_1");

			if (Global.IsCpuGame())
			{
				if (!Global.IsPairMode())
				{
					PlayerInfoRootControl.ME.SetPlayer2Name(player.GetPlayerName());
				}
			}
			else
			{
				PlayerInfoRootControl.ME.SetPlayer2Name(MakePlayerName(player.GetInfo().m_nPlayerType, player.GetInfo().m_nPlayerNum));
			}

			int nSenteGote = player.GetSenGoTe(settingPlayInfo.nTeaiHatu == GameEngine.SS_TEAIHATU_HIRATE);
			// Play Mode
			if (nSenteGote == -1)
			{
				nSenteGote = player.GetInfo().m_nPlayerNum;
			}
			switch (nSenteGote)
			{
				case 0:
					PlayerInfoRootControl.ME.SetPlayer2Icon("I1_playerInfoIcon_1_1");

					break;
				case 1:
					PlayerInfoRootControl.ME.SetPlayer2Icon("I1_playerInfoIcon_1_2");
					break;
				case 2:
					PlayerInfoRootControl.ME.SetPlayer2Icon("I1_playerInfoIcon_2_1");
					break;
				case 3:
					PlayerInfoRootControl.ME.SetPlayer2Icon("I1_playerInfoIcon_2_2");
					break;
			}
		}

		// The icons are made visible only after both sides are set.
		PlayerInfoRootControl.ME.ShowPlayerIcon(true);
	}

	/* Graph */
	public static bool UpdateMoveString(int nIndex, string szProp, int nProp, string szBranch, string szValue, int nValue)
	{
		// Overwrites the evaluation fields of an existing item at nIndex, then scrolls the list
		// window to it. Any index up to m_nRealCount is accepted, which includes one past the last
		// item.
		if (m_nRealCount < nIndex) return false;
		m_MoveArray[nIndex].szProp = szProp;
		m_MoveArray[nIndex].szBranch = szBranch;
		m_MoveArray[nIndex].szValue = szValue;
		m_MoveArray[nIndex].nValue = nValue;
		m_MoveArray[nIndex].nProperty = nProp;

		m_nCurSetPos = nIndex;
		// The window starts at 0 while the cursor is before nHalfCount. After that the start
		// follows the cursor so that the cursor sits at nHalfCount - 1 within the window. With
		// m_nViewCount 10, at least 9 items and cursor 20, m_nSItem becomes 12 and m_nCItem
		// becomes 8.
		int nHalfCount = m_nViewCount - 1;
		if (m_nRealCount < nHalfCount)
		{
			m_nSItem = 0;
		}
		else
		{
			if (m_nCurSetPos < nHalfCount) m_nSItem = 0;
			else m_nSItem = m_nCurSetPos - (nHalfCount - 1);
		}
		m_nCItem = m_nCurSetPos - m_nSItem;

		// Showing the graph reads the current position from the engine and recomputes the same
		// window, replacing the cursor set just above.
		SetGraphVisible(true);

		return true;
	}

	/// <summary>
	/// m_bVisiblingFlag marks a change of state: it is raised when the value changes in either
	/// direction and cleared when it stays the same. A request to hide leaves m_bVisible true, with
	/// only the raised flag recording the change.
	/// </summary>
	public static void SetGraphVisible(bool bVisible)
	{
		bool bOld = m_bVisible;
		m_bVisible = bVisible;
		if (m_bVisible)
		{
			SetHirateTexture();
			m_nCurSetPos = GameExtern.ShogiDXLib.DoSS_GetCurrentPos(0);
			int nHalfCount = m_nViewCount - 1;
			if (m_nRealCount < nHalfCount)
			{
				m_nSItem = 0;
			}
			else
			{
				if (m_nCurSetPos < nHalfCount) m_nSItem = 0;
				else m_nSItem = m_nCurSetPos - (nHalfCount - 1);
			}

			m_nCItem = m_nCurSetPos - m_nSItem;
		}
		if (bOld != m_bVisible)
		{
			if (m_bVisible)
			{
				m_bVisiblingFlag = true;
			}
			else
			{
				m_bVisible = true;
				m_bVisiblingFlag = true;
			}
		}
		else
		{
			m_bVisible = bVisible;
			m_bVisiblingFlag = false;
		}
	}

	/// <summary>
	/// Moves the list window to nIndex without touching the item, using the same window rule and
	/// bounds as UpdateMoveString.
	/// </summary>
	public static bool UpdateKifuPos(int nIndex)
	{
		if (m_nRealCount < nIndex) return false;

		m_nCurSetPos = nIndex;
		int nHalfCount = m_nViewCount - 1;
		if (m_nRealCount < nHalfCount)
		{
			m_nSItem = 0;
		}
		else
		{
			if (m_nCurSetPos < nHalfCount) m_nSItem = 0;
			else m_nSItem = m_nCurSetPos - (nHalfCount - 1);
		}
		m_nCItem = m_nCurSetPos - m_nSItem;

		return true;
	}

	/// <summary>
	/// Tells whether the item after nIndex has a branch text. NUL characters are removed first, so
	/// a text made only of NULs counts as none. nIndex + 1 must be inside m_MoveArray.
	/// </summary>
	public static bool IsAreadyHaveBranch(int nIndex)
	{
		if (m_MoveArray[nIndex + 1].szBranch == null) return false;

		string szBranch = m_MoveArray[nIndex + 1].szBranch.Replace("\0", string.Empty);

		if (szBranch != string.Empty && szBranch.Length>0)
		{
			return true;
		}

		return false;
	}

	public static void SetHirateTexture()
	{
		GameEngine.PLAY_SETTING settingPlayInfo = new GameEngine.PLAY_SETTING();
		GameExtern.ShogiDXLib.DoSS_GetPlayInfo(settingPlayInfo);
	}

	/// <summary>
	/// Starts the analysis button's progress animation; KaisekiEndStatus stops it.
	/// </summary>
	public static void KaisekiStartStatus()
    {
		AnalyticsButton.Instance.StartProgressAnimation();
    }

	public static void KaisekiEndStatus()
	{
		AnalyticsButton.Instance.ActivateButtons();
		AnalyticsButton.Instance.StopProgressAnimation();
		AnalyticsButton.Instance.isAnalysing = false;

		// Stops the engine's thinking, then scrolls the analysis graph so the current position is
		// visible. Positions below 10 show from the start with the mark on the position itself.
		// Later positions start eight moves before it, with the mark fixed at row 8, so position
		// 15 starts the graph at 7.
		GameExtern.ShogiDXLib.DoSS_StopThink(0, 1);
		int VisibleLength = 10, nMode = 0;
		int nStatus = GameExtern.ShogiDXLib.DoSS_GetStatus(ref nMode);
		int nCurPos = GameExtern.ShogiDXLib.DoSS_GetCurrentPos(0);
		if (nCurPos < VisibleLength) AnalysisGraph.Instance.indexPos = 0;
		else AnalysisGraph.Instance.indexPos = nCurPos - (VisibleLength - 2);
		GameRes.g_GameRes.UpdateAnalysisKifuInfo(AnalysisGraph.Instance.indexPos);
		AnalysisGraph.Instance.DrawSelectedVerticalLine(nCurPos);
		//select item
		AnalysisGraph.Instance.DrawSelectedHorizontalLine((nCurPos < VisibleLength) ?
							nCurPos : 8);
	}

	/// <summary>
	/// Posts WM_NONE, which replaces any message still waiting to be pumped.
	/// </summary>
	public static void KillEngineThread()
	{
		GameEngine.PostMessage(EngineUserMessage.WM_NONE, 0, 0);
	}

	public static bool AddMove(string szNo, string szWho, string szMoves, string szProp, int nProp, string szBranch, string szValue, int nValue, byte byType, int nNotGraph = 0)
	{
		// WorkBuffer
		GameEngine.MOVE_ITEM moveWorkBuffer = new GameEngine.MOVE_ITEM();
		moveWorkBuffer.szNo = szNo;
		moveWorkBuffer.szWho = szWho;
		moveWorkBuffer.szMoves = szMoves;
		moveWorkBuffer.szProp = szProp;
		moveWorkBuffer.szBranch = szBranch;
		moveWorkBuffer.szValue = szValue;
		moveWorkBuffer.nValue = nValue;
		moveWorkBuffer.nProperty = nProp;
		moveWorkBuffer.nNotGraph = nNotGraph;

		// With nNotGraph set, items whose nProp is below 4 lose their evaluation texts, so the
		// graph has nothing to draw for them.
		if (nNotGraph != 0 && nProp < 4)   // [ VerUp-04/07/07 ] グラフを表示するか否か
		{
			moveWorkBuffer.szProp = string.Empty;
			moveWorkBuffer.szValue = string.Empty;
		}

		// Refuses once m_nRealCount has reached MAX_SAVE_KIFU_SIZE - 1, so the list holds at most
		// MAX_SAVE_KIFU_SIZE - 1 items. A full list returns false and stores nothing.
		if (m_nRealCount + 1 >= GameEngine.MAX_SAVE_KIFU_SIZE) return false;

		m_MoveArray[m_nRealCount].szNo = moveWorkBuffer.szNo;
		m_MoveArray[m_nRealCount].szWho = moveWorkBuffer.szWho;
		m_MoveArray[m_nRealCount].szMoves = moveWorkBuffer.szMoves;
		m_MoveArray[m_nRealCount].szProp = moveWorkBuffer.szProp;
		m_MoveArray[m_nRealCount].szBranch = moveWorkBuffer.szBranch;
		m_MoveArray[m_nRealCount].szValue = moveWorkBuffer.szValue;
		m_MoveArray[m_nRealCount].nValue = moveWorkBuffer.nValue;
		m_MoveArray[m_nRealCount].nProperty = moveWorkBuffer.nProperty;
		m_MoveArray[m_nRealCount].nNotGraph = moveWorkBuffer.nNotGraph;

		m_nRealCount++;
		// m_nRealCount_Save follows every change of the count.
		m_nRealCount_Save = m_nRealCount;

		return true;
	}

	/// <summary>
	/// Keeps the items up to nLastPos: -1 or below empties the list, and 5 keeps six items. Only
	/// the count changes; entries past it stay in the array until they are overwritten.
	/// </summary>
	public static void DeleteItem(int nLastPos)
	{
		if (nLastPos < 0) m_nRealCount = 0;
		else m_nRealCount = nLastPos + 1;
		m_nRealCount_Save = m_nRealCount;
	}

	public static void LoadMoveString()
	{
		// Passed by reference, so GetMoveItemPtr can replace the array itself.
		GetMoveItemPtr(ref m_MoveArray);
	}

	public static void SetKaisekiState(bool bFlag)
	{
		// Stored as 1 or 0. OnThreadFunc and ComEngineMySelf_Thread read it to run and report the
		// analysis.
		m_bKifuKaiseki = bFlag ? 1 : 0;
	}
};

}
