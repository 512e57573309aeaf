/*
 * Drives a game from setup to its end. OnNewGame or OnShowWindow prepares the engine through
 * Setting2Engine and StartNewGame1. PostRunGameRestart then starts the clock coroutine and posts
 * WM_CHANGE_TURN. Each turn either waits for the human or starts a thread that asks the engine to
 * think. Threads and UI code communicate only through PostMessage, which leaves one message with
 * its wParam and lParam for the main thread to pump; the engine's move and hint answers are
 * dropped if m_eEngineUserMsg is no longer WM_STARTTHINK. Moves arrive through OnRecvMove or
 * ProcHumanMove, which either end the game or pass the turn, while the clock, record stepping,
 * hints and analysis use the same engine calls.
 */
using System;
using System.Collections;
using System.Threading;
using UnityEngine;
using GameExtern;

namespace Game
{
    // The game-flow driver: starting a game from the settings, the turns, the end, the clock, the
    // control buttons' actions and the record's save and load.
    public partial class GameEngine
    {
        // A MOVE as 11 ints, in the order of MovesToArrays
        public static MOVE ArrayToMove(int[] arr, int nIndex)
        {
            // Each move takes 11 consecutive ints, so move 2 is read from arr[22] to arr[32]. arr
            // must hold (nIndex + 1) * 11 values, and byType is narrowed to a byte.
            int i = nIndex * 11;
            MOVE move = new MOVE();
            move.nSrcPos = arr[i];
            move.nDstPos = arr[i + 1];
            move.nNaru = arr[i + 2];
            move.nSrcKind = arr[i + 3];
            move.nDstKind = arr[i + 4];
            move.nTime = arr[i + 5];
            move.nProperty = arr[i + 6];
            move.nFrequency = arr[i + 7];
            move.nRating = arr[i + 8];
            move.nMode = arr[i + 9];
            move.byType = (byte)arr[i + 10];
            return move;
        }

        public static int[] MoveToArray(MOVE move)
        {
            // The inverse of ArrayToMove, in the same field order.
            return new int[] { move.nSrcPos, move.nDstPos, move.nNaru, move.nSrcKind, move.nDstKind, move.nTime,
                move.nProperty, move.nFrequency, move.nRating, move.nMode, move.byType };
        }

        // Hands the message to GameRes.FixedUpdate, which pumps m_eEngineUserMsg on the main thread
        public static void PostMessage(EngineUserMessage msg, int wParam, int lParam)
        {
            // The parameters are written before the message, so code that sees the new message
            // also finds its parameters. Only one message is held: a second post before the pump
            // runs replaces the first.
            GameRes.g_GameRes.wParam = wParam;
            GameRes.g_GameRes.lParam = lParam;
            m_eEngineUserMsg = msg;
        }

        public static void SS_SetStatus(int nStatus, int nPlayMode, int nFlag)
        {
            ShogiDXLib.DoSS_SetStatus(nStatus, nPlayMode, nFlag);
        }

        public static int MoveReplay_Rel(int nDelta)
        {
            // Steps the engine's replay by nDelta moves and redraws; the result is the engine's
            // new position.
            int nPos = ShogiDXLib.DoSS_Replay_Rel(nDelta);
            DrawMainBoard();
            return nPos;
        }

        public static PlayerInfo GetBottomPlayer()
        {
            // Found by reference, in the same way as GetTopPlayer.
            if (ReferenceEquals(MM_GetBottomPlayer(), m_Player1.GetInfo()))
                return m_Player1;
            return m_Player2;
        }

        // Board square of a move's ends, in squares (column, row)
        public static Vector3 GetMoveStartPoint(MOVE move)
        {
            // The low four bits of a position give the column and the next four bits the row, so
            // 0x37 becomes (7, 3).
            return new Vector3(move.nSrcPos & 0xf, (move.nSrcPos >> 4) & 0xf, 0);
        }

        public static Vector3 GetMoveEndPoint(MOVE move)
        {
            return new Vector3(move.nDstPos & 0xf, (move.nDstPos >> 4) & 0xf, 0);
        }

        // A line of the talk tables, or none where an index falls outside them
        private static string Talk(string[,,] table, int nChara, int nLine, int nVariant)
        {
            // Any index at or past its dimension of the table gives an empty string instead of an
            // exception.
            if (nChara >= table.GetLength(0) || nLine >= table.GetLength(1) || nVariant >= table.GetLength(2))
                return string.Empty;
            return table[nChara, nLine, nVariant];
        }

        // The exhibition game: computer against computer (see GetGameMode)
        public static bool IsExGameMode()
        {
            // Compared with both CPU flags combined, so a plain computer game does not count.
            return GetGameMode() == (int)(Global.GAME_MODE.GAME_MODE_CPU | Global.GAME_MODE.GAME_MODE_CPU_DOUBLE_MODE);
        }

        // The 3-choice mode counts as used once m_bNo3Mode is cleared
        public static bool IsSel3Mode()
        {
            return m_bNo3Mode == DISABLE;
        }

        // The clock's time-up buzzer is sounding
        public static bool IsMustPlayBuza()
        {
            return m_nSeExIdx == WSD_SE_CHESCLOCK_TIMEUP;
        }

        #region window
        public static void OnInitWindow()
        {
            // Clears the pending message and all input state before the board is reset, so nothing
            // posted by an earlier game is pumped into the new window.
            m_eEngineUserMsg = EngineUserMessage.WM_NONE;
            blockTouch = false;
            m_bPick = 0;
            m_bFirstClick = 0;
            m_bNaruDlgEnabled = false;
            m_bKifuReplayMode = DISABLE;
            m_bKifuKaiSekiStart = false;
            m_thinkType = THINK_TYPE.THINK_NONE;
            GameRes.g_GameRes.messageAnswer = -1;
            GameRes.g_GameRes.SetGameWndId(GameRes.GAME_WND_ID.GAME_WND_NONE);
            GameRes.g_GameRes.menu_Root.SetActive(false);
            GameRes.g_GameRes.dMenu_Root.SetActive(false);
            GameRes.g_GameRes.pMenu_Root.SetActive(false);
            GameRes.g_GameRes.pMenuWin_Root.SetActive(false);
            GameRes.g_GameRes.analysis_Root.SetActive(false);
            boardRoot = GameRes.g_GameRes.boardObj;
            ResetMainBoard();
            UpdateBackground();
            UpdateBoardOption();
        }

