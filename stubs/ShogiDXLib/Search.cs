// Stands in for the native shogi engine (behind GameExtern.ShogiDXLib): the computer player.
// Alpha-beta with iterative deepening and a capture search on a private copy of the position,
// material + simple positional evaluation; and a small mate search for the defender of a tsume problem.
using System;
using System.Collections.Generic;

namespace GameExtern
{
    internal sealed class Search
    {
        public const int MATE = 30000, INF = 32000, NO_MATE = 999;
        const int MAXPLY = 64;
        public volatile bool Stop;
        readonly Position pos;
        readonly int[][] lists = new int[MAXPLY][];
        readonly int[][] keys = new int[MAXPLY][];
        readonly int[] killer = new int[MAXPLY];
        DateTime deadline = DateTime.MaxValue;
        long nodes, budgetEnd;
        bool aborted, budgetOut;

        public Search(Position p)
        {
            pos = p;
            for (int i = 0; i < MAXPLY; i++)
            {
                lists[i] = new int[1024];
                keys[i] = new int[1024];
            }
        }

        bool Halt()
        {
            if ((++nodes & 1023) == 0 && (Stop || DateTime.UtcNow > deadline))
            {
                aborted = true;
            }
            return aborted;
        }

        // Chooses among root moves; fixedScore[i] != null skips the search of move i (repetitions).
        public int Run(List<int> root, int?[] fixedScore, int[] noise, int maxDepth, int ms, out int score)
        {
            deadline = DateTime.UtcNow.AddMilliseconds(ms);
            int n = root.Count;
            int[] order = new int[n];
            for (int i = 0; i < n; i++)
            {
                order[i] = i;
            }
            Array.Sort(OrderKeys(root), order);
            int best = order[0];
            score = 0;
            for (int depth = 1; depth <= maxDepth && !aborted; depth++)
            {
                int alpha = -INF, bestI = -1;
                foreach (int i in order)
                {
                    int v;
                    if (fixedScore[i].HasValue)
                    {
                        v = fixedScore[i].Value;
                    }
                    else
                    {
                        pos.Make(root[i]);
                        v = -AlphaBeta(depth - 1, -INF, -(alpha - noise[i]), 1);
                        pos.Unmake(root[i]);
                    }
                    if (aborted)
                    {
                        break;
                    }
                    if (v + noise[i] > alpha)
                    {
                        alpha = v + noise[i];
                        bestI = i;
                        score = v;
                    }
                }
                if (bestI >= 0)
                {
                    best = bestI;
                    int at = Array.IndexOf(order, bestI);
                    Array.Copy(order, 0, order, 1, at);
                    order[0] = bestI;
                }
                if (Math.Abs(score) > MATE - 100)
                {
                    break;
                }
            }
            return root[best];
        }

        int[] OrderKeys(List<int> moves)
        {
            int[] k = new int[moves.Count];
            for (int i = 0; i < k.Length; i++)
            {
                k[i] = -MoveOrder(moves[i], 0);
            }
            return k;
        }

        int MoveOrder(int m, int ply)
        {
            int cap = pos.B[Position.To(m)], pc = Position.Piece(m);
            int s = 0;
            if (cap != 0)
            {
                s += 100000 + Position.Value[cap & 15] * 16 - Position.Value[pc & 15] / 16;
            }
            if (Position.Pro(m))
            {
                s += 20000 + Position.Value[(pc & 15) + 8] - Position.Value[pc & 15];
            }
            if (m == killer[ply])
            {
                s += 50000;
            }
            return s;
        }

        int Sorted(int[] list, int n, int ply)
        {
            int[] k = keys[ply];
            for (int i = 0; i < n; i++)
            {
                k[i] = -MoveOrder(list[i], ply);
            }
            Array.Sort(k, list, 0, n);
            return n;
        }

        int AlphaBeta(int depth, int alpha, int beta, int ply)
        {
            if (Halt())
            {
                return 0;
            }
            if (depth <= 0 || ply >= MAXPLY - 8)
            {
                return Quiesce(alpha, beta, ply, 0);
            }
            int[] list = lists[ply];
            int n = Sorted(list, pos.Generate(list, false), ply);
            int best = -INF, legal = 0;
            for (int i = 0; i < n; i++)
            {
                int m = list[i];
                if (Position.From(m) == Position.DROP && pos.IsUchifuzume(m))
                {
                    continue;
                }
                pos.Make(m);
                if (!pos.LegalAfter(m))
                {
                    pos.Unmake(m);
                    continue;
                }
                legal++;
                int v = -AlphaBeta(depth - 1, -beta, -alpha, ply + 1);
                pos.Unmake(m);
                if (aborted)
                {
                    return 0;
                }
                if (v > best)
                {
                    best = v;
                    if (v > alpha)
                    {
                        alpha = v;
                        if (alpha >= beta)
                        {
                            if (pos.B[Position.To(m)] == 0)
                            {
                                killer[ply] = m;
                            }
                            break;
                        }
                    }
                }
            }
            return legal == 0 ? -MATE + ply : best;
        }

