/*
 * Moves game state between the engine's stop data (m_stopData), the two pause slots in m_sysData,
 * the Global settings objects and the native engine reached through ShogiDXLib. Load_SS_Interface
 * pulls the start position, play settings and move list from the engine into the kifu record, and
 * Export/ImportGlobalInfos copy the rule fields between m_stopData and Global.g_playRule. Pause
 * slots are written by ExportPauseData through StopToPauseData and read back by ImportPauseData
 * through PauseToStopData, with a per-slot flag kept in PlayerPrefs. The user-data routines copy
 * m_sysData sections to and from the Global settings around ShogiSaveData calls, and the remaining
 * methods build kifu header strings and hand out players and move display items.
 */
using System;
using UnityEngine;
using Game;
using GameExtern;

namespace Game
{
	public partial class GameEngine
	{
		/// <summary>
		/// Rebuilds m_stopData's kifu from the native engine's current game: start position and
		/// hands, side to move, play settings and all recorded moves. m_pKifuData is pointed at
		/// m_stopData.m_kifuData first, so every write below lands in the stop data.
		/// </summary>
		public static void Load_SS_Interface()
		{
			GameEngine.m_pKifuData = GameEngine.m_stopData.m_kifuData;
			int[] board = new int[GameEngine.SS_EDIT_POS_BOARD];
			int[] upDai = new int[8];
			int[] downDai = new int[8];
			ShogiDXLib.DoSS_GetIniBoard(board, upDai, downDai);
			for (int i = 0; i < 9; i++)
			{
				for (int j = 0; j < 9; j++)
				{
					// The engine board comes in rows of 16, with the 9x9 squares starting at row
					// 1, column 1. Square (0,0) therefore reads index 17 and square (8,8) reads
					// index 153; the kifu keeps only the 81 squares.
					GameEngine.m_pKifuData.byIniBoard(i, j, (byte)board[(i + 1) * 16 + (j + 1)]);
				}
			}
			// Eight hand-piece entries per side, each cast to a byte.
			for (int k = 0; k < 8; k++)
			{
				GameEngine.m_pKifuData.byIniUpDai[k] = (byte)upDai[k];
				GameEngine.m_pKifuData.byIniDownDai[k] = (byte)downDai[k];
			}
			GameEngine.m_pKifuData.byIniTurn = (byte)ShogiDXLib.DoSS_GetIniTurn();
			GameEngine.m_pKifuData.byUnUsed = ShogiDXLib.DoSS_GetDojoFuri();
			GameEngine.PLAY_SETTING playSetting = new GameEngine.PLAY_SETTING();
			ShogiDXLib.DoSS_GetPlayInfo(playSetting);
			// In pair mode the engine's player types and levels are replaced. When mm_Player1 has
			// m_nSenGoTe 0, the down side gets type 0 and the up side type 1; otherwise the
			// reverse. Both levels become m_nPairCom2_Level, and the global CPU level is one
			// lower, so level 3 gives nCpuLevel 2.
			if (Global.IsPairMode())
			{
				if (GameEngine.mm_Player1.m_nSenGoTe == 0)
				{
					playSetting.nDownPlayer = 0;
					playSetting.nUpPlayer = 1;
					playSetting.nDownLevel = GameEngine.m_nPairCom2_Level;
					playSetting.nUpLevel = GameEngine.m_nPairCom2_Level;
					Global.g_playRule.nCpuLevel = GameEngine.m_nPairCom2_Level - 1;
				}
				else
				{
					playSetting.nDownPlayer = 1;
					playSetting.nUpPlayer = 0;
					playSetting.nDownLevel = GameEngine.m_nPairCom2_Level;
					playSetting.nUpLevel = GameEngine.m_nPairCom2_Level;
					Global.g_playRule.nCpuLevel = GameEngine.m_nPairCom2_Level - 1;
				}
			}
			// Each setting is cast to one byte, so a value above 255 wraps; 300 would be stored as
			// 44.
			GameEngine.m_pKifuData.chUpPlayer = (byte)playSetting.nUpPlayer;
			GameEngine.m_pKifuData.chDownPlayer = (byte)playSetting.nDownPlayer;
			GameEngine.m_pKifuData.chUpLevel = (byte)playSetting.nUpLevel;
			GameEngine.m_pKifuData.chDownLevel = (byte)playSetting.nDownLevel;
			GameEngine.m_pKifuData.chTeai = (byte)playSetting.nTeaiHatu;
			GameEngine.m_pKifuData.chUpTime = (byte)playSetting.nUpTime;
			GameEngine.m_pKifuData.chUpByoyomi = (byte)playSetting.nUpByoyomi;
			GameEngine.m_pKifuData.chUpKouryo = (byte)playSetting.nUpKouryo;
			GameEngine.m_pKifuData.chDownTime = (byte)playSetting.nDownTime;
			GameEngine.m_pKifuData.chDownByoyomi = (byte)playSetting.nDownByoyomi;
			GameEngine.m_pKifuData.chDownKouryo = (byte)playSetting.nDownKouryo;
			// moveData must hold at least nMoves slots. Engine moves are numbered from 1 and
			// stored at index l-1, and a null slot is created on first use.
			GameEngine.m_pKifuData.nMoves = ShogiDXLib.DoSS_GetKifuSize(GameEngine.SS_KIFU_NUM);
			GameEngine.MOVE[] moves = new GameEngine.MOVE[GameEngine.m_pKifuData.nMoves];
			for (int l = 1; l <= GameEngine.m_pKifuData.nMoves; l++)
			{
				moves[l - 1] = new GameEngine.MOVE();
				ShogiDXLib.DoSS_GetKifuMove(moves[l - 1], l, 0, 0);
				if (GameEngine.m_pKifuData.moveData[l - 1] == null)
				{
					GameEngine.m_pKifuData.moveData[l - 1] = new GameEngine.MOVE_DATA();
				}
				// Five bytes per move: source, destination, kind in the low four bits plus 16 when
				// promoting, then the time's low and high bytes. A kind of 5 that promotes gives
				// 21, and a time of 300 gives 44 and 1; time above 65535 loses its upper bits.
				GameEngine.m_pKifuData.moveData[l - 1].data[0] = (byte)moves[l - 1].nSrcPos;
				GameEngine.m_pKifuData.moveData[l - 1].data[1] = (byte)moves[l - 1].nDstPos;
				GameEngine.m_pKifuData.moveData[l - 1].data[2] = (byte)(moves[l - 1].nSrcKind & 15);
				GameEngine.m_pKifuData.moveData[l - 1].data[2] |= (byte)((moves[l - 1].nNaru == 0) ? 0 : 16);
				GameEngine.m_pKifuData.moveData[l - 1].data[3] = (byte)(moves[l - 1].nTime & 255);
				GameEngine.m_pKifuData.moveData[l - 1].data[4] = (byte)(moves[l - 1].nTime >> 8 & 255);
				// For a move with nDstPos -1, byte 2 is overwritten with nDstKind alone, so the
				// source kind and promotion bit set above are dropped.
				if (moves[l - 1].nDstPos == -1)
				{
					GameEngine.m_pKifuData.moveData[l - 1].data[2] = (byte)moves[l - 1].nDstKind;
				}
			}
			// The checksum is cleared rather than computed, so it holds 0 after every rebuild.
			GameEngine.m_pKifuData.dwCheckSum = 0u;
			GameEngine.m_bRightKifu = 1;
			GameEngine.m_bRomKifu = 0;
		}