        public static void OnShowWindow(bool bShow)
        {
            // Hiding stops the thinking and turns the board objects off, leaving the game itself
            // in place.
            if (!bShow)
            {
                DeactiveGameBoard();
                return;
            }
            ShowGameBoard();
            // a record loaded to continue is stepped on the SELECT row, and played on from the move chosen there (OnRestart)
            bool bSelect = Global.IsContinueGame() && Global.IsGeneralMode();
            if (Global.g_userInfo.GetGameMode() == Global.GAME_MODE.MODE_KIFU_REPLAY || bSelect)
            {
                LoadStopData();
                m_bKifuReplayMode = ENABLE;
                SS_SetStatus(SS_INPUT, PM_NORMAL, 0);
                SetRotateBoard(null);
                ShowKifuToList();
                // A replay starts from the first move; a continued game opens at the position the
                // engine already holds.
                SetKifuPos(bSelect ? ShogiDXLib.DoSS_GetCurrentPos(0) : 0);
                ControlButton_Root.Instance.ShowSelctedButtonRoot(bSelect ? ControlButton_Root.BUTTON_ROOT.SELECT : ControlButton_Root.BUTTON_ROOT.REPLAY);
                ControlButton_Root.Instance.ActivateButtons();
                PlayBGM_ByState(true);
            }
            else if (Global.IsContinueGame())
            {
                LoadStopData();
                SetPlayerNames();
                SetRotateBoard(null);
                // A continued game goes straight back into play with the stored record. Its clock
                // and first turn start after the start message, or at once during record input.
                SS_SetStatus(SS_MOVE, PM_NORMAL, 1);
                SetGameState();
                ShowKifuToList();
                SetStartCursorPos();
                UpdateBoard(DRAW_TYPE.ALL_BOARD);
                if (!ShowStartAnim())
                    PostRunGameRestart();
            }
            else
            {
                OnNewGame();
            }
            // Raised on every path that shows the window, including a new game still waiting for
            // the piece toss.
            m_bFirstInited = ENABLE;
        }

        // The record held in m_stopData (a loaded file or a paused game) into the engine and the players
        private static void LoadStopData()
        {
            // The record goes in before Save_SS_Interface. Fresh player infos then replace those
            // of the last game, with player 2 numbered 1, before MM_CalcMMSetting works from them.
            m_pKifuData = m_stopData.m_kifuData;
            m_furikomaResult = m_stopData.m_furikomaResult;
            Save_SS_Interface();
            MM_SetPlayerInfos(new SHOGI_PLAYER_INFO(), new SHOGI_PLAYER_INFO());
            m_mPlayer2.m_nPlayerNum = 1;
            MM_CalcMMSetting(0, 1);
        }

        public static void ShowGameBoard()
        {
            GameRes res = GameRes.g_GameRes;
            res.boardBG.SetActive(true);
            res.board_Root.SetActive(true);
            res.playerInfo_Root.SetActive(true);
            res.cpuStatus_Root.SetActive(true);
            res.controlButton_Root.SetActive(true);
            res.gameMes_Root.SetActive(true);
            res.GetComponent<UIPanel>().alpha = 1;
            res.EnableKey(true);
        }

        public static void DeactiveGameBoard()
        {
            // Thinking is stopped and the pending message cleared before the objects are hidden,
            // so a late engine answer is not pumped into a hidden board.
            ShogiDXLib.DoSS_StopThink(0, 1);
            m_eEngineUserMsg = EngineUserMessage.WM_NONE;
            ThinkAnimation(0, 0);
            GameRes res = GameRes.g_GameRes;
            res.boardBG.SetActive(false);
            res.board_Root.SetActive(false);
            res.playerInfo_Root.SetActive(false);
            res.cpuStatus_Root.SetActive(false);
            res.gameMes_Root.SetActive(false);
            res.tr_Root.SetActive(false);
            res.cr_Root.SetActive(false);
            res.event_Root.SetActive(false);
            res.SetGameWndId(GameRes.GAME_WND_ID.GAME_WND_NONE);
        }

        public static void UpdateBackground()
        {
            m_nBgType = Global.g_optionSetInfo.nBgType;
            m_nBgmType = Global.g_optionSetInfo.nBGM;
            // When no background image set is assigned, only the settings are copied.
            if (GameRes.g_GameRes.boardBGImages != null)
                GameRes.g_GameRes.boardBGImages.SetTexture(GameRes.g_GameRes.boardBG.GetComponent<UITexture>(), m_nBgType);
        }

        public static void UpdateBoardOption()
        {
            Global.StOptionSetInfo opt = Global.g_optionSetInfo;
            // The options are stored as 1 or 0 flags, then the board images are reloaded so a
            // changed piece type shows.
            m_boardOption.bShowSujiDan = opt.IsShowSujiDan() ? 1 : 0;
            m_boardOption.bKomaAnim = opt.IsKomaAnim() ? 1 : 0;
            m_boardOption.bShowLastMoveMark = opt.IsShowLastMove() ? 1 : 0;
            m_boardOption.bShowMovablePos = opt.IsShowMoveables() ? 1 : 0;
            m_boardOption.bShowKiki = opt.IsShowKiki() ? 1 : 0;
            m_boardOption.nKomaType = opt.nKomaType;
            GameRes.g_GameRes.LoadImg_Board();
        }

        // The start message; its end (OnAnimEnd 10) starts the clock and the first turn
        public static bool ShowStartAnim()
        {
            // Record input has no start message, so the caller starts play at once.
            if (Global.IsKifuInput())
                return false;
            GameRes.g_GameRes.ShowGameMesStart();
            return true;
        }

        public static void OnAnimEnd(int nAnimID)
        {
            // 10 is the start message and 12 the end message; other ids do nothing here.
            if (nAnimID == 10)
                PostRunGameRestart();
            else if (nAnimID == 12)
                PostGameEnd();
        }

        public static void PlayWinLoseJingle(int nJingle)
        {
            SoundManager.m_pYomiSound.PlaySE(nJingle);
        }
        #endregion

