/*
 * Holds the program-wide shared state for the shogi game: the game-mode bit flags, rule and option
 * settings, the player's progress and rating, and a small binary serialization base class. Each
 * persistent settings class derives from ByteSerialize. Its Save override appends its fields in a
 * fixed order to a BinaryWriter, and its Load override reads them back in the same order. GetBytes
 * and Load(byte[]) turn that stream into a byte array and back, and Copy clones an object through
 * that round trip. The static g_ instances are shared by the whole program, and static helpers
 * such as IsCpuGame and IsPairMode test the mode stored in g_userInfo. StRatingInfo picks an
 * opponent level and turns each game result into points and a level change, using the
 * RATING_INIPOINT and RATING_UP_SCORE tables.
 */
using UnityEngine;
using System.IO;
using static Game.GameEngine;
using System;

/// <summary>
/// Static container for shared constants, tables and singletons; the nested classes and the static
/// state are reached through the class name, for example Global.g_userInfo.
/// </summary>
public class Global
{
    /// <summary>
    /// Indexes the rule-setting rows; each value is also the index of that row's option count in
    /// RULE_MAX.
    /// </summary>
    public enum RuleSettingType
    {
        RULE_SETTING_LEVEL = 0,
        RULE_SETTING_PLAYER,
        RULE_SETTING_HANDI,
        RULE_SETTING_1P_HAVETIME,
        RULE_SETTING_1P_BOYOMI,
        RULE_SETTING_1P_TIMECOUNT,
        RULE_SETTING_2P_HAVETIME,
        RULE_SETTING_2P_BOYOMI,
        RULE_SETTING_2P_TIMECOUNT,

        /// <summary>
        /// Row count, used to size RULE_MAX; any row added above it changes this value and the
        /// array length must follow.
        /// </summary>
        RULE_SETTING_COUNT
    }

    /// <summary>
    /// Rule-set slots in the order StRuleSetInfos.getOption and Update use: 0 CPU, 1 two-player, 2
    /// record input, 3 dojo, 4 pair.
    /// </summary>
    public enum RULE_MODE
    {
        RULESET_CPU = 0,
        RULESET_2P,
        RULESET_KIFU_INPUT,
        RULESET_DOJO,
        RULESET_PAIR,
        RULESET_MAX
    }

    /// <summary>
    /// Number of CPU levels, 0 to 15, which is also the length of the level label tables; its value
    /// 16 equals the 0x10 CPU bit, which IS_CPU_GAME relies on when it uses it as a mask.
    /// </summary>
    public const int MAX_CPU_LEVEL = 16;
    public const int MAX_DOJO_LEVEL = 2;
    public const int MAX_DOJO_CHARA = 8;
    public const int MAX_PAIR_CHARA = 6;
    /// <summary>
    /// Length of StRatingInfo.m_listRating and of StUserInfo's history arrays (9 entries each).
    /// </summary>
    public const int MAX_RATING_LIST = 9;
    /// <summary>
    /// Upper limit for the win, loss and draw totals in SetGameResult; once a counter reaches 9999
    /// it stops increasing.
    /// </summary>
    public const int MAX_RATING_RESULT = 9999;
    /// <summary>
    /// Ceiling for the rating points; SetGameResult clamps m_nCurPoint into 0 to 1999.
    /// </summary>
    public const int MAX_RATING_SCORE = 1999;

    /// <summary>
    /// 3 + 4 + 3 = 10 describes the down, keep and up split GetOppLevel applies with its literal
    /// thresholds 3 and 7. PERCENT_TOTAL is also the decimal base used to pack history values and
    /// to scale streak bonuses.
    /// </summary>
    public const int PERCENT_LOW = 3;
    public const int PERCENT_MID = 4;
    public const int PERCENT_TOTAL = 10;

    /// <summary>
    /// Returns 1 when nValue is the last option of a 2P time row, the option that means "same as
    /// 1P"; it returns 0 for any other row or value. Example: RULE_MAX for the 2P have-time row is
    /// 18, so value 17 returns 1.
    /// </summary>
    public int IsSame1P2PTime(int nSettingIndex, int nValue)
    {
        if (nSettingIndex == (int)RuleSettingType.RULE_SETTING_2P_HAVETIME)
        {
            if (nValue == RULE_2P_SAME_HAVETIME) return 1;
        }
        else if (nSettingIndex == (int)RuleSettingType.RULE_SETTING_2P_BOYOMI)
        {
            if (nValue == RULE_2P_SAME_BOYOMI) return 1;
        }
        else if (nSettingIndex == (int)RuleSettingType.RULE_SETTING_2P_TIMECOUNT)
        {
            if (nValue == RULE_2P_SAME_TIMECOUNT) return 1;
        }
        return 0;
    }

    public static bool isPicked = false;
    /// <summary>
    /// Nonzero when bit 0x10 is set; MAX_CPU_LEVEL is 16, so it tests the same bit as
    /// GAME_MODE_CPU, which is also part of the pair, dojo, room and tume values.
    /// </summary>
    public static int IS_CPU_GAME(int a) { return (a & MAX_CPU_LEVEL); }
    /// <summary>
    /// These helpers take a raw mode integer and return the masked bits, not a bool; a nonzero
    /// result only means some bit of the mask is set.
    /// </summary>
    public static int IS_2P_GAME(int a) { return (a & (int)GAME_MODE.GAME_MODE_2P); }
    public static int IS_NEW_GAME(int a) { return (a & (int)GAME_MODE.GAME_MODE_NEW); }
    public static int IS_CONT_GAME(int a) { return (a & (int)GAME_MODE.GAME_MODE_CONT); }
    /// <summary>
    /// Both masks here contain the CPU bit 0x10, so any CPU mode, such as 0x11, also gives a
    /// nonzero result; IsPairMode and IsDojoMode instead require every bit of the mask.
    /// </summary>
    public static int IS_PAIR(int a) { return (a & (int)GAME_MODE.GAME_MODE_PAIR); }
    public static int IS_DOJO(int a) { return (a & (int)GAME_MODE.GAME_MODE_DOJO); }

    /// <summary>
    /// Bit flags combined with |: the low nibble holds NEW (0x01) or CONT (0x02), and the higher
    /// bits pick the kind of game. SetAsNewGame and SetAsContinueGame depend on that split.
    /// </summary>
    public enum GAME_MODE
    {
        GAME_MODE_NONE = 0x00,
        /// <summary>
        /// Pair, dojo, room and tume all include this 0x10 bit, so byte-level tests for the CPU bit
        /// are true for all of them.
        /// </summary>
        GAME_MODE_CPU = 0x10,
        GAME_MODE_2P = 0x40,
        /// <summary>
        /// 0x1010 = 0x1000 | GAME_MODE_CPU; IsPairMode checks that both bits are present.
        /// </summary>
        GAME_MODE_PAIR = 0x1010,
        GAME_MODE_DOJO = 0x2010,
        GAME_MODE_ROOM = 0x4010,
        GAME_MODE_TUME = 0x8010,
        /// <summary>
        /// The new and continue markers occupy the low nibble that SetAsNewGame and
        /// SetAsContinueGame clear with 0xfffffff0 before setting one of them.
        /// </summary>
        GAME_MODE_NEW = 0x01,
        GAME_MODE_CONT = 0x02,
        MODE_CPU_NEW = (GAME_MODE_CPU | GAME_MODE_NEW),
        MODE_2P_NEW = (GAME_MODE_2P | GAME_MODE_NEW),
        MODE_CPU_CONT = (GAME_MODE_CPU | GAME_MODE_CONT),
        MODE_2P_CONT = (GAME_MODE_2P | GAME_MODE_CONT),
        /// <summary>
        /// Stands alone with no CPU bit; IsKifuInput tests it by bit, while SetAsNewGame and
        /// SetAsContinueGame compare the whole value for equality.
        /// </summary>
        MODE_KIFU_INPUT = 0x100,
        MODE_KIFU_REPLAY = 0x400,
        MODE_BOARD_EDIT = 0x200,
        GAME_MODE_PAIR_NEW = (GAME_MODE_PAIR | GAME_MODE_NEW),
        GAME_MODE_PAIR_CONT = (GAME_MODE_PAIR | GAME_MODE_CONT),
        GAME_MODE_DOJO_NEW = (GAME_MODE_DOJO | GAME_MODE_NEW),
        GAME_MODE_DOJO_CONT = (GAME_MODE_DOJO | GAME_MODE_CONT),
        /// <summary>
        /// 0x20 lies outside the low nibble, so the new/continue switch keeps this bit.
        /// </summary>
        GAME_MODE_CPU_DOUBLE_MODE = 0x20,
    };

    public enum GAME_LEVEL
    {
        GAME_LEVEL_KYU_MASTER = 0,
        GAME_LEVEL_SHODAN,
        GAME_LEVEL_NIDAN_1,
        GAME_LEVEL_NIDAN_2,
        GAME_LEVEL_SANDAN_1,
        GAME_LEVEL_SANDAN_2,
        GAME_LEVEL_SANDAN_3,
        GAME_LEVEL_SANDAN_4
    };

    /// <summary>
    /// Player index 0 or 1; SO_PLAYER_DRAW (2) serves as the draw result in SetGameResult and as
    /// the "equal level" answer from StRatingInfo.GetFirstPlayer.
    /// </summary>
    public enum SO_ePlayer
    {
        SO_PLAYER_1 = 0,
        SO_PLAYER_2,
        SO_PLAYER_DRAW
    };

    /// <summary>
    /// Option rows in the same order as the fields of StOptionSetInfo, ending with the count
    /// OP_MAX.
    /// </summary>
    public enum OptionType
    {
        OP_BGM = 0,
        OP_BGTYPE,
        OP_SEL_2MODE,
        OP_SHOWKIKI,
        OP_SHOWOTE1,
        OP_SHOWOTEDJ,
        OP_SHOWPOSITION,
        OP_KIFUSPEED,
        OP_SHOWMOVEABLE,
        OP_SHOWLASTMOVE,
        OP_KOMAANI,
        OP_KOMATYPE,
        OP_USEJOSEKI,
        OP_USERANDOM,
        OP_SHOWJOSEKI,
        OP_SHOWBADMOVE,
        OP_YOMI,
        OP_BOYOMISE,
        OP_MAX
    }

    /// <summary>
    /// Display choice for the "kiki" overlay: none, both players, 1P only or 2P only; g_nKiKiMode
    /// holds the current value.
    /// </summary>
    public enum KIKI_MODE
    {
        KIKI_NONE = 0,
        KIKI_1P2P,
        KIKI_1P,
        KIKI_2P,
        KIKI_MAX
    };

    /// <summary>
    /// Starting rating points by level index 0 to 15, read by SetInitLevel and SetIniLevel.
    /// Example: level 3 starts with 220 points.
    /// </summary>
    public static int[] RATING_INIPOINT = new int[16] { 0, 20, 120, 220, 320, 420, 520, 620, 720, 820, 920, 1040, 1240, 1440, 1640, 1840 };
    /// <summary>
    /// Promotion threshold for level L at index L-1, and demotion threshold at index L-2. Example:
    /// at level 3 a score above 300 promotes and a score below 200 demotes.
    /// </summary>
    public static int[] RATING_UP_SCORE = new int[15] { 100, 200, 300, 400, 500, 600, 700, 800, 900, 1000, 1200, 1400, 1600, 1800, 2000 };

