// Stands in for the native shogi engine the game reaches through GameExtern.ShogiDXLib (a plug-in that can't be had):
// a small working replacement with the shapes its callers use. Boards are int[256] on (row<<4)|col squares, pieces
// carry 128 for the UP side, hands are int[8] by kind. "View" members follow the rotation (0xAA-pos, 128 flipped,
// hands swapped); the record, GetKifuMove, GetMove and the initial board are in fixed space.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using Game;

namespace GameExtern
{
    public static class ShogiConst
    {
        public enum KOMA_TYPE
        {
            BIT_MASK_1 = 0x0F,
        }
    }

    public static class ShogiDXLib
    {
        public static int[] koma_Board = new int[256];
        public static int[] koma_nUpDai = new int[8];
        public static int[] koma_nDownDai = new int[8];

        static readonly object lk = new object();
        static Kifu kifu = new Kifu();
        static GameEngine.PLAY_SETTING play = new GameEngine.PLAY_SETTING();
        static int status, playMode, engineType, rotated, dojoFuri, contOuteSide;
        static bool roomFlag;
        static volatile int thinking;
        static volatile bool abortReq;
        static Search searcher;
        static int[] thinkMove;
        static int thinkCode, thinkScore;
        static bool thinkDone;
        static Encoding sjis;

        // ---- lifecycle and optional data files ----
        public static void DoConstructEngine()
        {
            lock (lk)
            {
                kifu = new Kifu();
                play = new GameEngine.PLAY_SETTING();
                status = playMode = engineType = rotated = dojoFuri = 0;
                roomFlag = false;
                thinkDone = false;
                Export();
            }
            UnityEngine.Debug.Log("engine: constructed");
        }

        public static void DoDeleteEngine()
        {
            DoSS_StopThink(0, 1);
        }

        public static int DoSS_ReadJongJokFile(byte[] path) { return OptionalFile(path); }
        public static int DoSS_ReadJongJokFile_Dojo(byte[] path) { return OptionalFile(path); }
        public static int DoSS_ReadPatternFile(byte[] path) { return OptionalFile(path); }
        public static int DoSS_ReadHalfPatternFile(byte[] path) { return OptionalFile(path); }
        public static int DoReadOtiJongsok(byte[] path) { return OptionalFile(path); }

        // Opening books and patterns are not used; a missing file (or null path) answers -1.
        static int OptionalFile(byte[] path)
        {
            try
            {
                Encoding enc = Sjis();
                if (path == null || enc == null)
                {
                    return -1;
                }
                string file = enc.GetString(path).TrimEnd('\0');
                int ret = File.Exists(file) ? 0 : -1;
                UnityEngine.Debug.Log("engine: read " + Path.GetFileName(file) + (ret == 0 ? "" : ": no such file (" + ret + ")"));
                return ret;
            }
            catch (Exception)
            {
                return -1;
            }
        }

        static Encoding Sjis()
        {
            if (sjis == null)
            {
                try
                {
                    sjis = Encoding.GetEncoding(932);
                }
                catch (Exception)
                {
                    sjis = null;
                }
            }
            return sjis;
        }

        // ---- flags and settings ----
        public static void DoSetRoomFlag(int nFlag) { roomFlag = nFlag != 0; }
        public static bool DoGetRoomFlag() { return roomFlag; }

        public static int DoSS_GetStatus(ref int nPlayMode)
        {
            nPlayMode = playMode;
            return status;
        }

        public static void DoSS_SetStatus(int nStatus, int nPlayMode, int nFlag)
        {
            status = nStatus;
            if (nPlayMode != -1)
            {
                playMode = nPlayMode;
            }
        }

        public static void DoSS_SetEngineType(int nType) { engineType = nType; }
        public static int DoSS_GetEngineType() { return engineType; }
        public static void DoSS_SetDojoFuri(int n) { dojoFuri = n; }
        public static byte DoSS_GetDojoFuri() { return (byte)dojoFuri; }

        public static void DoSS_GetPlayInfo(GameEngine.PLAY_SETTING dst)
        {
            CopySetting(play, dst);
        }