        #region game start and settings
        // The rules of Global.g_playRule to the players and the engine; 1 sets up a new board
        public static void Setting2Engine(int nNewGame)
        {
            ShogiDXLib.DoSS_SetEngineType(SS_ENGINE_NORM);    // a game after a tsume problem plays with the normal engine
            Global.StRuleSetInfo rule = Global.g_playRule;
            SHOGI_PLAY_SETTING s = new SHOGI_PLAY_SETTING();
            // The first player comes from the rule, given m_setInfo's previous first player. The
            // handicap index picks one of eight engine codes, so GetTeaihatsu must return 0 to 7.
            s.nFirstPlayer = rule.GetFirstPlayer(m_setInfo.nFirstPlayer == 1 ? 1 : 0);
            s.nTeaiHatu = new[] { SS_TEAIHATU_HIRATE, SS_TEAIHATU_KYOU, SS_TEAIHATU_MIGIKYOU, SS_TEAIHATU_KAKU, SS_TEAIHATU_HISYA,
                SS_TEAIHATU_HISYAKYOU, SS_TEAIHATU_KAKUHISYA, SS_TEAIHATU_KAKUHISYAKYOU }[rule.GetTeaihatsu()];    // the list of RuleConfig.ruleSetContent_3
            s.nPlayToEnd = SS_PLAY_TO_END;
            s.nUseJoseki = Global.g_optionSetInfo.IsUseJoseki() ? SS_USE_JOSEKI : SS_NO_JOSEKI;
            s.nPatternUse = SS_NO_PATTERN;
            s.nViewJongJok = Global.g_optionSetInfo.IsShowJoseki() ? 1 : 0;
            s.nViewKiki = Global.g_optionSetInfo.IsShowKiki() ? 1 : 0;
            s.nRandomize = Global.g_optionSetInfo.IsUseRandom() ? SS_USE_RAND : SS_NO_RAND;
            SHOGI_PLAYER_INFO[] p = { new SHOGI_PLAYER_INFO(), new SHOGI_PLAYER_INFO() };
            for (int i = 0; i < 2; i++)
            {
                p[i].m_nPlayerNum = i;
                p[i].m_cMainTime = rule.GetHaveTime(i);
                p[i].m_cByoyomi = rule.GetBoyomi(i);
                // Each 考慮 unit adds 60 seconds. m_cKouryoCount and m_nRemainKouryoCount start
                // equal, and the clock takes units from the second.
                p[i].m_cKouryoTime = 60;
                p[i].m_cKouryoCount = p[i].m_nRemainKouryoCount = rule.GetKouryoCount(i);
                p[i].m_cTimeSet = -1;
            }
            // With rule value 2, the piece toss, the computed first player is stored as the toss
            // result; otherwise MM_FURIKOMA is stored.
            m_furikomaResult = rule.nFirstPlayer == 2 ? (MM_SENTE)s.nFirstPlayer : MM_SENTE.MM_FURIKOMA;
            MM_SetPlayerInfos(p[0], p[1]);
            // m_setInfo must hold the new settings before DecideOtherPlayers, which passes
            // m_setInfo to the engine with nNewGame 0; the last call passes them again with the
            // caller's nNewGame.
            m_setInfo = s;
            DecideOtherPlayers();
            MM_SetPlayInfo(s, nNewGame, string.Empty, string.Empty);
        }

        // No opening book: the joseki display starts empty
        public static void Setting2Engine_Jongjok(bool bReset)
        {
            // A reset forgets the joseki random choice; either way the display is switched on and
            // its moves are cleared.
            if (bReset)
                m_nJosekiRandID = -1;
            m_bShowJongjok = ENABLE;
            InitDrawJongjokMoves();
        }

        public static void OnNewGame()
        {
            // Everything that could act on the old game is stopped first: the replay, the clock,
            // the engine's thinking and any posted message.
            KillTimer(TimeReplay.All);
            ResetTimeCount();
            ShogiDXLib.DoSS_StopThink(0, 1);
            m_eEngineUserMsg = EngineUserMessage.WM_NONE;
            InitDrawJongjokMoves();
            InitDrawHintMoves();
            InitBestWorstMoves();
            m_nThinkRet = 0;
            m_bShowJongjok = ENABLE;
            m_bNoHint = ENABLE;
            m_bNoMata = ENABLE;
            m_bNo3Mode = ENABLE;
            m_bHintUse = 0;
            m_nJosekiRandID = -1;
            m_bKifuReplayMode = DISABLE;
            m_bShowGameMessage = FALSE;
            m_bDontShowMes = FALSE;
            m_state = 0;
            SS_SetStatus(SS_IDLE, PM_NORMAL, 0);
            // The piece toss is used only for an even game outside record input; in that case this
            // call ends with the toss message on screen.
            if (Global.g_playRule.nFirstPlayer == 2 && Global.g_playRule.GetTeaihatsu() == 0 && !Global.IsKifuInput())
            {
                // the piece toss decides the first player, then calls Setting2Engine(1) and StartNewGame1
                GameRes.g_GameRes.ShowFuriKomaMesStart();
                return;
            }
            Setting2Engine(1);
            StartNewGame1();
        }

        public static void StartNewGame1()
        {
            // Runs after Setting2Engine. DeleteKifuList(-1) empties the record list.
            // SetStartCursorPos sets both cursors before BackCursorPos saves the side to move's
            // cursor and clears it. m_nStartStatus stays 1 until PostRunGameRestart.
            Setting2Engine_Jongjok(true);
            SetPlayerNames();
            DeleteKifuList(-1);
            SetRotateBoard(null);
            SS_SetStatus(SS_MOVE, PM_NORMAL, 1);
            SetGameState();
            ShowKifuToList();
            SetStartCursorPos();
            BackCursorPos(true);
            UpdateBoard(DRAW_TYPE.ALL_BOARD);
            m_nStartStatus = 1;
            if (!ShowStartAnim())
                PostRunGameRestart();
        }

        public static void PostRunGameRestart()
        {
            m_nStartStatus = 0;
            // The button row follows the mode, with record input checked first; a game matching
            // none of these gets the VSCPU row.
            ControlButton_Root.BUTTON_ROOT root = ControlButton_Root.BUTTON_ROOT.VSCPU;
            if (Global.IsKifuInput())
                root = ControlButton_Root.BUTTON_ROOT.INPUT;
            else if (Global.IsDojoMode())
                root = ControlButton_Root.BUTTON_ROOT.DOJO;
            else if (Global.IsPairMode())
                root = ControlButton_Root.BUTTON_ROOT.VSPAIR;
            else if (Global.Is2PGame())
                root = ControlButton_Root.BUTTON_ROOT.VS2P;
            GameRes.g_GameRes.controlButton_Root.SetActive(true);    // hidden while a game restarts (GameRes dialog 1002)
            ControlButton_Root.Instance.ShowSelctedButtonRoot(root);
            SetFace((int)GameSceneFaceType.FACE_NORMAL, true);
            GameRes.g_GameRes.EnableKey(true);
            PlayBGM_ByState(true);
            // The clock coroutine is started only once; later restarts reuse it and only raise the
            // timer flag.
            if (GameRes.g_GameRes.cTimeProc == null)
                GameRes.g_GameRes.cTimeProc = GameRes.g_GameRes.StartCoroutine(TimeCountProc());
            StartTimer_();
            // The first turn starts when the main thread pumps this message.
            PostMessage(EngineUserMessage.WM_CHANGE_TURN, 0, 0);
        }