    /// <summary>
    /// Level display labels for indices 0 to 15, read by StRuleSetInfo.GetCpuLevelText;
    /// szRatingLevel holds the same sixteen entries for the rating screens.
    /// </summary>
    public static string[] _szLevel = new string[16] { "入門", "11級", "10級", "9級", "8級", "7級", "6級", "5級", "4級", "3級", "2級", "1級", "初段", "二段", "三段", "四段" };
    /// <summary>
    /// Eight entries, one per dojo character (MAX_DOJO_CHARA); every value lies within the 0 to 15
    /// range of the level tables.
    /// </summary>
    public static int[] DOJO_LEVELS = new int[8] { 1, 3, 6, 9, 12, 13, 14, 15 };
    /// <summary>
    /// Seven entries, with values inside the 0 to 15 level range.
    /// </summary>
    public static int[] PAIR_LEVELS = new int[7] { 0, 1, 2, 4, 5, 8, 9 };

    /// <summary>
    /// Option count per RuleSettingType row: 16, 3, 8, 17, 7, 11, 18, 8, 12. The 2P rows carry one
    /// more choice than the matching 1P rows (17 to 18 and 7 to 8), and that last index stands for
    /// "same as 1P".
    /// </summary>
    public static readonly int[] RULE_MAX = new int[(int)RuleSettingType.RULE_SETTING_COUNT] {
        MAX_CPU_LEVEL, 3, MAX_DOJO_LEVEL + 6, 17, 7, MAX_DOJO_LEVEL * 5 + 1, 18, 8, 12 
    };

    /// <summary>
    /// Derived from RULE_MAX, which is declared above, so static initialization order gives 17
    /// here, 7 for boyomi and 11 for time count. Reordering these declarations would read an
    /// uninitialized array.
    /// </summary>
    public static int RULE_2P_SAME_HAVETIME = RULE_MAX[(int)RuleSettingType.RULE_SETTING_2P_HAVETIME] - 1;
    public static int RULE_2P_SAME_BOYOMI = RULE_MAX[(int)RuleSettingType.RULE_SETTING_2P_BOYOMI] - 1;
    public static int RULE_2P_SAME_TIMECOUNT = RULE_MAX[(int)RuleSettingType.RULE_SETTING_2P_TIMECOUNT] - 1;

    /// <summary>
    /// Shared progress record; the mode helpers such as IsCpuGame and IsKifuInput read its game
    /// mode.
    /// </summary>
    public static StUserInfo g_userInfo = new StUserInfo();

    /// <summary>
    /// True exactly when CheckSysData on the shared save object reports stored system data.
    /// </summary>
    public static bool IsExistUserData()
    {
        if (ShogiSaveData.g_shogiSaveData.CheckSysData())
            return true;
        return false;
    }

    /// <summary>
    /// Shared settings singletons, each built through its constructor's Reset, so they start with
    /// default values before any load.
    /// </summary>
    public static Global.StRuleSetInfos g_ruleSetInfo = new Global.StRuleSetInfos();
    public static Global.StOptionSetInfo g_optionSetInfo = new Global.StOptionSetInfo();
    public static Global.StRatingInfo g_ratingInfo = new Global.StRatingInfo();

    /// <summary>
    /// The rule set of the current game, separate from the stored per-mode sets in g_ruleSetInfo.
    /// </summary>
    public static Global.StRuleSetInfo g_playRule = new Global.StRuleSetInfo();

    /// <summary>
    /// Per-player settings and info for player 1 and player 2; their types are declared elsewhere
    /// and only constructed here.
    /// </summary>
    public static SHOGI_PLAY_SETTING g_player1Setting = new SHOGI_PLAY_SETTING();
    public static SHOGI_PLAY_SETTING g_player2Setting = new SHOGI_PLAY_SETTING();
    public static SHOGI_PLAYER_INFO g_player1Info = new SHOGI_PLAYER_INFO();
    public static SHOGI_PLAYER_INFO g_player2Info = new SHOGI_PLAYER_INFO();

    /// <summary>
    /// Rating-screen level labels read by StRatingInfo.GetLevelTxt; valid indices are 0 to 15.
    /// </summary>
    public static string[] szRatingLevel = new string[16] { "入門", "11級", "10級", "9級", "8級", "7級", "6級", "5級", "4級", "3級", "2級", "1級", "初段", "二段", "三段", "四段" };
    /// <summary>
    /// Result labels for indices 0 to 2, in SO_ePlayer order: 1P win, 1P loss, draw; GetResultTxt
    /// rejects other values.
    /// </summary>
    public static string[] szRatingResult = new string[3] { "勝利", "敗北", "引き分け" };

    /// <summary>
    /// Ten-slot permutation of 0 to 9 drawn from by GetOppLevel; its length must be at least
    /// PERCENT_TOTAL.
    /// </summary>
    public static byte[] g_byRandLevel = new byte[10];
    /// <summary>
    /// Next slot to draw from g_byRandLevel; GetOppLevel refills the table whenever this is a
    /// multiple of 10 and then restarts at 0.
    /// </summary>
    public static byte g_byRandLevelId = 0;

    /// <summary>
    /// Current kiki display choice, starting with no overlay.
    /// </summary>
    public static KIKI_MODE g_nKiKiMode = KIKI_MODE.KIKI_NONE;

    /// <summary>
    /// Read through GetPlayerMode; nothing in this class assigns it besides the initializer.
    /// </summary>
    public static int g_nPlayerMode = 0;

    public static int g_nKeyMode = 0;
    //Help 版本的键表示类型

    private static int g_nSchoolItemNo = 0; //School内の項目アイテム番号

    private static string g_SchoolVideoName = string.Empty; //School再生のビデオ
    /// <summary>
    /// -1 is the starting value before SetSchoolQuizIndex stores an index.
    /// </summary>
    private static int g_SchoolQuizIndex = -1; //School問題のインデックス

    public static int GetKeyMode() { return g_nKeyMode; }
    public static void SetKeyMode(int mode) { g_nKeyMode = mode; }

    public static int GetSchoolItemNo() { return g_nSchoolItemNo; }
    public static void SetSchoolItemNo(int nItemNo) { g_nSchoolItemNo = nItemNo; }

    public static string GetSchoolVideoName() { return g_SchoolVideoName; }
    public static void SetSchoolVideoName(string videoName) { g_SchoolVideoName = videoName; }

    public static int GetSchoolQuizIndex() { return g_SchoolQuizIndex; }
    public static void SetSchoolQuizIndex(int nIndex) { g_SchoolQuizIndex = nIndex; }

    /// <summary>
    /// Base for the fixed-layout binary records. Subclasses override Save and Load to call base
    /// first and then write or read their fields in matching order, and Reset to restore defaults.
    /// A record written by one layout must be read by the same layout, because nothing marks field
    /// boundaries.
    /// </summary>
    public class ByteSerialize 
    {
        public ByteSerialize()
        {
        }

        /// <summary>
        /// Called by Load(byte[]) when the buffer is null; subclasses restore their defaults here.
        /// </summary>
        public virtual void Reset()
        {
        }

        /// <summary>
        /// Clones source into this object by serializing source to bytes and loading them here, so
        /// both objects must be of the same record layout. Array fields are refilled in place, not
        /// shared.
        /// </summary>
        public void Copy(ByteSerialize source)
        {
            Load(source.GetBytes());
        }

        /// <summary>
        /// Serializes into a fresh memory stream and returns all bytes written.
        /// </summary>
        public byte[] GetBytes()
        {
            return GetBytes(Save());
        }

        /// <summary>
        /// Rewinds the writer's stream and reads it from the start, so it returns every byte the
        /// stream holds, not just the last write.
        /// </summary>
        protected byte[] GetBytes(BinaryWriter binWriter)
        {
            BinaryReader binreader = new BinaryReader(binWriter.BaseStream);
            binreader.BaseStream.Position = 0;
            return binreader.ReadBytes((int)binreader.BaseStream.Length);
        }

        /// <summary>
        /// Creates a memory-backed writer when none is given, so a top-level call starts a new
        /// buffer while nested calls, as in StRuleSetInfos, append to the caller's stream.
        /// </summary>
        public virtual BinaryWriter Save(BinaryWriter binWriter = null)
        {
            if (binWriter == null)
            {
                binWriter = new BinaryWriter(new MemoryStream());
            }

            return binWriter;
        }
        

        /// <summary>
        /// Writes len elements as 4-byte ints beginning at index 0; a negative length means the
        /// whole array. The matching Read reads the same count back.
        /// </summary>
        protected void Write(BinaryWriter binWriter, int[] arr, int start=0, int length=-1)
        {
            int len = length < 0 ? arr.Length : length;
            for (int i=0; i<len; ++i)
            {
                binWriter.Write(arr[i]);
            }
        }

        protected void Write(BinaryWriter binWriter, byte[] arr, int start = 0, int length = -1)
        {
            int len = length < 0 ? arr.Length : length;
            for (int i = 0; i < len; ++i)
            {
                binWriter.Write(arr[i]);
            }
        }

        protected void Write(BinaryWriter binWriter, byte value)
        {
            binWriter.Write(value);
        }

        protected void Write(BinaryWriter binWriter, long value)
        {
            binWriter.Write(value);
        }

        protected void Write(BinaryWriter binWriter, uint value)
        {
            binWriter.Write(value);
        }

        /// <summary>
        /// Writes exactly count + 1 chars: the string truncated to count + 1 characters or padded
        /// with '\0'. The byte size depends on the writer's character encoding.
        /// </summary>
        protected void Write(BinaryWriter binWriter, string str, int count)
        {
            char[] chs = str.ToCharArray();
            // The extra slot gives room for a terminating '\0' when the text is shorter than count
            // + 1.
            char[] buf = new char[count + 1];
            for (int i = 0; i < buf.Length; ++i)
            {
                buf[i] = '\0';
                if (i < chs.Length)
                {
                    buf[i] = chs[i];
                }
            }

            binWriter.Write(buf, 0, count + 1);
        }

        protected void Write(BinaryWriter binWriter, int value)
        {
            binWriter.Write(value);
        }

        protected void Write(BinaryWriter binWriter, double value)
        {
            binWriter.Write(value);
        }

        /// <summary>
        /// Entry point for loading from a byte array; a null buffer resets the object to defaults
        /// and returns null instead of a reader.
        /// </summary>
        public BinaryReader Load(byte[] buffer)
        {
            if (buffer == null)
            {
                Reset();
                return null;
            }

            // Copies the buffer into a new memory stream and rewinds it, so the typed Load below
            // reads from offset 0.
            BinaryWriter binWriter = new BinaryWriter(new MemoryStream());
            binWriter.Write(buffer);
            BinaryReader binReader = new BinaryReader(binWriter.BaseStream);
            binReader.BaseStream.Position = 0;

            return Load(binReader);
        }