		/// <summary>
		/// Copies the nine rule fields and the game mode from m_stopData to the global play rule;
		/// ImportGlobalInfos is the exact reverse. The furikoma result and the m_fNo* flags are not
		/// part of either copy.
		/// </summary>
		public static void ExportGlobalInfos()
		{
			UnityEngine.Debug.Log("Stop data cpu level = " + GameEngine.m_stopData.m_rule.nCpuLevel);
			Global.g_playRule.nCpuLevel = GameEngine.m_stopData.m_rule.nCpuLevel;
			Global.g_playRule.nFirstPlayer = GameEngine.m_stopData.m_rule.nFirstPlayer;
			Global.g_playRule.nTeaihatsu = GameEngine.m_stopData.m_rule.nTeaihatsu;
			Global.g_playRule.n1PHaveTime = GameEngine.m_stopData.m_rule.n1PHaveTime;
			Global.g_playRule.n1PBoyomi = GameEngine.m_stopData.m_rule.n1PBoyomi;
			Global.g_playRule.n1PTimeCount = GameEngine.m_stopData.m_rule.n1PTimeCount;
			Global.g_playRule.n2PHaveTime = GameEngine.m_stopData.m_rule.n2PHaveTime;
			Global.g_playRule.n2PBoyomi = GameEngine.m_stopData.m_rule.n2PBoyomi;
			Global.g_playRule.n2PTimeCount = GameEngine.m_stopData.m_rule.n2PTimeCount;
			Global.g_userInfo.SetGameMode(GameEngine.m_stopData.m_gameMode);
		}

		public static void ImportGlobalInfos()
		{
			GameEngine.m_stopData.m_rule.nCpuLevel = Global.g_playRule.nCpuLevel;
			GameEngine.m_stopData.m_rule.nFirstPlayer = Global.g_playRule.nFirstPlayer;
			GameEngine.m_stopData.m_rule.nTeaihatsu = Global.g_playRule.nTeaihatsu;
			GameEngine.m_stopData.m_rule.n1PHaveTime = Global.g_playRule.n1PHaveTime;
			GameEngine.m_stopData.m_rule.n1PBoyomi = Global.g_playRule.n1PBoyomi;
			GameEngine.m_stopData.m_rule.n1PTimeCount = Global.g_playRule.n1PTimeCount;
			GameEngine.m_stopData.m_rule.n2PHaveTime = Global.g_playRule.n2PHaveTime;
			GameEngine.m_stopData.m_rule.n2PBoyomi = Global.g_playRule.n2PBoyomi;
			GameEngine.m_stopData.m_rule.n2PTimeCount = Global.g_playRule.n2PTimeCount;
			GameEngine.m_stopData.m_gameMode = Global.g_userInfo.GetGameMode();
		}

		/// <summary>
		/// These accessors only read and write m_stopData, so what they set is carried into a pause
		/// slot by StopToPauseData and restored by PauseToStopData.
		/// </summary>
		public static GameEngine.MM_SENTE GetFurikomaResult()
		{
			return GameEngine.m_stopData.m_furikomaResult;
		}

		public static void SetFurikomaResult(GameEngine.MM_SENTE furikomaResult)
		{
			GameEngine.m_stopData.m_furikomaResult = furikomaResult;
		}

		public static int GetMataFlagInStop()
		{
			return GameEngine.m_stopData.m_fNoMata;
		}

		public static void SetMataFlagInStop(int fMata)
		{
			GameEngine.m_stopData.m_fNoMata = fMata;
		}

		public static int GetHintFlagInStop()
		{
			return GameEngine.m_stopData.m_fNoHint;
		}

		public static void SetHintFlagInStop(int fHint)
		{
			GameEngine.m_stopData.m_fNoHint = fHint;
		}

		public static int Get3SelModeFlagInStop()
		{
			return GameEngine.m_stopData.m_fNo3Mode;
		}

		public static void Set3SelModeFlagInStop(int fHint)
		{
			GameEngine.m_stopData.m_fNo3Mode = fHint;
		}

		public static int GetJongjokRandIDFlagInStop()
		{
			return GameEngine.m_stopData.m_nJongjokRand;
		}

		public static void SetJongjokRandIDFlagInStop(int nRand)
		{
			GameEngine.m_stopData.m_nJongjokRand = nRand;
		}