        // Player types and levels from the mode: 1P is the human; 2P the computer in a game against it
        public static void DecideOtherPlayers()
        {
            // The level is one above the rule's level, capped at MAX_CPU_LEVEL - 1, and the pair
            // computers and friend get the same level. Player 1 is always human, and player 2 is
            // the computer only in a computer game.
            int nLevel = Math.Min(Global.g_playRule.nCpuLevel + 1, MAX_CPU_LEVEL - 1);
            m_nPairCom1_Level = m_nPairCom2_Level = m_nPairFirend_Level = nLevel;
            m_mPlayer1.m_nPlayerType = SS_HUMAN_PLAYER;
            m_mPlayer2.m_nPlayerType = Global.IsCpuGame() ? SS_COM_KCC : SS_HUMAN_PLAYER;
            m_mPlayer1.m_nPlayerLevel = m_mPlayer2.m_nPlayerLevel = nLevel;
            MM_SetPlayInfo(m_setInfo, 0, string.Empty, string.Empty);
        }

        public static void SetGameState()
        {
            int nMode = 0;
            // SS_MOVE gives the default state and anything else gives STATE_PREVIEW, which
            // UpdateTitleWnd reads for its banner.
            m_state = ShogiDXLib.DoSS_GetStatus(ref nMode) == SS_MOVE ? default(GAME_STATE) : GAME_STATE.STATE_PREVIEW;
        }

        // 1P at the bottom of the screen
        public static void SetRotateBoard(object pParam)
        {
            // Rotation is wanted when player 1 is the up player. The engine call is made only when
            // its current rotation differs from that.
            int bRotate = ReferenceEquals(m_mUpPlayer, m_mPlayer1) ? 1 : 0;
            if (ShogiDXLib.DoSS_IsRotated() != bRotate)
                ShogiDXLib.DoSS_RotateBoard();
        }

        public static void OnGameStop(bool bStop, bool bSave)
        {
            // Stops thinking, the clock and the replay, and puts the engine into record view.
            // bStop also zeroes the count, and bSave stores the game state before the redraw.
            ShogiDXLib.DoSS_StopThink(0, 1);
            m_eEngineUserMsg = EngineUserMessage.WM_NONE;
            KillTimer(TimeReplay.All);
            ThinkAnimation(0, 0);
            SS_SetStatus(SS_INPUT, -1, 0);
            if (bStop)
                ResetTimeCount();
            if (bSave)
                PreSaveGameState();
            UpdateBoard(DRAW_TYPE.ALL_BOARD);
        }
        #endregion

        #region turns and moves
        public static void OnChangeTurn()
        {
            int nMode = 0;
            // Acts only during play; a message pumped after the game ended or stopped is ignored.
            if (ShogiDXLib.DoSS_GetStatus(ref nMode) != SS_MOVE)
                return;
            GameRes.g_GameRes.CancelKoma(false);
            // the time of the side that has just moved
            SHOGI_PLAYER_INFO prev = MM_GetTurn_Updown() == MM_TURN_UPDOWN.MM_TURN_UP ? m_mDownPlayer : m_mUpPlayer;
            // Only a positive main time is reduced, floored at 0: 600 seconds minus a 45-second
            // move leaves 555. The count then restarts for the new side.
            if (prev.m_cMainTime > 0)
                prev.m_cMainTime = Math.Max(0, prev.m_cMainTime - GameRes.g_GameRes.nCountSec);
            GameRes.g_GameRes.nCountSec = 0;
            UpdateBoard(DRAW_TYPE.ALL_BOARD);
            GameRes.g_GameRes.UpdatePlayerFocus(0);
            // The computer's turn, or the pair friend's turn, goes to a thinking thread; a human
            // turn switches the buttons and keys back on.
            if (ShogiDXLib.DoSS_GetCurrentPlayer() == SS_COM_KCC ||
                (Global.IsPairMode() && MM_GetPairTurn() == MM_PAIR_TURN.ID_PAIR_TURN_FRIEND))
            {
                StartThinkThread(THINK_TYPE.THINK_NONE);
            }
            else
            {
                ThinkAnimation(0, 0);
                ControlButton_Root.Instance.ActivateButtons();
                GameRes.g_GameRes.EnableKey(true);
            }
        }

        private static void StartThinkThread(THINK_TYPE type)
        {
            // Written under m_lockThink because the thread started below reads it.
            lock (m_lockThink)
            {
                m_thinkType = type;
            }
            ThinkAnimation(1, 0);
            ControlButton_Root.Instance.DeactivateButtons(false);
            // WM_STARTTHINK is posted before the thread starts. The move and hint routines post
            // their answer only while it is still the pending message, so clearing the message
            // cancels a late answer.
            PostMessage(EngineUserMessage.WM_STARTTHINK, 0, 0);
            _thread = new Thread(OnThreadFunc);
            _thread.Start();
        }

        // The computer's move (or the pair friend's) from the engine
        public static void OnRecvMove(int nParam)
        {
            int nMode = 0;
            if (ShogiDXLib.DoSS_GetStatus(ref nMode) != SS_MOVE)
                return;
            // The engine returns up to 40 moves of 11 ints each. moves[0].nSrcPos carries the
            // count of the moves that follow, and moves[1] is the move to play.
            int[] arr = new int[40 * 11];
            int[] state = new int[11];
            int nThinkRet = 0;
            int nMoveAttr = 0;
            ShogiDXLib.DoSS_StopThink(0, 0);
            int nRetCode = ShogiDXLib.DoSS_GetMove(arr, state, ref nThinkRet, ref nMoveAttr);
            MOVE[] moves = new MOVE[40];
            moves[0] = ArrayToMove(arr, 0);
            for (int i = 0; i < moves[0].nSrcPos; i++)
                moves[i + 1] = ArrayToMove(arr, i + 1);
            MOVE move = moves[1];
            // On a rotated board the move is rotated too before it is used.
            if (ShogiDXLib.DoSS_IsRotated() != 0)
                ShogiDXLib.DoRotateMove(move);
            m_nThinkRet = nThinkRet;
            m_bPass2Pair = false;
            MM_TURN_1P2P curTurn = MM_GetTurn_1P2P();
            bool b1P = curTurn == MM_TURN_1P2P.MM_TURN_1P;
            // The cursor of the side that moved is saved before the board changes.
            BackCursorPos();
            // Some return codes end the game instead of playing a move. SS_UTIHU_TUME gives 1P the
            // win when 1P is to move. SS_SENITITE_OTE goes to the perpetual check rule. SS_ERROR,
            // SS_NOMOVE and SS_TUMI_ONCOM give the side to move the loss.
            switch (nRetCode)
            {
                case SS_UTIHU_TUME:
                    GameEnd(b1P ? SS_GAMEWIN : SS_GAMELOSE, 0, SS_UTIHU_TUME);
                    return;
                case SS_SENITITE_OTE:
                    GameEnd_SenititeOte(0);
                    return;
                case SS_ERROR:
                case SS_NOMOVE:
                case SS_TUMI_ONCOM:
                    GameEnd(b1P ? SS_GAMELOSE : SS_GAMEWIN, 0, SS_TUMI_ONCOM);
                    return;
            }
            // The move's time is taken from the count before the move is made. The animation
            // coroutine then carries on with the rest of the engine's answer.
            move.nTime = GameRes.g_GameRes.nCountSec;
            MoveKoma(PLACE_TYPE.PLACE_MOVE, move, 1, 1);
            GameRes.g_GameRes.StartCoroutine(MoveKomaAniForCpu(move, nRetCode, nThinkRet, moves, moves[0].nSrcPos, nMoveAttr, curTurn, true));
        }