        // nNewGame 1 sets up the handicap's starting position with an empty record; 0 and 2 only store.
        public static void DoSS_SetPlayInfo(GameEngine.PLAY_SETTING src, int nNewGame)
        {
            if (src == null)
            {
                return;
            }
            lock (lk)
            {
                CopySetting(src, play);
                if (nNewGame == 1)
                {
                    NewGame(play.nTeaiHatu);
                }
            }
        }

        static void CopySetting(GameEngine.PLAY_SETTING a, GameEngine.PLAY_SETTING b)
        {
            b.nUpPlayer = a.nUpPlayer;
            b.nDownPlayer = a.nDownPlayer;
            b.nUpLevel = a.nUpLevel;
            b.nDownLevel = a.nDownLevel;
            b.nTeaiHatu = a.nTeaiHatu;
            b.nUpTime = a.nUpTime;
            b.nDownTime = a.nDownTime;
            b.nUpByoyomi = a.nUpByoyomi;
            b.nDownByoyomi = a.nDownByoyomi;
            b.nUpKouryo = a.nUpKouryo;
            b.nDownKouryo = a.nDownKouryo;
            b.nUpTimeSet = a.nUpTimeSet;
            b.nDownTimeSet = a.nDownTimeSet;
            b.nWho = a.nWho;
            b.nPlayToEnd = a.nPlayToEnd;
            b.nViewKiki = a.nViewKiki;
            b.nUseJoseki = a.nUseJoseki;
            b.nPatternUse = a.nPatternUse;
            b.nStudyUse = a.nStudyUse;
            b.nViewJongJok = a.nViewJongJok;
            b.nRandomize = a.nRandomize;
        }

        // Even game, or a handicap taking pieces from UP (上手), who then moves first.
        // nTeaiHatu is SS_TEAIHATU_* (0 HIRATE .. 7 KAKUHISYAKYOUKEI, 8 MIGIKYOU, in the order of `removed`).
        static void NewGame(int teai)
        {
            int h = teai > 0 && teai < 9 ? teai : 0;
            int[] b = new int[256], back = { 2, 3, 4, 5, 8, 5, 4, 3, 2 };
            for (int c = 1; c <= 9; c++)
            {
                b[0x10 | c] = 128 | back[c - 1];
                b[0x30 | c] = 128 | Position.FU;
                b[0x70 | c] = Position.FU;
                b[0x90 | c] = back[c - 1];
            }
            b[0x22] = 128 | Position.HI;
            b[0x28] = 128 | Position.KA;
            b[0x82] = Position.KA;
            b[0x88] = Position.HI;
            int[][] removed = { new int[0], new[] { 0x19 }, new[] { 0x28 }, new[] { 0x22 }, new[] { 0x22, 0x19 },
                new[] { 0x22, 0x28 }, new[] { 0x22, 0x28, 0x11, 0x19 }, new[] { 0x22, 0x28, 0x11, 0x19, 0x12, 0x18 }, new[] { 0x11 } };
            foreach (int sq in removed[h])
            {
                b[sq] = 0;
            }
            kifu.IniB = b;
            kifu.IniH = new int[2, 8];
            kifu.IniTurn = h > 0 ? 1 : 0;
            kifu.Recs.Clear();
            kifu.GoTo(0);
            Export();
        }

        // ---- sides and view space ----
        static int SS(int side) { return side == 1 ? GameEngine.SS_UP : GameEngine.SS_DOWN; }
        static int FromSS(int v) { return v == GameEngine.SS_UP ? 1 : 0; }
        static int VSq(int s) { return rotated != 0 ? 0xAA - s : s; }
        static int VPc(int p) { return rotated != 0 && p > 0 ? p ^ 128 : p; }

        static void Export()
        {
            Export(koma_Board, koma_nUpDai, koma_nDownDai);
        }

        static void Export(int[] board, int[] up, int[] down)
        {
            Position p = kifu.Pos;
            for (int v = 0; v < 256; v++)
            {
                board[v] = Position.OnBoard[v] ? VPc(p.B[VSq(v)]) : 0;
            }
            int top = rotated != 0 ? 0 : 1;
            for (int k = 0; k < 8; k++)
            {
                up[k] = p.H[top, k];
                down[k] = p.H[top ^ 1, k];
            }
        }