        int Quiesce(int alpha, int beta, int ply, int qd)
        {
            if (Halt())
            {
                return 0;
            }
            int stand = Eval();
            if (stand >= beta || qd >= 6 || ply >= MAXPLY - 1)
            {
                return stand;
            }
            if (stand > alpha)
            {
                alpha = stand;
            }
            int[] list = lists[ply];
            int n = Sorted(list, pos.Generate(list, false, true), ply);
            for (int i = 0; i < n; i++)
            {
                int m = list[i];
                pos.Make(m);
                if (!pos.LegalAfter(m))
                {
                    pos.Unmake(m);
                    continue;
                }
                int v = -Quiesce(-beta, -alpha, ply + 1, qd + 1);
                pos.Unmake(m);
                if (aborted)
                {
                    return 0;
                }
                if (v > alpha)
                {
                    alpha = v;
                    if (alpha >= beta)
                    {
                        break;
                    }
                }
            }
            return alpha;
        }

        // Score for the side to move: material (hand pieces a little more), advancement, guards around the king.
        public int Eval()
        {
            int sc = 0;
            for (int sq = 0x11; sq <= 0x99; sq++)
            {
                int p = pos.B[sq];
                if (p == 0 || !Position.OnBoard[sq])
                {
                    continue;
                }
                int s = Position.Side(p), k = p & 15;
                int adv = s == 0 ? 10 - (sq >> 4) : sq >> 4;  // 1 = own back rank .. 9 = enemy back rank
                int v = k == Position.OU ? 0 : Position.Value[k];
                if (k == Position.FU || k == Position.GI || k == Position.KE)
                {
                    v += adv * 4;
                }
                else if (k > Position.OU)
                {
                    v += adv * 6;
                }
                int own = pos.King[s], opp = pos.King[s ^ 1];
                if (own != 0 && (k == Position.KI || k == Position.GI) && Dist(sq, own) <= 2)
                {
                    v += 25;
                }
                if (opp != 0 && k != Position.FU && k != Position.OU && Dist(sq, opp) <= 2)
                {
                    v += 30;
                }
                sc += s == 0 ? v : -v;
            }
            for (int k = Position.FU; k <= Position.HI; k++)
            {
                sc += (pos.H[0, k] - pos.H[1, k]) * Position.Value[k] * 23 / 20;
            }
            return pos.Turn == 0 ? sc : -sc;
        }

        static int Dist(int a, int b)
        {
            return Math.Max(Math.Abs((a >> 4) - (b >> 4)), Math.Abs((a & 15) - (b & 15)));
        }

        // ---- tsume defence: the reply after which mate is farthest away (a futile interposition counts 2 less) ----
        public int Defend(List<int> replies, int maxPly, int ms, out int score)
        {
            deadline = DateTime.UtcNow.AddMilliseconds(ms);
            int best = replies[0], bestLen = -1, bestEval = -INF;
            score = 0;
            if (replies.Count == 1)
            {
                return best;
            }
            foreach (int r in replies)
            {
                pos.Make(r);
                int len = ShortestMate(maxPly, 1);
                int ev = -Eval();
                pos.Unmake(r);
                if (aborted)
                {
                    break;
                }
                if (len != NO_MATE && Position.From(r) == Position.DROP)
                {
                    len -= 2;
                }
                if (len > bestLen || (len == bestLen && ev > bestEval))
                {
                    best = r;
                    bestLen = len;
                    bestEval = ev;
                    score = len == NO_MATE ? ev : -MATE + len;
                }
                if (len == NO_MATE)
                {
                    break;
                }
            }
            return best;
        }

        // plies to mate for the side to move (the attacker), or NO_MATE if none is found within maxPly and the budget
        int ShortestMate(int maxPly, int ply)
        {
            budgetEnd = nodes + 300000;
            budgetOut = false;
            for (int d = 1; d <= maxPly; d += 2)
            {
                if (AttackMates(d, ply))
                {
                    return d;
                }
                if (aborted || budgetOut)
                {
                    break;
                }
            }
            return NO_MATE;
        }

        bool Out()
        {
            if (Halt() || nodes > budgetEnd)
            {
                budgetOut = true;
            }
            return budgetOut || aborted;
        }

        bool AttackMates(int depth, int ply)
        {
            if (Out())
            {
                return false;
            }
            int[] list = lists[ply];
            int n = pos.Generate(list, true);
            int def = pos.Turn ^ 1;
            for (int i = 0; i < n; i++)
            {
                int m = list[i];
                if (Position.From(m) == Position.DROP && pos.IsUchifuzume(m))
                {
                    continue;
                }
                pos.Make(m);
                bool mate = pos.LegalAfter(m) && pos.InCheck(def) && DefenderLoses(depth - 1, ply + 1);
                pos.Unmake(m);
                if (mate)
                {
                    return true;
                }
                if (budgetOut || aborted)
                {
                    return false;
                }
            }
            return false;
        }

        bool DefenderLoses(int depth, int ply)
        {
            if (Out())
            {
                return false;
            }
            int[] list = lists[ply];
            int n = pos.Generate(list, true);
            for (int i = 0; i < n; i++)
            {
                int m = list[i];
                pos.Make(m);
                bool legal = pos.LegalAfter(m);
                bool escapes = legal && (depth == 0 || !AttackMates(depth - 1, ply + 1));
                pos.Unmake(m);
                if (escapes || budgetOut || aborted)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