        // A move made on the board with the mouse or keys (tsume problems have their own, in TR_Root)
        public static void ProcHumanMove()
        {
            if (Global.IsTumeMode())
            {
                TR_Root.Instance.ProcHumanMove(null);
                return;
            }
            int nMode = 0;
            int nStatus = ShogiDXLib.DoSS_GetStatus(ref nMode);
            MOVE tempMove = GetHumanMove();
            // In SS_MATE status the move edits the position instead of being played.
            if (nStatus == SS_MATE)
            {
                PlaceEditMove(tempMove);
                UpdateBoard(DRAW_TYPE.ALL_BOARD);
                return;
            }
            int[] board, up, down;
            ShogiDXLib.DoSS_GetBoard(out board, out up, out down);
            int nRetCode = ShogiDXLib.DoSS_CheckMoveable(board, up, down, tempMove.nSrcPos, tempMove.nDstPos, tempMove.nSrcKind);
            bool bNaru = nRetCode == SS_MUSTNARU;
            // Negative codes and codes above SS_MUSTNARU reject the move: the piece is put back,
            // the buttons are re-enabled and the board is redrawn.
            if (nRetCode < 0 || nRetCode > SS_MUSTNARU)
            {
                ControlButton_Root.Instance.ActivateButtons();
                GameRes.g_GameRes.CancelKoma(true);
                UpdateBoard(DRAW_TYPE.ALL_BOARD);
                return;
            }
            if (nRetCode == SS_NARUABLE)
            {
                // On the first pass the promote question is shown and the method returns. It is
                // called again once messageAnswer is set, where 0 means promote, and the answer is
                // reset to -1 for the next move.
                if (GameRes.g_GameRes.messageAnswer == -1)
                {
                    GameRes.g_GameRes.ShowNaruConfirmWnd();
                    m_bNaruDlgEnabled = true;
                    return;
                }
                bNaru = GameRes.g_GameRes.messageAnswer == 0;
                GameRes.g_GameRes.messageAnswer = -1;
                m_bNaruDlgEnabled = false;
                GameRes.g_GameRes.cursor1.transform.GetChild(1).gameObject.GetComponent<UITexture>().mainTexture = GameRes.g_GameRes.imgTrans;
                GameRes.g_GameRes.cursor2.transform.GetChild(1).gameObject.GetComponent<UITexture>().mainTexture = GameRes.g_GameRes.imgTrans;
            }
            BackCursorPos();
            MOVE move = new MOVE();
            move.nSrcPos = tempMove.nSrcPos;
            move.nDstPos = tempMove.nDstPos;
            move.nDstKind = board[tempMove.nDstPos];
            // When promoting, a kind whose low four bits exceed 8 is lowered by 8. nNaru 8 marks
            // the promotion, and nDstKind records what stood on the target square.
            move.nSrcKind = bNaru && (tempMove.nSrcKind & 15) > 8 ? tempMove.nSrcKind - 8 : tempMove.nSrcKind;
            move.nNaru = bNaru ? 8 : 0;
            move.nTime = GameRes.g_GameRes.nCountSec;
            MoveKoma(PLACE_TYPE.PLACE_MOVE, move, 1, 0);
            GameRes.g_GameRes.StartCoroutine(MoveKomaAniForHuman(move, false));
            // If the move gives check, the rest waits for the check animation, with the move kept
            // in movePlayForHumanMove.
            if (ShogiDXLib.DoSS_CheckOute() != 0)
            {
                GameRes.g_GameRes.movePlayForHumanMove = move;
                DrawOuteAnime(false);
                return;
            }
            ProcHumanMove1(move);
        }

        // After the human's move (and its check message): the end, or the other side's turn
        public static void ProcHumanMove1(MOVE pMove)
        {
            // Stops here when CheckBoard returns false; otherwise it restores the next side's
            // cursor and posts the turn change.
            if (!CheckBoard())
                return;
            ChangeCursorPos();
            PostMessage(EngineUserMessage.WM_CHANGE_TURN, 0, 0);
        }

        // After the computer's move is drawn: the check message first, then ProcComputerMove2
        public static void ProcComputerMove1(MOVE pMove, int nRetCode, int nThinkRet, MOVE[] pMoveNext,
            int nNextMoveCount, int nMoveAttr, MM_TURN_1P2P curTurn)
        {
            UpdateBoard(DRAW_TYPE.ALL_BOARD);
            // The engine's score is negated on 2P's turn, so the face always receives it from 1P's
            // side.
            SetFace(curTurn == MM_TURN_1P2P.MM_TURN_1P ? nThinkRet : -nThinkRet, false);
            // The code and turn are kept in GameRes so that ProcComputerMove2 can be called with
            // them after a check animation.
            GameRes.g_GameRes.nRetCodeForComMove = nRetCode;
            GameRes.g_GameRes.curTurnForComMove = curTurn;
            if (nRetCode == SS_OTE_ONOPP || nRetCode == SS_TUMI_ONOPP)
            {
                DrawOuteAnime(true, nRetCode == SS_TUMI_ONOPP);
                return;
            }
            ProcComputerMove2(nRetCode, curTurn);
        }

        public static void ProcComputerMove2(int nRetCode, MM_TURN_1P2P curTurn)
        {
            int nSennitite;
            // The repetition check runs only when the earlier codes did not decide. A result of 2
            // is a draw by repetition and 3 goes to the perpetual check rule.
            if (nRetCode == SS_TUMI_ONOPP)
                GameEnd(curTurn == MM_TURN_1P2P.MM_TURN_1P ? SS_GAMEWIN : SS_GAMELOSE, 0, SS_TUMI_ONOPP);
            else if (nRetCode == SS_JISHOGI)
                GameEnd(SS_GAMEDRAW, 0, SS_JISHOGI);
            else if (nRetCode == SS_SENITITE || (nSennitite = ShogiDXLib.DoSS_CheckSennichite()) == 2)
                GameEnd(SS_GAMEDRAW, 0, SS_SENITITE);
            else if (nSennitite == 3)
                GameEnd_SenititeOte(2);
            else
            {
                // Dojo and pair mode update the partner's face only when the game goes on.
                if (Global.IsDojoMode())
                    Dojo_SetFaceStatus();
                else if (Global.IsPairMode())
                    Pair_SetFaceStatus();
                ChangeCursorPos();
                PostMessage(EngineUserMessage.WM_CHANGE_TURN, 0, 0);
            }
        }