		/// <summary>
		/// Rebuilds the two kifu header strings: m_szkifuContentInfo1 becomes szKifu, and
		/// m_szkifuContentInfo2 becomes the players line. Both start from empty, so repeated calls
		/// do not pile up text.
		/// </summary>
		public static void SetContentInfo(ref string szKifu)
		{
			GameEngine.m_szkifuContentInfo1 = string.Empty;
			GameEngine.m_szkifuContentInfo2 = string.Empty;
			DateTime now = DateTime.Now;
			string dateText = new string(new char[100]);
			dateText = string.Format("{0:D4}/{1:D2}/{2:D2} {3:D2}:{4:D2}", new object[]
			{
				now.Year,
				now.Month,
				now.Day,
				now.Hour,
				now.Minute
			});
			GameEngine.m_pKifuData = GameEngine.m_stopData.m_kifuData;
			string teaiName;
			if ((int)GameEngine.m_pKifuData.chTeai == GameEngine.SS_TEAIHATU_HIRATE)
			{
				teaiName = "平手";
			}
			else if ((int)GameEngine.m_pKifuData.chTeai == GameEngine.SS_TEAIHATU_KYOU)
			{
				teaiName = "香落";
			}
			else if ((int)GameEngine.m_pKifuData.chTeai == GameEngine.SS_TEAIHATU_KAKU)
			{
				teaiName = "角落";
			}
			else if ((int)GameEngine.m_pKifuData.chTeai == GameEngine.SS_TEAIHATU_HISYA)
			{
				teaiName = "飛車落";
			}
			else if ((int)GameEngine.m_pKifuData.chTeai == GameEngine.SS_TEAIHATU_HISYAKYOU)
			{
				teaiName = "飛車香落";
			}
			else if ((int)GameEngine.m_pKifuData.chTeai == GameEngine.SS_TEAIHATU_KAKUHISYA)
			{
				teaiName = "二枚落ち";
			}
			else if ((int)GameEngine.m_pKifuData.chTeai == GameEngine.SS_TEAIHATU_KAKUHISYAKYOU)
			{
				teaiName = "四枚落ち";
			}
			else if ((int)GameEngine.m_pKifuData.chTeai == GameEngine.SS_TEAIHATU_KAKUHISYAKYOUKEI)
			{
				teaiName = "六枚落ち";
			}
			else
			{
				teaiName = "平手";
			}
			GameEngine.m_szkifuContentInfo1 += szKifu;
			string player1Name;
			string player2Name;
			// In a CPU game player 2 is named "CPU" plus the level text from the stop rule;
			// otherwise the two players get numbered names.
			if (Global.IsCpuGame())
			{
				player1Name = "プレイヤー";
				player2Name = string.Format("{0} {1}", "CPU", GameEngine.m_stopData.m_rule.GetCpuLevelText());
			}
			else
			{
				player1Name = "プレイヤー1";
				player2Name = "プレイヤー2";
			}
			string goteName;
			string senteName;
			// Player 1 is sente when nFirstPlayer is 0, or when it is 2 with a furikoma result of
			// MM_SENTE_1P. Any other case, including 1 or a furikoma of MM_SENTE_2P, makes player
			// 2 sente.
			if (GameEngine.m_stopData.m_rule.nFirstPlayer == 0 || (GameEngine.m_stopData.m_rule.nFirstPlayer == 2 && GameEngine.m_stopData.m_furikomaResult == GameEngine.MM_SENTE.MM_SENTE_1P))
			{
				senteName = player1Name;
				goteName = player2Name;
			}
			else
			{
				senteName = player2Name;
				goteName = player1Name;
			}
			// An even game lists 先手 with the sente name, then 後手 with the gote name; a handicap
			// game lists 上手 with the gote-side name first, then 下手 with the sente-side name.
			if ((int)GameEngine.m_pKifuData.chTeai == GameEngine.SS_TEAIHATU_HIRATE)
			{
				GameEngine.m_szkifuContentInfo2 += "先手:";
				GameEngine.m_szkifuContentInfo2 += senteName;
				GameEngine.m_szkifuContentInfo2 += " ";
				GameEngine.m_szkifuContentInfo2 += "後手:";
				GameEngine.m_szkifuContentInfo2 += goteName;
			}
			else
			{
				GameEngine.m_szkifuContentInfo2 += "上手:";
				GameEngine.m_szkifuContentInfo2 += goteName;
				GameEngine.m_szkifuContentInfo2 += " ";
				GameEngine.m_szkifuContentInfo2 += "下手:";
				GameEngine.m_szkifuContentInfo2 += senteName;
			}
		}

		/// <summary>
		/// Stores and returns "棋譜データ " followed by szKifu; szKifu is only read.
		/// </summary>
		public static string SetKifuDataTitle(ref string szKifu)
		{
			GameEngine.m_szkifuDataTitle = string.Empty;
			GameEngine.m_szkifuDataTitle += "棋譜データ";
			GameEngine.m_szkifuDataTitle += " ";
			GameEngine.m_szkifuDataTitle += szKifu;
			return GameEngine.m_szkifuDataTitle;
		}

		public static int CheckSysData()
		{
			int num = 0;
			GameEngine.AUTO_SAVE_DATA autoSaveData = null;
			if (num == 0)
			{
				return -1;
			}
			if (GameEngine.m_sysData.m_chPlayerName.Length <= 0 && string.Compare(GameEngine.m_sysData.m_chPlayerName, autoSaveData.m_chPlayerName) != 0)
			{
				return 0;
			}
			if (global::ShogiSaveData.g_shogiSaveData.CheckSysData())
			{
				return 1;
			}
			return 0;
		}

		public static bool IsExistUserData()
		{
			return Global.IsExistUserData();
		}