        /// <summary>
        /// Base layout has no fields; overrides call this first and then read their own fields from
        /// the returned reader.
        /// </summary>
        public virtual BinaryReader Load(BinaryReader binReader)
        {
            return binReader;
        }

        /// <summary>
        /// Fills existing array elements in place from index 0; the array must already have the
        /// expected length, because the count comes from arr.Length when length is negative.
        /// </summary>
        protected void Read(BinaryReader binReader, ref double[] arr, int start = 0, int length = -1)
        {
            int len = length < 0 ? arr.Length : length;
            for (int i = 0; i < len; ++i)
            {
                arr[i] = binReader.ReadDouble();
            }
        }

        protected void Read(BinaryReader binReader, ref long[] arr, int start = 0, int length = -1)
        {
            int len = length < 0 ? arr.Length : length;
            for (int i = 0; i < len; ++i)
            {
                arr[i] = binReader.ReadInt64();
            }
        }

        protected void Read(BinaryReader binReader, ref int[] arr, int start = 0, int length = -1)
        {
            int len = length < 0 ? arr.Length : length;
            for (int i = 0; i < len; ++i)
            {
                arr[i] = binReader.ReadInt32();
            }
        }

        protected void Read(BinaryReader binReader, ref byte[] arr, int start = 0, int length = -1)
        {
            int len = length < 0 ? arr.Length : length;
            for (int i = 0; i < len; ++i)
            {
                arr[i] = binReader.ReadByte();
            }
        }

        protected void Read(BinaryReader binReader, ref int value)
        {
            value = binReader.ReadInt32();
        }

        protected void Read(BinaryReader binReader, ref long value)
        {
            value = binReader.ReadInt64();
        }

        /// <summary>
        /// Reads 4 bytes as a signed int and casts back, which restores the bits Write(uint) wrote.
        /// </summary>
        protected void Read(BinaryReader binReader, ref uint value)
        {
            value = (uint)binReader.ReadInt32();
        }

        protected void Read(BinaryReader binReader, ref double value)
        {
            value = binReader.ReadDouble();
        }

        protected void Read(BinaryReader binReader, ref byte value)
        {
            value = binReader.ReadByte();
        }

        /// <summary>
        /// Reads count + 1 chars, so the result keeps any '\0' padding that Write(string) added.
        /// </summary>
        protected void Read(BinaryReader binReader, ref string str, int count)
        {
            char[] chs = new char[count + 1];
            str = new string(binReader.ReadChars(count + 1));
        }

        /// <summary>
        /// Sets every element to value, which defaults to 0; Reset and the Init methods use it to
        /// clear arrays.
        /// </summary>
        protected void Fill(int[] arr, int value = 0)
        {
            for (int i=0; i<arr.Length; ++i)
            {
                arr[i] = value;
            }
        }

        protected void Fill<T>(T[] arr, T value)
        {
            for (int i = 0; i < arr.Length; ++i)
            {
                arr[i] = value;
            }
        }
    }

    public static int GetPlayerMode() { return g_nPlayerMode; }


    /// <summary>
    /// True when the MODE_KIFU_INPUT bit (0x100) is set in g_userInfo's mode, even if other bits
    /// are set too.
    /// </summary>
    public static bool IsKifuInput() { return ((int)(g_userInfo.GetGameMode()) & (int)GAME_MODE.MODE_KIFU_INPUT) > 0 ? true : false; }
    /// <summary>
    /// Player progress record: per-level results, a nine-entry history, level and rating, dojo and
    /// pair progress, tsume flags, room flags and the current game mode. Save and Load handle 244
    /// ints (976 bytes) in a fixed order.
    /// </summary>
    public class StUserInfo : ByteSerialize
    {
        public int[] m_nScoreWin = new int[17];    //	対局成績
        public int[] m_nScoreLose = new int[17];
        public int[] m_nScoreDraw = new int[17];
        public int[] m_nHistoryDate = new int[9];     //	対局結果履歴	
        public int[] m_nHistoryVal = new int[9];

        /// <summary>
        /// Level values use the 0 to 15 index of the level label tables.
        /// </summary>
        public int m_nHighLevel;         //	最高段位	0~16 入門〜四段
        public int m_nHighRating;     //	最高レーティング	
        public int m_nCurLevel;       //	現在の段位
        public int m_nCurRating;      //	現在のレーティング	

        public int m_nInitLevel;          //	対局開始段位

        public int[] m_nDojoWinType = new int[8];      //	道場アプリ勝敗
        public int[] m_nDojoWin = new int[8];          //	勝ち数
        public int[] m_nDojoLose = new int[8];         //	負け数
        public int[] m_nDojoDraw = new int[8];         //	引き分け数	
        public int m_nDojoChara;         //	道場アプリ現在の対戦相手	０〜７
        public int m_nDojoLocked;        //	ロックされている対戦相手

        public int[] m_nPairWT = new int[6];            //	集団アプリ勝敗	
        public int[] m_nPairWin = new int[6];           //	勝ち数	
        public int[] m_nPairLose = new int[6];          //	負け数	
        public int[] m_nPairDraw = new int[6];          //	引き分け数	
        public int m_nPairChara;         //	集団アプリ現在の対戦相手	０〜５
        public int m_nPairLocked;        //	ロックされている対戦相手	

        /// <summary>
        /// One flag per problem, 0 not played and 1 cleared; SetTumeFlag only ever sets a flag to
        /// 1.
        /// </summary>
        public int[] m_nTumeFlag = new int[100];       //	詰将棋フラグ 0 : 未プレイ  1 : クリア済み

        /// <summary>
        /// Reset and SetRoomInit set every entry to 1, not 0.
        /// </summary>
        public int[] m_nRoomCmd = new int[9];          //	遊び部屋アプリ実行フラグ 0 : 未実行  1 : 実行済	
        public int m_nRoom1;             //	遊び部屋の１番初めのフラグ

        /// <summary>
        /// Mode bits from GAME_MODE, saved as the last int of the record.
        /// </summary>
        private Global.GAME_MODE m_gameMode;

        public StUserInfo()
        {
            Reset();
        }

        /// <summary>
        /// The order here fixes the file layout and must match Load field by field. m_nDojoLocked
        /// is not part of the record; GetDojoLocked derives it from m_nPairLocked.
        /// </summary>
        public override BinaryWriter Save(BinaryWriter binWriter = null)
        {
            binWriter = base.Save(binWriter);

            Write(binWriter, m_nScoreWin);
            Write(binWriter, m_nScoreLose);
            Write(binWriter, m_nScoreDraw);
            Write(binWriter, m_nHistoryDate);
            Write(binWriter, m_nHistoryVal);
            Write(binWriter, m_nHighLevel);
            Write(binWriter, m_nHighRating);
            Write(binWriter, m_nCurLevel);
            Write(binWriter, m_nCurRating);
            Write(binWriter, m_nInitLevel);
            Write(binWriter, m_nDojoWinType);
            Write(binWriter, m_nDojoWin);
            Write(binWriter, m_nDojoLose);
            Write(binWriter, m_nDojoDraw);
            Write(binWriter, m_nDojoChara);
            Write(binWriter, m_nPairWT);
            Write(binWriter, m_nPairWin);
            Write(binWriter, m_nPairLose);
            Write(binWriter, m_nPairDraw);
            Write(binWriter, m_nPairChara);
            Write(binWriter, m_nPairLocked);
            Write(binWriter, m_nTumeFlag);
            Write(binWriter, m_nRoomCmd);
            Write(binWriter, m_nRoom1);
            Write(binWriter, (int)m_gameMode);

            return binWriter;
        }

        /// <summary>
        /// Reads in the same order Save writes; arrays are filled in place, so their sizes must
        /// match the saved layout.
        /// </summary>
        public override BinaryReader Load(BinaryReader binReader)
        {
            binReader = base.Load(binReader);

            Read(binReader, ref m_nScoreWin);
            Read(binReader, ref m_nScoreLose);
            Read(binReader, ref m_nScoreDraw);
            Read(binReader, ref m_nHistoryDate);
            Read(binReader, ref m_nHistoryVal);
            Read(binReader, ref m_nHighLevel);
            Read(binReader, ref m_nHighRating);
            Read(binReader, ref m_nCurLevel);
            Read(binReader, ref m_nCurRating);
            Read(binReader, ref m_nInitLevel);
            Read(binReader, ref m_nDojoWinType);
            Read(binReader, ref m_nDojoWin);
            Read(binReader, ref m_nDojoLose);
            Read(binReader, ref m_nDojoDraw);
            Read(binReader, ref m_nDojoChara);
            Read(binReader, ref m_nPairWT);
            Read(binReader, ref m_nPairWin);
            Read(binReader, ref m_nPairLose);
            Read(binReader, ref m_nPairDraw);
            Read(binReader, ref m_nPairChara);
            Read(binReader, ref m_nPairLocked);
            Read(binReader, ref m_nTumeFlag);
            Read(binReader, ref m_nRoomCmd);
            Read(binReader, ref m_nRoom1);
            // The mode is read as an int and cast, so any stored bit pattern is accepted as a
            // GAME_MODE value.
            int gameMode = 0;
            Read(binReader, ref gameMode);
            m_gameMode = (GAME_MODE)gameMode;

            return binReader;
        }

        public void DebugLog()
        {
            Debug.Log("m_nHighLevel : " + m_nHighLevel);
            Debug.Log("m_nHighRating : " + m_nHighRating);
            Debug.Log("m_nCurLevel : " + m_nCurLevel);
            Debug.Log("m_nCurRating : " + m_nCurRating);
            Debug.Log("m_nInitLevel : " + m_nInitLevel);

            Debug.Log("m_nDojoChara : " + m_nDojoChara);
            Debug.Log("m_nDojoLocked : " + m_nDojoLocked);

            Debug.Log("m_nPairChara : " + m_nPairChara);
            Debug.Log("m_nPairLocked :" + m_nPairLocked);

            Debug.Log("m_nRoom1 : " + m_nRoom1);
            Debug.Log("m_gameMode : " + m_gameMode);
        }

        /// <summary>
        /// Called from the constructor and when Load receives null; clears all counters and sets
        /// the unlock and room defaults below.
        /// </summary>
        public override void Reset()
        {
            Fill(m_nScoreWin);
            Fill(m_nScoreLose);
            Fill(m_nScoreDraw);
            Fill(m_nHistoryDate);
            Fill(m_nHistoryVal);

            m_nHighLevel = 0;
            m_nHighRating = 0;
            m_nCurLevel = 0;
            m_nCurRating = 0;
            m_nInitLevel = 0;

            Fill(m_nDojoWinType);
            Fill(m_nDojoWin);
            Fill(m_nDojoLose);
            Fill(m_nDojoDraw);
            m_nDojoChara = 0;
            // 2 matches the pair-to-dojo rule in SetPairLocked (pair + 1) for the pair default of
            // 1.
            m_nDojoLocked = 2;

            Fill(m_nPairWT);
            Fill(m_nPairWin);
            Fill(m_nPairLose);
            Fill(m_nPairDraw);
            m_nPairChara = 0;
            m_nPairLocked = 1;

            Fill(m_nTumeFlag);

            // Room command flags start at 1 for every entry.
            Fill(m_nRoomCmd, 1);
            m_nRoom1 = 0;
            m_gameMode = Global.GAME_MODE.GAME_MODE_NONE;
        }