        // nWhoWin: SS_GAMEWIN 1P wins, SS_GAMELOSE 2P wins, SS_GAMEDRAW; nGameResult as OnGameEnd reads it
        public static void GameEnd(int nWhoWin, int nType, int nGameResult)
        {
            ShogiDXLib.DoSS_StopThink(0, 1);
            ThinkAnimation(0, 0);
            KillTimer(TimeReplay.TM_THINK);
            SS_SetStatus(SS_INPUT, -1, 0);
            ControlButton_Root.Instance.DeactivateButtons(false);
            // The result is kept in these fields for OnGameEnd, which is called right away.
            m_nTempWhoWin = nWhoWin;
            m_nTempType = nType;
            m_nTempGameResult = nGameResult;
            OnGameEnd();
        }

        // The side that kept giving check loses
        public static void GameEnd_SenititeOte(int nWhoWin)
        {
            // Its argument is passed on as nType.
            GameEnd(MM_GetContinueOtePlayer_1P2P() == MM_TURN_1P2P.MM_TURN_1P ? SS_GAMELOSE : SS_GAMEWIN, nWhoWin, SS_SENITITE_OTE);
        }

        // 待った: back to the human's last turn
        public static void onMataBtnClicked()
        {
            int nMode = 0;
            // Refused while a piece is held, while touch is blocked, outside play, or before any
            // move has been made.
            if (IsKomaPickked() != 0 || blockTouch || ShogiDXLib.DoSS_GetStatus(ref nMode) != SS_MOVE)
                return;
            if (ShogiDXLib.DoSS_GetCurrentPos(0) <= 0)
                return;
            PlayEM(WSD_SE_SYOGI_CANCEL);
            m_bNoMata = DISABLE;
            ReleaseKoma(true);
            ThinkAnimation(0, 0);
            BackCursorPos();
            m_eEngineUserMsg = EngineUserMessage.WM_NONE;
            ShogiDXLib.DoSS_StopThink(0, 1);
            // The engine steps back and returns the position reached. The record list and strings
            // are trimmed to that position, and the clock count restarts.
            int nPos = ShogiDXLib.DoSS_Mata();
            DeleteKifuList(nPos);
            InitDrawHintMoves();
            GameRes.g_GameRes.nCountSec = 0;
            ShowKifuToList();
            GameRes.g_GameRes.UpdateKifuInfo(nPos);
            UpdateBoard(DRAW_TYPE.ALL_BOARD);
            ChangeCursorPos();
            PostMessage(EngineUserMessage.WM_CHANGE_TURN, 0, 0);
        }

        // パス: the partner plays the human's turn
        public static void OnPairFriendThink_InMyTurn()
        {
            int nMode = 0;
            // Acts only on the human's own pair turn, and only while no thinking is posted.
            if (ShogiDXLib.DoSS_GetStatus(ref nMode) != SS_MOVE || MM_GetPairTurn() != MM_PAIR_TURN.ID_PAIR_TURN_HUMAN ||
                m_eEngineUserMsg == EngineUserMessage.WM_STARTTHINK)
                return;
            Pair_SetFace_Pass();
            StartThinkThread(THINK_TYPE.THINK_NONE);
        }
        #endregion

        #region hint, candidates, analysis
        // 指す: the engine's move for the human's side is shown as an arrow
        public static void OnHint()
        {
            int nMode = 0;
            if (ShogiDXLib.DoSS_GetStatus(ref nMode) != SS_MOVE || ShogiDXLib.DoSS_GetCurrentPlayer() != SS_HUMAN_PLAYER ||
                m_eEngineUserMsg == EngineUserMessage.WM_STARTTHINK)
                return;
            // Using a hint is recorded in m_bNoHint and m_bHintUse; the keys stay off until the
            // answer arrives.
            m_bNoHint = DISABLE;
            m_bHintUse = 1;
            InitDrawHintMoves();
            GameRes.g_GameRes.EnableKey(false);
            StartThinkThread(THINK_TYPE.THINK_HINT);
        }

        public static void OnRecvHint()
        {
            // The type goes back to THINK_NONE so that the next thinking thread plays a normal
            // move.
            lock (m_lockThink)
            {
                m_thinkType = THINK_TYPE.THINK_NONE;
            }
            ThinkAnimation(0, 0);
            int[] arr = new int[40 * 11];
            int[] state = new int[11];
            int nThinkRet = 0;
            int nMoveAttr = 0;
            ShogiDXLib.DoSS_GetMove(arr, state, ref nThinkRet, ref nMoveAttr);
            // A count of 0 in the first entry means the engine found no move, so nothing is drawn.
            if (arr[0] == 0)
                return;
            MOVE move = ArrayToMove(arr, 1);
            if (ShogiDXLib.DoSS_IsRotated() != 0)
                ShogiDXLib.DoRotateMove(move);
            m_HintMoves[0] = move;
            m_nHintNum = 1;
            // A move from POS_DAI starts from a piece in hand, found by its kind; board squares
            // pass -1.
            KomaBoard start = KomaBoard.getObject(move.nSrcPos, move.nSrcPos == POS_DAI ? move.nSrcKind : -1);
            GameRes.g_GameRes.DrawArrow(start, KomaBoard.getObject(move.nDstPos, -1), GameRes.g_GameRes.jongjokColors[0]);
        }

        public static void OnShowCandiProc()
        {
            InitBestWorstMoves();
        }

        public static void OnShowCandiEnd(int nParam)
        {
            ThinkAnimation(0, 0);
        }

        // One position of the analysis: its score, then the next position or the end
        public static void OnRecvSituation(int nParam)
        {
            int[] arr = new int[40 * 11];
            int[] state = new int[11];
            int nThinkRet = 0;
            int nMoveAttr = 0;
            ShogiDXLib.DoSS_GetMove(arr, state, ref nThinkRet, ref nMoveAttr);
            // The score is turned to a fixed side, so on the up side's turn 120 becomes -120.
            int nScore = ShogiDXLib.DoSS_GetTurn() == SS_UP ? -nThinkRet : nThinkRet;
            // Stored as both text and value at the current analysis index, which then advances.
            UpdateMoveString(g_nKifuCurNumber, nScore.ToString(), SS_STEP_NORM, string.Empty, nScore.ToString(), nScore);
            AnalysisGraph.Instance.DrawDotLine();
            g_nKifuCurNumber++;
            // The analysis ends when it has been cancelled or has passed the last move. Otherwise
            // the replay steps one move and a new thread judges that position.
            if (!m_bKifuKaiSekiStart || g_nKifuCurNumber > ShogiDXLib.DoSS_GetKifuSize(SS_KIFU_ONLY))
            {
                OnKaisekiEnd();
                return;
            }
            SetKifuPos(MoveReplay_Rel(1));
            PostMessage(EngineUserMessage.WM_START_SITUATION, 0, 0);
            _thread = new Thread(OnThreadFunc);
            _thread.Start();
        }