		/// <summary>
		/// Only slots 0 and 1 exist; any other mode returns 0 with nothing written. The slot flag
		/// is set in memory and in PlayerPrefs under "m_bPauseData" plus the mode. Then m_stopData
		/// is copied into m_sysData.m_kifuPause[mode].
		/// </summary>
		public static int ExportPauseData(int mode)
		{
			if (mode < 0 || mode > 1)
			{
				return 0;
			}
			GameEngine.m_sysData.m_bPauseData[mode] = 1;
			UnityEngine.PlayerPrefs.SetInt("m_bPauseData" + mode, 1);
			GameEngine.StopToPauseData(ref GameEngine.m_sysData.m_kifuPause[mode], ref GameEngine.m_stopData);
			return 1;
		}

		/// <summary>
		/// The flag is read through IsPauseData, so PlayerPrefs decides whether a slot holds data.
		/// The flag is cleared before the copy, so a slot can be imported once, and a second call
		/// returns 0 until ExportPauseData runs again.
		/// </summary>
		public static int ImportPauseData(int mode)
		{
			if (GameEngine.IsPauseData(mode) == 0)
			{
				return 0;
			}
			GameEngine.m_sysData.m_bPauseData[mode] = 0;
			UnityEngine.PlayerPrefs.SetInt("m_bPauseData" + mode, 0);
			GameEngine.PauseToStopData(ref GameEngine.m_stopData, ref GameEngine.m_sysData.m_kifuPause[mode]);
			GameEngine.m_bRightKifu = 1;
			return 1;
		}

		/// <summary>
		/// Refreshes the in-memory flag from PlayerPrefs, with 0 when the key is absent, and
		/// returns it; modes outside 0 and 1 give 0 without touching either.
		/// </summary>
		public static int IsPauseData(int mode)
		{
			if (mode < 0 || mode > 1)
			{
				return 0;
			}
			GameEngine.m_sysData.m_bPauseData[mode] = UnityEngine.PlayerPrefs.GetInt("m_bPauseData" + mode, 0);
			return GameEngine.m_sysData.m_bPauseData[mode];
		}

		/// <summary>
		/// Clears only the flag in memory and in PlayerPrefs. The slot's kifu stays in m_sysData,
		/// but IsPauseData will report the slot as empty.
		/// </summary>
		public static int ErasePauseData(int mode)
		{
			GameEngine.m_sysData.m_bPauseData[mode] = 0;
			UnityEngine.PlayerPrefs.SetInt("m_bPauseData" + mode, 0);
			return 1;
		}

		public int CheckUserStatus()
		{
			return 0;
		}

		/// <summary>
		/// Loads system data through ShogiSaveData, then sets the global option, rule, rating and
		/// user objects from the matching m_sysData fields.
		/// </summary>
		public static int LoadUserData()
		{
			global::ShogiSaveData.g_shogiSaveData.LoadSysData();
			Global.g_optionSetInfo = GameEngine.m_sysData.m_option;
			Global.g_ruleSetInfo = GameEngine.m_sysData.m_InfoRule;
			Global.g_ratingInfo = GameEngine.m_sysData.m_infoRating;
			Global.g_userInfo = GameEngine.m_sysData.m_infoUser;
			return 1;
		}

		/// <summary>
		/// Returns 0 without changes when no player name is set. Otherwise it copies the option,
		/// rule and rating globals into m_sysData, but not the user info, and writes nothing to
		/// storage; AutoSaveUserData does both.
		/// </summary>
		public static int SaveUserData()
		{
			if (GameEngine.m_sysData.m_chPlayerName.Length <= 0)
			{
				return 0;
			}
			GameEngine.m_sysData.m_option = Global.g_optionSetInfo;
			GameEngine.m_sysData.m_InfoRule = Global.g_ruleSetInfo;
			GameEngine.m_sysData.m_infoRating = Global.g_ratingInfo;
			return 1;
		}

		public int DeleteUserData()
		{
			return 1;
		}

		/// <summary>
		/// AutoLoadSysData returns 1, so the globals are set from m_sysData on every call and the
		/// result is 1.
		/// </summary>
		public static int AutoLoadUserData()
		{
			if (GameEngine.AutoLoadSysData() != 0)
			{
				Global.g_optionSetInfo = GameEngine.m_sysData.m_option;
				Global.g_ruleSetInfo = GameEngine.m_sysData.m_InfoRule;
				Global.g_ratingInfo = GameEngine.m_sysData.m_infoRating;
				Global.g_userInfo = GameEngine.m_sysData.m_infoUser;
				return 1;
			}
			return 0;
		}

		/// <summary>
		/// Uses the same empty-name guard as SaveUserData; here the user info is copied too, and
		/// the result is that of AutoSaveSysData, which writes through ShogiSaveData.
		/// </summary>
		public static int AutoSaveUserData()
		{
			if (GameEngine.m_sysData.m_chPlayerName.Length <= 0)
			{
				return 0;
			}
			GameEngine.m_sysData.m_option = Global.g_optionSetInfo;
			GameEngine.m_sysData.m_InfoRule = Global.g_ruleSetInfo;
			GameEngine.m_sysData.m_infoRating = Global.g_ratingInfo;
			GameEngine.m_sysData.m_infoUser = Global.g_userInfo;
			return GameEngine.AutoSaveSysData();
		}

		/// <summary>
		/// Clears both pause flags in memory only, so IsPauseData can set them again from
		/// PlayerPrefs. It then resets the four settings sections and sets the globals from them.
		/// </summary>
		public static void InitAutoSaveData()
		{
			GameEngine.m_sysData.m_bPauseData[0] = 0;
			GameEngine.m_sysData.m_bPauseData[1] = 0;
			GameEngine.m_sysData.m_InfoRule.Reset();
			GameEngine.m_sysData.m_infoRating.Reset();
			GameEngine.m_sysData.m_option.Reset();
			GameEngine.m_sysData.m_infoUser.Reset();
			Global.g_optionSetInfo = GameEngine.m_sysData.m_option;
			Global.g_ruleSetInfo = GameEngine.m_sysData.m_InfoRule;
			Global.g_ratingInfo = GameEngine.m_sysData.m_infoRating;
			Global.g_userInfo = GameEngine.m_sysData.m_infoUser;
		}

