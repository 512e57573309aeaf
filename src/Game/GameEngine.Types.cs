/*
 * Declares the engine's shared constants, move and setting records, and enums, and formats clock
 * text for each player. Several constants only give other names to engine codes such as SS_STU_*,
 * SS_TUMI_ONOPP and SS_SENITITE, so their values follow those codes. PlayerInfo wraps one
 * SHOGI_PLAYER_INFO and derives the main-time, byoyomi and 考慮 texts from the time spent on the
 * current move. GameData keeps a rule set and a kifu as byte arrays and rebuilds a GAME_STOP_DATA
 * from them on each GetGameData call.
 */
using System;

namespace Game
{
    public partial class GameEngine
    {
        public const int MAX_MOVE = 600;            // holds every legal move of a position
        public const int MAX_MOVE_KIFU = 410;       // as the kifu save arrays
        public const int CPU_LEVEL_MAX = MAX_CPU_LEVEL;
        public const int TIME_NO_LIMIT = -2;        // as m_cMainTime -2: counted, no limit
        public const int ENABLE = 1;
        public const int DISABLE = 0;

        // GetStatus values (SS_STU_*)
        public const int SS_IDLE = SS_STU_NONE;
        /// <summary>
        /// The short names map onto differently named status codes: SS_INPUT is the replay status,
        /// SS_MOVE the play status and SS_MATE the edit status.
        /// </summary>
        public const int SS_INPUT = SS_STU_REPLAY;
        public const int SS_MOVE = SS_STU_PLAY;
        public const int SS_MATE = SS_STU_EDIT;

        public const int SS_DIALOG_RESTART = 1;
        public const int SS_DIALOG_SETTING = 2;
        public const int SS_DIALOG_CLOSE = 3;

        // GameEnd(who wins, type, result code)
        public const int SS_GAMEWIN = 0;
        public const int SS_GAMELOSE = 1;
        public const int SS_GAMEDRAW = 2;
        /// <summary>
        /// These result codes take the values of the engine's own constants, so they follow any
        /// change made there.
        /// </summary>
        public const int SS_TUMI = SS_TUMI_ONOPP;
        public const int SS_UTIFU = SS_UTIHU_TUME;
        public const int SS_TENNNITE = SS_SENITITE;

        public const int SS_KIFU_CUT = 10;          // OnController: cut the kifu after the shown move
        public const int SS_STEP_NORM = 0;          // MOVE_ITEM.nProperty of a plain move

        /// <summary>
        /// Static and not readonly, so any code can replace these texts; IDS_NARI is the promotion
        /// mark and IDS_DBLSPACE a full-width space.
        /// </summary>
        public static string IDS_NARI = "成";
        public static string IDS_DBLSPACE = "　";

        /// <summary>
        /// One move with its squares, piece kinds, time and scoring fields; Load_SS_Interface has
        /// ShogiDXLib.DoSS_GetKifuMove fill one and then packs it into five bytes.
        /// </summary>
        public class MOVE
        {
            public int nSrcPos;
            public int nDstPos;
            public int nNaru;
            public int nSrcKind;
            public int nDstKind;
            public int nTime;
            public int nProperty;
            public int nFrequency;
            public int nRating;
            public int nMode;
            public byte byType;

            /// <summary>
            /// Every slot of the returned array already holds a fresh MOVE, so callers can write
            /// fields without null checks; n 0 gives an empty array and a negative n throws
            /// OverflowException.
            /// </summary>
            public static MOVE[] CreateArray(int n)
            {
                MOVE[] moves = new MOVE[n];
                for (int i = 0; i < n; i++)
                {
                    moves[i] = new MOVE();
                }
                return moves;
            }
        }

        /// <summary>
        /// Filled by ShogiDXLib.DoSS_GetPlayInfo; Load_SS_Interface copies the Up/Down fields into
        /// single bytes of the kifu, so each value must fit in 0 to 255 to be kept unchanged.
        /// </summary>
        public class PLAY_SETTING
        {
            public int nUpPlayer;
            public int nDownPlayer;
            public int nUpLevel;
            public int nDownLevel;
            public int nTeaiHatu;
            public int nUpTime;
            public int nDownTime;
            public int nUpByoyomi;
            public int nDownByoyomi;
            public int nUpKouryo;
            public int nDownKouryo;
            public int nUpTimeSet;
            public int nDownTimeSet;
            public int nWho;
            public int nPlayToEnd;
            public int nViewKiki;
            public int nUseJoseki;
            public int nPatternUse;
            public int nStudyUse;
            public int nViewJongJok;
            public int nRandomize;
        }