        static int[] ToRec(GameEngine.MOVE m)
        {
            return new[] { m.nSrcPos, m.nDstPos, m.nNaru, m.nSrcKind, m.nDstKind, m.nTime, m.nProperty, m.nFrequency, m.nRating, m.nMode, m.byType };
        }

        static void FromRec(int[] r, GameEngine.MOVE m)
        {
            m.nSrcPos = r[0];
            m.nDstPos = r[1];
            m.nNaru = r[2];
            m.nSrcKind = r[3];
            m.nDstKind = r[4];
            m.nTime = r[5];
            m.nProperty = r[6];
            m.nFrequency = r[7];
            m.nRating = r[8];
            m.nMode = r[9];
            m.byType = (byte)r[10];
        }

        static void RotRec(int[] r)
        {
            if (r[0] < 0)
            {
                return;
            }
            for (int i = 0; i < 2; i++)
            {
                if ((uint)r[i] < 256 && Position.OnBoard[r[i]])
                {
                    r[i] = 0xAA - r[i];
                }
            }
            for (int i = 3; i < 5; i++)
            {
                if (r[i] > 0)
                {
                    r[i] ^= 128;
                }
            }
        }

        public static int DoSS_IsRotated() { return rotated; }

        public static void DoSS_RotateBoard()
        {
            lock (lk)
            {
                rotated ^= 1;
                Export();
            }
        }

        public static void DoRotateMove(GameEngine.MOVE move)
        {
            if (move == null)
            {
                return;
            }
            int[] r = ToRec(move);
            RotRec(r);
            FromRec(r, move);
        }

        // ---- initial position, turn and record ----
        // The caller then starts the record with DoSS_InitMoveKifu, which sets up the position.
        public static void DoSS_SetIniBoard(int[] board, int[] upDai, int[] downDai)
        {
            lock (lk)
            {
                for (int s = 0; s < 256; s++)
                {
                    kifu.IniB[s] = Position.OnBoard[s] ? Position.Norm(board[s]) : 0;
                }
                for (int k = 0; k < 8; k++)
                {
                    kifu.IniH[1, k] = upDai[k];
                    kifu.IniH[0, k] = downDai[k];
                }
            }
        }

        public static void DoSS_GetIniBoard(int[] board, int[] upDai, int[] downDai)
        {
            lock (lk)
            {
                Array.Copy(kifu.IniB, board, 256);
                for (int k = 0; k < 8; k++)
                {
                    upDai[k] = kifu.IniH[1, k];
                    downDai[k] = kifu.IniH[0, k];
                }
            }
        }

        public static void DoSS_SetIniTurn(int nTurn) { kifu.IniTurn = FromSS(nTurn); }

        public static int DoSS_GetIniTurn() { return SS(kifu.IniTurn); }
        public static int DoSS_GetTurn() { return SS(kifu.Pos.Turn); }

        public static void DoSS_SetTurn(int nTurn)
        {
            lock (lk)
            {
                kifu.Pos.Turn = FromSS(nTurn);
                kifu.Keys[kifu.Cur] = kifu.Pos.Key();
                kifu.Checks[kifu.Cur] = kifu.Pos.InCheck();
            }
        }

        // SS_INIT_KIFU clears every move and shows the initial position; SS_DEL_KIFU cuts the record after nPos.
        public static void DoSS_InitMoveKifu(int nMode, int nPos)
        {
            lock (lk)
            {
                if (nMode != GameEngine.SS_DEL_KIFU)
                {
                    kifu.Recs.Clear();
                    nPos = 0;
                }
                kifu.GoTo(nPos);
                kifu.Cut();
                Export();
            }
        }

        // A move in view space, played at the current position (the rest of the record is cut off);
        // nSrcPos < 0 appends a result record.
        public static int DoSS_PlayMove(GameEngine.MOVE move, int a1, int a2)
        {
            if (move == null)
            {
                return -1;
            }
            lock (lk)
            {
                int[] r = ToRec(move);
                if (rotated != 0)
                {
                    RotRec(r);
                }
                bool ok = kifu.Play(r);
                Export();
                return ok ? 0 : -1;
            }
        }