		public static string GetUserName()
		{
			return GameEngine.m_sysData.m_chPlayerName;
		}

		public static void SetUserName(string pszuserName)
		{
			GameEngine.m_sysData.m_chPlayerName = pszuserName;
		}

		public static int GetAutoSaveSlotID()
		{
			return GameEngine.m_nAutoSaveSlotID;
		}

		public static void SetAutoSaveSlotID(int nSlotID)
		{
			GameEngine.m_nAutoSaveSlotID = nSlotID;
		}

		/// <summary>
		/// m_Player1 and m_Player2 only pass through to mmm_Player1 and mmm_Player2.
		/// </summary>
		public static GameEngine.PlayerInfo m_Player1
		{
			get
			{
				return GameEngine.mmm_Player1;
			}
			set
			{
				GameEngine.mmm_Player1 = value;
			}
		}

		public static GameEngine.PlayerInfo m_Player2
		{
			get
			{
				return GameEngine.mmm_Player2;
			}
			set
			{
				GameEngine.mmm_Player2 = value;
			}
		}

		/// <summary>
		/// Gives the player on the upper side. In a handicap game first-player values 0 and 1 are
		/// swapped first; then 1 gives player 1, and every other value, including 2, gives player
		/// 2. An even game with nFirstPlayer 0 puts player 2 up, and a handicap game with 0 puts
		/// player 1 up.
		/// </summary>
		public static GameEngine.PlayerInfo m_pUpPlayer
		{
			get
			{
				int firstPlayer = GameEngine.m_setInfo.nFirstPlayer;
				if (GameEngine.m_setInfo.nTeaiHatu != GameEngine.SS_TEAIHATU_HIRATE)
				{
					if (firstPlayer == 0)
					{
						firstPlayer = 1;
					}
					else if (firstPlayer == 1)
					{
						firstPlayer = 0;
					}
				}
				switch (firstPlayer)
				{
				case 0:
					return GameEngine.m_Player2;
				case 1:
					return GameEngine.m_Player1;
				case 2:
					return GameEngine.m_Player2;
				}
				return GameEngine.m_Player2;
			}
		}

		/// <summary>
		/// The mirror of m_pUpPlayer: after the same handicap swap, 1 gives player 2 and every
		/// other value gives player 1, so up and down are the two different players in each case.
		/// </summary>
		public static GameEngine.PlayerInfo m_pDownPlayer
		{
			get
			{
				int firstPlayer = GameEngine.m_setInfo.nFirstPlayer;
				if (GameEngine.m_setInfo.nTeaiHatu != GameEngine.SS_TEAIHATU_HIRATE)
				{
					if (firstPlayer == 0)
					{
						firstPlayer = 1;
					}
					else if (firstPlayer == 1)
					{
						firstPlayer = 0;
					}
				}
				switch (firstPlayer)
				{
				case 0:
					return GameEngine.m_Player1;
				case 1:
					return GameEngine.m_Player2;
				case 2:
					return GameEngine.m_Player1;
				}
				return GameEngine.m_Player1;
			}
		}

		/// <summary>
		/// Returns 1 whenever ShogiSaveData.SaveSysData returns normally; LoadSysData,
		/// AutoSaveSysData and AutoLoadSysData follow the same pattern.
		/// </summary>
		private static int SaveSysData()
		{
			int result = 0;
			global::ShogiSaveData.g_shogiSaveData.SaveSysData();
			result = 1;
			return result;
		}

		public static int LoadSysData()
		{
			int result = 0;
			global::ShogiSaveData.g_shogiSaveData.LoadSysData();
			result = 1;
			return result;
		}

		private int DeleteSysData()
		{
			return 1;
		}

		private static int AutoSaveSysData()
		{
			global::ShogiSaveData.g_shogiSaveData.SaveSysData();
			return 1;
		}

		private static int AutoLoadSysData()
		{
			global::ShogiSaveData.g_shogiSaveData.LoadSysData();
			return 1;
		}

		/// <summary>
		/// Swaps the up and down player types in the current kifu record.
		/// </summary>
		private static void SwapPlayer()
		{
			byte chUpPlayer = GameEngine.m_pKifuData.chUpPlayer;
			GameEngine.m_pKifuData.chUpPlayer = GameEngine.m_pKifuData.chDownPlayer;
			GameEngine.m_pKifuData.chDownPlayer = chUpPlayer;
		}