        public class SHOGI_PLAY_SETTING
        {
            public int nFirstPlayer;                // 0 1P, 1 2P, 2 piece toss
            public int nTeaiHatu;
            public int nWho;
            public int nPlayToEnd;
            public int nUseJoseki;
            public int nPatternUse;
            public int nViewJongJok;
            public int nViewKiki;
            public int nRandomize;
        }

        public class SHOGI_PLAYER_INFO
        {
            public int m_nPlayerType;               // 0 human, 1 COM, 2 net
            public int m_nPlayerLevel;
            public int m_nPlayerNum;
            public int m_nSenGoTe;                  // 0 sente, 1 gote, 2 undecided
            public int m_cMainTime;                 // seconds; -1, -2 no limit
            public int m_cByoyomi;
            public int m_cKouryoTime;
            public int m_cKouryoCount;
            public int m_nRemainKouryoCount;
            public int m_cTimeSet;
        }

        /// <summary>
        /// Holds one player's settings and name; SetInfo keeps the given record by reference, so
        /// later changes to that object show here.
        /// </summary>
        public class PlayerInfo
        {
            private SHOGI_PLAYER_INFO m_info = new SHOGI_PLAYER_INFO();
            private string m_szName = string.Empty;

            public SHOGI_PLAYER_INFO GetInfo() { return m_info; }
            public void SetInfo(SHOGI_PLAYER_INFO info) { m_info = info; }
            public string GetPlayerName() { return m_szName; }
            public void SetPlayerName(string name) { m_szName = name; }

            // 0/1 sente/gote in an even game, 2/3 the same sides in a handicap game, -1 undecided
            public int GetSenGoTe(bool bHirate)
            {
                // Any value other than 0 or 1, including 2 for undecided, gives -1; for example
                // m_nSenGoTe 1 in a handicap game gives 3.
                if (m_info.m_nSenGoTe != 0 && m_info.m_nSenGoTe != 1)
                    return -1;
                return bHirate ? m_info.m_nSenGoTe : m_info.m_nSenGoTe + 2;
            }

            // t: time spent on the current move
            public string GetTimeText(TimeSpan t)
            {
                // With a main time of 0 or more the text is the time left, clamped at zero; with
                // -1 or -2 it is the time spent. For example, main time 600 and 125 s spent gives
                // 475 s, shown as 0:07:55. Hours come from TotalHours, so they are not wrapped at
                // 24.
                if (m_info.m_cMainTime >= 0)
                    t = TimeSpan.FromSeconds(Math.Max(0, m_info.m_cMainTime - (int)t.TotalSeconds));
                return string.Format("{0}:{1:D2}:{2:D2}", (int)t.TotalHours, t.Minutes, t.Seconds);
            }

            /// <summary>
            /// Counts the seconds past the main time, treating a negative main time as 0, and shows
            /// what is left of the byoyomi as two digits. With main 600 and byoyomi 30, 610 s spent
            /// gives 20, 500 s gives 30 and 700 s gives 00.
            /// </summary>
            public string GetByoyomiTimeText(TimeSpan t)
            {
                int over = (int)t.TotalSeconds - Math.Max(0, m_info.m_cMainTime);
                return Math.Max(0, m_info.m_cByoyomi - Math.Max(0, over)).ToString("D2");
            }

            // the units left; past the byoyomi, the time left of the 考慮 unit that covers t (00 once none does)
            public string GetKoryoTimeText(TimeSpan t)
            {
                // over is the time past main time and byoyomi; nUnits rounds it up to whole 考慮
                // units. With main 600, byoyomi 30, unit 60, 2 units left and 700 s spent: over is
                // 70, nUnits is 2, and the text is 2*60-70 = 50. m_nKouryoTaken is not a member of
                // PlayerInfo and resolves in the enclosing GameEngine.
                int over = (int)t.TotalSeconds - Math.Max(0, m_info.m_cMainTime) - m_info.m_cByoyomi;
                if (over <= 0 || m_info.m_cKouryoTime <= 0)
                    return m_info.m_nRemainKouryoCount.ToString("D2");
                int nUnits = (over + m_info.m_cKouryoTime - 1) / m_info.m_cKouryoTime;
                return (nUnits > m_nKouryoTaken + m_info.m_nRemainKouryoCount ? 0 : nUnits * m_info.m_cKouryoTime - over).ToString("D2");
            }
        }