        public static void OnKaisekiEnd()
        {
            m_bKifuKaiSekiStart = false;
            SetKaisekiState(false);
            m_eEngineUserMsg = EngineUserMessage.WM_NONE;
            // The play settings saved in g_nSavePlaySetting go back to the engine before the
            // status is set.
            ShogiDXLib.DoSS_SetPlayInfo(g_nSavePlaySetting, 0);
            // a game in play (the VSCPU buttons) goes on after the analysis
            SS_SetStatus(ControlButton_Root.Instance.selectedRoot == ControlButton_Root.BUTTON_ROOT.VSCPU ? SS_MOVE : SS_INPUT, -1, 0);
            KaisekiEndStatus();
            UpdateBoard(DRAW_TYPE.ALL_BOARD);
        }

        public static void InitDrawJongjokMoves()
        {
            // Fresh arrays are made each time, so old moves are dropped rather than cleared.
            m_DrawJongjokMoves = MOVE.CreateArray(SS_OTHER_MOVES);
            GameRes.g_GameRes.jongjokCount = 0;
        }

        public static void InitDrawHintMoves()
        {
            m_HintMoves = MOVE.CreateArray(SS_HINT_MOVES);
            m_nHintNum = 0;
            GameRes.g_GameRes.RemoveArrow();
        }

        public static void InitBestWorstMoves()
        {
            m_BestWorstMoves = MOVE.CreateArray(SS_OTHER_MOVES);
        }
        #endregion

        #region kifu
        // Record stepping: 1 first, 2 back, 6 forward, 9 last, 4 stop the auto replay, SS_KIFU_CUT cut after the shown move.
        // Answers the position reached, -1 when there is no move that way.
        public static int OnController(int nID, bool bUpdate)
        {
            // nPos starts at the engine's position; id 4 and unknown ids leave it unchanged.
            int nPos = ShogiDXLib.DoSS_GetCurrentPos(0);
            int nSize = ShogiDXLib.DoSS_GetKifuSize(SS_KIFU_ONLY);
            switch (nID)
            {
                case 1:
                    nPos = 0;
                    SetKifuPos(nPos);
                    break;
                case 9:
                    nPos = nSize;
                    SetKifuPos(nPos);
                    break;
                case 2:
                    // Going back from 0, or forward from the last move, returns -1 with no move
                    // and no update.
                    if (nPos <= 0)
                        return -1;
                    MoveKoma(PLACE_TYPE.PLACE_KIFU_BACKWORD, null, 1, 0);
                    nPos--;
                    break;
                case 6:
                    if (nPos >= nSize)
                        return -1;
                    MoveKoma(PLACE_TYPE.PLACE_KIFU_FORWORD, null, 1, 0);
                    nPos++;
                    break;
                case 4:
                    m_bAutoPlay = 0;
                    KillTimer(TimeReplay.TIME_REPLAY);
                    break;
                case SS_KIFU_CUT:
                    // The engine record and the list are both cut after nPos.
                    ShogiDXLib.DoSS_InitMoveKifu(SS_DEL_KIFU, nPos);
                    DeleteKifuList(nPos);
                    break;
            }
            if (bUpdate)
            {
                SetKifuCursorPos(nPos);
                GameRes.g_GameRes.UpdateKifuInfo(nPos);
            }
            return nPos;
        }

        public static void SetKifuPos(int nPos)
        {
            // Replays the engine to nPos, then updates the cursor, the board, and the record info
            // from the position the engine reports.
            ShogiDXLib.DoSS_Replay(nPos);
            SetKifuCursorPos(nPos);
            UpdateBoard(DRAW_TYPE.ALL_BOARD);
            GameRes.g_GameRes.UpdateKifuInfo(ShogiDXLib.DoSS_GetCurrentPos(0));
        }

        // The move just played, into the record list and read aloud
        public static void AddKifuList(bool bUpdate)
        {
            ShowKifuToList();
            // The list must hold at least one string after ShowKifuToList, because the last one is
            // read aloud.
            PlayVoiceKifuString(m_sKifuStrings[m_sKifuStrings.Count - 1]);
            if (bUpdate)
                GameRes.g_GameRes.UpdateKifuInfo(ShogiDXLib.DoSS_GetCurrentPos(0));
        }

        public static void DeleteKifuList(int nLastPos)
        {
            DeleteItem(nLastPos);
            // nLastPos 3 keeps four strings; -1 removes them all.
            int nKeep = nLastPos < 0 ? 0 : nLastPos + 1;
            if (m_sKifuStrings.Count > nKeep)
                m_sKifuStrings.RemoveRange(nKeep, m_sKifuStrings.Count - nKeep);
        }

        // The clock shows the time the move at nPos took
        public static void CalculateTimeOnPos(int nPos)
        {
            MOVE move = new MOVE();
            // Position 0 and below read no move and show 0; a negative stored time also shows 0.
            if (nPos > 0)
                ShogiDXLib.DoSS_GetKifuMove(move, nPos, 0, 0);
            GameRes.g_GameRes.nCountSec = Math.Max(0, move.nTime);
        }
        #endregion

        #region menus
        public static void OnMenu_LoadKifu(string path)
        {
            LoadSlot(path);
            InitForLoadKifu();
        }

        public static void OnMenu_LoadKifuForReplay(string path)
        {
            LoadSlot(path);
            InitForLoadKifuForReplay();
        }

        public static void OnMenu_Save(string path)
        {
            // The state is stored first so that the file holds the current game.
            PreSaveGameState();
            Save(path);
        }

        public static void OnMenu_Option()
        {
            UpdateBackground();
            UpdateBoardOption();
            UpdateBoard(DRAW_TYPE.ALL_BOARD);
            PlayBGM_ByState(false);
        }
        #endregion

        #region timers
        public static void StartTimer_()
        {
            m_bTimerEvent = TRUE;
        }