		/// <summary>
		/// Restores a pause slot into pStopData, then writes the kifu part again into m_pKifuData.
		/// ImportPauseData passes m_stopData, so when m_pKifuData refers to m_stopData.m_kifuData,
		/// as Load_SS_Interface and SetContentInfo set it, both passes write the same record.
		/// </summary>
		private static void PauseToStopData(ref GameEngine.GAME_STOP_DATA pStopData, ref GameEngine.GAME_PAUSE_DATA pPauseData)
		{
			pStopData.m_rule.nCpuLevel = pPauseData.m_rule.nCpuLevel;
			pStopData.m_rule.nFirstPlayer = pPauseData.m_rule.nFirstPlayer;
			pStopData.m_rule.nTeaihatsu = pPauseData.m_rule.nTeaihatsu;
			pStopData.m_rule.n1PHaveTime = pPauseData.m_rule.n1PHaveTime;
			pStopData.m_rule.n1PBoyomi = pPauseData.m_rule.n1PBoyomi;
			pStopData.m_rule.n1PTimeCount = pPauseData.m_rule.n1PTimeCount;
			pStopData.m_rule.n2PHaveTime = pPauseData.m_rule.n2PHaveTime;
			pStopData.m_rule.n2PBoyomi = pPauseData.m_rule.n2PBoyomi;
			pStopData.m_rule.n2PTimeCount = pPauseData.m_rule.n2PTimeCount;
			pStopData.m_gameMode = pPauseData.m_gameMode;
			pStopData.m_furikomaResult = pPauseData.m_furikomaResult;
			pStopData.m_fNoHint = pPauseData.m_fNoHint;
			pStopData.m_fNoMata = pPauseData.m_fNoMata;
			pStopData.m_fNo3Mode = pPauseData.m_fNo3Mode;
			pStopData.m_nJongjokRand = pPauseData.m_nJongjokRand;
			pStopData.m_kifuData.byDifficulty = pPauseData.m_kifuData.byDifficulty;
			pStopData.m_kifuData.byDiverCount = pPauseData.m_kifuData.byDiverCount;
			pStopData.m_kifuData.chUpPlayer = pPauseData.m_kifuData.chUpPlayer;
			pStopData.m_kifuData.chDownPlayer = pPauseData.m_kifuData.chDownPlayer;
			// 81 board squares and 8 hand entries per side, the same sizes Load_SS_Interface
			// fills.
			for (int i = 0; i < 81; i++)
			{
				pStopData.m_kifuData.byIniBoardX2[i] = pPauseData.m_kifuData.byIniBoardX2[i];
			}
			for (int j = 0; j < 8; j++)
			{
				pStopData.m_kifuData.byIniUpDai[j] = pPauseData.m_kifuData.byIniUpDai[j];
				pStopData.m_kifuData.byIniDownDai[j] = pPauseData.m_kifuData.byIniDownDai[j];
			}
			pStopData.m_kifuData.byIniTurn = pPauseData.m_kifuData.byIniTurn;
			pStopData.m_kifuData.chUpLevel = pPauseData.m_kifuData.chUpLevel;
			pStopData.m_kifuData.chDownLevel = pPauseData.m_kifuData.chDownLevel;
			pStopData.m_kifuData.chTeai = pPauseData.m_kifuData.chTeai;
			pStopData.m_kifuData.chUpTime = pPauseData.m_kifuData.chUpTime;
			pStopData.m_kifuData.chDownTime = pPauseData.m_kifuData.chDownTime;
			pStopData.m_kifuData.chUpByoyomi = pPauseData.m_kifuData.chUpByoyomi;
			pStopData.m_kifuData.chDownByoyomi = pPauseData.m_kifuData.chDownByoyomi;
			pStopData.m_kifuData.chUpKouryo = pPauseData.m_kifuData.chUpKouryo;
			pStopData.m_kifuData.chDownKouryo = pPauseData.m_kifuData.chDownKouryo;
			pStopData.m_kifuData.byUnUsed = pPauseData.m_kifuData.byUnUsed;
			pStopData.m_kifuData.nMoves = pPauseData.m_kifuData.nMoves;
			// The stop kifu gets a new move array of MAX_SAVE_KIFU_SIZE slots; only the first
			// nMoves are filled, and the rest stay null.
			pStopData.m_kifuData.moveData = new GameEngine.MOVE_DATA[GameEngine.MAX_SAVE_KIFU_SIZE];
			for (int k = 0; k < pPauseData.m_kifuData.nMoves; k++)
			{
				if (pStopData.m_kifuData.moveData[k] == null)
				{
					pStopData.m_kifuData.moveData[k] = new GameEngine.MOVE_DATA();
				}
				// Missing entries in the pause slot are created in place with a new MOVE_DATA, so
				// the source slot is changed as well.
				if (pPauseData.m_kifuData.moveData[k] == null)
				{
					pPauseData.m_kifuData.moveData[k] = new GameEngine.MOVE_DATA();
				}
				for (int l = 0; l < 5; l++)
				{
					pStopData.m_kifuData.moveData[k].data[l] = pPauseData.m_kifuData.moveData[k].data[l];
				}
			}
			// Move display items are not kept in pause data, so each of the first nMoves becomes a
			// new blank MOVE_ITEM to be filled again.
			for (int m = 0; m < pStopData.m_kifuData.nMoves; m++)
			{
				pStopData.m_kifuData.m_MoveArray[m] = new GameEngine.MOVE_ITEM();
			}
			// The stop checksum is set to 0, but the next step writes the pause checksum into
			// m_pKifuData; when both refer to the same record, it ends with the pause value.
			pStopData.m_kifuData.dwCheckSum = 0u;
			GameEngine.m_pKifuData.dwCheckSum = pPauseData.m_kifuData.dwCheckSum;
			// The second pass copies the same header and board fields into m_pKifuData, which
			// keeps its own moveData array, so that array must already hold at least nMoves slots.
			GameEngine.m_pKifuData.byDifficulty = pPauseData.m_kifuData.byDifficulty;
			GameEngine.m_pKifuData.byDiverCount = pPauseData.m_kifuData.byDiverCount;
			GameEngine.m_pKifuData.chUpPlayer = pPauseData.m_kifuData.chUpPlayer;
			GameEngine.m_pKifuData.chDownPlayer = pPauseData.m_kifuData.chDownPlayer;
			for (int i = 0; i < 81; i++)
			{
				GameEngine.m_pKifuData.byIniBoardX2[i] = pPauseData.m_kifuData.byIniBoardX2[i];
			}
			for (int j = 0; j < 8; j++)
			{
				GameEngine.m_pKifuData.byIniUpDai[j] = pPauseData.m_kifuData.byIniUpDai[j];
				GameEngine.m_pKifuData.byIniDownDai[j] = pPauseData.m_kifuData.byIniDownDai[j];
			}
			GameEngine.m_pKifuData.byIniTurn = pPauseData.m_kifuData.byIniTurn;
			GameEngine.m_pKifuData.chUpLevel = pPauseData.m_kifuData.chUpLevel;
			GameEngine.m_pKifuData.chDownLevel = pPauseData.m_kifuData.chDownLevel;
			GameEngine.m_pKifuData.chTeai = pPauseData.m_kifuData.chTeai;
			GameEngine.m_pKifuData.chUpTime = pPauseData.m_kifuData.chUpTime;
			GameEngine.m_pKifuData.chDownTime = pPauseData.m_kifuData.chDownTime;
			GameEngine.m_pKifuData.chUpByoyomi = pPauseData.m_kifuData.chUpByoyomi;
			GameEngine.m_pKifuData.chDownByoyomi = pPauseData.m_kifuData.chDownByoyomi;
			GameEngine.m_pKifuData.chUpKouryo = pPauseData.m_kifuData.chUpKouryo;
			GameEngine.m_pKifuData.chDownKouryo = pPauseData.m_kifuData.chDownKouryo;
			GameEngine.m_pKifuData.byUnUsed = pPauseData.m_kifuData.byUnUsed;
			GameEngine.m_pKifuData.nMoves = pPauseData.m_kifuData.nMoves;
			for (int k = 0; k < pPauseData.m_kifuData.nMoves; k++)
			{
				if (GameEngine.m_pKifuData.moveData[k] == null)
				{
					GameEngine.m_pKifuData.moveData[k] = new GameEngine.MOVE_DATA();
				}
				if (pPauseData.m_kifuData.moveData[k] == null)
				{
					pPauseData.m_kifuData.moveData[k] = new GameEngine.MOVE_DATA();
				}
				for (int l = 0; l < 5; l++)
				{
					GameEngine.m_pKifuData.moveData[k].data[l] = pPauseData.m_kifuData.moveData[k].data[l];
				}
			}
			// This loop is bounded by the stop kifu's nMoves, which the first pass set equal to
			// the pause slot's nMoves.
			for (int m = 0; m < pStopData.m_kifuData.nMoves; m++)
			{
				GameEngine.m_pKifuData.m_MoveArray[m] = new GameEngine.MOVE_ITEM();
			}
		}