        // Board edit: move nSrcKind from a square or area to a square or area (SS_EDIT_POS_* flags, view space);
        // the edited position becomes the initial position of an empty record.
        public static void DoSS_PlayEditMove(int[] move)
        {
            int src = move[0], dst = move[1], pc = Position.Norm(move[3]), k = Position.Base(pc & 15);
            if (k == 0)
            {
                return;
            }
            lock (lk)
            {
                Position p = kifu.Pos;
                int top = rotated != 0 ? 0 : 1;
                if ((src & GameEngine.SS_EDIT_POS_BOARD) != 0 && Position.OnBoard[src & 0xFF])
                {
                    p.B[VSq(src & 0xFF)] = 0;
                }
                else if ((src & GameEngine.SS_EDIT_POS_UPDAI) != 0 && p.H[top, k] > 0)
                {
                    p.H[top, k]--;
                }
                else if ((src & GameEngine.SS_EDIT_POS_DOWNDAI) != 0 && p.H[top ^ 1, k] > 0)
                {
                    p.H[top ^ 1, k]--;
                }
                if ((dst & GameEngine.SS_EDIT_POS_BOARD) != 0 && Position.OnBoard[dst & 0xFF])
                {
                    p.B[VSq(dst & 0xFF)] = VPc(pc);
                }
                else if ((dst & GameEngine.SS_EDIT_POS_UPDAI) != 0 && k != Position.OU)
                {
                    p.H[top, k]++;
                }
                else if ((dst & GameEngine.SS_EDIT_POS_DOWNDAI) != 0 && k != Position.OU)
                {
                    p.H[top ^ 1, k]++;
                }
                kifu.IniB = (int[])p.B.Clone();
                kifu.IniH = (int[,])p.H.Clone();
                kifu.IniTurn = p.Turn;
                kifu.Recs.Clear();
                kifu.GoTo(0);
                Export();
            }
        }

        // SS_KIFU_NUM counts the result record too, SS_KIFU_ONLY the real moves.
        public static int DoSS_GetKifuSize(int nKind)
        {
            lock (lk)
            {
                return nKind == GameEngine.SS_KIFU_NUM ? kifu.Recs.Count : kifu.Real;
            }
        }

        // Record number nIndex (from 1) in fixed space; zeroed when out of range.
        public static int DoSS_GetKifuMove(GameEngine.MOVE move, int nIndex, int a2, int a3)
        {
            lock (lk)
            {
                bool ok = nIndex >= 1 && nIndex <= kifu.Recs.Count;
                FromRec(ok ? kifu.Recs[nIndex - 1] : new int[11], move);
                return ok ? 0 : -1;
            }
        }

        // The move that led to the current position, in view space; zeroed at position 0.
        public static void DoSS_GetLastMove(GameEngine.MOVE move, int nMode = 0)
        {
            lock (lk)
            {
                int[] r = kifu.Last != null ? (int[])kifu.Last.Clone() : new int[11];
                if (rotated != 0)
                {
                    RotRec(r);
                }
                FromRec(r, move);
            }
        }

        public static int DoSS_GetCurrentPos(int nMode = 0) { return kifu.Cur; }

        public static int DoSS_Replay(int nPos)
        {
            lock (lk)
            {
                kifu.GoTo(nPos);
                Export();
                return kifu.Cur;
            }
        }

        public static int DoSS_Replay_Rel(int nDelta)
        {
            lock (lk)
            {
                kifu.GoTo(kifu.Cur + nDelta);
                Export();
                return kifu.Cur;
            }
        }

        // Takes back plies (at least one) until a human is to move, then cuts the record there.
        public static int DoSS_Mata()
        {
            lock (lk)
            {
                if (kifu.Cur > 0)
                {
                    do
                    {
                        kifu.GoTo(kifu.Cur - 1);
                    }
                    while (kifu.Cur > 0 && PlayerOf(kifu.Pos.Turn) != GameEngine.SS_HUMAN_PLAYER);
                    kifu.Cut();
                    Export();
                }
                return kifu.Cur;
            }
        }

        static int PlayerOf(int side) { return side == 1 ? play.nUpPlayer : play.nDownPlayer; }

