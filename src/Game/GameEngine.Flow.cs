using System.Collections;
using UnityEngine;
using GameExtern;

namespace Game
{
    // The game-flow driver. Members marked "issue 6" are declared with the shape their callers use
    // and are filled by that issue.
    public partial class GameEngine
    {
        // A MOVE as 11 ints, in the order of MovesToArrays
        public static MOVE ArrayToMove(int[] arr, int nIndex)
        {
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
            return new int[] { move.nSrcPos, move.nDstPos, move.nNaru, move.nSrcKind, move.nDstKind, move.nTime,
                move.nProperty, move.nFrequency, move.nRating, move.nMode, move.byType };
        }

        // Hands the message to GameRes.FixedUpdate, which pumps m_eEngineUserMsg on the main thread
        public static void PostMessage(EngineUserMessage msg, int wParam, int lParam)
        {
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
            return ShogiDXLib.DoSS_Replay_Rel(nDelta);
        }

        public static PlayerInfo GetBottomPlayer()
        {
            if (ReferenceEquals(MM_GetBottomPlayer(), m_Player1.GetInfo()))
                return m_Player1;
            return m_Player2;
        }

        // Board square of a move's ends, in squares (column, row)
        public static Vector3 GetMoveStartPoint(MOVE move)
        {
            return new Vector3(move.nSrcPos & 0xf, (move.nSrcPos >> 4) & 0xf, 0);
        }

        public static Vector3 GetMoveEndPoint(MOVE move)
        {
            return new Vector3(move.nDstPos & 0xf, (move.nDstPos >> 4) & 0xf, 0);
        }

        // The exhibition game: computer against computer (see GetGameMode)
        public static bool IsExGameMode()
        {
            return GetGameMode() == (int)(Global.GAME_MODE.GAME_MODE_CPU | Global.GAME_MODE.GAME_MODE_CPU_DOUBLE_MODE);
        }

        public static bool IsSel3Mode() { return false; }                   // issue 6
        public static bool IsMustPlayBuza() { return false; }               // issue 6

        // window
        public static void OnInitWindow() { }                               // issue 6
        public static void OnShowWindow(bool bShow) { }                     // issue 6
        public static void ShowGameBoard() { }                              // issue 6
        public static void DeactiveGameBoard() { }                          // issue 6
        public static void UpdateBackground() { }                           // issue 6
        public static void UpdateBoardOption() { }                          // issue 6
        public static bool ShowStartAnim() { return false; }                // issue 6
        public static void OnAnimEnd(int nAnimID) { }                       // issue 6
        public static void PlayWinLoseJingle(int nJingle) { }               // issue 6

        // game start and settings
        public static void Setting2Engine(int nNewGame) { }                 // issue 6
        public static void Setting2Engine_Jongjok(bool bReset) { }          // issue 6
        public static void StartNewGame1() { }                              // issue 6
        public static void OnNewGame() { }                                  // issue 6
        public static void PostRunGameRestart() { }                         // issue 6
        public static void DecideOtherPlayers() { }                         // issue 6
        public static void SetGameState() { }                               // issue 6
        public static void SetRotateBoard(object pParam) { }                // issue 6
        public static void OnGameStop(bool bStop, bool bSave) { }           // issue 6

        // turns and moves
        public static void OnChangeTurn() { }                               // issue 6
        public static void OnRecvMove(int nParam) { }                       // issue 6
        public static void ProcHumanMove() { }                              // issue 6
        public static void ProcHumanMove1(MOVE pMove) { }                   // issue 6
        public static void ProcComputerMove1(MOVE pMove, int nRetCode, int nThinkRet, MOVE[] pMoveNext,
            int nNextMoveCount, int nMoveAttr, MM_TURN_1P2P curTurn) { }    // issue 6
        public static void ProcComputerMove2(int nRetCode, MM_TURN_1P2P curTurn) { } // issue 6
        public static void GameEnd(int nWhoWin, int nType, int nGameResult) { }     // issue 6
        public static void GameEnd_SenititeOte(int nWhoWin) { }             // issue 6
        public static void onMataBtnClicked() { }                           // issue 6
        public static void OnPairFriendThink_InMyTurn() { }                 // issue 6

        // hint, candidates, analysis
        public static void OnHint() { }                                     // issue 6
        public static void OnRecvHint() { }                                 // issue 6
        public static void OnShowCandiProc() { }                            // issue 6
        public static void OnShowCandiEnd(int nParam) { }                   // issue 6
        public static void OnRecvSituation(int nParam) { }                  // issue 6
        public static void OnKaisekiEnd() { }                               // issue 6
        public static void InitDrawJongjokMoves() { }                       // issue 6
        public static void InitDrawHintMoves() { }                          // issue 6
        public static void InitBestWorstMoves() { }                         // issue 6

        // kifu
        public static int OnController(int nID, bool bUpdate) { return -1; }    // issue 6
        public static void SetKifuPos(int nPos) { }                         // issue 6
        public static void AddKifuList(bool bUpdate) { }                    // issue 6
        public static void DeleteKifuList(int nLastPos) { }                 // issue 6
        public static void CalculateTimeOnPos(int nPos) { }                 // issue 6

        // menus
        public static void OnMenu_LoadKifu(string path) { }                 // issue 6
        public static void OnMenu_LoadKifuForReplay(string path) { }        // issue 6
        public static void OnMenu_Save(string path) { }                     // issue 6
        public static void OnMenu_Option() { }                              // issue 6

        // timers
        public static void StartTimer_() { }                                // issue 6
        public static void KillTimer(TimeReplay nID) { }                    // issue 6
        public static void EndTimer(TimeReplay nID) { }                     // issue 6
        public static void ResetTimeCount() { }                             // issue 6
        public static IEnumerator TimeCountProc() { yield break; }          // issue 6

        // worker threads
        public static void OnThreadFunc() { }                               // issue 6
        public static void ComThink_thread() { }                            // issue 6
        public static void ComDoubt_thread() { }                            // issue 6
        public static void ComPairDoubt_thread() { }                        // issue 6
        public static void IsEngineJonNGCom_thread() { }                    // issue 6
        public static void NetComEngineEMT_thread() { }                     // issue 6
        public static void ComEngineMySelf_Thread() { }                     // issue 6
    }
}