		/// <summary>
		/// Saves m_stopData's rule, flags and kifu into a pause slot, creating the slot's rule and
		/// kifu objects if they are missing. Nothing is written when the stop data has no rule.
		/// Only the five-byte moves are saved, not m_MoveArray, which is why PauseToStopData
		/// recreates blank items.
		/// </summary>
		private static void StopToPauseData(ref GameEngine.GAME_PAUSE_DATA pPauseData, ref GameEngine.GAME_STOP_DATA pStopData)
		{
			if (pStopData.m_rule == null)
			{
				return;
			}
			if (pPauseData.m_rule == null)
			{
				pPauseData.m_rule = new Global.StRuleSetInfo();
			}
			pPauseData.m_rule.nCpuLevel = pStopData.m_rule.nCpuLevel;
			pPauseData.m_rule.nFirstPlayer = pStopData.m_rule.nFirstPlayer;
			pPauseData.m_rule.nTeaihatsu = pStopData.m_rule.nTeaihatsu;
			pPauseData.m_rule.n1PHaveTime = pStopData.m_rule.n1PHaveTime;
			pPauseData.m_rule.n1PBoyomi = pStopData.m_rule.n1PBoyomi;
			pPauseData.m_rule.n1PTimeCount = pStopData.m_rule.n1PTimeCount;
			pPauseData.m_rule.n2PHaveTime = pStopData.m_rule.n2PHaveTime;
			pPauseData.m_rule.n2PBoyomi = pStopData.m_rule.n2PBoyomi;
			pPauseData.m_rule.n2PTimeCount = pStopData.m_rule.n2PTimeCount;
			pPauseData.m_gameMode = pStopData.m_gameMode;
			pPauseData.m_furikomaResult = pStopData.m_furikomaResult;
			pPauseData.m_fNoHint = pStopData.m_fNoHint;
			pPauseData.m_fNoMata = pStopData.m_fNoMata;
			pPauseData.m_fNo3Mode = pStopData.m_fNo3Mode;
			pPauseData.m_nJongjokRand = pStopData.m_nJongjokRand;
			if (pPauseData.m_kifuData == null)
			{
				pPauseData.m_kifuData = new GameEngine.KIFU_PAUSE_DATA();
			}
			pPauseData.m_kifuData.byDifficulty = pStopData.m_kifuData.byDifficulty;
			pPauseData.m_kifuData.byDiverCount = pStopData.m_kifuData.byDiverCount;
			pPauseData.m_kifuData.chUpPlayer = pStopData.m_kifuData.chUpPlayer;
			pPauseData.m_kifuData.chDownPlayer = pStopData.m_kifuData.chDownPlayer;
			for (int i = 0; i < 81; i++)
			{
				pPauseData.m_kifuData.byIniBoardX2[i] = pStopData.m_kifuData.byIniBoardX2[i];
			}
			for (int j = 0; j < 8; j++)
			{
				pPauseData.m_kifuData.byIniUpDai[j] = pStopData.m_kifuData.byIniUpDai[j];
				pPauseData.m_kifuData.byIniDownDai[j] = pStopData.m_kifuData.byIniDownDai[j];
			}
			pPauseData.m_kifuData.byIniTurn = pStopData.m_kifuData.byIniTurn;
			pPauseData.m_kifuData.chUpLevel = pStopData.m_kifuData.chUpLevel;
			pPauseData.m_kifuData.chDownLevel = pStopData.m_kifuData.chDownLevel;
			pPauseData.m_kifuData.chTeai = pStopData.m_kifuData.chTeai;
			pPauseData.m_kifuData.chUpTime = pStopData.m_kifuData.chUpTime;
			pPauseData.m_kifuData.chDownTime = pStopData.m_kifuData.chDownTime;
			pPauseData.m_kifuData.chUpByoyomi = pStopData.m_kifuData.chUpByoyomi;
			pPauseData.m_kifuData.chDownByoyomi = pStopData.m_kifuData.chDownByoyomi;
			pPauseData.m_kifuData.chUpKouryo = pStopData.m_kifuData.chUpKouryo;
			pPauseData.m_kifuData.chDownKouryo = pStopData.m_kifuData.chDownKouryo;
			pPauseData.m_kifuData.byUnUsed = pStopData.m_kifuData.byUnUsed;
			pPauseData.m_kifuData.nMoves = pStopData.m_kifuData.nMoves;
			// Unlike the restore, every slot of the stop move array is copied, not only the first
			// nMoves. The slot gets a new array of the same length, and null entries on both sides
			// are created first.
			pPauseData.m_kifuData.moveData = new GameEngine.MOVE_DATA[pStopData.m_kifuData.moveData.Length];
			for (int k = 0; k < pStopData.m_kifuData.moveData.Length; k++)
			{
				for (int l = 0; l < 5; l++)
				{
					if (pPauseData.m_kifuData.moveData[k] == null)
					{
						pPauseData.m_kifuData.moveData[k] = new GameEngine.MOVE_DATA();
					}
					if (pStopData.m_kifuData.moveData[k] == null)
					{
						pStopData.m_kifuData.moveData[k] = new GameEngine.MOVE_DATA();
					}
					pPauseData.m_kifuData.moveData[k].data[l] = pStopData.m_kifuData.moveData[k].data[l];
				}
			}
		}

