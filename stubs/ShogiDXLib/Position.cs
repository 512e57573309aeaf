// Stands in for the native shogi engine (behind GameExtern.ShogiDXLib): the position and shogi's rules.
// Squares are (row<<4)|col with row, col 1..9; a piece is kind | 128 for the UP side; side 0 = DOWN, 1 = UP.
// DOWN moves toward row 1. A move is packed in an int: from | to<<8 | piece<<16 | promote<<24 (from 0xFF = drop).
using System;
using System.Collections.Generic;

namespace GameExtern
{
    internal sealed class Position
    {
        public const int FU = 1, KY = 2, KE = 3, GI = 4, KI = 5, KA = 6, HI = 7, OU = 8, DROP = 0xFF;
        public static readonly int[] Dirs = { -17, -16, -15, -1, 1, 15, 16, 17 };
        public static readonly int[] Value = { 0, 100, 300, 350, 500, 550, 800, 1000, 15000, 550, 550, 550, 550, 0, 1100, 1300 };
        public static readonly bool[] OnBoard = new bool[256];
        static readonly int[] stepMask = new int[16], slideMask = new int[16];

        public int[] B = new int[256];
        public int[,] H = new int[2, 8];
        public int Turn;
        public int[] King = new int[2];
        readonly int[] undo = new int[4096];
        int sp;

        static Position()
        {
            for (int s = 0; s < 256; s++)
            {
                OnBoard[s] = (s >> 4) >= 1 && (s >> 4) <= 9 && (s & 15) >= 1 && (s & 15) <= 9;
            }
            // bits index Dirs, seen from DOWN (forward = -16 = bit 1)
            int gold = Bits(0, 1, 2, 3, 4, 6);
            stepMask[FU] = Bits(1);
            stepMask[GI] = Bits(0, 1, 2, 5, 7);
            stepMask[KI] = stepMask[9] = stepMask[10] = stepMask[11] = stepMask[12] = gold;
            stepMask[OU] = 255;
            stepMask[14] = Bits(1, 3, 4, 6);
            stepMask[15] = Bits(0, 2, 5, 7);
            slideMask[KY] = Bits(1);
            slideMask[KA] = slideMask[14] = Bits(0, 2, 5, 7);
            slideMask[HI] = slideMask[15] = Bits(1, 3, 4, 6);
        }

        static int Bits(params int[] b)
        {
            int m = 0;
            foreach (int i in b)
            {
                m |= 1 << i;
            }
            return m;
        }

        public static int Side(int p) { return (p >> 7) & 1; }
        public static int Base(int kind) { return kind > 8 ? kind - 8 : kind; }
        public static bool CanPromote(int kind) { return kind >= FU && kind <= HI && kind != KI; }
        public static int Norm(int p) { return p <= 0 ? 0 : (p & 31) == 16 ? (p & 128) | OU : p & 0x8F; }
        public static bool InZone(int sq, int s) { int r = sq >> 4; return s == 0 ? r <= 3 : r >= 7; }

        public static bool Dead(int kind, int sq, int s)
        {
            int r = s == 0 ? sq >> 4 : 10 - (sq >> 4);
            return ((kind == FU || kind == KY) && r == 1) || (kind == KE && r <= 2);
        }

        public static int Pack(int from, int to, int piece, bool pro) { return from | (to << 8) | (piece << 16) | (pro ? 1 << 24 : 0); }
        public static int From(int m) { return m & 255; }
        public static int To(int m) { return (m >> 8) & 255; }
        public static int Piece(int m) { return (m >> 16) & 255; }
        public static bool Pro(int m) { return ((m >> 24) & 1) != 0; }

        public Position Clone()
        {
            Position p = new Position();
            p.Set(B, H, Turn);
            return p;
        }

        public void Set(int[] board, int[,] hands, int turn)
        {
            for (int s = 0; s < 256; s++)
            {
                B[s] = OnBoard[s] ? Norm(board[s]) : 0;
            }
            Array.Copy(hands, H, 16);
            Turn = turn;
            FindKings();
        }