        // The clock's ids stop the count; the replay ids stop the auto replay
        public static void KillTimer(TimeReplay nID)
        {
            // All, TM_THINK and Timer_HangOnTimer stop the clock's counting. Every other id,
            // including All, stops the replay coroutine if one is running.
            if (nID == TimeReplay.All || nID == TimeReplay.TM_THINK || nID == TimeReplay.Timer_HangOnTimer)
                m_bTimerEvent = FALSE;
            if (nID != TimeReplay.TM_THINK && nID != TimeReplay.Timer_HangOnTimer && GameRes.g_GameRes.cReplay != null)
            {
                GameRes.g_GameRes.StopCoroutine(GameRes.g_GameRes.cReplay);
                GameRes.g_GameRes.cReplay = null;
            }
        }

        public static void EndTimer(TimeReplay nID)
        {
            KillTimer(nID);
            // Redraws only the clock of the side to move.
            UpdateBoard(MM_GetTurn_Updown() == MM_TURN_UPDOWN.MM_TURN_UP ? DRAW_TYPE.UP_INFO : DRAW_TYPE.DOWN_INFO);
        }

        public static void ResetTimeCount()
        {
            // Once the coroutine is stopped and cleared, PostRunGameRestart starts a new one.
            if (GameRes.g_GameRes.cTimeProc != null)
                GameRes.g_GameRes.StopCoroutine(GameRes.g_GameRes.cTimeProc);
            GameRes.g_GameRes.cTimeProc = null;
            GameRes.g_GameRes.nCountSec = 0;
        }

        // The clock: counts the seconds of the side to move; when the byoyomi is gone a 考慮 unit left
        // gives m_cKouryoTime more, else the game is lost on time
        public static IEnumerator TimeCountProc()
        {
            GameRes.g_GameRes.nCountSec = 0;
            while (true)
            {
                yield return new WaitForSeconds(1f);
                int nMode = 0;
                // The loop keeps running between games and only counts while the timer flag is set
                // and the engine is in play.
                if (m_bTimerEvent == FALSE || ShogiDXLib.DoSS_GetStatus(ref nMode) != SS_MOVE)
                    continue;
                // The first second of a turn resets the 考慮 units taken during that turn.
                if (++GameRes.g_GameRes.nCountSec == 1)
                    m_nKouryoTaken = 0;
                SHOGI_PLAYER_INFO player = MM_GetTurnPlayer();
                UpdateBoard(MM_GetTurn_Updown() == MM_TURN_UPDOWN.MM_TURN_UP ? DRAW_TYPE.UP_INFO : DRAW_TYPE.DOWN_INFO);
                // A negative main time is not counted down; only the panel is redrawn.
                if (player.m_cMainTime < 0)
                    continue;
                // The remaining time is the main time plus byoyomi plus the 考慮 units already
                // taken, minus the count. With main 0, byoyomi 30, units of 60 and one unit left,
                // second 31 gives -1, so a unit is taken and 59 remain.
                int nRemain = player.m_cMainTime + player.m_cByoyomi + m_nKouryoTaken * player.m_cKouryoTime - GameRes.g_GameRes.nCountSec;
                if (nRemain < 0 && player.m_nRemainKouryoCount > 0)
                {
                    player.m_nRemainKouryoCount--;
                    m_nKouryoTaken++;
                    nRemain += player.m_cKouryoTime;
                }
                ProcByoyomiYomiage(null, player.m_cMainTime, nRemain);
                if (nRemain < 0)
                {
                    // The flag is lowered so the timeout is posted only once; the side to move
                    // loses.
                    m_bTimerEvent = FALSE;
                    PostMessage(EngineUserMessage.WM_THINK_TIMEOUTTED,
                        MM_GetTurn_1P2P() == MM_TURN_1P2P.MM_TURN_1P ? SS_GAMELOSE : SS_GAMEWIN, 0);
                }
            }
        }
        #endregion

        #region worker threads
        // The thinking runs on a worker thread; its answer comes back as a message that GameRes.FixedUpdate pumps
        public static void OnThreadFunc()
        {
            // The first matching case wins: analysis, then hint, then pair partner, then network
            // player; otherwise the normal computer move runs.
            ThreadStart func = comThinkStart;
            if (m_bKifuKaiseki != 0)
                func = comEngineMySelfStart;
            else if (m_thinkType == THINK_TYPE.THINK_HINT)
                func = comDoubtStart;
            else if (Global.IsPairMode() && (m_bPass2Pair || MM_GetPairTurn() == MM_PAIR_TURN.ID_PAIR_TURN_FRIEND))
                func = comPairDoubtStart;
            else if (ShogiDXLib.DoSS_GetCurrentPlayer() == SS_NET_PLAYER)
                func = netComEngineStart;
            func();
        }

        // The computer's turn: wParam 2/3 a repetition / perpetual check already on the board
        public static void ComThink_thread()
        {
            // Tsume problems think in TR_Root and post their answer without the WM_STARTTHINK
            // check.
            if (Global.IsTumeMode())
            {
                int nTume = TR_Root.Instance.StartThink();
                PostMessage(EngineUserMessage.WM_RECV_MOVE_TUMI, ShogiDXLib.DoSS_CheckSennichite(), nTume);
                return;
            }
            // The answer is posted only if WM_STARTTHINK is still pending, so a stop or 待った during
            // thinking drops it.
            int nRet = ShogiDXLib.DoSS_StartThink(-2, -2, 0, 0, 0);
            if (m_eEngineUserMsg == EngineUserMessage.WM_STARTTHINK)
                PostMessage(EngineUserMessage.WM_RECV_MOVE, ShogiDXLib.DoSS_CheckSennichite(), nRet);
        }

        // The hint: the engine thinks for the human's side
        public static void ComDoubt_thread()
        {
            int nRet = ShogiDXLib.DoSS_StartThink(-2, -2, 0, 0, 0);
            // The same check as the move answer, so a cancelled hint is dropped.
            if (m_eEngineUserMsg == EngineUserMessage.WM_STARTTHINK)
                PostMessage(EngineUserMessage.WM_RECV_HINT, nRet, 0);
        }

        // The pair partner plays the human's side
        public static void ComPairDoubt_thread()
        {
            ComThink_thread();
        }

        // No opening book: the computer thinks as usual
        public static void IsEngineJonNGCom_thread()
        {
            ComThink_thread();
        }

        // No network: a remote player's moves are chosen by the engine
        public static void NetComEngineEMT_thread()
        {
            ComThink_thread();
        }

        // The analysis: the engine judges the shown position
        public static void ComEngineMySelf_Thread()
        {
            int nRet = ShogiDXLib.DoSS_StartThink(-2, -2, 0, 0, 1);
            // Posted only while the analysis flag is still set.
            if (m_bKifuKaiseki != 0)
                PostMessage(EngineUserMessage.WM_RECV_SITUATION, nRet, 0);
        }
        #endregion
    }
}