        public int historyDate(int index) { return m_nHistoryDate[index]; }
        public int historyDate(int index, int value) { m_nHistoryDate[index] = value; return historyDate(index); }

        /// <summary>
        /// m_nHistoryVal packs two decimal parts: opponent level times 10 plus a result digit.
        /// Example: 57 gives level 5 and result 7.
        /// </summary>
        public int historyOppLevel(int index) { return m_nHistoryVal[index] / Global.PERCENT_TOTAL; }
        /// <summary>
        /// Replaces the tens part and keeps the result digit. Example: 57 with value 12 becomes 7 +
        /// 120 = 127. The result digit must stay within 0 to 9 for the packing to hold.
        /// </summary>
        public int historyOppLevel(int index, int value) { m_nHistoryVal[index] = (m_nHistoryVal[index] % Global.PERCENT_TOTAL) + value * Global.PERCENT_TOTAL; return historyOppLevel(index); }

        public int historyResult(int index) { return m_nHistoryVal[index] % Global.PERCENT_TOTAL; }
        /// <summary>
        /// Keeps the tens part and replaces the ones digit. Example: 127 with value 2 becomes 120 +
        /// 2 = 122.
        /// </summary>
        public int historyResult(int index, int value) { m_nHistoryVal[index] = (m_nHistoryVal[index] / Global.PERCENT_TOTAL) * Global.PERCENT_TOTAL + value; return historyResult(index); }

        public Global.GAME_MODE GetGameMode() { return m_gameMode; }

        public void SetGameMode(Global.GAME_MODE gameMode) { m_gameMode = gameMode; }
        /// <summary>
        /// Switches the current mode to its "new game" form. Record-input mode is kept as is; any
        /// other mode has its low nibble cleared and NEW set. Example: MODE_CPU_CONT 0x12 becomes
        /// 0x10 and then 0x11.
        /// </summary>
        public void SetAsNewGame()
        {
            Global.GAME_MODE mode;
            if(m_gameMode == GAME_MODE.MODE_KIFU_INPUT) {
                mode = GAME_MODE.MODE_KIFU_INPUT;
            } else {
                // 0xfffffff0 does not fit a positive int, so unchecked makes the cast compile; it
                // clears the NEW and CONT bits while keeping the higher mode bits, including 0x20.
                mode = (GAME_MODE)((int)m_gameMode & unchecked((int)0xfffffff0));
                mode |= GAME_MODE.GAME_MODE_NEW;
            }

            SetGameMode(mode);
        }
        /// <summary>
        /// Mirror of SetAsNewGame that sets CONT. Example: GAME_MODE_DOJO_NEW 0x2011 becomes
        /// 0x2012.
        /// </summary>
        public void SetAsContinueGame()
        {
            Global.GAME_MODE mode;
            if (m_gameMode == GAME_MODE.MODE_KIFU_INPUT) {
                mode = GAME_MODE.MODE_KIFU_INPUT;
            } else {
                mode = (GAME_MODE)((int)m_gameMode & unchecked((int)0xfffffff0));
                mode |= GAME_MODE.GAME_MODE_CONT;
            }

            SetGameMode(mode);
        }

        /// <summary>
        /// Clears the rating, level and history fields together with the per-level score counters;
        /// dojo, pair, tsume and room progress are not touched.
        /// </summary>
        public void InitRating()
        {
            m_nInitLevel = 0;
            m_nHighLevel = 0;
            m_nHighRating = 0;
            m_nCurLevel = 0;
            m_nCurRating = 0;
            Fill(m_nHistoryDate);
            Fill(m_nHistoryVal);
            Fill(m_nScoreWin);
            Fill(m_nScoreLose);
            Fill(m_nScoreDraw);
        }

        /// <summary>
        /// player indexes the 17-entry score arrays; an index outside 0 to 16 throws.
        /// </summary>
        public void AddScoreWin(int player) { m_nScoreWin[player]++; }
        public int GetScoreWin(int player) { return m_nScoreWin[player]; }
        public void AddScoreLose(int player) { m_nScoreLose[player]++; }
        public int GetScoreLose(int player) { return m_nScoreLose[player]; }
        public void AddScoreDraw(int player) { m_nScoreDraw[player]++; }
        public int GetScoreDraw(int player) { return m_nScoreDraw[player]; }

        /// <summary>
        /// Overwrites one history slot with a date and a packed value (see historyOppLevel);
        /// nothing is shifted.
        /// </summary>
        public void AddHistory(int index, int date, int val)
        {
            m_nHistoryDate[index] = date;
            m_nHistoryVal[index] = val;
        }
        public int GetHistoryDate(int index) { return m_nHistoryDate[index]; }
        public int GetHistoryVal(int index) { return m_nHistoryVal[index]; }

        /// <summary>
        /// Raising the current level also raises the recorded high level; lowering it leaves the
        /// high level unchanged.
        /// </summary>
        public void SetCurLevel(int level)
        {
            m_nCurLevel = level;
            if (m_nCurLevel > m_nHighLevel) m_nHighLevel = m_nCurLevel;
        }
        public int GetCurLevel() { return m_nCurLevel; }
        public void SetCurRating(int rating)
        {
            m_nCurRating = rating;
            if (m_nCurRating > m_nHighRating) m_nHighRating = m_nCurRating;
        }
        public int GetCurRating() { return m_nCurRating; }
        public int GetHighLevel() { return m_nHighLevel; }
        public int GetHighRating() { return m_nHighRating; }

        /// <summary>
        /// Starts a new rating run: the level is raised to at least 1, and current and high level
        /// and rating are all set from it. The starting rating comes from RATING_INIPOINT, so the
        /// level must stay at 15 or below. Example: 4 gives rating 320.
        /// </summary>
        public void SetInitLevel(int nLevel)
        {
            if (nLevel < 1) nLevel = 1;

            m_nInitLevel = nLevel;
            m_nCurLevel = nLevel;
            m_nHighLevel = nLevel;
            m_nCurRating = Global.RATING_INIPOINT[nLevel];
            m_nHighRating = m_nCurRating;
        }
        public int GetInitLevel() { return m_nInitLevel; }

        /// <summary>
        /// Clears only the per-character dojo results; the selected character and the unlock state
        /// stay.
        /// </summary>
        public void InitDojo()
        {
            Fill(m_nDojoWinType);
            Fill(m_nDojoWin);
            Fill(m_nDojoLose);
            Fill(m_nDojoDraw);
        }
        /// <summary>
        /// The Set and Add methods act on the currently selected character m_nDojoChara, while the
        /// Get methods take an explicit index from 0 to 7.
        /// </summary>
        public void SetDojoWinType(int nType) { m_nDojoWinType[m_nDojoChara] = nType; }
        public int GetDojoWinType(int chara) { return m_nDojoWinType[chara]; }
        public void AddDojoWin() { m_nDojoWin[m_nDojoChara]++; }
        public int GetDojoWin(int chara) { return m_nDojoWin[chara]; }
        public void AddDojoLose() { m_nDojoLose[m_nDojoChara]++; }
        public int GetDojoLose(int chara) { return m_nDojoLose[chara]; }
        public void AddDojoDraw() { m_nDojoDraw[m_nDojoChara]++; }
        public int GetDojoDraw(int chara) { return m_nDojoDraw[chara]; }
        /// <summary>
        /// Not clamped, unlike SetPairChara; values outside 0 to 7 make the Dojo Add and Set
        /// methods throw.
        /// </summary>
        public void SetDojoChara(int chara) { m_nDojoChara = chara; }
        public int GetDojoChara() { return m_nDojoChara; }
        /// <summary>
        /// Recomputes the dojo unlock count from the pair unlock count each time it is read: pair +
        /// 1 up to 7, otherwise 8. Example: pair 3 gives 4.
        /// </summary>
        public int GetDojoLocked()
        {
            if (m_nPairLocked <= 6) m_nDojoLocked = m_nPairLocked + 1;
            else m_nDojoLocked = 8;
            return m_nDojoLocked;
        }

        public void InitPair()
        {
            Fill(m_nPairWT);
            Fill(m_nPairWin);
            Fill(m_nPairLose);
            Fill(m_nPairDraw);
        }
        public void SetPairWinType(int nType) { m_nPairWT[m_nPairChara] = nType; }
        public int GetPairWinType(int chara) { return m_nPairWT[chara]; }
        /// <summary>
        /// A win against pair character c unlocks up to c + 2. Example: beating character 3 raises
        /// the lock from 4 to 5; an already higher lock stays.
        /// </summary>
        public void AddPairWin()
        {
            m_nPairWin[m_nPairChara]++;
            if (m_nPairChara + 2 > m_nPairLocked) SetPairLocked(m_nPairChara + 2);
        }
        public int GetPairWin(int chara) { return m_nPairWin[chara]; }
        public void AddPairLose() { m_nPairLose[m_nPairChara]++; }
        public int GetPairLose(int chara) { return m_nPairLose[chara]; }
        public void AddPairDraw() { m_nPairDraw[m_nPairChara]++; }
        public int GetPairDraw(int chara) { return m_nPairDraw[chara]; }
        /// <summary>
        /// Clamps to 0 to 5, the six pair characters, so the pair arrays are always indexed in
        /// range.
        /// </summary>
        public void SetPairChara(int chara)
        {
            if (chara < 0) chara = 0;
            if (chara >= 6) chara = 5;
            m_nPairChara = chara;
        }
        public int GetPairChara() { return m_nPairChara; }
        /// <summary>
        /// Stores the pair lock capped at 7 and the dojo lock as locked + 1 capped at 8.
        /// </summary>
        public void SetPairLocked(int locked)
        {
            m_nPairLocked = locked;
            if (m_nPairLocked > 7) m_nPairLocked = 7;
            m_nDojoLocked = locked + 1;
            if (m_nDojoLocked > 8) m_nDojoLocked = 8;
        }
        /// <summary>
        /// Stored values may reach 7, but readers see at most 6.
        /// </summary>
        public int GetPairLocked()
        {
            if (m_nPairLocked > 6) return 6;
            return m_nPairLocked;
        }

        /// <summary>
        /// nProb must be 0 to 99, the length of m_nTumeFlag.
        /// </summary>
        public void SetTumeFlag(int nProb) { m_nTumeFlag[nProb] = 1; }
        public int GetTumeFlag(int nProb) { return m_nTumeFlag[nProb]; }

        /// <summary>
        /// Sets every room command flag back to 1, the same value Reset uses.
        /// </summary>
        public void SetRoomInit() { Fill(m_nRoomCmd, 1); }
        public void SetRoomCmd(int nJang, int nVal) { m_nRoomCmd[nJang] = nVal; }
        public int GetRoomCmd(int nJang) { return m_nRoomCmd[nJang]; }
        public void SetRoom1Flag() { m_nRoom1 = 1; }
        public int GetRoom1Flag() { return m_nRoom1; }

    }