        public void FindKings()
        {
            King[0] = King[1] = 0;
            for (int s = 0x11; s <= 0x99; s++)
            {
                if (OnBoard[s] && (B[s] & 15) == OU)
                {
                    King[Side(B[s])] = s;
                }
            }
        }

        public ulong Key()
        {
            ulong k = (ulong)Turn * 0x9E3779B97F4A7C15UL + 1;
            for (int s = 0x11; s <= 0x99; s++)
            {
                k = k * 1099511628211UL ^ (ulong)(B[s] + 1);
            }
            for (int i = 0; i < 16; i++)
            {
                k = k * 1099511628211UL ^ (ulong)H[i >> 3, i & 7];
            }
            return k;
        }

        // ---- making moves (search) ----
        public void Make(int m)
        {
            int from = From(m), to = To(m), pc = Piece(m), s = Side(pc);
            int cap = B[to];
            undo[sp++] = cap;
            undo[sp++] = Turn;
            if (from == DROP)
            {
                H[s, pc & 15]--;
            }
            else
            {
                B[from] = 0;
            }
            if (cap != 0 && (cap & 15) != OU)
            {
                H[s, Base(cap & 15)]++;
            }
            B[to] = Pro(m) ? pc + 8 : pc;
            if ((pc & 15) == OU)
            {
                King[s] = to;
            }
            if ((cap & 15) == OU)
            {
                King[Side(cap)] = 0;
            }
            Turn = s ^ 1;
        }

        public void Unmake(int m)
        {
            int from = From(m), to = To(m), pc = Piece(m), s = Side(pc);
            Turn = undo[--sp];
            int cap = undo[--sp];
            if (cap != 0 && (cap & 15) != OU)
            {
                H[s, Base(cap & 15)]--;
            }
            B[to] = cap;
            if (from == DROP)
            {
                H[s, pc & 15]++;
            }
            else
            {
                B[from] = pc;
            }
            if ((pc & 15) == OU)
            {
                King[s] = from;
            }
            if ((cap & 15) == OU)
            {
                King[Side(cap)] = to;
            }
        }

        // Applies a recorded move without checking it (kifu, file and room moves are trusted).
        // rec is in MOVE array order; fixes rec[3] (piece) and rec[4] (captured). Returns false if it can't be placed.
        public bool Apply(int[] rec)
        {
            int from = rec[0], to = rec[1];
            if (!OnBoard[to] || (from != DROP && !OnBoard[from]))
            {
                return false;
            }
            int pc = from == DROP ? Norm(rec[3]) : (B[from] != 0 ? B[from] : Norm(rec[3]));
            int s = Side(pc), k = pc & 15;
            if (k == 0)
            {
                return false;
            }
            int cap = B[to];
            if (from == DROP)
            {
                k = Base(k);
                pc = (pc & 128) | k;
                if (H[s, k] > 0)
                {
                    H[s, k]--;
                }
            }
            else
            {
                B[from] = 0;
            }
            if (cap != 0 && (cap & 15) != OU)
            {
                H[s, Base(cap & 15)]++;
            }
            bool pro = from != DROP && rec[2] != 0 && CanPromote(k);
            B[to] = pro ? pc + 8 : pc;
            rec[2] = pro ? 8 : 0;
            rec[3] = pc;
            rec[4] = cap;
            Turn = s ^ 1;
            FindKings();
            return true;
        }

        // ---- attacks ----
        static bool StepOk(int p, int i) { return (stepMask[p & 15] >> (Side(p) == 0 ? i : 7 - i) & 1) != 0; }
        static bool SlideOk(int p, int i) { return (slideMask[p & 15] >> (Side(p) == 0 ? i : 7 - i) & 1) != 0; }