        // ---- board access ----
        public static void DoSS_GetBoard(out int[] board, out int[] upDai, out int[] downDai, int nMode = 0)
        {
            board = new int[256];
            upDai = new int[8];
            downDai = new int[8];
            lock (lk)
            {
                Export(board, upDai, downDai);
            }
        }

        // Checks a move on the given view-space arrays: 0, SS_NARUABLE, SS_MUSTNARU, or SS_CANTMOVE / SS_NIHU / SS_OTE.
        public static int DoSS_CheckMoveable(int[] board, int[] upDai, int[] downDai, int nSrcPos, int nDstPos, int nKoma)
        {
            int[,] h = new int[2, 8];
            for (int k = 0; k < 8; k++)
            {
                h[1, k] = upDai[k];
                h[0, k] = downDai[k];
            }
            Position p = new Position();
            p.Set(board, h, Position.Side(nKoma));
            int r = p.Check(nSrcPos, nDstPos, nKoma);
            return r == -3 ? GameEngine.SS_NIHU : r == -2 ? GameEngine.SS_CANTMOVE : r == -1 ? GameEngine.SS_OTE
                : r == 2 ? GameEngine.SS_MUSTNARU : r == 1 ? GameEngine.SS_NARUABLE : 0;
        }

        // (DOWN count << 4) | UP count per view square.
        public static void DoSS_GetKikiBoard(out int[] kiki)
        {
            kiki = new int[256];
            int[,] c = new int[2, 256];
            lock (lk)
            {
                kifu.Pos.Kiki(c);
            }
            for (int v = 0; v < 256; v++)
            {
                if (Position.OnBoard[v])
                {
                    int s = VSq(v);
                    kiki[v] = (Math.Min(c[0, s], 15) << 4) | Math.Min(c[1, s], 15);
                }
            }
        }

        public static void DoSS_SetKikiBoard()
        {
        }

        // ---- rule queries ----
        public static int DoSS_GetCurrentPlayer()
        {
            lock (lk)
            {
                return PlayerOf(kifu.Pos.Turn);
            }
        }

        public static int DoSS_CheckOute()
        {
            lock (lk)
            {
                return kifu.Pos.InCheck() ? 1 : 0;
            }
        }

        // 2 = the same position a 4th time (draw), 3 = and one side gave check with every move of the cycle.
        public static int DoSS_CheckSennichite()
        {
            lock (lk)
            {
                int who, r = kifu.Repetition(out who);
                if (r == 3)
                {
                    contOuteSide = who;
                }
                return r;
            }
        }

        public static int DoSS_GetContinueOuteTurn()
        {
            return SS(rotated != 0 ? contOuteSide ^ 1 : contOuteSide);
        }

        public static int DoSS_CheckBeforeThink(int a0, int a1, ref int nResult)
        {
            return DoSS_BeforeThink(a0, a1, ref nResult);
        }

        // GAME_RESULT of the position reached: mate, mate by a dropped pawn, perpetual check, repetition, or none.
        public static int DoSS_BeforeThink(int a0, int a1, ref int nResult)
        {
            lock (lk)
            {
                int who, r;
                if (!kifu.Pos.HasLegal(true))
                {
                    nResult = (int)(PawnDropMated(kifu.Last, kifu.Pos) ? GameEngine.GAME_RESULT.UTIFU_TUMI : GameEngine.GAME_RESULT.TUMI);
                }
                else if ((r = kifu.Repetition(out who)) == 3)
                {
                    contOuteSide = who;
                    nResult = (int)GameEngine.GAME_RESULT.CONTINUE_OUTE;
                }
                else
                {
                    nResult = (int)(r == 2 ? GameEngine.GAME_RESULT.SENNICHITE : GameEngine.GAME_RESULT.NONE);
                }
                return nResult;
            }
        }

        // The side to move, having no move, is in check from a pawn just dropped (uchifuzume).
        static bool PawnDropMated(int[] last, Position p)
        {
            return last != null && last[0] == Position.DROP && (last[3] & 15) == Position.FU && p.InCheck();
        }

