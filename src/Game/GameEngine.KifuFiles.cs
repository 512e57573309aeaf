/*
 * Moves pieces for live play and record replay, and reads, writes and replays game records held in
 * the shared static stop data. Three loaders fill m_pKifuData from fixed-offset byte files or from
 * a binary-serialized GameData file, and most of them set m_bRightKifu. Load, LoadSlot and
 * LoadROMKifu set it by comparing GetCheckSum with the stored dwCheckSum, while LoadRoomKifu and
 * LoadTumiKifu set it to 1 directly. Save_SS_Interface then pushes the record into the native
 * ShogiDXLib engine in order: initial board, stands, turn, play settings, then every move.
 * MoveKoma steps through that engine kifu forward or backward with a coroutine animation, or
 * places a live move directly. The two InitForLoadKifu methods copy the loaded rules into Global
 * and switch the windows.
 */
using UnityEngine;
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace Game
{
    public partial class GameEngine
    {
        /// <summary>
        /// Returns -1 when there is no move to use and 1 otherwise. Replay steps fetch their move
        /// from the engine and ignore the pMove passed in, while other placement types use pMove as
        /// given.
        /// </summary>
        public static int MoveKoma(GameEngine.PLACE_TYPE placeMethod, GameEngine.MOVE pMove, int bBlock, int bKomaAnim)
        {
        // Clearing the pick flag here means the next board touch after any move goes to MouseDown
        // in TouchKomaBoard.
        GameEngine.m_bPick = 0;
        int bAnim;
        // Animation needs both the option and a nonzero frame count. For example, bKomaAnim 1 with
        // nKomaAnimFrames 0 still gives bAnim 0.
        if (GameEngine.m_boardOption.bKomaAnim == 0 || GameEngine.m_boardOption.nKomaAnimFrames == 0)
        {
            bAnim = 0;
        }
        else
        {
            bAnim = 1;
        }
        // This is the engine's current index in kifu 0. Forward steps read the move after it, and
        // backward steps read the move at it, because that is the move that produced the present
        // position.
        int nCurrentPos = GameExtern.ShogiDXLib.DoSS_GetCurrentPos(0);
        GameEngine.MOVE move = new GameEngine.MOVE();
        if (placeMethod == GameEngine.PLACE_TYPE.PLACE_KIFU_FORWORD)
        {
        // For example, at position 5 this fetches move 6, and the position becomes 6.
        GameExtern.ShogiDXLib.DoSS_GetKifuMove(move, nCurrentPos + 1, 0, 0);
            m_nCurrentPos = nCurrentPos + 1;    // the step's target, so that a caller's own Replay does not count twice
            pMove = move;
            // On a rotated board, the move's coordinates are turned to match the displayed
            // orientation before animating.
            if (GameExtern.ShogiDXLib.DoSS_IsRotated() != 0)
            {
            GameExtern.ShogiDXLib.DoRotateMove(pMove);
            }
            if (pMove == null)
            {
                return -1;
            }
        // Returns as soon as the coroutine starts, so the piece is still travelling when the
        // caller resumes.
        GameRes.g_GameRes.StartCoroutine(MoveKomaAniForReplay(pMove, placeMethod, bBlock, bKomaAnim));
        return 1;
        }
        if (placeMethod == GameEngine.PLACE_TYPE.PLACE_KIFU_BACKWORD)
        {
            // For example, at position 6 this reads move 6 and the target becomes 5.
            GameExtern.ShogiDXLib.DoSS_GetKifuMove(move, nCurrentPos, 0, 0);
            m_nCurrentPos = nCurrentPos - 1;
            pMove = move;
            if (GameExtern.ShogiDXLib.DoSS_IsRotated() != 0)
            {
            GameExtern.ShogiDXLib.DoRotateMove(pMove);
            }
            if (pMove == null)
            {
                return -1;
            }
            // Swapping source and destination makes the animation carry the piece from where it
            // now stands back to where it came from. The piece kinds are left as read.
            int nSrcPos = pMove.nSrcPos;
            pMove.nSrcPos = pMove.nDstPos;
            pMove.nDstPos = nSrcPos;
        GameRes.g_GameRes.StartCoroutine(MoveKomaAniForReplay(pMove, placeMethod, bBlock, bKomaAnim));
        return 1;
        }
        if (pMove == null)
        {
            return -1;
        }
        // Non-replay moves are stored in the shared m_moveKomaAnim before any placement.
        GameEngine.m_moveKomaAnim = pMove;
        GameEngine.PLACE_TYPE place_TYPE = placeMethod;
        // A negative source marks a move with no board origin, as Save_SS_Interface builds drops
        // with -1. Such moves are placed at once, with no board objects looked up.
        if (pMove.nSrcPos < 0)
        {
            GameEngine.PlaceMove(placeMethod, pMove, bAnim != 0);
            return 1;
        }
        // The source object is found from nSrcPos, and both other objects are found from nDstPos,
        // each with -1 as the second argument.
        KomaBoard ptMovingSrc = KomaBoard.getObject(pMove.nSrcPos, -1);
        KomaBoard hilightKoma = KomaBoard.getObject(pMove.nDstPos, -1);
        KomaBoard ptMovingDai = KomaBoard.getObject(pMove.nDstPos, -1);
        int tmGoal;
        if (bAnim != 0)
        {
            tmGoal = GameEngine.m_nKomaPlaceFrames;
        }
        else
        {
            tmGoal = 0;
        }
        KomaBoard[] target_arr = new KomaBoard[2];
        KomaBoard[] hilight_arr = new KomaBoard[2];
        // For backward placement, the order inside each pair is swapped, matching the swap of
        // source and destination.
        if (placeMethod != GameEngine.PLACE_TYPE.PLACE_KIFU_BACKWORD)
        {
            target_arr[0] = ptMovingSrc;
            target_arr[1] = hilightKoma;
        }
        else
        {
            target_arr[0] = hilightKoma;
            target_arr[1] = ptMovingSrc;
        }
        if (placeMethod != GameEngine.PLACE_TYPE.PLACE_KIFU_BACKWORD)
        {
            hilight_arr[0] = hilightKoma;
            hilight_arr[1] = ptMovingDai;
        }
        else
        {
            hilight_arr[0] = ptMovingDai;
            hilight_arr[1] = hilightKoma;
        }
        int result = 1;
        // The blocking path places the move immediately, and m_bMovingKoma is false both before
        // and after PlaceMove.
        if (bBlock != 0)
        {
            GameEngine.m_bMovingKoma = false;
            GameEngine.PlaceMove(placeMethod, pMove, bAnim != 0);
            if (IsKomaAte(pMove) != 0)
            {
                // A captured piece sits on the stand with its side flipped. A kind k below
                // MASK_GOTE becomes MASK_GOTE + k, and a kind at or above it loses MASK_GOTE.
                ptMovingDai = KomaBoard.getObject(POS_DAI, (pMove.nSrcKind < GameEngine.MASK_GOTE) ? ((short)(GameEngine.MASK_GOTE + pMove.nSrcKind)) : (pMove.nSrcKind - GameEngine.MASK_GOTE));
            }
            GameEngine.m_bMovingKoma = false;
        }
        else if (bKomaAnim == 0)
        {
            if (IsKomaAte(pMove) != 0)
            {
                if (bKomaAnim == 0)
                {
                    GameEngine.PlaceMove(placeMethod, pMove, bAnim != 0);
                }
            }
            else
            {
                GameEngine.PlaceMove(placeMethod, pMove, bAnim != 0);
                GameEngine.m_bMovingKoma = false;
            }
        }
        return result;
        }
        /// <summary>
        /// Exposes the moving flag as 1 or 0.
        /// </summary>
        public static int IsKomaMoving()
        {
            return GameEngine.m_bMovingKoma ? 1 : 0;
        }
        /// <summary>
        /// Touches are ignored while keys are disabled. While nothing is picked, a touch goes to
        /// MouseDown, and after a pick it goes to MouseUp.
        /// </summary>
        public static void TouchKomaBoard(GameObject clickedObj)
        {
            if (!GameRes.g_GameRes.IsEnableKey()) return;

            if (GameEngine.m_bPick == 0)
            {
                GameEngine.MouseDown(clickedObj);
            }
            else
            {
                GameEngine.MouseUp(clickedObj);
            }
        }
        /// <summary>
        /// Replaces the stop data with a fresh one, re-takes m_pKifuData from it, clears the info
        /// strings, player name and both pause flags, and sets the autosave slot to -1.
        /// </summary>
        public static void Init()
        {
            m_stopData = new GameEngine.GAME_STOP_DATA();
            m_szkifuContentInfo1 = string.Empty;
            m_szkifuContentInfo2 = string.Empty;
            m_szkifuDataTitle = string.Empty;
            m_pKifuData = m_stopData.m_kifuData;
            m_stopData.m_furikomaResult = MM_SENTE.MM_FURIKOMA;
            m_bRightKifu = 0;
            m_bRomKifu = 0;
            m_sysData.m_chPlayerName = string.Empty;
            m_sysData.m_bPauseData[0] = 0;
            m_sysData.m_bPauseData[1] = 0;
            m_nAutoSaveSlotID = -1;
        }
        /// <summary>
        /// Returns 0 only when LoadROMKifu does. Otherwise it turns the record into a new CPU game:
        /// up player 1, down player 0, CPU level 14, and all time, byoyomi and kouryo values
        /// cleared.
        /// </summary>
        public static int LoadChKifu(string fname)
        {
            if (LoadROMKifu(fname) == 0)
            {
                return 0;
            }
            m_pKifuData.chUpPlayer = 1;
            m_pKifuData.chDownPlayer = 0;
            m_stopData.m_gameMode = Global.GAME_MODE.MODE_CPU_NEW;
            m_stopData.m_rule.nCpuLevel = 14;
            m_pKifuData.chUpTime = 0;
            m_pKifuData.chUpByoyomi = 0;
            m_pKifuData.chUpKouryo = 0;
            m_pKifuData.chDownTime = 0;
            m_pKifuData.chDownByoyomi = 0;
            m_pKifuData.chDownKouryo = 0;
            return 1;
        }
        /// <summary>
        /// Resets the stop data, sets m_bRightKifu from the checksum, then configures a new
        /// two-player game with no time limits and marks the record as ROM.
        /// </summary>
        public static int LoadROMKifu(string fname)
        {
            m_pKifuData = m_stopData.m_kifuData;
            m_bRightKifu = 0;
            m_bRomKifu = 0;
            // Reset runs before the checksum comparison, so GetCheckSum and dwCheckSum are both
            // read from the reset record.
            m_stopData.Reset();
            if (GetCheckSum() != m_pKifuData.dwCheckSum)
            {
                m_bRightKifu = 0;
            }
            else
            {
                m_bRightKifu = 1;
            }
            m_pKifuData.chUpPlayer = 0;
            m_pKifuData.chDownPlayer = 0;
            GameEngine.SetFurikomaResult(MM_SENTE.MM_SENTE_1P);
            m_stopData.m_gameMode = Global.GAME_MODE.MODE_2P_NEW;
            m_stopData.m_rule.nCpuLevel = 1;
            m_stopData.m_rule.nFirstPlayer = 0;
            m_stopData.m_rule.nTeaihatsu = 0;
            m_stopData.m_rule.n1PHaveTime = 0;
            m_stopData.m_rule.n1PBoyomi = 0;
            m_stopData.m_rule.n1PTimeCount = 0;
            m_stopData.m_rule.n2PHaveTime = 0;
            m_stopData.m_rule.n2PBoyomi = 0;
            m_stopData.m_rule.n2PTimeCount = 0;
            m_bRomKifu = 1;
            return 1;
        }
        /// <summary>
        /// Parses a fixed-layout byte file. Bytes 4 to 84 hold the 81 board cells, 85 to 92 the up
        /// stand, 93 to 100 the down stand, 101 the turn, 102 and 103 are kept as byNoUse, and 104
        /// is the move count. Moves follow from byte 108, five bytes each.
        /// </summary>
        public static int LoadRoomKifu(string fname)
        {
            GameEngine.ROOM_DATA gameDataFromRoomKifu = new GameEngine.ROOM_DATA();
            m_pKifuData = m_stopData.m_kifuData;
            m_bRightKifu = 0;

            byte[] file_data = File.ReadAllBytes(fname);
            for (int i=4; i<85 ; i++)
                gameDataFromRoomKifu.byIniBoardX2[i-4] = file_data[i];
            for (int i = 85; i < 93; i++)
                gameDataFromRoomKifu.byIniUpDai[i - 85] = file_data[i];
            for (int i = 93; i < 101; i++)
                gameDataFromRoomKifu.byIniDownDai[i - 93] = file_data[i];
            gameDataFromRoomKifu.byIniTurn = file_data[101];
            gameDataFromRoomKifu.byNoUse[0] = file_data[102];
            gameDataFromRoomKifu.byNoUse[1] = file_data[103];
            // The count is a single byte, so a file lists at most 255 moves. A file shorter than
            // 108 + 5 × nMoves bytes makes the copy loop throw IndexOutOfRangeException.
            gameDataFromRoomKifu.nMoves = file_data[104];
            // The offset i − 108 is split into a record and a byte within it. For example, i = 113
            // gives offset 5, which is move 1, byte 0.
            for (int i = 108; i < 108 + gameDataFromRoomKifu.nMoves * 5; i++)
                gameDataFromRoomKifu.moveData[(i - 108) / 5].data[(i - 108) % 5] = file_data[i];

            m_pKifuData.dwCheckSum = gameDataFromRoomKifu.dwCheckSum;
            m_pKifuData.chUpPlayer = 0;
            m_pKifuData.chDownPlayer = 0;
            for (int v = 0; v < 9; v++)
            {
                for (int h = 0; h < 9; h++)
                {
                    // The two-argument byIniBoard reads a cell and the three-argument form writes
                    // one, so the board is copied cell by cell.
                    m_pKifuData.byIniBoard(v, h, gameDataFromRoomKifu.byIniBoard(v, h));
                }
            }
            for (int i2 = 0; i2 < 8; i2++)
            {
                m_pKifuData.byIniUpDai[i2] = gameDataFromRoomKifu.byIniUpDai[i2];
                m_pKifuData.byIniDownDai[i2] = gameDataFromRoomKifu.byIniDownDai[i2];
            }
            m_pKifuData.byIniTurn = gameDataFromRoomKifu.byIniTurn;
            m_pKifuData.chUpLevel = 0;
            m_pKifuData.chDownLevel = 0;
            m_pKifuData.chTeai = 0;
            m_pKifuData.chUpTime = 0;
            m_pKifuData.chDownTime = 0;
            m_pKifuData.chUpByoyomi = 0;
            m_pKifuData.chDownByoyomi = 0;
            m_pKifuData.chUpKouryo = 0;
            m_pKifuData.chDownKouryo = 0;
            m_pKifuData.nMoves = gameDataFromRoomKifu.nMoves;
            // Copies every slot of moveData, including the slots past nMoves.
            for (int j = 0; j < gameDataFromRoomKifu.moveData.Length; j++)
            {
                m_pKifuData.moveData[j] = gameDataFromRoomKifu.moveData[j];
            }
            // Applies the same new two-player rules with zero times as LoadROMKifu.
            GameEngine.SetFurikomaResult(MM_SENTE.MM_SENTE_1P);
            m_stopData.m_gameMode = Global.GAME_MODE.MODE_2P_NEW;
            m_stopData.m_rule.nCpuLevel = 1;
            m_stopData.m_rule.nFirstPlayer = 0;
            m_stopData.m_rule.nTeaihatsu = 0;
            m_stopData.m_rule.n1PHaveTime = 0;
            m_stopData.m_rule.n1PBoyomi = 0;
            m_stopData.m_rule.n1PTimeCount = 0;
            m_stopData.m_rule.n2PHaveTime = 0;
            m_stopData.m_rule.n2PBoyomi = 0;
            m_stopData.m_rule.n2PTimeCount = 0;
            // Both flags are set to 1 here without a checksum comparison.
            m_bRightKifu = 1;
            m_bRomKifu = 1;
            return 1;
        }
        /// <summary>
        /// Parses a byte file that extends the room layout with a header and play settings. Bytes 4
        /// to 7 hold difficulty, byDiverCount and the two player bytes, and the board starts at
        /// byte 8.
        /// </summary>
        public static int LoadTumiKifu(string fname)
        {
            GameEngine.TUMI_DATA gameDataFromTumiKifu = new GameEngine.TUMI_DATA();
            m_pKifuData = m_stopData.m_kifuData;
            m_bRightKifu = 0;

            byte[] file_data = File.ReadAllBytes(fname);

            gameDataFromTumiKifu.byDifficulty = file_data[4];
            gameDataFromTumiKifu.byDiverCount = file_data[5];
            gameDataFromTumiKifu.chUpPlayer = file_data[6];
            gameDataFromTumiKifu.chDownPlayer = file_data[7];

            // Bytes 8 to 88 are the 81 board cells, then 89 to 96 the up stand and 97 to 104 the
            // down stand.
            for (int i = 8; i < 89; i++)
                gameDataFromTumiKifu.byIniBoardX2[i-8] = file_data[i];
            for (int i = 89; i < 97; i++)
                gameDataFromTumiKifu.byIniUpDai[i - 89] = file_data[i];
            for (int i = 97; i < 105; i++)
                gameDataFromTumiKifu.byIniDownDai[i - 97] = file_data[i];
            // Bytes 105 to 114 hold the turn, the two levels, handicap, times, byoyomi and kouryo,
            // and byte 115 the move count.
            gameDataFromTumiKifu.byIniTurn = file_data[105];
            gameDataFromTumiKifu.chUpLevel = file_data[106];
            gameDataFromTumiKifu.chDownLevel = file_data[107];
            gameDataFromTumiKifu.chTeai = file_data[108];
            gameDataFromTumiKifu.chUpTime = file_data[109];
            gameDataFromTumiKifu.chDownTime = file_data[110];
            gameDataFromTumiKifu.chUpByoyomi = file_data[111];
            gameDataFromTumiKifu.chDownByoyomi = file_data[112];
            gameDataFromTumiKifu.chUpKouryo = file_data[113];
            gameDataFromTumiKifu.chDownKouryo = file_data[114];
            gameDataFromTumiKifu.nMoves = file_data[115];
            // Moves start at byte 116. For example, nMoves = 3 reads bytes 116 to 130.
            for (int i = 116; i < 116 + gameDataFromTumiKifu.nMoves * 5; i++)
                gameDataFromTumiKifu.moveData[(i-116)/5].data[(i-116)%5] = file_data[i];
            m_pKifuData.dwCheckSum = gameDataFromTumiKifu.dwCheckSum;
            // The file's player bytes are only parsed. The record's players are forced to 0 here.
            m_pKifuData.chUpPlayer = 0;
            m_pKifuData.chDownPlayer = 0;
            for (int v = 0; v < 9; v++)
            {
                for (int h = 0; h < 9; h++)
                {
                    m_pKifuData.byIniBoard(v, h, gameDataFromTumiKifu.byIniBoard(v, h));
                }
            }
            for (int i = 0; i < 8; i++)
            {
                m_pKifuData.byIniUpDai[i] = gameDataFromTumiKifu.byIniUpDai[i];
                m_pKifuData.byIniDownDai[i] = gameDataFromTumiKifu.byIniDownDai[i];
            }
            m_pKifuData.byIniTurn = gameDataFromTumiKifu.byIniTurn;
            // Unlike the room loader, levels, handicap and time settings are taken from the file.
            m_pKifuData.chUpLevel = gameDataFromTumiKifu.chUpLevel;
            m_pKifuData.chDownLevel = gameDataFromTumiKifu.chDownLevel;
            m_pKifuData.chTeai = gameDataFromTumiKifu.chTeai;
            m_pKifuData.chUpTime = gameDataFromTumiKifu.chUpTime;
            m_pKifuData.chDownTime = gameDataFromTumiKifu.chDownTime;
            m_pKifuData.chUpByoyomi = gameDataFromTumiKifu.chUpByoyomi;
            m_pKifuData.chDownByoyomi = gameDataFromTumiKifu.chDownByoyomi;
            m_pKifuData.chUpKouryo = gameDataFromTumiKifu.chUpKouryo;
            m_pKifuData.chDownKouryo = gameDataFromTumiKifu.chDownKouryo;
            m_pKifuData.nMoves = gameDataFromTumiKifu.nMoves;
            for (int j = 0; j < gameDataFromTumiKifu.moveData.Length; j++)
            {
                m_pKifuData.moveData[j] = gameDataFromTumiKifu.moveData[j];
            }
            GameEngine.SetFurikomaResult(MM_SENTE.MM_SENTE_1P);
            m_stopData.m_gameMode = Global.GAME_MODE.MODE_2P_NEW;
            m_stopData.m_rule.nCpuLevel = 1;
            m_stopData.m_rule.nFirstPlayer = 0;
            m_stopData.m_rule.nTeaihatsu = 0;
            m_stopData.m_rule.n1PHaveTime = 0;
            m_stopData.m_rule.n1PBoyomi = 0;
            m_stopData.m_rule.n1PTimeCount = 0;
            m_stopData.m_rule.n2PHaveTime = 0;
            m_stopData.m_rule.n2PBoyomi = 0;
            m_stopData.m_rule.n2PTimeCount = 0;
            m_bRightKifu = 1;
            m_bRomKifu = 1;
            return 1;
        }
        /// <summary>
        /// Logs checksum, turn, move count, all 81 board cells and both stands. It logs only the
        /// first 8 moves, five bytes each.
        /// </summary>
        private static void DebugRoomKifu(GameEngine.ROOM_DATA data, string fname)
        {
            Debug.Log("checkSum : " + data.dwCheckSum);
            Debug.Log("byIniTurn : " + data.byIniTurn);
            Debug.Log("nMoves : " + data.nMoves);
            for (int i = 0; i<9; i++)
            {
                for (int j = 0; j<9; j++)
                {
                    Debug.Log("byIniBoard(" + i.ToString() + "," + j.ToString() + ") = " + data.byIniBoard(i, j));
                }
            }
            for (int i = 0; i<8; i++)
            {
                Debug.Log("IniDownDai(" + i.ToString() + ") : " + data.byIniDownDai[i]);
            }
            for (int i = 0; i < 8; i++)
            {
                Debug.Log("IniUpDai(" + i.ToString() + ") : " + data.byIniUpDai[i]);
            }
            for (int i = 0; i<8; i++)
            {
                for (int j = 0; j<5; j++)
                {
                    Debug.Log("moveData(" + i.ToString() + ") : " + data.moveData[i].data[j]);
                }
            }
        }
        /// <summary>
        /// Logs the file name and the move-array length at error level, and every parsed header
        /// field at normal level.
        /// </summary>
        private static void DebugTumeKifu(GameEngine.TUMI_DATA data, string fname)
        {
            Debug.LogError("TumeKifu Info : " + fname);
            Debug.Log("checkSum : " + data.dwCheckSum);
            Debug.Log("byIniTurn : " + data.byIniTurn);
            Debug.Log("nMoves : " + data.nMoves);
            Debug.LogError(data.moveData.Length);
            Debug.Log("byDifficulty : " + data.byDifficulty);
            Debug.Log("byDiverCount : " + data.byDiverCount);
            Debug.Log("chUpPlayer : " + data.chUpPlayer);
            Debug.Log("chDownPlayer : " + data.chDownPlayer);
            Debug.Log("chUpLevel : " + data.chUpLevel);
            Debug.Log("chDownLevel : " + data.chDownLevel);
            Debug.Log("chTeai : " + data.chTeai);
            Debug.Log("chUpTime : " + data.chUpTime);
            Debug.Log("chDownTime : " + data.chDownTime);
            Debug.Log("chUpTime : " + data.chUpTime);
            Debug.Log("chUpByoyomi : " + data.chUpByoyomi);
            Debug.Log("chDownByoyomi : " + data.chDownByoyomi);
            Debug.Log("chUpKouryo : " + data.chUpKouryo);
            Debug.Log("chDownKouryo : " + data.chDownKouryo);
            for (int i = 0; i < 9; i++)
            {
                for (int j = 0; j < 9; j++)
                {
                    Debug.Log("byIniBoard(" + i.ToString() + "," + j.ToString() + ") = " + data.byIniBoard(i, j));
                }
            }
            for (int i = 0; i < 8; i++)
            {
                Debug.Log("IniDownDai(" + i.ToString() + ") : " + data.byIniDownDai[i]);
            }
            for (int i = 0; i < 8; i++)
            {
                Debug.Log("IniUpDai(" + i.ToString() + ") : " + data.byIniUpDai[i]);
            }
            for (int i = 0; i < 8; i++)
            {
                for (int j = 0; j < 5; j++)
                {
                    Debug.Log("moveData(" + i.ToString() + ") : " + data.moveData[i].data[j]);
                }
            }
        }
        /// <summary>
        /// Returns 1 and sets m_bRightKifu when the stored checksum matches GetCheckSum. Otherwise
        /// it returns 0.
        /// </summary>
        public int Load()
        {
            m_pKifuData = m_stopData.m_kifuData;
            m_bRightKifu = 0;
            m_bRomKifu = 0;
            int result = 0;
            if (GetCheckSum() != m_pKifuData.dwCheckSum)
            {
                m_bRightKifu = 0;
            }
            else
            {
                result = 1;
                m_bRightKifu = result;
            }
            return result;
        }
        /// <summary>
        /// Deserializes the slot file, then checks its checksum. Returns 1 on a match, or 0 with
        /// both validity flags cleared.
        /// </summary>
        public static int LoadSlot(string path)
        {
            // g_bRightGifu starts true and is cleared only on a mismatch. A missing file leaves
            // the previous record in place, and that record is what gets checked.
            g_bRightGifu = true;
        
            m_pKifuData = m_stopData.m_kifuData;
            m_bRightKifu = 0;
            m_bRomKifu = 0;
            int return_result = 0;

            LoadFile(path);
            
            if (GetCheckSum() != m_pKifuData.dwCheckSum)
            {
                m_bRightKifu = 0;
                g_bRightGifu = false;
            }
            else
            {
                return_result = 1;
                m_bRightKifu = return_result;
            }

            return return_result;
        }

        public static bool Save(string path)
        {
            // Save 동작
            bool bSaved = false;
        
            m_pKifuData = m_stopData.m_kifuData;
            // The validity flag is recomputed before writing, and m_bRomKifu is cleared, so a
            // saved record no longer counts as ROM.
            if (GameEngine.GetCheckSum() == m_pKifuData.dwCheckSum)
            {
                m_bRightKifu = 1;
            }
            else
            {
                m_bRightKifu = 0;
            }
            m_bRomKifu = 0;

            // Returns true whenever SaveFile returns. An exception from SaveFile propagates
            // instead.
            bSaved = true;
            
            SaveFile(path);
                    
            return bSaved;
        }

        /// <summary>
        /// Writes rule, game mode, furikoma result and kifu as one BinaryFormatter GameData, then
        /// refreshes the save panel entry.
        /// </summary>
        public static void SaveFile(string path)
        {
            string saveFilePath = path;

            FileStream FileWriter;

            if (File.Exists(saveFilePath))
            {
                FileWriter = File.OpenWrite(saveFilePath);
            }
            else
            {
                FileWriter = File.Create(saveFilePath);
            }

            GameData DataBuffer = new GameData(m_stopData.m_rule, m_stopData.m_gameMode, m_stopData.m_furikomaResult, m_stopData.m_kifuData);
            BinaryFormatter bf = new BinaryFormatter();

            bf.Serialize(FileWriter, DataBuffer);

            FileWriter.Close();

            //SaveData UI
            string[] teai_name = { "平手", "香落ち", "右香落ち", "角落ち", "飛車落ち", "飛香落ち", "二枚落ち", "四枚落ち" };
            bool flag2p = false;
            if (m_stopData.m_gameMode == Global.GAME_MODE.MODE_2P_NEW || m_stopData.m_gameMode == Global.GAME_MODE.MODE_2P_CONT)
                flag2p = true;

            // The handicap name is picked by nTeaihatsu. Any value outside 0 to 7 throws
            // IndexOutOfRangeException.
            SavePanelManager.Instance.UpdateSaveItem(teai_name[m_stopData.m_rule.nTeaihatsu], m_szkifuContentInfo1, m_szkifuContentInfo2);
        }

        /// <summary>
        /// Reads a GameData written by SaveFile and replaces m_stopData with it.
        /// </summary>
        public static void LoadFile(string path)
        {
            string saveFilePath = path;

            FileStream FileReader;

            if (File.Exists(saveFilePath))
            {
                FileReader = File.OpenRead(saveFilePath);
            }
            else
            {
                // A missing file is only logged, and m_stopData keeps its previous contents.
                Debug.LogError("File not found");
                return;
            }
            
            BinaryFormatter bf = new BinaryFormatter();
            // The binder rejects any type outside its list, which makes Deserialize throw.
            bf.Binder = new GameDataBinder();

            GameData DataBuffer;
            // The finally block closes the stream even when deserialization throws. The exception
            // then reaches the caller, and m_stopData stays unchanged.
            try
            {
                DataBuffer = (GameData)bf.Deserialize(FileReader);
            }
            finally
            {
                FileReader.Close();
            }

            // m_pKifuData is re-taken from the new stop data so the two refer to the same loaded
            // record.
            m_stopData = DataBuffer.GetGameData();
            m_pKifuData = m_stopData.m_kifuData;
        }

        // Only a saved game record and the types of its fields may be read back from a record file
        sealed class GameDataBinder : SerializationBinder
        {
            /// <summary>
            /// Matches on the full type name only, and the assembly name is not compared. Every
            /// other name ends in SerializationException.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                foreach (Type type in new Type[] { typeof(GameData), typeof(Global.GAME_MODE), typeof(MM_SENTE) })
                {
                    if (typeName == type.FullName)
                    {
                        return type;
                    }
                }
                throw new SerializationException("Unexpected type in a record file: " + typeName);
            }
        }

        /// <summary>
        /// A new CPU game copies its rule into the CPU rule set, and every other mode copies it
        /// into the 2P rule set. Both paths switch to MODE_KIFU_REPLAY.
        /// </summary>
        public static void InitForLoadKifu()
        {
            if (m_stopData.m_gameMode == Global.GAME_MODE.MODE_CPU_NEW)
            {
                Global.g_playRule = m_stopData.m_rule;
                Global.g_ruleSetInfo.ruleSet_cpu = m_stopData.m_rule;
                Global.g_userInfo.SetGameMode(Global.GAME_MODE.MODE_KIFU_REPLAY);
            }
            else
            {
                Global.g_playRule = m_stopData.m_rule;
                Global.g_ruleSetInfo.ruleSet_2p = m_stopData.m_rule;
                Global.g_userInfo.SetGameMode(Global.GAME_MODE.MODE_KIFU_REPLAY);
            }

            SelOppTab.Instance.g_nSelOppTabButtonSelect = 0;

            // System data is saved after the rule sets change, so the copied rules are stored with
            // it.
            ShogiSaveData.g_shogiSaveData.SaveSysData();

            //Hide Cursor;
            GameRes.g_GameRes.HideCursor();
            
            //Update
            OptionTab.ME.UpdateUIToSettingValue(true);
            PlayerInfoRootControl.ME.UpdateValueToSetting();

            // The menu buttons and three settings children are made invisible through alpha, the
            // fade texture is made fully opaque, and then the settings window is deactivated.
            GameMenuTab.ME.menuBtnRoot.GetComponent<UIWidget>().alpha = 0;

            GameSettingWnd.Instance.gameObject.transform.GetChild(1).gameObject.GetComponent<UIWidget>().alpha = 0;
            GameSettingWnd.Instance.gameObject.transform.GetChild(2).gameObject.GetComponent<UIWidget>().alpha = 0;
            GameSettingWnd.Instance.gameObject.transform.GetChild(3).gameObject.GetComponent<UITexture>().alpha = 0;
            GameSettingWnd.Instance.fadeBlack.GetComponent<UITexture>().alpha = 1;

            GameSettingWnd.Instance.gameObject.SetActive(false);

            ShogiWndMgr.Instance.SwitchWindow(0, RESULT_STRING_E_TUMI);
        }
        /// <summary>
        /// Continues a loaded game: CPU games become MODE_CPU_CONT, and 2P or kifu-input games
        /// become MODE_2P_CONT. When neither test holds, the mode is left as it was.
        /// </summary>
        public static void InitForLoadKifuForReplay()
        {
            // ExportGlobalInfos runs before the Global mode tests below.
            ExportGlobalInfos();

            if (Global.IsCpuGame())
            {
                Global.g_playRule = m_stopData.m_rule;
                Global.g_ruleSetInfo.ruleSet_cpu = m_stopData.m_rule;
                Global.g_userInfo.SetGameMode(Global.GAME_MODE.MODE_CPU_CONT);
            }
            else if (Global.Is2PGame() || Global.IsKifuInput())
            {
                Global.g_playRule = m_stopData.m_rule;
                Global.g_ruleSetInfo.ruleSet_2p = m_stopData.m_rule;
                Global.g_userInfo.SetGameMode(Global.GAME_MODE.MODE_2P_CONT);
            }

            SelOppTab.Instance.g_nSelOppTabButtonSelect = 0;

            ShogiSaveData.g_shogiSaveData.SaveSysData();

            //Hide Cursor;
            GameRes.g_GameRes.HideCursor();

            //Update
            OptionTab.ME.UpdateUIToSettingValue(true);
            PlayerInfoRootControl.ME.UpdateValueToSetting();

            // The settings component is destroyed first, the window switches, and a coroutine then
            // closes the settings object.
            GameRes.g_GameRes.GameMenuObj.GetComponent<GameSettingWnd>().MyDestroy();

            ShogiWndMgr.Instance.SwitchWindow(0, RESULT_STRING_E_TUMI);

            GameRes.g_GameRes.StartCoroutine(GameRes.g_GameRes.CloseGameObjectWithoutWatch(GameSettingWnd.Instance.gameObject));
        }
        /// <summary>
        /// Returns 0 in every case.
        /// </summary>
        public int DeleteKifu()
        {
            return 0;
        }
        /// <summary>
        /// Hashes the first byte of byIniBoardX2 and the first byte of the move slot at index
        /// nMoves, which is one past the last move, starting from a fixed seed.
        /// </summary>
        public static uint GetCheckSum()
        {
            byte Board2X = m_pKifuData.byIniBoardX2[0];

            // Reading the end slot creates an empty MOVE_DATA there when the slot is null, so this
            // read changes the record.
            if(m_pKifuData.moveData[m_pKifuData.nMoves] == null)
            {
                m_pKifuData.moveData[m_pKifuData.nMoves] = new MOVE_DATA();
            }

            byte endData = m_pKifuData.moveData[m_pKifuData.nMoves].data[0];
            uint checkSum = 1114904184u;
            int step = 0;
            // Bytes wrap at 255 to 0, so the loop always ends within 255 steps. For example, start
            // 3 and end 5 add 0 and then 4×1+1 = 5, giving seed + 5. Equal bytes add nothing.
            for (byte b = Board2X; b != endData; b += 1)
            {
                checkSum += (uint)(b * step + step);
                step++;
            }
            return checkSum;
        }

        public static void Save_SS_Interface()
        {
            // The board is unrotated before the initial position is sent.
            if (GameExtern.ShogiDXLib.DoSS_IsRotated() != 0)
            {
                GameExtern.ShogiDXLib.DoSS_RotateBoard();
            }
            // The engine board is 16 cells per row with a border. Row i and column j go to
            // (i+1)×16 + (j+1), so cell (0,0) is index 17 and cell (8,8) is index 153.
            int[] board = new int[SS_EDIT_POS_BOARD];
            int[] upDai = new int[8];
            int[] downDai = new int[8];
            for (int i = 0; i <= 8; i++)
            {
                for (int j = 0; j <= 8; j++)
                {
                    board[(i + 1) * 16 + (j + 1)] = m_pKifuData.byIniBoard(i, j);
                }
            }

            for (int i = 0; i < 8; i++)
            {
                upDai[i] = m_pKifuData.byIniUpDai[i];
                downDai[i] = m_pKifuData.byIniDownDai[i];
            }
            GameExtern.ShogiDXLib.DoSS_SetIniBoard(board, upDai, downDai);
            GameExtern.ShogiDXLib.DoSS_SetIniTurn(m_pKifuData.byIniTurn);
            GameExtern.ShogiDXLib.DoSS_SetDojoFuri((int)m_pKifuData.byUnUsed);
            PLAY_SETTING pPlaySetting = new PLAY_SETTING();
            GameExtern.ShogiDXLib.DoSS_GetPlayInfo(pPlaySetting);
            pPlaySetting.nUpPlayer = (int)m_pKifuData.chUpPlayer;
            pPlaySetting.nDownPlayer = (int)m_pKifuData.chDownPlayer;
            pPlaySetting.nUpLevel = (int)m_pKifuData.chUpLevel;
            pPlaySetting.nDownLevel = (int)m_pKifuData.chDownLevel;
            pPlaySetting.nTeaiHatu = (int)m_pKifuData.chTeai;
            // Time bytes are read as signed values. For example, 200 becomes −56, and values below
            // 128 are kept as they are.
            pPlaySetting.nUpTime = (m_pKifuData.chUpTime < 128) ? m_pKifuData.chUpTime : (m_pKifuData.chUpTime - 256);
            pPlaySetting.nUpByoyomi = (int)m_pKifuData.chUpByoyomi;
            pPlaySetting.nUpKouryo = (int)m_pKifuData.chUpKouryo;
            pPlaySetting.nDownTime = (m_pKifuData.chDownTime < 128) ? m_pKifuData.chDownTime : (m_pKifuData.chDownTime - 256);
            pPlaySetting.nDownByoyomi = (int)m_pKifuData.chDownByoyomi;
            pPlaySetting.nDownKouryo = (int)m_pKifuData.chDownKouryo;
            // Unlike the check above, this one requires IsRotated to return exactly 1.
            if (GameExtern.ShogiDXLib.DoSS_IsRotated() == 1)
            {
                GameExtern.ShogiDXLib.DoSS_RotateBoard();
            }
            GameExtern.ShogiDXLib.DoSS_SetPlayInfo(pPlaySetting, 2);
            // The engine kifu is reinitialised, then every recorded move is replayed into it in
            // order.
            GameExtern.ShogiDXLib.DoSS_InitMoveKifu(SS_INIT_KIFU, -1);
            // nTurn starts from the engine's initial turn and flips between 0 and 1 after each
            // move.
            int nTurn = GameExtern.ShogiDXLib.DoSS_GetIniTurn();
            for (int k = 0; k < m_pKifuData.nMoves; k++)
            {
                GameEngine.MOVE move = new GameEngine.MOVE();
                move.byType = 1;
                move.nSrcPos = (short)m_pKifuData.moveData[k].data[0];
                move.nDstPos = (short)m_pKifuData.moveData[k].data[1];
                // With the room flag set, any nonzero byte 3 marks a promotion. Otherwise bit 16
                // of byte 2 marks it, for example 0x13 promotes.
                if (GameExtern.ShogiDXLib.DoGetRoomFlag())
                {
                    if (m_pKifuData.moveData[k].data[3] != 0)
                    {
                        move.nNaru = 8;
                    }
                    else
                    {
                        move.nNaru = 0;
                    }
                }
                else if ((m_pKifuData.moveData[k].data[2] & 16) != 0)
                {
                    move.nNaru = 8;
                }
                else
                {
                    move.nNaru = 0;
                }
                // Bytes 3 and 4 form a little-endian time. For example, 0x10 and 0x01 give 16 +
                // 256 = 272.
                move.nTime = m_pKifuData.moveData[k].data[3] + (m_pKifuData.moveData[k].data[4] << 8);
                move.nDstKind = 0;

                // A destination byte of 255 marks a drop. Both positions become −1, the dropped
                // kind is the low four bits of byte 2, and promotion is cleared.
                if (move.nDstPos == 255)
                {
                    move.nSrcPos = (move.nDstPos = -1);
                    move.nDstKind = (short)(m_pKifuData.moveData[k].data[2] & 15);
                    move.nNaru = 0;
                }
                else
                {
                    // The room format stores the full kind. Otherwise the low four bits are used,
                    // and MASK_GOTE is added when the side to move is not SS_DOWN.
                    if (GameExtern.ShogiDXLib.DoGetRoomFlag())
                    {
                        move.nSrcKind = (short)m_pKifuData.moveData[k].data[2];
                    }
                    else if (nTurn == GameEngine.SS_DOWN)
                    {
                        move.nSrcKind = (short)(m_pKifuData.moveData[k].data[2] & 15);
                    }
                    else
                    {
                        move.nSrcKind = (short)((m_pKifuData.moveData[k].data[2] & 15) | GameEngine.MASK_GOTE);
                    }
                }
                GameExtern.ShogiDXLib.DoSS_PlayMove(move, 1, 1);
                int nKifuSize = GameExtern.ShogiDXLib.DoSS_GetKifuSize(0);
                // The turn alternates, so move k is played by the side the kind calculation above
                // assumes.
                if (nTurn == 0)
                {
                    nTurn = 1;
                }
                else
                {
                    nTurn = 0;
                }
            }
            // After the replay, the last position is set to the move count, the validity flag is
            // cleared, and the whole board is redrawn.
            g_nErrorRet = 0;
            g_nLastPos = m_pKifuData.nMoves;
            m_bRightKifu = 0;
            GameEngine.UpdateBoard(GameEngine.DRAW_TYPE.ALL_BOARD);
        }
    }
}