        public bool Attacked(int sq, int by)
        {
            for (int i = 0; i < 8; i++)
            {
                int d = Dirs[i], t = sq + d, back = 7 - i;   // attacker at t moves in direction Dirs[back]
                if ((uint)t >= 256 || !OnBoard[t])
                {
                    continue;
                }
                int p = B[t];
                if (p != 0)
                {
                    if (Side(p) == by && (StepOk(p, back) || SlideOk(p, back)))
                    {
                        return true;
                    }
                    continue;
                }
                for (t += d; (uint)t < 256 && OnBoard[t]; t += d)
                {
                    p = B[t];
                    if (p != 0)
                    {
                        if (Side(p) == by && SlideOk(p, back))
                        {
                            return true;
                        }
                        break;
                    }
                }
            }
            int f = by == 0 ? 32 : -32;
            for (int j = -1; j <= 1; j += 2)
            {
                int t = sq + f + j;
                if ((uint)t < 256 && OnBoard[t] && B[t] == ((by << 7) | KE))
                {
                    return true;
                }
            }
            return false;
        }

        public bool InCheck(int s) { return King[s] != 0 && Attacked(King[s], s ^ 1); }
        public bool InCheck() { return InCheck(Turn); }

        // counts[side, sq] = number of that side's pieces attacking sq
        public void Kiki(int[,] counts)
        {
            for (int sq = 0x11; sq <= 0x99; sq++)
            {
                int p = B[sq];
                if (!OnBoard[sq] || p == 0)
                {
                    continue;
                }
                int s = Side(p);
                if ((p & 15) == KE)
                {
                    for (int j = -1; j <= 1; j += 2)
                    {
                        int t = sq + (s == 0 ? -32 : 32) + j;
                        if ((uint)t < 256 && OnBoard[t])
                        {
                            counts[s, t]++;
                        }
                    }
                    continue;
                }
                for (int i = 0; i < 8; i++)
                {
                    int d = Dirs[i];
                    if (StepOk(p, i))
                    {
                        if ((uint)(sq + d) < 256 && OnBoard[sq + d])
                        {
                            counts[s, sq + d]++;
                        }
                    }
                    else if (SlideOk(p, i))
                    {
                        for (int t = sq + d; (uint)t < 256 && OnBoard[t]; t += d)
                        {
                            counts[s, t]++;
                            if (B[t] != 0)
                            {
                                break;
                            }
                        }
                    }
                }
            }
        }

        // ---- move generation ----
        // Pseudo-legal moves of the side to move. full = false leaves out non-promotions of pawn, bishop and rook.
        public int Generate(int[] list, bool full, bool capturesOnly = false)
        {
            int n = 0, s = Turn;
            for (int sq = 0x11; sq <= 0x99; sq++)
            {
                int p = B[sq];
                if (!OnBoard[sq] || p == 0 || Side(p) != s)
                {
                    continue;
                }
                if ((p & 15) == KE)
                {
                    for (int j = -1; j <= 1; j += 2)
                    {
                        n = AddTo(list, n, sq, sq + (s == 0 ? -32 : 32) + j, p, full, capturesOnly);
                    }
                    continue;
                }
                for (int i = 0; i < 8; i++)
                {
                    int d = Dirs[i];
                    if (StepOk(p, i))
                    {
                        n = AddTo(list, n, sq, sq + d, p, full, capturesOnly);
                    }
                    else if (SlideOk(p, i))
                    {
                        for (int t = sq + d; (uint)t < 256 && OnBoard[t]; t += d)
                        {
                            n = AddTo(list, n, sq, t, p, full, capturesOnly);
                            if (B[t] != 0)
                            {
                                break;
                            }
                        }
                    }
                }
            }
            if (capturesOnly)
            {
                return n;
            }
            int pawnFiles = 0;
            for (int sq = 0x11; sq <= 0x99; sq++)
            {
                if (OnBoard[sq] && B[sq] == ((s << 7) | FU))
                {
                    pawnFiles |= 1 << (sq & 15);
                }
            }
            for (int k = FU; k <= HI; k++)
            {
                if (H[s, k] == 0)
                {
                    continue;
                }
                for (int t = 0x11; t <= 0x99; t++)
                {
                    if (OnBoard[t] && B[t] == 0 && !Dead(k, t, s) && !(k == FU && (pawnFiles >> (t & 15) & 1) != 0))
                    {
                        list[n++] = Pack(DROP, t, (s << 7) | k, false);
                    }
                }
            }
            return n;
        }