        // ---- thinking ----
        // Thinks for the side to move on the caller's (worker) thread against a private copy; DoSS_StopThink ends it.
        // Returns 0 when a move (or a judgement before moving) is ready for DoSS_GetMove, 3 when the side has no move.
        public static int DoSS_StartThink(int p1, int p2, int a2, int a3, int nKaiseki)
        {
            Position pos;
            Search s;
            List<ulong> keys;
            List<bool> checks;
            List<int> movers;
            int[] last;
            int level, rand, type;
            lock (lk)
            {
                if (thinking != 0)
                {
                    return -1;
                }
                thinking = 1;
                abortReq = false;
                thinkDone = false;
                pos = kifu.Pos.Clone();
                keys = new List<ulong>(kifu.Keys);
                checks = new List<bool>(kifu.Checks);
                movers = new List<int>(kifu.Movers);
                last = kifu.Last;
                level = pos.Turn == 1 ? play.nUpLevel : play.nDownLevel;
                rand = play.nRandomize;
                type = engineType;
                s = searcher = new Search(pos);
            }
            int code = GameEngine.SS_ERROR, score = 0, move = -1;
            try
            {
                code = Think(s, pos, keys, checks, movers, last, level, rand, type, out move, out score);
            }
            catch (Exception)
            {
                move = -1;
            }
            lock (lk)
            {
                if (!abortReq)
                {
                    thinkCode = code;
                    thinkScore = Math.Max(-3000, Math.Min(3000, score));
                    thinkMove = null;
                    if (move >= 0)
                    {
                        int to = Position.To(move);
                        thinkMove = new[] { Position.From(move), to, Position.Pro(move) ? 8 : 0, Position.Piece(move), pos.B[to], 0, 0, 0, 0, 0, 0 };
                    }
                    thinkDone = true;
                }
                searcher = null;
                thinking = 0;
            }
            return code == GameEngine.SS_TUMI_ONCOM ? 3 : 0;
        }

        static int Think(Search s, Position pos, List<ulong> keys, List<bool> checks, List<int> movers, int[] last,
            int level, int rand, int type, out int move, out int score)
        {
            move = -1;
            score = 0;
            int side = pos.Turn, who;
            List<int> moves = pos.Legal(false);
            if (moves.Count == 0)
            {
                score = -Search.MATE;
                return PawnDropMated(last, pos) ? GameEngine.SS_UTIHU_TUME : GameEngine.SS_TUMI_ONCOM;
            }
            int rep = Kifu.Repetition(keys, checks, movers, out who);
            if (rep == 3)
            {
                lock (lk)
                {
                    contOuteSide = who;
                }
                return GameEngine.SS_SENITITE_OTE;
            }
            if (type != GameEngine.SS_ENGINE_NORM && pos.InCheck())   // tsume: the callers set NORM or HITSITAISEN
            {
                move = s.Defend(pos.Legal(true), 13, 8000, out score);
            }
            else
            {
                level = Math.Max(0, Math.Min(15, level));
                int depth = level < 2 ? 1 : level < 5 ? 2 : level < 9 ? 3 : level < 13 ? 4 : 5;
                int n = moves.Count;
                int?[] fixedScore = new int?[n];
                int[] noise = new int[n];
                Random rnd = new Random(Environment.TickCount ^ Thread.CurrentThread.ManagedThreadId);
                for (int i = 0; i < n; i++)
                {
                    noise[i] = rand != 0 ? rnd.Next(10 + (15 - level) * 4) : 0;
                    pos.Make(moves[i]);
                    int r = RepAfter(pos, keys, checks, movers, side, out who);
                    pos.Unmake(moves[i]);
                    if (r == 3)
                    {
                        fixedScore[i] = who == side ? -Search.MATE / 2 : Search.MATE / 2;
                    }
                    else if (r == 2)
                    {
                        fixedScore[i] = 0;
                    }
                }
                move = s.Run(moves, fixedScore, noise, depth, 1500 + level * 300, out score);
            }
            pos.Make(move);
            int code = GameEngine.SS_OK;
            if (!pos.HasLegal(true))
            {
                code = GameEngine.SS_TUMI_ONOPP;
            }
            else if (rep == 2 || RepAfter(pos, keys, checks, movers, side, out who) == 2)
            {
                code = GameEngine.SS_SENITITE;
            }
            else if (pos.InCheck())
            {
                code = GameEngine.SS_OTE_ONOPP;
            }
            pos.Unmake(move);
            return code;
        }