        // LoadTumiKifu reads the same fields as KIFU_DATA and fills moveData in place
        public class TUMI_DATA : KIFU_DATA
        {
            /// <summary>
            /// The base constructor runs first, so moveData is already allocated here; this only
            /// fills each slot with a new MOVE_DATA so no entry is null.
            /// </summary>
            public TUMI_DATA()
            {
                for (int i = 0; i < moveData.Length; i++)
                {
                    moveData[i] = new MOVE_DATA();
                }
            }
        }

        public partial class ROOM_DATA
        {
            public byte byIniBoard(int x, int y)
            {
                // byIniBoardX2 holds the 81 squares in runs of 9 per x, so x 2, y 3 reads index
                // 21; Load_SS_Interface reads its source board in rows of 16 instead.
                return byIniBoardX2[9 * x + y];
            }

            /// <summary>
            /// Only the move list is replaced here, with a fresh MOVE_DATA in every slot; no other
            /// field is touched by this override.
            /// </summary>
            public override void Reset()
            {
                for (int i = 0; i < moveData.Length; i++)
                {
                    moveData[i] = new MOVE_DATA();
                }
            }
        }

        // The saved game record. The parts are kept in their own byte form (ByteSerialize),
        // which the formatter can hold.
        [Serializable]
        public class GameData
        {
            private byte[] m_rule;
            private Global.GAME_MODE m_gameMode;
            private MM_SENTE m_furikomaResult;
            private byte[] m_kifuData;

            /// <summary>
            /// Both parts are turned into bytes at construction, so later changes to the rule set
            /// or kifu object are not seen by this record.
            /// </summary>
            public GameData(Global.StRuleSetInfo rule, Global.GAME_MODE mode, MM_SENTE furikoma, KIFU_DATA kifu)
            {
                m_rule = rule.GetBytes();
                m_gameMode = mode;
                m_furikomaResult = furikoma;
                m_kifuData = kifu.GetBytes();
            }

            /// <summary>
            /// Each call builds a new GAME_STOP_DATA and fills its existing m_rule and m_kifuData
            /// through Load. m_fNoHint, m_fNoMata, m_fNo3Mode and m_nJongjokRand are not held in
            /// GameData, so they stay as a new GAME_STOP_DATA sets them.
            /// </summary>
            public GAME_STOP_DATA GetGameData()
            {
                GAME_STOP_DATA data = new GAME_STOP_DATA();
                data.m_rule.Load(m_rule);
                data.m_gameMode = m_gameMode;
                data.m_furikomaResult = m_furikomaResult;
                data.m_kifuData.Load(m_kifuData);
                return data;
            }
        }

        public class MOVE_KAISEKI
        {
        }

        public static class ComConst
        {
            public const int KOMA_MAX = 16;         // entries of g_sKomaName
        }

        public static class GameMsg
        {
            public const int PM_FREE_PLAY = 0;      // PM_NORMAL
            public const int MV_INTERUPT = 1;
        }

        public static class SS_STATE
        {
            public const int SS_STATE_STOP = SS_STU_REPLAY;
        }

        public static class GameResult
        {
            public const int Win = 0;               // m_nEndResult
            public const int Lose = 1;
        }

        /// <summary>
        /// Members after WM_NONE count up by one, so inserting one in the middle renumbers every
        /// message after it; the same holds for TimeReplay.
        /// </summary>
        public enum EngineUserMessage
        {
            WM_NONE = 0,
            WM_STARTTHINK,
            WM_RECV_MOVE,
            WM_RECV_MOVE_TUMI,
            WM_CHANGE_TURN,
            WM_CHANGE_TUME_TURN,
            WM_HINT_TIMEOUTTED,
            WM_THINK_TIMEOUTTED,
            WM_RECV_HINT,
            WM_TUMI_THINK,
            WM_SHOWCANDI,
            WM_SHOWCANDI_END,
            WM_SEND_BWEND,
            WM_START_SITUATION,
            WM_RECV_SITUATION,
        }

        public enum TimeReplay
        {
            All = 0,
            TM_THINK,
            TIME_REPLAY,
            TIME_REPLAY_0,
            TIME_REPLAY_CHAMPION,
            REPLAY_FOR_FIRSTSCROLL,
            ID_TIMER_MOVEEND1,
            TIMER_ID_RANDOM,
            Timer_HangOnTimer,
            WM_REPLAY,
        }