    /// <summary>
    /// These test g_userInfo's mode by bit: IsCpuGame is also true for pair, dojo, room and tume
    /// modes, all of which carry 0x10.
    /// </summary>
    public static bool IsCpuGame() { return ((int)(g_userInfo.GetGameMode()) & (int)GAME_MODE.GAME_MODE_CPU) > 0 ? true : false; }
    public static bool Is2PGame() { return ((int)(g_userInfo.GetGameMode()) & (int)GAME_MODE.GAME_MODE_2P) > 0 ? true : false; }
    public static bool IsNewGame() { return ((int)(g_userInfo.GetGameMode()) & (int)GAME_MODE.GAME_MODE_NEW) > 0 ? true : false; }
    public static bool IsContinueGame() { return ((int)(g_userInfo.GetGameMode()) & (int)GAME_MODE.GAME_MODE_CONT) > 0 ? true : false; }
    /// <summary>
    /// Requires both bits of 0x1010, so a plain CPU game (0x11) is not treated as pair mode.
    /// </summary>
    public static bool IsPairMode() { return (g_userInfo.GetGameMode() & GAME_MODE.GAME_MODE_PAIR) == GAME_MODE.GAME_MODE_PAIR ? true : false; }
    public static bool IsDojoMode() { return (g_userInfo.GetGameMode() & GAME_MODE.GAME_MODE_DOJO) == GAME_MODE.GAME_MODE_DOJO ? true : false; }
    /// <summary>
    /// True only for the four exact CPU or 2P new and continue values; any extra bit, such as 0x20
    /// or a pair bit, makes it false.
    /// </summary>
    public static bool IsGeneralMode()
    {
        if (g_userInfo.GetGameMode() == GAME_MODE.MODE_CPU_NEW) return true;
        if (g_userInfo.GetGameMode() == GAME_MODE.MODE_CPU_CONT) return true;
        if (g_userInfo.GetGameMode() == GAME_MODE.MODE_2P_NEW) return true;
        if (g_userInfo.GetGameMode() == GAME_MODE.MODE_2P_CONT) return true;

        return false;
    }

    /// <summary>
    /// Requires both bits of 0x8010.
    /// </summary>
    public static bool IsTumeMode() { return (g_userInfo.GetGameMode() & GAME_MODE.GAME_MODE_TUME) == GAME_MODE.GAME_MODE_TUME ? true : false; }

    /// <summary>
    /// Plain serializable holder with the same nine fields and defaults as StRuleSetInfo but
    /// without the binary Save and Load.
    /// </summary>
    [System.Serializable]
    public class StRuleSetInfo1
    {
        public StRuleSetInfo1()
        {
            Reset();
        }

        public void Reset()
        {
            nCpuLevel = 0;
            nFirstPlayer = 2;
            nTeaihatsu = 0;
            n1PHaveTime = 0;
            n1PBoyomi = 0;
            n1PTimeCount = 0;
            n2PHaveTime = 0;
            n2PBoyomi = 0;
            n2PTimeCount = 0;
        }

        public int nCpuLevel;//	0~15 levels
        public int nFirstPlayer;//	0:1P → 2P  1:2P → 1P  2	:じゅんばん
        public int nTeaihatsu;//	0:none  1,2,3,,,,7:handicaps
        public int n1PHaveTime;
        public int n1PBoyomi;
        public int n1PTimeCount;
        public int n2PHaveTime;
        public int n2PBoyomi;
        public int n2PTimeCount;
    };
    /// <summary>
    /// One mode's rule choices as option indices, not times. The getters turn those indices into
    /// values, and a 2P index equal to the "same" value falls back to the 1P choice. Save and Load
    /// handle nine ints (36 bytes).
    /// </summary>
    [System.Serializable]
    public class StRuleSetInfo : ByteSerialize
    {
        public int nCpuLevel;//	0~15 levels
        public int nFirstPlayer;//	0:1P → 2P  1:2P → 1P  2	:じゅんばん
        public int nTeaihatsu;//	0:none  1,2,3,,,,7:handicaps
        public int n1PHaveTime;
        public int n1PBoyomi;
        public int n1PTimeCount;
        public int n2PHaveTime;
        public int n2PBoyomi;
        public int n2PTimeCount;

        public StRuleSetInfo()
        {
            Reset();
        }

        /// <summary>
        /// Nine reads in declaration order; Save writes the same nine.
        /// </summary>
        public override BinaryReader Load(BinaryReader binReader)
        {
            binReader = base.Load(binReader);
            Read(binReader, ref nCpuLevel);
            Read(binReader, ref nFirstPlayer);
            Read(binReader, ref nTeaihatsu);
            Read(binReader, ref n1PHaveTime);
            Read(binReader, ref n1PBoyomi);
            Read(binReader, ref n1PTimeCount);
            Read(binReader, ref n2PHaveTime);
            Read(binReader, ref n2PBoyomi);
            Read(binReader, ref n2PTimeCount);

            return binReader;
        }

        public override BinaryWriter Save(BinaryWriter binWriter = null)
        {
            binWriter = base.Save(binWriter);
            Write(binWriter, nCpuLevel);
            Write(binWriter, nFirstPlayer);
            Write(binWriter, nTeaihatsu);
            Write(binWriter, n1PHaveTime);
            Write(binWriter, n1PBoyomi);
            Write(binWriter, n1PTimeCount);
            Write(binWriter, n2PHaveTime);
            Write(binWriter, n2PBoyomi);
            Write(binWriter, n2PTimeCount);
            return binWriter;
        }

        public int GetCpuLevel() { return nCpuLevel; }
        /// <summary>
        /// Returns the level label for levels 0 to 15, otherwise an empty string.
        /// </summary>
        public string GetCpuLevelText() // 對CPU的level表現 中文字
        {
            if (nCpuLevel >= 0 && nCpuLevel <= MAX_CPU_LEVEL - 1) return Global._szLevel[nCpuLevel];
            return string.Empty;
        }

        /// <summary>
        /// Picks who moves first from nFirstPlayer. Without a handicap, 0 is 1P, 1 is 2P and 2 uses
        /// furikomaResult. With a handicap, 0 is 2P and 1 is 1P; any other value leaves 0, which is
        /// SO_PLAYER_1.
        /// </summary>
        public int GetFirstPlayer(int furikomaResult)
        {
            int firstPlayer = 0;
            // An out-of-range handicap index (outside 0 to 7) is written back to the field as 0,
            // so this getter can change the rule set.
            if (nTeaihatsu < 0 || nTeaihatsu > MAX_DOJO_LEVEL + 5) nTeaihatsu = 0;
            if (nTeaihatsu == 0)
            {
                switch (nFirstPlayer)
                {
                    case 0: firstPlayer = (int)SO_ePlayer.SO_PLAYER_1; break;
                    case 1: firstPlayer = (int)SO_ePlayer.SO_PLAYER_2; break;
                    case 2: firstPlayer = furikomaResult; break;
                }
            }
            else
            {
                switch (nFirstPlayer)
                {
                    case 0: firstPlayer = (int)SO_ePlayer.SO_PLAYER_2; break; //CPU rule
                    case 1: firstPlayer = (int)SO_ePlayer.SO_PLAYER_1;break; //User Rule
                }
            }
            return firstPlayer;
        }
        public int GetTeaihatsu() { return nTeaihatsu; }
        /// <summary>
        /// Converts a have-time option index into seconds, or -2 for none. Example: index 3 gives
        /// 120, 7 gives 600, 8 gives 900, 9 gives 1200 and 16 gives 1200 + 7 × 600 = 5400.
        /// </summary>
        public int GetHaveTime(int nPlayer)
        {
            int haveTime = 0;
            int nHaveTime = 0;

            // For 2P, index 17 (the last option) means "same as 1P" and uses the 1P choice.
            if (nPlayer == (int)SO_ePlayer.SO_PLAYER_1) nHaveTime = n1PHaveTime;
            else nHaveTime = (n2PHaveTime == RULE_2P_SAME_HAVETIME) ? n1PHaveTime : n2PHaveTime;

            switch (nHaveTime)
            {
                case 0:
                    haveTime = -2; // なし 
                    break; 
                case 1:
                case 2:
                case 3:
                case 4:
                case 5:
                case 6:
                    haveTime = (nHaveTime - 1) * 60; // 0 ~ 5分
                    break;
                case 7:
                    haveTime = 10 * 60;
                    break;
                case 8:
                    haveTime = 15 * 60;
                    break;
                case 9:
                case 10:
                case 11:
                case 12:
                case 13:
                case 14:
                case 15:
                case 16:
                    // Indexes 9 to 16 step by 10 minutes from 20 minutes; PERCENT_TOTAL is used
                    // here as the number 10.
                    haveTime = 20 * 60 + (nHaveTime - 9) * PERCENT_TOTAL * 60;	// 20分 ~ 90分
                    break;
                // Any index above 16, including the 2P "same" value if reached, is treated as none
                // (-2).
                default:
                    haveTime = -2;
                    break;
            }

            return haveTime;
        }
        /// <summary>
        /// The result is the option index times 10; a 2P boyomi of 7 (the "same" value) falls back
        /// to the 1P index.
        /// </summary>
        public int GetBoyomi(int nPlayer)
        {
            if (nPlayer == (int)SO_ePlayer.SO_PLAYER_1) return n1PBoyomi * 10;
            if (n2PBoyomi == RULE_2P_SAME_BOYOMI) return n1PBoyomi * 10;
            return n2PBoyomi * 10;
        }
        /// <summary>
        /// Returns the count index itself; a 2P value of 11 (the "same" value) falls back to the 1P
        /// count.
        /// </summary>
        public int GetKouryoCount(int nPlayer)
        {
            if (nPlayer == (int)SO_ePlayer.SO_PLAYER_1) return n1PTimeCount;
            if (n2PTimeCount == RULE_2P_SAME_TIMECOUNT) return n1PTimeCount;
            return n2PTimeCount;
        }

        public override void Reset()
        {
            nCpuLevel = 0;
            nFirstPlayer = 2;
            nTeaihatsu = 0;
            n1PHaveTime = 0;
            n1PBoyomi = 0;
            n1PTimeCount = 0;
            n2PHaveTime = 0;
            n2PBoyomi = 0;
            n2PTimeCount = 0;
        }
    }
    /// <summary>
    /// Stored rule sets for the five modes plus a backup slot. Save and Load append the six sets in
    /// fixed order (216 bytes); m_nMode is not part of the record.
    /// </summary>
    public class StRuleSetInfos : ByteSerialize
    {
        public int m_nMode;	// 0:Cpu 1:2P 2:Input 3:DOJO 4:PAIR
        public Global.StRuleSetInfo ruleSet_cpu = new Global.StRuleSetInfo();
        public Global.StRuleSetInfo ruleSet_2p = new Global.StRuleSetInfo();
        public Global.StRuleSetInfo ruleset_kifuInput = new Global.StRuleSetInfo();
        public Global.StRuleSetInfo ruleset_dojo = new Global.StRuleSetInfo();
        public Global.StRuleSetInfo ruleset_pair = new Global.StRuleSetInfo();
        public Global.StRuleSetInfo ruleset_backup = new Global.StRuleSetInfo();