        int AddTo(int[] list, int n, int from, int to, int p, bool full, bool capturesOnly)
        {
            if ((uint)to >= 256 || !OnBoard[to])
            {
                return n;
            }
            int q = B[to], s = Side(p), k = p & 15;
            bool skipQuiet = capturesOnly && q == 0;
            if (q != 0 && Side(q) == s)
            {
                return n;
            }
            if (CanPromote(k) && (InZone(from, s) || InZone(to, s)))
            {
                list[n++] = Pack(from, to, p, true);
                if (!Dead(k, to, s) && (full || k == KY || k == KE || k == GI) && !skipQuiet)
                {
                    list[n++] = Pack(from, to, p, false);
                }
            }
            else if (!skipQuiet)
            {
                list[n++] = Pack(from, to, p, false);
            }
            return n;
        }

        // true if the move just made (by Side(Piece(m))) leaves the mover's own king safe
        public bool LegalAfter(int m)
        {
            return !InCheck(Side(Piece(m)));
        }

        // a pawn drop giving mate (uchifuzume); call before making m
        public bool IsUchifuzume(int m)
        {
            int pc = Piece(m), s = Side(pc);
            if (From(m) != DROP || (pc & 15) != FU || King[s ^ 1] != To(m) + (s == 0 ? -16 : 16))
            {
                return false;
            }
            Make(m);
            bool mate = !HasLegal(false);
            Unmake(m);
            return mate;
        }

        public bool HasLegal(bool noUchifu)
        {
            int[] list = new int[1024];
            int n = Generate(list, true);
            for (int i = 0; i < n; i++)
            {
                Make(list[i]);
                bool ok = LegalAfter(list[i]);
                Unmake(list[i]);
                if (ok && !(noUchifu && IsUchifuzume(list[i])))
                {
                    return true;
                }
            }
            return false;
        }

        public List<int> Legal(bool full)
        {
            int[] list = new int[1024];
            int n = Generate(list, full);
            List<int> r = new List<int>();
            for (int i = 0; i < n; i++)
            {
                Make(list[i]);
                bool ok = LegalAfter(list[i]);
                Unmake(list[i]);
                if (ok && !IsUchifuzume(list[i]))
                {
                    r.Add(list[i]);
                }
            }
            return r;
        }

        // The move check the board code asks for (DoSS_CheckMoveable), on a position set up with Turn = the mover:
        // 0, 1 may promote, 2 must promote, or <0.
        public int Check(int src, int dst, int koma)
        {
            int pc = Norm(koma), s = Side(pc), k = pc & 15;
            if ((uint)dst >= 256 || !OnBoard[dst] || k == 0)
            {
                return -2;
            }
            int m;
            if (src == DROP || (uint)src >= 256 || !OnBoard[src])
            {
                k = Base(k);
                if (k > HI || H[s, k] <= 0 || B[dst] != 0 || Dead(k, dst, s))
                {
                    return -2;
                }
                if (k == FU)
                {
                    for (int r = 1; r <= 9; r++)
                    {
                        if (B[(r << 4) | (dst & 15)] == ((s << 7) | FU))
                        {
                            return -3;
                        }
                    }
                }
                m = Pack(DROP, dst, (s << 7) | k, false);
            }
            else
            {
                B[src] = pc;
                FindKings();
                int[] list = new int[1024];
                int n = Generate(list, true);
                m = -1;
                for (int i = 0; i < n && m < 0; i++)
                {
                    if (From(list[i]) == src && To(list[i]) == dst)
                    {
                        m = list[i] & ~(1 << 24);
                    }
                }
                if (m < 0)
                {
                    return -2;
                }
            }
            Make(m);
            bool check = InCheck(s);
            Unmake(m);
            if (check)
            {
                return -1;
            }
            if (src != DROP && CanPromote(k) && (InZone(src, s) || InZone(dst, s)))
            {
                return Dead(k, dst, s) ? 2 : 1;
            }
            return 0;
        }
    }
}
