// Stands in for the native shogi engine (behind GameExtern.ShogiDXLib): the game record.
// Initial board and turn, moves 1..N in fixed (unrotated) space as MOVE arrays of 11 ints, an optional
// trailing result record (nSrcPos = nDstPos = -1), and the position after the first Cur moves.
using System;
using System.Collections.Generic;

namespace GameExtern
{
    internal sealed class Kifu
    {
        public const int MAX = 400;
        public int[] IniB = new int[256];
        public int[,] IniH = new int[2, 8];
        public int IniTurn;
        public readonly List<int[]> Recs = new List<int[]>();
        public int Cur;
        public readonly Position Pos = new Position();
        // index i = after i plies: position key, whether the side to move is in check, side that made move i
        public readonly List<ulong> Keys = new List<ulong>();
        public readonly List<bool> Checks = new List<bool>();
        public readonly List<int> Movers = new List<int>();

        public Kifu()
        {
            GoTo(0);
        }

        public bool HasResult { get { return Recs.Count > 0 && Recs[Recs.Count - 1][0] < 0; } }
        public int Real { get { return Recs.Count - (HasResult ? 1 : 0); } }
        public int[] Last { get { return Cur > 0 ? Recs[Cur - 1] : null; } }

        public void GoTo(int p)
        {
            p = Math.Max(0, Math.Min(p, Real));
            Pos.Set(IniB, IniH, IniTurn);
            Keys.Clear();
            Checks.Clear();
            Movers.Clear();
            Keys.Add(Pos.Key());
            Checks.Add(Pos.InCheck());
            Movers.Add(-1);
            Cur = 0;
            while (Cur < p)
            {
                Step(Recs[Cur]);
            }
        }

        void Step(int[] rec)
        {
            Pos.Apply(rec);
            Cur++;
            Keys.Add(Pos.Key());
            Checks.Add(Pos.InCheck());
            Movers.Add(Position.Side(rec[3]));
        }

        public void Cut()
        {
            if (Recs.Count > Cur)
            {
                Recs.RemoveRange(Cur, Recs.Count - Cur);
            }
        }

        // Appends at the current position, cutting off what followed; a result record leaves the board alone.
        public bool Play(int[] rec)
        {
            Cut();
            if (Recs.Count >= MAX)
            {
                return false;
            }
            Recs.Add(rec);
            if (rec[0] >= 0)
            {
                Step(rec);
            }
            return true;
        }

        // 0 none, 2 the last position occurred for the 4th time, 3 and every move of `who` in the cycle gave check
        public static int Repetition(List<ulong> keys, List<bool> checks, List<int> movers, out int who)
        {
            who = -1;
            int n = keys.Count - 1, cnt = 0, first = -1;
            for (int i = n; i >= 0 && cnt < 4; i--)
            {
                if (keys[i] == keys[n])
                {
                    cnt++;
                    first = i;
                }
            }
            if (cnt < 4)
            {
                return 0;
            }
            bool[] any = new bool[2], all = { true, true };
            for (int j = first + 1; j <= n; j++)
            {
                int s = movers[j];
                if (s < 0)
                {
                    continue;
                }
                any[s] = true;
                all[s] &= checks[j];
            }
            for (int s = 0; s < 2; s++)
            {
                if (any[s] && all[s])
                {
                    who = s;
                    return 3;
                }
            }
            return 2;
        }

        public int Repetition(out int who)
        {
            return Repetition(Keys, Checks, Movers, out who);
        }
    }
}