        public StRuleSetInfos()
        {
            Reset();
        }

        /// <summary>
        /// Each child reads its nine ints from the shared reader in turn, so the order here must
        /// match Save.
        /// </summary>
        public override BinaryReader Load(BinaryReader binReader)
        {
            binReader = base.Load(binReader);
            ruleSet_cpu.Load(binReader);
            ruleSet_2p.Load(binReader);
            ruleset_kifuInput.Load(binReader);
            ruleset_dojo.Load(binReader);
            ruleset_pair.Load(binReader);
            ruleset_backup.Load(binReader);
            return binReader;
        }

        /// <summary>
        /// Passes one writer to every child so all six sets land in one buffer.
        /// </summary>
        public override BinaryWriter Save(BinaryWriter binWriter = null)
        {
            binWriter = base.Save(binWriter);
            ruleSet_cpu.Save(binWriter);
            ruleSet_2p.Save(binWriter);
            ruleset_kifuInput.Save(binWriter);
            ruleset_dojo.Save(binWriter);
            ruleset_pair.Save(binWriter);
            ruleset_backup.Save(binWriter);
            return binWriter;
        }

        /// <summary>
        /// Index 0 to 4 follows RULE_MODE; any other index returns null, and callers cast the
        /// object to StRuleSetInfo.
        /// </summary>
        public object getOption(int index)
        {
            switch (index)
            {
                case 0:
                    return ruleSet_cpu;
                case 1:
                    return ruleSet_2p;
                case 2:
                    return ruleset_kifuInput;
                case 3:
                    return ruleset_dojo;
                case 4:
                    return ruleset_pair;
                default:
                    return null;
            }
        }
        public object getBackupOption()
        {
            return ruleset_backup;
        }

        /// <summary>
        /// Sets each set field by field to the same defaults StRuleSetInfo.Reset uses, with first
        /// player 2 and every other field 0.
        /// </summary>
        public override void Reset()
        {
            m_nMode = 0;	// 0:Cpu 1:2P 2:Input 3:DOJO 4:PAIR
            ruleSet_cpu.nCpuLevel = 0;
            ruleSet_cpu.nFirstPlayer = 2;
            ruleSet_cpu.nTeaihatsu = 0;
            ruleSet_cpu.n1PHaveTime = 0;
            ruleSet_cpu.n1PBoyomi = 0;
            ruleSet_cpu.n1PTimeCount = 0;
            ruleSet_cpu.n2PHaveTime = 0;
            ruleSet_cpu.n2PBoyomi = 0;
            ruleSet_cpu.n2PTimeCount = 0;

            ruleSet_2p.nCpuLevel = 0;
            ruleSet_2p.nFirstPlayer = 2;
            ruleSet_2p.nTeaihatsu = 0;
            ruleSet_2p.n1PHaveTime = 0;
            ruleSet_2p.n1PBoyomi = 0;
            ruleSet_2p.n1PTimeCount = 0;
            ruleSet_2p.n2PHaveTime = 0;
            ruleSet_2p.n2PBoyomi = 0;
            ruleSet_2p.n2PTimeCount = 0;

            ruleset_kifuInput.nCpuLevel = 0;
            ruleset_kifuInput.nFirstPlayer = 2;
            ruleset_kifuInput.nTeaihatsu = 0;
            ruleset_kifuInput.n1PHaveTime = 0;
            ruleset_kifuInput.n1PBoyomi = 0;
            ruleset_kifuInput.n1PTimeCount = 0;
            ruleset_kifuInput.n2PHaveTime = 0;
            ruleset_kifuInput.n2PBoyomi = 0;
            ruleset_kifuInput.n2PTimeCount = 0;

            ruleset_dojo.nCpuLevel = 0;
            ruleset_dojo.nFirstPlayer = 2;
            ruleset_dojo.nTeaihatsu = 0;
            ruleset_dojo.n1PHaveTime = 0;
            ruleset_dojo.n1PBoyomi = 0;
            ruleset_dojo.n1PTimeCount = 0;
            ruleset_dojo.n2PHaveTime = 0;
            ruleset_dojo.n2PBoyomi = 0;
            ruleset_dojo.n2PTimeCount = 0;

            ruleset_pair.nCpuLevel = 0;
            ruleset_pair.nFirstPlayer = 2;
            ruleset_pair.nTeaihatsu = 0;
            ruleset_pair.n1PHaveTime = 0;
            ruleset_pair.n1PBoyomi = 0;
            ruleset_pair.n1PTimeCount = 0;
            ruleset_pair.n2PHaveTime = 0;
            ruleset_pair.n2PBoyomi = 0;
            ruleset_pair.n2PTimeCount = 0;

            ruleset_backup.nCpuLevel = 0;
            ruleset_backup.nFirstPlayer = 2;
            ruleset_backup.nTeaihatsu = 0;
            ruleset_backup.n1PHaveTime = 0;
            ruleset_backup.n1PBoyomi = 0;
            ruleset_backup.n1PTimeCount = 0;
            ruleset_backup.n2PHaveTime = 0;
            ruleset_backup.n2PBoyomi = 0;
            ruleset_backup.n2PTimeCount = 0;
        }

        public void DebugLog()
        {
            Debug.Log("m_nMode : " + m_nMode);	// 0:Cpu 1:2P 2:Input 3:DOJO 4:PAIR
            Debug.Log("ruleSet_cpu.nCpuLevel : " + ruleSet_cpu.nCpuLevel );
            Debug.Log("nFirstPlayer : " + ruleSet_cpu.nFirstPlayer);
            Debug.Log("nTeaihatsu : " + ruleSet_cpu.nTeaihatsu );
            Debug.Log("n1PHaveTime : " + ruleSet_cpu.n1PHaveTime );
            Debug.Log("n1PBoyomi : " + ruleSet_cpu.n1PBoyomi );
            Debug.Log("n1PTimeCount : " + ruleSet_cpu.n1PTimeCount );
            Debug.Log("n2PHaveTime : " + ruleSet_cpu.n2PHaveTime );
            Debug.Log("n2PBoyomi : " + ruleSet_cpu.n2PBoyomi );
            Debug.Log("n2PTimeCount : " + ruleSet_cpu.n2PTimeCount );
            Debug.Log("ruleSet_2p.nCpuLevel : " + ruleSet_2p.nCpuLevel );
            Debug.Log("nFirstPlayer : " + ruleSet_2p.nFirstPlayer );
            Debug.Log("nTeaihatsu : " + ruleSet_2p.nTeaihatsu );
            Debug.Log("n1PHaveTime : " + ruleSet_2p.n1PHaveTime );
            Debug.Log("n1PBoyomi : " + ruleSet_2p.n1PBoyomi );
            Debug.Log("n1PTimeCount : " + ruleSet_2p.n1PTimeCount );
            Debug.Log("n2PHaveTime : " + ruleSet_2p.n2PHaveTime );
            Debug.Log("n2PBoyomi : " + ruleSet_2p.n2PBoyomi );
            Debug.Log("n2PTimeCount : " + ruleSet_2p.n2PTimeCount );
            Debug.Log("ruleset_kifuInput.nCpuLevel : " + ruleset_kifuInput.nCpuLevel );
            Debug.Log("nFirstPlayer : " + ruleset_kifuInput.nFirstPlayer );
            Debug.Log("nTeaihatsu : " + ruleset_kifuInput.nTeaihatsu );
            Debug.Log("n1PHaveTime : " + ruleset_kifuInput.n1PHaveTime );
            Debug.Log("n1PBoyomi : " + ruleset_kifuInput.n1PBoyomi );
            Debug.Log("n1PTimeCount : " + ruleset_kifuInput.n1PTimeCount );
            Debug.Log("n2PHaveTime : " + ruleset_kifuInput.n2PHaveTime );
            Debug.Log("n2PBoyomi : " + ruleset_kifuInput.n2PBoyomi );
            Debug.Log("n2PTimeCount : " + ruleset_kifuInput.n2PTimeCount );
            Debug.Log("ruleset_dojo.nCpuLevel : " + ruleset_dojo.nCpuLevel );
            Debug.Log("nFirstPlayer : " + ruleset_dojo.nFirstPlayer );
            Debug.Log("nTeaihatsu : " + ruleset_dojo.nTeaihatsu );
            Debug.Log("n1PHaveTime : " + ruleset_dojo.n1PHaveTime );
            Debug.Log("n1PBoyomi : " + ruleset_dojo.n1PBoyomi );
            Debug.Log("n1PTimeCount : " + ruleset_dojo.n1PTimeCount );
            Debug.Log("n2PHaveTime : " + ruleset_dojo.n2PHaveTime );
            Debug.Log("n2PBoyomi : " + ruleset_dojo.n2PBoyomi );
            Debug.Log("n2PTimeCount : " + ruleset_dojo.n2PTimeCount );
            Debug.Log("ruleset_pair.nCpuLevel : " + ruleset_pair.nCpuLevel );
            Debug.Log("nFirstPlayer : " + ruleset_pair.nFirstPlayer );
            Debug.Log("nTeaihatsu : " + ruleset_pair.nTeaihatsu );
            Debug.Log("n1PHaveTime : " + ruleset_pair.n1PHaveTime );
            Debug.Log("n1PBoyomi : " + ruleset_pair.n1PBoyomi );
            Debug.Log("n1PTimeCount : " + ruleset_pair.n1PTimeCount );
            Debug.Log("n2PHaveTime : " + ruleset_pair.n2PHaveTime );
            Debug.Log("n2PBoyomi : " + ruleset_pair.n2PBoyomi );
            Debug.Log("n2PTimeCount : " + ruleset_pair.n2PTimeCount );
            Debug.Log("ruleset_backup.nCpuLevel : " + ruleset_backup.nCpuLevel );
            Debug.Log("nFirstPlayer : " + ruleset_backup.nFirstPlayer );
            Debug.Log("nTeaihatsu : " + ruleset_backup.nTeaihatsu );
            Debug.Log("n1PHaveTime : " + ruleset_backup.n1PHaveTime );
            Debug.Log("n1PBoyomi : " + ruleset_backup.n1PBoyomi );
            Debug.Log("n1PTimeCount : " + ruleset_backup.n1PTimeCount );
            Debug.Log("n2PHaveTime : " + ruleset_backup.n2PHaveTime );
            Debug.Log("n2PBoyomi : " + ruleset_backup.n2PBoyomi );
            Debug.Log("n2PTimeCount : " + ruleset_backup.n2PTimeCount );
        }