		/// <summary>
		/// Fills an existing array with new MOVE objects, as MOVE.CreateArray does for a new array.
		/// </summary>
		private static void CreateMove(ref GameEngine.MOVE[] buffer)
		{
			for (int i = 0; i < buffer.Length; i++)
			{
				buffer[i] = new GameEngine.MOVE();
			}
		}

		/// <summary>
		/// Copies the nine fields of every stop-data move item into the caller's items, so
		/// pMoveString must be at least as long as m_MoveArray and have no null entries. Null
		/// source items are created first and give blank values.
		/// </summary>
		public static void GetMoveItemPtr(ref GameEngine.MOVE_ITEM[] pMoveString)
		{
			for (int i = 0; i < GameEngine.m_stopData.m_kifuData.m_MoveArray.Length; i++)
			{
				if (GameEngine.m_stopData.m_kifuData.m_MoveArray[i] == null)
				{
					GameEngine.m_stopData.m_kifuData.m_MoveArray[i] = new GameEngine.MOVE_ITEM();
				}
				pMoveString[i].szNo = GameEngine.m_stopData.m_kifuData.m_MoveArray[i].szNo;
				pMoveString[i].szWho = GameEngine.m_stopData.m_kifuData.m_MoveArray[i].szWho;
				pMoveString[i].szMoves = GameEngine.m_stopData.m_kifuData.m_MoveArray[i].szMoves;
				pMoveString[i].szProp = GameEngine.m_stopData.m_kifuData.m_MoveArray[i].szProp;
				pMoveString[i].szBranch = GameEngine.m_stopData.m_kifuData.m_MoveArray[i].szBranch;
				pMoveString[i].szValue = GameEngine.m_stopData.m_kifuData.m_MoveArray[i].szValue;
				pMoveString[i].nValue = GameEngine.m_stopData.m_kifuData.m_MoveArray[i].nValue;
				pMoveString[i].nProperty = GameEngine.m_stopData.m_kifuData.m_MoveArray[i].nProperty;
				pMoveString[i].nNotGraph = GameEngine.m_stopData.m_kifuData.m_MoveArray[i].nNotGraph;
			}
		}

		/// <summary>
		/// Resets the items after nStartNum up to MAX_SAVE_KIFU_SIZE-1, skipping nulls; nStartNum
		/// 10 keeps items 0 to 10 and resets 11 onward. m_MoveArray must hold MAX_SAVE_KIFU_SIZE
		/// slots.
		/// </summary>
		public static void ResetMoveItemPtr(int nStartNum)
		{
			for (int i = nStartNum + 1; i < GameEngine.MAX_SAVE_KIFU_SIZE; i++)
			{
				if (GameEngine.m_stopData.m_kifuData.m_MoveArray[i] != null)
				{
					GameEngine.m_stopData.m_kifuData.m_MoveArray[i].Reset();
				}
			}
		}

		/// <summary>
		/// The reverse of GetMoveItemPtr: the same nine fields go from the caller's items into
		/// m_MoveArray, with the same length and non-null requirement on pMoveString.
		/// </summary>
		public static void SetMoveString(GameEngine.MOVE_ITEM[] pMoveString)
		{
			for (int i = 0; i < GameEngine.m_stopData.m_kifuData.m_MoveArray.Length; i++)
			{
				if (GameEngine.m_stopData.m_kifuData.m_MoveArray[i] == null)
				{
					GameEngine.m_stopData.m_kifuData.m_MoveArray[i] = new GameEngine.MOVE_ITEM();
				}
				GameEngine.m_stopData.m_kifuData.m_MoveArray[i].szNo = pMoveString[i].szNo;
				GameEngine.m_stopData.m_kifuData.m_MoveArray[i].szWho = pMoveString[i].szWho;
				GameEngine.m_stopData.m_kifuData.m_MoveArray[i].szMoves = pMoveString[i].szMoves;
				GameEngine.m_stopData.m_kifuData.m_MoveArray[i].szProp = pMoveString[i].szProp;
				GameEngine.m_stopData.m_kifuData.m_MoveArray[i].szBranch = pMoveString[i].szBranch;
				GameEngine.m_stopData.m_kifuData.m_MoveArray[i].szValue = pMoveString[i].szValue;
				GameEngine.m_stopData.m_kifuData.m_MoveArray[i].nValue = pMoveString[i].nValue;
				GameEngine.m_stopData.m_kifuData.m_MoveArray[i].nProperty = pMoveString[i].nProperty;
				GameEngine.m_stopData.m_kifuData.m_MoveArray[i].nNotGraph = pMoveString[i].nNotGraph;
			}
		}
	}
}