        static int RepAfter(Position pos, List<ulong> keys, List<bool> checks, List<int> movers, int side, out int who)
        {
            keys.Add(pos.Key());
            checks.Add(pos.InCheck());
            movers.Add(side);
            int r = Kifu.Repetition(keys, checks, movers, out who);
            keys.RemoveAt(keys.Count - 1);
            checks.RemoveAt(checks.Count - 1);
            movers.RemoveAt(movers.Count - 1);
            return r;
        }

        public static int DoSS_IsThinking() { return thinking; }

        // nAbort 0: stop and keep the best move so far; 1: stop and throw the result away.
        public static void DoSS_StopThink(int a0, int nAbort)
        {
            lock (lk)
            {
                if (thinking != 0)
                {
                    abortReq |= nAbort != 0;
                    searcher.Stop = true;
                }
                if (nAbort != 0)
                {
                    thinkDone = false;
                }
            }
            for (int i = 0; i < 5000 && thinking != 0; i++)
            {
                Thread.Sleep(1);
            }
        }

        // moves[0..10] is a header whose first int is the count N; moves[11*k..] holds move k (fixed space).
        public static int DoSS_GetMove(int[] moves, int[] state, ref int nThinkRet, ref int nMoveAttr)
        {
            lock (lk)
            {
                Array.Clear(moves, 0, moves.Length);
                Array.Clear(state, 0, state.Length);
                nMoveAttr = 0;
                if (!thinkDone)
                {
                    return GameEngine.SS_ERROR;
                }
                nThinkRet = thinkScore;
                if (thinkMove != null)
                {
                    moves[0] = 1;
                    Array.Copy(thinkMove, 0, moves, 11, 11);
                }
                return thinkCode;
            }
        }

        // ---- move text (Shift-JIS): ▲ marks DOWN's moves, △ UP's ----
        static readonly string[] names = { "", "歩", "香", "桂", "銀", "金", "角", "飛", "玉", "と", "成香", "成桂", "成銀", "", "馬", "龍" };
        const string zen = "０１２３４５６７８９", kan = "〇一二三四五六七八九";

        public static int DoSS_GetStringFromMove_JP_A3(int nIndex, byte[] byMoveNo, byte[] byWho, byte[] byKifu, byte[] byRemain, int nMode)
        {
            string text = string.Empty, mark = string.Empty;
            lock (lk)
            {
                if (nIndex >= 1 && nIndex <= kifu.Recs.Count && kifu.Recs[nIndex - 1][0] >= 0 && Position.OnBoard[kifu.Recs[nIndex - 1][1] & 0xFF])
                {
                    int[] r = kifu.Recs[nIndex - 1], prev = nIndex > 1 ? kifu.Recs[nIndex - 2] : null;
                    int to = r[1], side = Position.Side(r[3]), k = r[3] & 15;
                    mark = side == 0 ? "▲" : "△";
                    text = prev != null && prev[1] == to ? "同　" : zen[10 - (to & 15)].ToString() + kan[to >> 4];
                    text += names[k];
                    if (r[0] == Position.DROP)
                    {
                        text += "打";
                    }
                    else if (r[2] != 0)
                    {
                        text += "成";
                    }
                    else if (Position.CanPromote(k) && (Position.InZone(r[0], side) || Position.InZone(to, side)))
                    {
                        text += "不成";
                    }
                }
            }
            Write(byMoveNo, mark + text);
            Write(byWho, mark);
            Write(byKifu, mark + text);
            Write(byRemain, text);
            return text.Length > 0 ? 0 : -1;
        }

        // The caller decodes the buffers as CP932 itself, so the encoding is there.
        static void Write(byte[] buf, string s)
        {
            Array.Clear(buf, 0, buf.Length);
            byte[] b = Sjis().GetBytes(s);
            Array.Copy(b, buf, Math.Min(b.Length, buf.Length - 1));
        }
    }
}