        /// <summary>
        /// Copies by byte round trip, so the backup holds its own values and later edits to the
        /// source do not reach it.
        /// </summary>
        private void Backup(ref Global.StRuleSetInfo sOption, ref Global.StRuleSetInfo bOption)
        {
            bOption.Copy(sOption);
        }
        /// <summary>
        /// Copies the rule set of mode index 0 to 4 into ruleset_backup, replacing its previous
        /// contents; other indices do nothing.
        /// </summary>
        public void Update(int index)
        {
            switch (index)
            {
                case 0:
                    Backup(ref ruleSet_cpu, ref ruleset_backup);
                    break;
                case 1:
                    Backup(ref ruleSet_2p, ref ruleset_backup);
                    break;
                case 2:
                    Backup(ref ruleset_kifuInput, ref ruleset_backup);
                    break;
                case 3:
                    Backup(ref ruleset_dojo, ref ruleset_backup);
                    break;
                case 4:
                    Backup(ref ruleset_pair, ref ruleset_backup);
                    break;
                default:
                    break;
            }
        }
    }
    /// <summary>
    /// Player display and engine options stored as small ints. Save and Load handle 18 ints (72
    /// bytes). Most Is getters treat 0 as on, so the stored number is not a plain true or false.
    /// </summary>
    public class StOptionSetInfo : ByteSerialize
    {
        public int nBGM;//	0~1	BGMの有無
        public int nBgType;// 0~2	盤面
        public int nGameVoice;// 0~1	ゲーム音声
        public int nShowKiki;// 0~1	効きの表示

        public int nShowOte1;// 0~2	一手詰めの表示
        public int nShowOteDJ;// 0~2	高速道場の一手差し表示

        public int nShowPosition;// 0~1	座標（マス目）表示
        /// <summary>
        /// Unlike most options this one runs from 1 to 3, and Reset sets it to 1.
        /// </summary>
        public int nKifuSpeed;// 1~3	棋譜の再生速度

        public int nShowMoveable;//	0~1	駒が置ける位置の表示
        public int bShowLastMove;//	0~1	指し手ハイライト

        public int nKomaAni;//	0~1	コマのアニメ表示
        public int nKomaType;//	0~5	コマのデザイン

        public int nUseJoseki;//	0~1	定跡の使用
        public int nUseRandom;//	0~1	ランダムの使用

        public int nShowJoseki;//	0~1	候補手の表示
        public int bShowBadMove;//	0~1	敗着手の表示

        public int nYomi;// 0~1	読み
        public int nBoyomiSE;// 0~1	棒読みSE
        public StOptionSetInfo()
        {
            Reset();
        }

        /// <summary>
        /// Eighteen reads in field order; Save writes the same eighteen.
        /// </summary>
        public override BinaryReader Load(BinaryReader binReader)
        {
            binReader = base.Load(binReader);

            Read(binReader, ref nBGM);
            Read(binReader, ref nBgType);
            Read(binReader, ref nGameVoice);
            Read(binReader, ref nShowKiki);
            Read(binReader, ref nShowOte1);
            Read(binReader, ref nShowOteDJ);
            Read(binReader, ref nShowPosition);
            Read(binReader, ref nKifuSpeed);
            Read(binReader, ref nShowMoveable);
            Read(binReader, ref bShowLastMove);
            Read(binReader, ref nKomaAni);
            Read(binReader, ref nKomaType);
            Read(binReader, ref nUseJoseki);
            Read(binReader, ref nUseRandom);
            Read(binReader, ref nShowJoseki);
            Read(binReader, ref bShowBadMove);
            Read(binReader, ref nYomi);
            Read(binReader, ref nBoyomiSE);
            return binReader;
        }

        public override BinaryWriter Save(BinaryWriter binWriter = null)
        {
            binWriter = base.Save(binWriter);
            Write(binWriter, nBGM);
            Write(binWriter, nBgType);
            Write(binWriter, nGameVoice);
            Write(binWriter, nShowKiki);
            Write(binWriter, nShowOte1);
            Write(binWriter, nShowOteDJ);
            Write(binWriter, nShowPosition);
            Write(binWriter, nKifuSpeed);
            Write(binWriter, nShowMoveable);
            Write(binWriter, bShowLastMove);
            Write(binWriter, nKomaAni);
            Write(binWriter, nKomaType);
            Write(binWriter, nUseJoseki);
            Write(binWriter, nUseRandom);
            Write(binWriter, nShowJoseki);
            Write(binWriter, bShowBadMove);
            Write(binWriter, nYomi);
            Write(binWriter, nBoyomiSE);
            return binWriter;
        }

        /// <summary>
        /// Default values, read through the getters below: nShowKiki = 1 and bShowBadMove = 1 make
        /// IsShowKiki and IsShowBadMove false, and the other on/off fields at 0 read as on.
        /// </summary>
        public override void Reset()
        {
            nBGM = 0;
            nBgType = 0;
            nGameVoice = 0;
            nShowKiki = 1;
            nShowOte1 = 2;
            nShowOteDJ = 2;
            nShowPosition = 0;
            nKifuSpeed = 1;
            nShowMoveable = 0;
            bShowLastMove = 0;
            nKomaAni = 0;
            // 5 is the last design in the 0 to 5 range noted above.
            nKomaType = 5;
            nUseJoseki = 0;
            nUseRandom = 0;
            nShowJoseki = 0;
            bShowBadMove = 1;
            nYomi = 0;
            nBoyomiSE = 0;
        }

        public void DebugLog()
        {
            Debug.Log("nBGM : " + nBGM);
            Debug.Log("nBgType : " + nBgType);
            Debug.Log("nGameVoice : " + nGameVoice);
            Debug.Log("nShowKiki : " + nShowKiki);
            Debug.Log("nShowOte1 : " + nShowOte1);
            Debug.Log("nShowOteDJ : " + nShowOteDJ);
            Debug.Log("nShowPosition : " + nShowPosition);
            Debug.Log("nKifuSpeed : " + nKifuSpeed);
            Debug.Log("nShowMoveable : " + nShowMoveable);
            Debug.Log("bShowLastMove : " + bShowLastMove);
            Debug.Log("nKomaAni : " + nKomaAni);
            Debug.Log("nKomaType : " + nKomaType);
            Debug.Log("nUseJoseki : " + nUseJoseki);
            Debug.Log("nUseRandom : " + nUseRandom);
            Debug.Log("nShowJoseki : " + nShowJoseki);
            Debug.Log("bShowBadMove : " + bShowBadMove);
            Debug.Log("nYomi : " + nYomi);
            Debug.Log("nBoyomiSE : " + nBoyomiSE);
        }

        public int GetBgmType() { return nBGM; }

        public int GetBgType() { return nBgType; }

        /// <summary>
        /// 0 means on here and in most getters below.
        /// </summary>
        public bool IsGameVoiceOn() { return nGameVoice == 0 ? true : false; }

        public bool IsShowKiki() { return nShowKiki == 0 ? true : false; }

        public int GetKifuSpeed() { return nKifuSpeed; }

        /// <summary>
        /// Returns the raw 0 to 2 setting, not a bool, despite the Is prefix.
        /// </summary>
        public int IsShowOute1Warn() { return nShowOte1; }

        public int IsShowOuteDjWarn() { return nShowOteDJ; }

        public bool IsShowSujiDan() { return nShowPosition == 0 ? true : false; }

        public bool IsShowMoveables() { return nShowMoveable == 0 ? true : false; }

        public bool IsShowLastMove() { return bShowLastMove == 0 ? true : false; }

        public bool IsKomaAnim() { return nKomaAni == 0 ? true : false; }

        public int GetKomaType() { return nKomaType; }

        public bool IsUseJoseki() { return nUseJoseki == 0 ? true : false; }

        public bool IsUseRandom() { return nUseRandom == 0 ? true : false; }

        public bool IsShowJoseki() { return nShowJoseki == 0 ? true : false; }

        public bool IsShowBadMove() { return bShowBadMove == 0 ? true : false; }

        /// <summary>
        /// The reverse of the others: nonzero means enabled.
        /// </summary>
        public bool IsYomiEnable() { return nYomi != 0 ? true : false; }

        public bool IsBoyomiEnable() { return nBoyomiSE == 0 ? true : false; }

        /// <summary>
        /// Returns false whatever the settings hold.
        /// </summary>
        public bool IsMsgSeEnable()
        {

            return false;
        }

        /// <summary>
        /// Returns true whatever the settings hold.
        /// </summary>
        public bool IsKomaSeEnable()
        {
            return true;
        }
    };

    /// <summary>
    /// Rating state: starting, current and best level and points, totals, streak, and a nine-entry
    /// result list. Save and Load handle 36 ints (144 bytes), three per list entry after the nine
    /// scalars.
    /// </summary>
    public class StRatingInfo : ByteSerialize
    {
        //開始段位	0~16 入門〜四段
        public int m_nIniLevel = 0;

        //最新段位	0~16 入門〜四段
        public int m_nCurLevel = 0;
        //最新ポイント	0~1999
        public int m_nCurPoint = 0;

        //最高段位	0~16 入門〜四段
        public int m_nHiLevel = 0;
        //最高ポイント	0~1999
        public int m_nHiPoint = 0;

        //通算勝
        public int m_nTotalWin = 0;
        //通算負
        public int m_nTotalLose = 0;
        //通算引き分け
        public int m_nTotalDraw = 0;

        //連勝連敗	
        public int m_nContResult = 0;

        /// <summary>
        /// Array of structs, so entries are values: elements start zeroed and assignments copy
        /// them.
        /// </summary>
        public Global.RATINGSCORE[] m_listRating = new RATINGSCORE[Global.MAX_RATING_LIST];

        public StRatingInfo()
        {
            Reset();
        }

        public override BinaryReader Load(BinaryReader binReader)
        {
            binReader = base.Load(binReader);
            Read(binReader, ref m_nIniLevel);
            Read(binReader, ref m_nCurLevel);
            Read(binReader, ref m_nCurPoint);
            Read(binReader, ref m_nHiLevel);
            Read(binReader, ref m_nHiPoint);
            Read(binReader, ref m_nTotalWin);
            Read(binReader, ref m_nTotalLose);
            Read(binReader, ref m_nTotalDraw);
            Read(binReader, ref m_nContResult);
            // Each entry is read field by field by ref into the array element itself, so the
            // struct inside the array is updated in place.
            for (var i=0; i<m_listRating.Length; ++i)
            {
                Read(binReader, ref m_listRating[i].m_nDate);
                Read(binReader, ref m_listRating[i].m_nOppLevel);
                Read(binReader, ref m_listRating[i].m_nResult);
            }

            return binReader;
        }

        public override BinaryWriter Save(BinaryWriter binWriter = null)
        {
            binWriter = base.Save(binWriter);
            Write(binWriter, m_nIniLevel);
            Write(binWriter, m_nCurLevel);
            Write(binWriter, m_nCurPoint);
            Write(binWriter, m_nHiLevel);
            Write(binWriter, m_nHiPoint);
            Write(binWriter, m_nTotalWin);
            Write(binWriter, m_nTotalLose);
            Write(binWriter, m_nTotalDraw);
            Write(binWriter, m_nContResult);

            for (var i = 0; i < m_listRating.Length; ++i)
            {
                Write(binWriter, m_listRating[i].m_nDate);
                Write(binWriter, m_listRating[i].m_nOppLevel);
                Write(binWriter, m_listRating[i].m_nResult);
            }
            return binWriter;
        }