        public enum GAME_RESULT
        {
            NONE = 0,
            TUMI,
            UTIFU_TUMI,
            CONTINUE_OUTE,
            SENNICHITE,
        }

        public enum GAME_STATE
        {
            STATE_PREVIEW = 1,
        }

        public enum THINK_TYPE
        {
            THINK_NONE = 0,
            THINK_HINT,
        }

        public enum CPUThinkType
        {
            THINK_NORMAL = 0,
            THINK_NO_MOVE,
            THINK_JOSEKI_WAIT,
            THINK_TSUMI2,
            THINK_PREVIEW,
        }

        public enum MENU_TYPE
        {
            MENU_DEFAULT = 0,
            MENU_INPUT,
            MENU_REINPUT,
            MENU_EXPLAY,
            MENU_REPLAY,
        }

        public enum PLACE_TYPE
        {
            PLACE_MOVE = 0,
            PLACE_KIFU_FORWORD,
            PLACE_KIFU_BACKWORD,
        }

        public enum DRAW_TYPE
        {
            ALL_BOARD = 0,
            UP_INFO,
            DOWN_INFO,
        }

        public enum DRAW_OBJ
        {
            DRAW_PANE = 0,
        }

        public enum MM_SENTE
        {
            MM_SENTE_1P = 0,
            MM_SENTE_2P,
            MM_FURIKOMA,
        }

        public enum MM_TURN_1P2P
        {
            MM_TURN_1P = 0,
            MM_TURN_2P,
            /// <summary>
            /// ID_TURN_1P is an alias of MM_TURN_1P with the same value 0.
            /// </summary>
            ID_TURN_1P = MM_TURN_1P,
        }

        public enum MM_TURN_UPDOWN
        {
            MM_TURN_UP = 0,
            MM_TURN_DOWN,
        }

        public enum MM_TURN_TOPBOTTOM
        {
            MM_TURN_TOP = 0,
            MM_TURN_BOTTOM,
        }

        public enum MM_PLAYER
        {
            MM_PLAYER_HUMAN = 0,
            MM_PLAYER_COM,
            MM_PLAYER_NET,
        }

        public enum MM_PAIR_TURN
        {
            ID_PAIR_TURN_HUMAN = 0,
            ID_PAIR_TURN_FRIEND,
            ID_PAIR_TURN_COMl,
            ID_PAIR_TURN_COM2,
        }

        public enum PLAYER
        {
            ENUM_PLAYER_HUMAN = SS_HUMAN_PLAYER,
        }

        public enum WHO_WIN
        {
            SENTE_WIN = 0,
        }

        public enum KOMA_TYPE
        {
            OU = GameEngine.OU,
        }

        public enum MOVABLE_POS_MARK
        {
            MOVABLE_POS_MARK_ARIKO = 0,             // GameRes.imgpMoveMark[0]
        }

        public enum PauseData
        {
            WSD_DOJO_DATA = 1,                      // pause slot 1; the pair game uses 0
        }

        public enum SaveRetCode
        {
            WSD_SAVE_ERROR_OK = 1,                  // IsPauseData: the slot holds data
        }

        // Result records (OnGameEnd): nNaru 0, nDstKind 0 = 詰み
        public enum GameDataItem
        {
            NARU_NO_NARU = 0,
            ENGINE_CUSTOM_POS = -2,
        }

        public enum CMD2
        {
            IMM_WIN = 0,
        }

        // Dojo_SetFace / Pair_SetFace cases
        public enum GameSceneFaceType
        {
            FACE_NORMAL = 0,
            FACE_YOU_WIN = 2,
            FACE_YOU_LOSE = 3,
            FACE_YOU_DRAW = 4,
            /// <summary>
            /// The FACE_PAIR_* members have the same values as the FACE_YOU_* members, so a switch
            /// cannot use both as separate case labels, and ToString may give either name.
            /// </summary>
            FACE_PAIR_YOU_WIN = 2,
            FACE_PAIR_YOU_LOSE = 3,
            FACE_PAIR_YOU_DRAW = 4,
        }

        // text columns of g_sz_dojo_talk
        public enum MOVE_RESULT
        {
            NORMAL = 0,
            LOSE = 1,
            WIN = 2,
            DRAW = 4,
            WIN_1 = 12,
            LOSE_1 = 13,
        }
    }
}