        /// <summary>
        /// Clears every counter and each list entry.
        /// </summary>
        public override void Reset()
        {
            m_nIniLevel = 0;
            m_nCurLevel = 0;
            m_nCurPoint = 0;
            m_nHiLevel = 0;
            m_nHiPoint = 0;
            m_nTotalWin = 0;
            m_nTotalLose = 0;
            m_nTotalDraw = 0;
            m_nContResult = 0;
            for (var i = 0; i < m_listRating.Length; ++i)
            {
                m_listRating[i].Reset();
            }
        }

        public void DebugLog()
        {
            Debug.Log("m_nIniLevel : " + m_nIniLevel);
            Debug.Log("m_nCurLevel : " + m_nCurLevel);
            Debug.Log("m_nCurPoint : " + m_nCurPoint);
            Debug.Log("m_nHiLevel : " + m_nHiLevel);
            Debug.Log("m_nHiPoint : " + m_nHiPoint);
            Debug.Log("m_nTotalWin : " + m_nTotalWin);
            Debug.Log("m_nTotalLose : " + m_nTotalLose);
            Debug.Log("m_nTotalDraw : " + m_nTotalDraw);
            Debug.Log("m_nContResult : " + m_nContResult);
            for (int i = 0; i < m_listRating.Length; i++)
            {
                Debug.Log("m_listRating_" + i + " :date " + m_listRating[i].m_nDate + "_ opplevel __" + m_listRating[i].m_nOppLevel + "__ result __" + m_listRating[i].m_nResult);
            }
        }
        /// <summary>
        /// Label for a level from 0 to 15; anything else gives an empty string.
        /// </summary>
        public string GetLevelTxt(int nLevel)
        {
            if (nLevel < 0 || nLevel >= Global.MAX_CPU_LEVEL)
                return string.Empty;
           
            return Global.szRatingLevel[nLevel];
        }
        public string GetCurLevelTxt()
        {
            return GetLevelTxt(m_nCurLevel);
        }
        public string GetHiLevelTxt()
        {
            return GetLevelTxt(m_nHiLevel);
        }
        /// <summary>
        /// Valid results are 0 to 2, matching SO_ePlayer.
        /// </summary>
        public string GetResultTxt(int nResult)
        {
            if (nResult < 0 || nResult > 2)
                return string.Empty;

            return Global.szRatingResult[nResult];
        }

        public int GetCurLevel()
        {
            return m_nCurLevel;
        }
        public int GetCurPoint()
        {
            return m_nCurPoint;
        }
        public int GetHiPoint()
        {
            return m_nHiPoint;
        }
        public int GetWinCount()
        {
            return m_nTotalWin;
        }
        public int GetLoseCount()
        {
            return m_nTotalLose;
        }
        public int GetDrawCount()
        {
            return m_nTotalDraw;
        }
        /// <summary>
        /// Returns a copy of the struct; changing it does not change the list.
        /// </summary>
        public Global.RATINGSCORE GetRatingScore(int nId)
        {
            return m_listRating[nId];
        }

        /// <summary>
        /// Starts a rating run at level 1 or higher with points from RATING_INIPOINT and clears
        /// totals and the list. The streak m_nContResult is kept. The level must not exceed 15.
        /// </summary>
        public void SetIniLevel(int nIniLevel)
        {
            if (nIniLevel < 1)
                nIniLevel = 1;

            m_nIniLevel = nIniLevel;
            m_nCurLevel = nIniLevel;
            m_nHiLevel = nIniLevel;
            m_nCurPoint = Global.RATING_INIPOINT[m_nIniLevel];
            m_nHiPoint = m_nCurPoint;

            m_nTotalWin = 0;
            m_nTotalLose = 0;
            m_nTotalDraw = 0;

            for (int i = 0; i < m_listRating.Length; i++)
            {
                m_listRating[i].Reset();
            }
        }

        /// <summary>
        /// Returns the current level, one lower or one higher, clamped to 1 to 15. Draws come from
        /// a ten-entry permutation of 0 to 9, so every ten calls give three down, four keep and
        /// three up.
        /// </summary>
        public int GetOppLevel()
        {
            int oppLevel = m_nCurLevel;

            // Refills on the first call and after every ten draws, because the id then reaches 10.
            if (Global.g_byRandLevelId % PERCENT_TOTAL == 0)
            {
                Global.g_byRandLevelId = 0;
                int i, j;
                int lTemp = 123456;
                if (lTemp < 10000)
                    lTemp = 12345;

                int sRand2 = lTemp % 1000;
                int sRand1 = lTemp / 1000;

                // Fills with 0 to 9; the swap loop below only exchanges entries, so the table
                // remains a permutation of 0 to 9.
                for (i = 0; i < PERCENT_TOTAL; i++)
                    Global.g_byRandLevel[i] = (byte)i;

                // Reorders the table with a comparison on fixed numbers, so each refill produces
                // the same order.
                for (i = 0; i < PERCENT_TOTAL; i++)
                {
                    for (j = i; j < PERCENT_TOTAL; j++)
                    {
                        if (sRand1 % (i + PERCENT_TOTAL) > sRand2 % (j + PERCENT_TOTAL))
                        {
                            int Temp = Global.g_byRandLevel[i];
                            Global.g_byRandLevel[i] = Global.g_byRandLevel[j];
                            Global.g_byRandLevel[j] = (byte)Temp;
                        }
                    }
                }
            }

            int nRand = Global.g_byRandLevel[Global.g_byRandLevelId];
            Global.g_byRandLevelId++;
            // Values 0 to 2 go down and 7 to 9 go up, while 3 to 6 keep the current level.
            if (nRand < 3) // 0.3 down, 0.4 keep, 0.3 up
                oppLevel = m_nCurLevel - 1; //level down
            if (nRand >= 7)
                oppLevel = m_nCurLevel + 1; //level up
            // Level 0 is never returned; a result of 16 or more becomes 15.
            if (oppLevel < 1)
                oppLevel = 1;
            if (oppLevel >= Global.MAX_CPU_LEVEL)
                oppLevel = 15; //level up => must have 15 maximum

            return oppLevel;
        }

        /// <summary>
        /// Equal levels return SO_PLAYER_DRAW. Example: a CPU below the player's level gives
        /// SO_PLAYER_2, and a CPU above gives SO_PLAYER_1.
        /// </summary>
        public int GetFirstPlayer(int nCPULevel)
        {
            if (nCPULevel == m_nCurLevel) return (int)SO_ePlayer.SO_PLAYER_DRAW;
            else if (nCPULevel < m_nCurLevel) return (int)SO_ePlayer.SO_PLAYER_2;
            else return (int)SO_ePlayer.SO_PLAYER_1;
        }

        /// <summary>
        /// Applies a result from 1P's view: it updates totals and the streak, computes a score
        /// change in nAddScore, clamps points, moves the level by at most one, shifts the list, and
        /// returns whether the level changed.
        /// </summary>
        public bool SetGameResult(int nRet, ref int nAddScore)
        {
            switch (nRet)
            {
                // A win extends a winning streak or starts a new one at 1 after losses.
                case (int)SO_ePlayer.SO_PLAYER_1:
                    if (m_nTotalWin < Global.MAX_RATING_RESULT) m_nTotalWin++;

                    if (m_nContResult < 0) m_nContResult = 1;
                    else m_nContResult++;
                    break;
                // A loss makes the streak negative, so m_nContResult > 0 means wins in a row and <
                // 0 means losses in a row.
                case (int)SO_ePlayer.SO_PLAYER_2:
                     if (m_nTotalLose < Global.MAX_RATING_RESULT) m_nTotalLose++;

                     if (m_nContResult > 0) m_nContResult = -1;
                     else m_nContResult--;
                    break;
                // Any value other than the two players counts as a draw and resets the streak to
                // 0.
                default:
                    if (m_nTotalDraw < Global.MAX_RATING_RESULT) m_nTotalDraw++;
                    m_nContResult = 0;
                    break;
            }

            // With this fixed at 0, the < branches below apply only to negative levels and the ==
            // branches only at level 0, so from level 1 upward a win is +10 and a loss is -20.
            int currentDojoClear = 0;

            nAddScore = 0;
            if (nRet == (int)SO_ePlayer.SO_PLAYER_1)
            {
                nAddScore = PERCENT_TOTAL; //win + 10
                if(m_nCurLevel < currentDojoClear)
                    nAddScore = 20;
                if(m_nCurLevel == currentDojoClear)
                    nAddScore = 15;
            }

            if (nRet == (int)SO_ePlayer.SO_PLAYER_2)
            {
                nAddScore = -20;
                if(m_nCurLevel < currentDojoClear)
                    nAddScore = -10;
                if(m_nCurLevel == currentDojoClear)
                    nAddScore = -15;
            }

            // Streak length minus one, clamped to 0 to 2, picks the multiplier: 1.0, 1.2 or 1.4. A
            // draw (streak 0) picks 1.0 on a score of 0.
            int nContResult = (m_nContResult < 0 ? -m_nContResult : m_nContResult);
            nContResult--;
            if (nContResult < 0) nContResult = 0;
            if (nContResult > 2) nContResult = 2;

            int[] contRate = { PERCENT_TOTAL, 12, 14 };
            // Integer math truncates toward zero. Example: a third straight win gives 10 × 14 / 10
            // = 14, and a second straight loss gives -20 × 12 / 10 = -24.
            nAddScore = nAddScore * contRate[nContResult] / PERCENT_TOTAL;

            m_nCurPoint += nAddScore;
            // Points stay within 0 to 1999, and the best score follows the clamped value.
            if (m_nCurPoint < 0) m_nCurPoint = 0;
            if (m_nCurPoint > Global.MAX_RATING_SCORE) m_nCurPoint = Global.MAX_RATING_SCORE;
            if (m_nCurPoint > m_nHiPoint) m_nHiPoint = m_nCurPoint;

            int oldLevel = m_nCurLevel;
            // Needs m_nCurLevel of at least 1, which SetIniLevel ensures; level 0 would index -1.
            // Example: at level 3, 305 points promote to 4 and 190 demote to 2.
            if (m_nCurPoint > Global.RATING_UP_SCORE[m_nCurLevel - 1])
            {
                // Promotion stops at 15 even when the points pass the threshold.
                if (m_nCurLevel < 15) m_nCurLevel++;
                if (m_nHiLevel < m_nCurLevel) m_nHiLevel = m_nCurLevel;
            }
            else if (m_nCurLevel > 1 && m_nCurPoint < Global.RATING_UP_SCORE[m_nCurLevel - 2])
            {
                m_nCurLevel--;
            }

            // Moves entries 0 to 7 down to 1 to 8 and drops entry 8. Slot 0 is not changed here,
            // so it and slot 1 hold equal copies afterward.
            for (int i = 8; i > 0; i--)
            {
                m_listRating[i] = m_listRating[i - 1];
            }

            // True when the level went up or down by one this game.
            return (oldLevel != m_nCurLevel);
        }
    }
    /// <summary>
    /// One rating list entry; a value type, so copying it from the list copies its three fields.
    /// </summary>
    public struct RATINGSCORE
    {
        public int m_nDate;
        public int m_nOppLevel;
        public int m_nResult;

        public void Reset()
        {
            m_nDate = 0;
            m_nOppLevel = 0;
            m_nResult = 0;
        }
    }
}
