/*
 * Runs game-session transitions on the ShogiDXLib engine: kifu analysis start, game restart, board
 * validation, rebuilding the kifu list, and voicing moves, clock countdowns and background music.
 * Most methods read engine state (status, current position, kifu size) through ShogiDXLib, change
 * shared static fields of GameEngine, then redraw with UpdateBoard or refresh the list UI.
 * GameRestart is the common path for OnRestart and DifferentSettingToGameRestart, and it calls
 * CheckBoard, ShowKifuToList and either ShowStartAnim or PostRunGameRestart. The MM_ methods map
 * the two SHOGI_PLAYER_INFO records onto up and down seats and push them to the engine as a
 * PLAY_SETTING, which MM_GetTopPlayer and MM_GetBottomPlayer later read back.
 */
using System;
using System.Threading;
using UnityEngine;
using System.Text;
using GameExtern;

namespace Game
{
    public partial class GameEngine
    {
        #region Kifusession
        /// <summary>
        /// Switches into analysis mode. It stores the user's play settings, rewrites both sides as
        /// level-9 players that play to the end and rewinds to move 0. If there is a kifu to
        /// analyse, it starts engine thinking and a new background thread running OnThreadFunc;
        /// with an empty kifu it ends analysis at once.
        /// </summary>
        public static void OnKaisekiStart()
        {
            m_bKifuKaiSekiStart = true;
            KaisekiStartStatus();
            SetKaisekiState(true);
            MoveReplay_Rel(SS_REPLAY_START);
            SetKifuCursorPos(0);

            CalculateTimeOnPos(0);

            PLAY_SETTING play_setting = new PLAY_SETTING();
            // play_setting is filled from the engine, and its fields are copied one by one into
            // g_nSavePlaySetting before the same object is overwritten and sent back, so the saved
            // copy keeps the user's values.
            ShogiDXLib.DoSS_GetPlayInfo(play_setting);
            // ３．keep pos
            g_nKifuCurNumber = 0;

            g_nSavePlaySetting.nUpPlayer = play_setting.nUpPlayer;
            g_nSavePlaySetting.nDownPlayer = play_setting.nDownPlayer;
            g_nSavePlaySetting.nTeaiHatu = play_setting.nTeaiHatu;
            g_nSavePlaySetting.nUpLevel = play_setting.nUpLevel;
            g_nSavePlaySetting.nDownLevel = play_setting.nDownLevel;
            g_nSavePlaySetting.nUpTime = play_setting.nUpTime;
            g_nSavePlaySetting.nUpByoyomi = play_setting.nUpByoyomi;
            g_nSavePlaySetting.nUpKouryo = play_setting.nUpKouryo;
            g_nSavePlaySetting.nUpTimeSet = play_setting.nUpTimeSet;
            g_nSavePlaySetting.nDownTime = play_setting.nDownTime;
            g_nSavePlaySetting.nDownByoyomi = play_setting.nDownByoyomi;
            g_nSavePlaySetting.nDownKouryo = play_setting.nDownKouryo;
            g_nSavePlaySetting.nDownTimeSet = play_setting.nDownTimeSet;
            g_nSavePlaySetting.nWho = play_setting.nWho;
            g_nSavePlaySetting.nPlayToEnd = play_setting.nPlayToEnd;
            g_nSavePlaySetting.nViewKiki = play_setting.nViewKiki;
            g_nSavePlaySetting.nUseJoseki = play_setting.nUseJoseki;
            g_nSavePlaySetting.nPatternUse = play_setting.nPatternUse;
            g_nSavePlaySetting.nStudyUse = play_setting.nStudyUse;
            g_nSavePlaySetting.nViewJongJok = play_setting.nViewJongJok;
            g_nSavePlaySetting.nRandomize = play_setting.nRandomize;

            play_setting.nUpPlayer = 1;//ｺﾝﾋﾟｭｰﾀ
            play_setting.nDownPlayer = 1;//ｺﾝﾋﾟｭｰﾀ
            // Both sides get level 9, time value -2 and nPlayToEnd 1; every other field keeps the
            // value just read from the engine before DoSS_SetPlayInfo pushes it back.
            play_setting.nDownLevel = 9;
            play_setting.nUpLevel = 9;
            play_setting.nDownTime = -2;
            play_setting.nUpTime = -2;
            play_setting.nPlayToEnd = 1;
            ShogiDXLib.DoSS_SetPlayInfo(play_setting, 0);
            int nMax = ShogiDXLib.DoSS_GetKifuSize(0);
            int nPos = MoveReplay_Rel(g_nKifuCurNumber);
            UpdateKifuPos(g_nKifuCurNumber);
            SetKifuPos(nPos);            
            // The position was fixed at 0 above, so this branch runs only when DoSS_GetKifuSize(0)
            // returns 0 or less, meaning there is no move to analyse.
            if (g_nKifuCurNumber >= nMax)
            {
                OnKaisekiEnd();
                UpdateBoard(DRAW_TYPE.ALL_BOARD);
            }
            else
            {
                AnalysisGraph.Instance.currentGraphPos = g_nKifuCurNumber;
                // The graph window starts 10 positions before the current one, clamped at 0:
                // position 4 gives 0 and position 25 gives 15. Here the position is 0, so the
                // window starts at 0.
                AnalysisGraph.Instance.indexPos = g_nKifuCurNumber < 10 ? 0 : g_nKifuCurNumber - 10;
                AnalysisGraph.Instance.textPos = g_nKifuCurNumber;
                AnalysisGraph.Instance.textPosIsCorrect();

                GameRes.g_GameRes.UpdateAnalysisKifuInfo(AnalysisGraph.Instance.indexPos);

                SS_SetStatus(SS_MOVE, -1, 1);
                UpdateBoard(DRAW_TYPE.ALL_BOARD);


                // The status is already SS_MOVE and the board drawn before the engine type is set,
                // WM_STARTTHINK is posted and the worker thread is started.
                ShogiDXLib.DoSS_SetEngineType(SS_ENGINE_NORM);

                PostMessage(EngineUserMessage.WM_STARTTHINK, 0, 0);

                // Each call creates a new Thread and stores it in _thread, replacing the previous
                // reference.
                _thread = new System.Threading.Thread(OnThreadFunc);
                _thread.Start();
            }
        }
        #endregion
        #region WMsession
         /// <summary>
         /// Handles a restart request. Only in kifu-input mode does it reach the switch, as
         /// SS_DIALOG_RESTART; in every other mode it shows the replay confirmation window and
         /// returns false without restarting. The restart case resets the move pointer to the
         /// engine's current position, calls GameRestart(true) and returns true.
         /// </summary>
         public static bool OnRestart()
        {
            bool bRet = false;
            Global.GAME_MODE emGameMode = Global.g_userInfo.GetGameMode();
            int nMax = ShogiDXLib.DoSS_GetKifuSize(0);
            int nCurPos = ShogiDXLib.DoSS_GetCurrentPos(0);
            int iRet = 0;

            if (Global.IsKifuInput())
            {
                iRet = SS_DIALOG_RESTART;
            }
            else
            {
                GameRes.g_GameRes.ShowReplayComfirmWnd();
                return bRet;
            }

            switch (iRet)
            {
                case SS_DIALOG_RESTART:
                    ResetMoveItemPtr(nCurPos);
                    if(!Global.IsKifuInput())
                    {
                        if(!Global.Is2PGame())
                        {
                            ControlButton_Root.Instance.ShowSelctedButtonRoot(ControlButton_Root.BUTTON_ROOT.VSCPU);
                        }
                        else
                        {
                            ControlButton_Root.Instance.ShowSelctedButtonRoot(ControlButton_Root.BUTTON_ROOT.VS2P);
                        }
                    }
                    GameRestart(true);
                    bRet = true;
                    break;
                // If switching to the settings window fails, the state-based BGM is replayed and
                // false is returned; on success the BGM stops and true is returned.
                case SS_DIALOG_SETTING:
                    if (!SwitchWnd2Settings())
                    {
                        PlayBGM_ByState();
                        return false;
                    }
                    SoundManager.m_pYomiSound.StopBGM();
                    bRet = true;
                    break;
                case SS_DIALOG_CLOSE:
                    bRet = false;
                    break;
                default:
                    SoundManager.m_pYomiSound.StopBGM();
                    bRet = false;
                    break;
            }

            return bRet;
        }

        /// <summary>
        /// Restarts after a settings change. It writes the current game mode back into user info,
        /// pushes the settings and the Jongjok setting to the engine and resets the move pointer to
        /// the current position. Outside kifu input it shows the VSCPU or VS2P button root. It then
        /// calls GameRestart(false), which skips the SS_KIFU_CUT step, refreshes player names and
        /// kills the REPLAY_FOR_FIRSTSCROLL timer.
        /// </summary>
        public static void DifferentSettingToGameRestart()
        {   
            // The current position is read before Setting2Engine runs and is then passed to
            // ResetMoveItemPtr.
            int nCurPos = ShogiDXLib.DoSS_GetCurrentPos(0);
            Global.GAME_MODE emGameMode = Global.g_userInfo.GetGameMode();
            Global.g_userInfo.SetGameMode(emGameMode); // update user info
            Setting2Engine(0);
            Setting2Engine_Jongjok(false);
            ResetMoveItemPtr(nCurPos);

            if (!Global.IsKifuInput())
            {
                if (!Global.Is2PGame())
                {
                    GameRes.g_GameRes.controlButton_Root.GetComponent<ControlButton_Root>().ShowSelctedButtonRoot(ControlButton_Root.BUTTON_ROOT.VSCPU);
                }
                else
                {
                    GameRes.g_GameRes.controlButton_Root.GetComponent<ControlButton_Root>().ShowSelctedButtonRoot(ControlButton_Root.BUTTON_ROOT.VS2P);
                }
            }

            GameRestart(false);
            UpdatePlayerInfo_Name(null);
            KillTimer(TimeReplay.REPLAY_FOR_FIRSTSCROLL);
        }


        /// <summary>
        /// Resets per-game flags and the hint, Jongjok and best-move drawings, then returns the
        /// board to its start view. In SS_INPUT status it cuts the kifu when CheckBoard fails in
        /// kifu-input mode, clears the list, sets SS_MOVE directly in the engine and refreshes the
        /// kiki board; otherwise it sets SS_MOVE and rebuilds the list. With bConfirmCutKifu true
        /// it sends SS_KIFU_CUT with false; with false it only rebuilds the list and puts the
        /// cursor back at the engine's current position.
        /// </summary>
        public static void GameRestart(bool bConfirmCutKifu = true)
        {
            // Speech is stopped only when reading or boyomi is enabled.
            if(Global.g_optionSetInfo.IsYomiEnable() || Global.g_optionSetInfo.IsBoyomiEnable())
            {
                ShogiYomiage.Instance.YomiAgeSoundStop();
            }
            Debug.Log("GameRestart : 2PGame ? " + Global.Is2PGame() + ", Continue ? " + Global.IsContinueGame() + ", kifureplay ? " + m_bKifuReplayMode);
            m_nThinkRet = 0;
            InitDrawJongjokMoves();
            InitDrawHintMoves();
            InitBestWorstMoves();

            int nTemp = 0;
            // The status is sampled once, before SS_SetStatus below changes it to SS_MOVE, and it
            // selects the branch taken.
            int nStatus = ShogiDXLib.DoSS_GetStatus(ref nTemp);

            bool bCutKifu = false;

            // On every restart these four flags are re-enabled and m_nJosekiRandID is reset to -1.
            m_bShowJongjok = ENABLE;
            m_bNoHint = ENABLE;
            m_bNoMata = ENABLE;
            m_bNo3Mode = ENABLE;
            m_nJosekiRandID = -1;

            DecideOtherPlayers();
            SetPlayerNames();

            if (nStatus == SS_INPUT)
            {
                if (Global.IsKifuInput())
                {
					// CheckBoard returns false when the engine reports a finished position; only
					// then is the kifu cut with SS_KIFU_CUT, and this happens before the list is
					// deleted.
					if (!CheckBoard())
					{
						bCutKifu = true;
					}
                }
                if (bCutKifu)
                {
                    OnController(SS_KIFU_CUT, true);
                }
                DeleteKifuList(-1);
				SetRotateBoard(null);
                SetStartCursorPos();
				BackCursorPos(true);
				UpdateBoard(DRAW_TYPE.ALL_BOARD);
                ShogiDXLib.DoSS_SetStatus(SS_MOVE, -1, 1); // set to think!
                ShogiDXLib.DoSS_SetKikiBoard(); // This is used to update the Board information 
				SetGameState();
				UpdateBoard(DRAW_TYPE.ALL_BOARD);
            }
            else
            {
				SetRotateBoard(null);
				SetStartCursorPos();
				BackCursorPos(true);
				UpdateBoard(DRAW_TYPE.ALL_BOARD);
                SS_SetStatus(SS_MOVE, -1, 1); // set to think!
				SetGameState();
				ShowKifuToList();
			}
            SoundManager.m_pYomiSound.StopBGM();
			// cut kifu.
			if (!bConfirmCutKifu)
			{
				// update keep cursor move
				int nCur = ShogiDXLib.DoSS_GetCurrentPos(0);
				ShowKifuToList();    // the list emptied above for a game that stood still
				SetKifuPos(nCur);
			}
			else
			{
				OnController(SS_KIFU_CUT, false);
				ShowKifuToList();
			}

			m_nStartStatus = 3;
            // When ShowStartAnim returns false, the post-restart work runs immediately here
            // instead.
            if (!ShowStartAnim())
                PostRunGameRestart();
        }

        /// <summary>
        /// Checks whether play can continue from the current position; false means the game is over
        /// or the board is invalid. In SS_INPUT kifu-input mode it only asks DoSS_CheckBeforeThink
        /// and returns false for any result other than NONE, without ending the game. In SS_MATE
        /// status it may show an error message. Otherwise a finishing result ends the game through
        /// GameEnd or GameEnd_SenititeOte and returns false.
        /// </summary>
        public static bool CheckBoard(int nCheckMode = 0)
        {
            int nStatus = 0;
            int nTemp = 0;
            int nStatus2 = ShogiDXLib.DoSS_GetStatus(ref nTemp);
            if (nStatus2 == SS_INPUT && Global.IsKifuInput())
            {
                int nResult = 0;
                ShogiDXLib.DoSS_CheckBeforeThink(0, 0, ref nResult);
                GAME_RESULT emGameRet = (GAME_RESULT)nResult;

                       
                if (emGameRet != GAME_RESULT.NONE)
                {
                    return false;
                }
                return true;
            }

            if (nStatus2 == SS_MATE)
            {

                string sError = string.Empty;
                switch (nStatus)
                {
                    case SS_OTE: sError = IDS_OTE; break;
                    case SS_NIHU: sError = IDS_NIHU; break;
                    case SS_NO_OU: sError = IDS_NOOU; break;
                    case SS_CANTMOVE: sError = IDS_CANTMOVE; break;
                    case SS_BOARDERROR: sError = IDS_BOARDERROR; break;
                }
                if (nStatus == SS_IDLE)
                {
                    return true;
                }
                // A message box appears only when an error text was chosen and m_bFirstInited is
                // not DISABLE.
                if (sError.Length != 0 && m_bFirstInited != DISABLE)
                {
                    GameRes.g_GameRes.AfxMessageBox(sError);
                }
                return false;
            }


            int nCheckResult = 0;
            ShogiDXLib.DoSS_CheckBeforeThink(0, 0, ref nCheckResult);

            GAME_RESULT emResult = (GAME_RESULT)nCheckResult;
            if (emResult != GAME_RESULT.NONE)
            {
                // bAttack is true when the turn is the 2P side's. TUMI then counts as SS_GAMEWIN
                // and UTIFU_TUMI as SS_GAMELOSE, and the reverse when bAttack is false. For
                // example, TUMI with bAttack false ends the game as SS_GAMELOSE with reason
                // SS_TUMI.
                bool bAttack = (MM_GetTurn_1P2P() == MM_TURN_1P2P.MM_TURN_2P);

                switch (emResult)
                {
                    case GAME_RESULT.TUMI:
                        if (bAttack)                GameEnd(SS_GAMEWIN, 0, SS_TUMI);
                        else                        GameEnd(SS_GAMELOSE, 0, SS_TUMI);
                        break;
                    case GAME_RESULT.UTIFU_TUMI:
                        if (bAttack)                GameEnd(SS_GAMELOSE, 0, SS_UTIFU);
                        else                        GameEnd(SS_GAMEWIN, 0, SS_UTIFU);
                        break;
                    // CONTINUE_OUTE ends the game as SS_GAMEWIN and SENNICHITE as a draw with
                    // SS_TENNNITE. Any other non-NONE result returns true, so the game goes on.
                    case GAME_RESULT.CONTINUE_OUTE:
                        GameEnd_SenititeOte(SS_GAMEWIN);
                        break;
                    case GAME_RESULT.SENNICHITE:
                        GameEnd(SS_GAMEDRAW, 0, SS_TENNNITE);
                        break;
                    default:
                        return true;
                }
                return false;
            }
            return true;
        }

        #endregion
        #region Kifu session
        /// <summary>
        /// Rebuilds the kifu list view and m_sKifuStrings from the engine: a start row, then one
        /// row per move from 1 to the SS_KIFU_ONLY size, then the cursor goes back to the engine's
        /// current position. When the SS_KIFU_ONLY and SS_KIFU_NUM sizes differ, the move at the
        /// SS_KIFU_NUM index is turned into a result text and appended as a result row.
        /// </summary>
        public static void ShowKifuToList()
        {
            int ii = 1;

            int nKifuTotalSize = ShogiDXLib.DoSS_GetKifuSize(SS_KIFU_ONLY);
            int nKifuSize = ShogiDXLib.DoSS_GetKifuSize(SS_KIFU_NUM);
            int nSavedPos = ShogiDXLib.DoSS_GetCurrentPos(0);

            // An index in m_sKifuStrings matches a row: index 0 is IDS_KIFU_START and index ii
            // holds the engine's move-number text for move ii.
            m_sKifuStrings.Clear();
            m_sKifuStrings.Add(IDS_KIFU_START);


            // Loop to add list box
            DeleteItem(-1);
            AddMove(string.Empty, string.Empty, IDS_KIFU_START, string.Empty, 3, string.Empty, string.Empty, 0, 0, 0);


            // Moves are 1-based. With nKifuTotalSize 0 the loop adds nothing and only the start
            // row stays.
            for (ii = 1; ii <= nKifuTotalSize; ii++)
            {
                // The engine writes code page 932 bytes into fresh 100-byte buffers. New arrays
                // start zeroed, so unwritten bytes are NULs, which TrimEnd removes after decoding.
                System.Text.Encoding encoding = System.Text.Encoding.GetEncoding(932);

                byte[] byMoveNo = new byte[100];
                byte[] byWho = new byte[100];
                byte[] byKifu = new byte[100];
                byte[] byRemain = new byte[100];

                ShogiDXLib.DoSS_GetStringFromMove_JP_A3(ii, byMoveNo, byWho, byKifu, byRemain, 1);

                string strNo = encoding.GetString(byMoveNo).TrimEnd('\0');
                string strWho = encoding.GetString(byWho).TrimEnd('\0');
                string strMoves = encoding.GetString(byKifu).TrimEnd('\0');
                string strRemain = encoding.GetString(byRemain).TrimEnd('\0');

                m_sKifuStrings.Add(strNo);

                MOVE move = new MOVE();
                ShogiDXLib.DoSS_GetKifuMove(move, ii, 0, 0);
                var mi = new MOVE_ITEM();
                // The displayed number is the loop index formatted to three digits (7 becomes
                // "007"), not the engine text kept in m_sKifuStrings.
                strNo = ii.ToString("D3");
                mi.szNo = strNo;
                // The move text goes into szWho and the remain text into szMoves. The piece type
                // from DoSS_GetKifuMove is passed as a separate argument to AddMove.
                mi.szWho = strMoves;
                mi.szMoves = strRemain;
                mi.szProp = string.Empty;
                mi.nProperty = SS_STEP_NORM;
                mi.szBranch = string.Empty;
                mi.szValue = string.Empty;
                mi.nValue = 0;
                AddMove(mi.szNo, mi.szWho, mi.szMoves, mi.szProp, mi.nProperty, mi.szBranch, mi.szValue, mi.nValue, move.byType, 0);
            }
            SetKifuCursorPos(nSavedPos);

            // Equal sizes mean no result row is added; when the kifu is also empty, the kifu info
            // panel is reset.
            if (nKifuSize == nKifuTotalSize)
            {
                if (nKifuSize == 0)
                {
                    GameRes.g_GameRes.InitKifuInfos();
                }
                return;
            }

            MOVE omove = new MOVE();
            ShogiDXLib.DoSS_GetKifuMove(omove, nKifuSize, 0, 0);

            pdoc_m_InfoGame_sGameResult = GetResultMoveText(omove);
            AddGameResultToKifuList();
        }
        #endregion
        #region Voice session
        /// <summary>
        /// Returns a character-set index for the pair side. Computer turns give 7 or 8. Human and
        /// friend turns give the user's pair character or the next index. Which of the two is used
        /// depends on whether nFirstPlayer is 0. For example, ID_PAIR_TURN_HUMAN with nFirstPlayer
        /// 0 and pair character 3 returns 4, and with nFirstPlayer 1 returns 3. A turn not listed
        /// keeps the default 8.
        /// </summary>
        private static int Pair_GetPrevCharaIndex()
        {
            SHOGI_PLAY_SETTING settings = new SHOGI_PLAY_SETTING();
            GameEngine.MM_GetPlayInfo(ref settings);

            bool bUpper = (settings.nFirstPlayer == 0);
            int mychara = Global.g_userInfo.GetPairChara();
            int charaset = 8;
            switch (MM_GetPairTurn())
            {
                case MM_PAIR_TURN.ID_PAIR_TURN_COMl:
                    charaset = (bUpper ? 8 : 7);
                    break;
                case MM_PAIR_TURN.ID_PAIR_TURN_COM2:
                    charaset = (bUpper ? 7 : 8);
                    break;
                case MM_PAIR_TURN.ID_PAIR_TURN_HUMAN:
                    charaset = (bUpper ? (mychara + 1) : mychara);
                    break;
                case MM_PAIR_TURN.ID_PAIR_TURN_FRIEND:
                    charaset = (bUpper ? mychara : (mychara + 1));
                    break;
            }
            return charaset;
        }

        /// <summary>
        /// Plays WSD_SE_OUTE, sets a face and shows the message for the computer side or the player
        /// side. bTumi only changes the SetFace arguments.
        /// </summary>
        public static void DrawOuteAnime(bool bCom, bool bTumi = false)
        {
            SoundManager.m_pYomiSound.PlaySE(WSD_SE_OUTE);
            if (bCom)
            {
                // The computer index defaults to 9. Dojo mode replaces it with the dojo character.
                // Pair mode uses Pair_GetPrevCharaIndex and returns after showing its message, so
                // the shared call below is skipped.
                int nChara = 9;
                if (Global.IsDojoMode())
                {
                    SetFace(5, true, true, !bTumi);
                    nChara = Global.g_userInfo.GetDojoChara();
                }
                else if(Global.IsPairMode())
                {
                    SetFace(5, true, true, !bTumi);
                    nChara = Pair_GetPrevCharaIndex();
                    GameRes.g_GameRes.ShowWangShouMesForCpu(nChara);
                    return;
                }
                GameRes.g_GameRes.ShowWangShouMesForCpu(nChara);
            }
            else
            {
                // For the player side the index is 0 in pair mode and in single-player games. In
                // 2P games it is 1 when the turn is the 2P side's and 2 otherwise.
                int nChara = 0;
                SetFace(6, true, true, !bTumi, bTumi);
                if(Global.IsPairMode())
                {
                    GameRes.g_GameRes.ShowWangShouMesForPlayer(nChara);
                    return;
                }
                if (Global.Is2PGame())
                {
                    MM_TURN_1P2P attack = MM_GetTurn_1P2P();
                    if (attack == MM_TURN_1P2P.MM_TURN_2P)
                    {
                        nChara = 1;
                    }
                    else
                    {
                        nChara = 2;
                    }
                }

                GameRes.g_GameRes.ShowWangShouMesForPlayer(nChara);
            }
        }

        /// <summary>
        /// An m_nDojoSetFace value of 1 sets face 10 and 5 hides the text; any other value does
        /// nothing.
        /// </summary>
        private static void Dojo_SetFaceStatus()
        {
            if (m_nDojoSetFace == 1)
            {
                SetFace(10, true, true, true);
            }
            else if (m_nDojoSetFace == 5)
            {
                ShowText(false);
            }
        }

        /// <summary>
        /// Same mapping as Dojo_SetFaceStatus, read from m_nPairSetFace.
        /// </summary>
        private static void Pair_SetFaceStatus()
        {
            if (m_nPairSetFace == 1)
            {
                SetFace(10, true, true, true);
            }
            else if (m_nPairSetFace == 5)
            {
                ShowText(false);
            }
        }

        /// <summary>
        /// Parses a kifu move string into the numbers that ShogiYomiage.YomiAgeGibo takes: idx for
        /// side and handicap, X1 and Y1 for the square, X for the piece index and Y for a packed
        /// modifier code. It returns silently unless reading is enabled and the engine status is
        /// SS_MOVE, and whenever part of the string fails to match its table.
        /// </summary>
        public static void PlayVoiceKifuString(string strKifu)
        {
            string strKifuJpn = strKifu;
            int nMode = 0;
            int nStatus = ShogiDXLib.DoSS_GetStatus(ref nMode);
            if (Global.g_optionSetInfo.IsYomiEnable() && nStatus == SS_MOVE)
            {
                
            }
            else
            {
                return;
            }

           string strSenGoTe = string.Empty;
             int pos = 0;
            int X = 0;
            int Y = 0;
            int ii = 0;
            int ik = 0;

            int X1 = 0;
            int Y1 = 0;
            int idx = 0;
             strSenGoTe = IDS_SENTEKOMA;
            // pos marks the side character; the pos++ after the if/else moves past it to the first
            // coordinate character.
            pos = strKifuJpn.IndexOf(senteChar);

            char[] kifu = strKifuJpn.ToCharArray();
            PLAY_SETTING setting = new PLAY_SETTING();
            ShogiDXLib.DoSS_GetPlayInfo(setting);
            // Sente with SS_TEAIHATU_HIRATE gives idx 1, otherwise 4. Gote with hirate gives 2,
            // otherwise 3. If neither marker is found, idx stays 0 and the method returns.
            if (GetPosFromCharArray(kifu, senteChar) != -1)
            {
                if (setting.nTeaiHatu == SS_TEAIHATU_HIRATE)
                    idx = 1;
                else
                    idx = 4;
            }
            else
            {
                strSenGoTe = IDS_GOTEKOMA;
                pos = strKifuJpn.IndexOf(goteChar);
                if (GetPosFromCharArray(kifu, goteChar) != -1)
                {
                    if (setting.nTeaiHatu == SS_TEAIHATU_HIRATE)
                        idx = 2;
                    else
                        idx = 3;
                }

                if (idx == 0)
                    return;
            }
            pos++;

            // A 同 anywhere in the string sets X1 and Y1 to 100 instead of parsing coordinates. One
            // more character is skipped, and another if it equals IDS_DBLSPACE.
            ii = strKifuJpn.IndexOf("同", 0);
            if (ii != -1)
            {
                X1 = 100;
                Y1 = 100;
                pos++;

                strSenGoTe = strKifuJpn.Substring(pos, 1);
                if (strSenGoTe.Equals(IDS_DBLSPACE))
                {
                    pos++;
                }
            }
            else
            {
                // The column character is matched against g_sKifuY[1..9] and the row character
                // against g_sKanjiNumJP[1..9]. A miss leaves the counter at 10, which makes the
                // method return.
                strSenGoTe = strKifuJpn.Substring(pos, 1);
                X1 = 1;
                for (; X1 <= 9; X1++)
                {
                    if (strSenGoTe.Equals(g_sKifuY[X1]))
                        break;
                }

                strSenGoTe = strKifuJpn.Substring(pos + 1, 1);
                Y1 = 1;
                for (; Y1 <= 9; Y1++)
                {
                    if (strSenGoTe.Equals(g_sKanjiNumJP[Y1]))
                        break;
                }

                if (X1 > 9 || Y1 > 9)
                {
                    return;
                }
                pos += 2;
            }

            strSenGoTe = strKifuJpn.Substring(pos, 1);
            // If the next character equals IDS_NARI, the piece name is two characters long;
            // otherwise it is one.
            if (strSenGoTe.Equals(IDS_NARI))
            {
                strSenGoTe = strKifuJpn.Substring(pos, 2);
                pos += 2;
            }
            else
            {
                pos++;
            }

            // The piece index is looked up in g_sKomaNameKifu starting at 1. Index 13 and no match
            // both return. Indices 9 to 12 are moved up by one, so 10 becomes 11 and 12 becomes
            // 13.
            X = 1;
            for (; X < ComConst.KOMA_MAX; X++)
            {
                if (strSenGoTe.Equals(g_sKomaNameKifu[X]))
                    break;
            }

            if (X == 13 || X >= ComConst.KOMA_MAX)
                return;

            ik = X;
            if (X > 8 && X < 13)
            {
                ik += 1;
            }

            X = ik;
            string strNari = string.Empty;
            // The text between the piece name and the suffix is the modifier part. A suffix
            // starting with 不 is taken as two characters and a 成 after pos as one. Otherwise the
            // part ends at the first single space or IDS_DBLSPACE, whichever comes first, or at
            // the end of the string.
            ii = strKifuJpn.IndexOf("不", 0);
            if (ii != -1)
            {
                strSenGoTe = strKifuJpn.Substring(pos, ii - pos);
                strNari = strKifuJpn.Substring(ii, 2);
            }
            else
            {
                ii = strKifuJpn.IndexOf("成", pos);
                if (ii != -1)
                {
                    strSenGoTe = strKifuJpn.Substring(pos, ii - pos);
                    strNari = strKifuJpn.Substring(ii, 1);
                }
                else
                {
                    ii = strKifuJpn.IndexOf(" ", pos);
                    ik = strKifuJpn.IndexOf(IDS_DBLSPACE, pos);
                    if (ii > 0)
                    {
                        if (ik < ii)
                            ii = ik;
                    }
                    else if (ik >= 0)
                        ii = ik;

                    if (ii != -1)
                        strSenGoTe = strKifuJpn.Substring(pos, ii - pos);
                    else
                        strSenGoTe = strKifuJpn.Substring(pos);
                }
            }


            // Each modifier character is matched in g_sControlString[0..8], and its code goes into
            // the next 4-bit slot of Y, with the first character lowest. The loop stops at the
            // first unmatched character. For example, indices 0 then 3 give Y = 6 + 3*16 = 54.
            // Index 7 adds nothing but still uses a slot.
            Y = 0;
            int mul = 1;
            for (; !strSenGoTe.Equals(string.Empty); strSenGoTe = strSenGoTe.Substring(1))
            {
                string c = strSenGoTe.Substring(0, 1);
                ii = 0;
                for (; ii <= 8; ii++ )
                {
                    if (c.Equals(g_sControlString[ii]))
                        break;
                }
                if (ii > 8)
                    break;

                switch (ii)
                {
                    case 0:
                        Y += 6 * mul;
                        break;
                    case 1:
                        Y += 5 * mul;
                        break;
                    case 2:
                        Y += 9 * mul;
                        break;
                    case 3:
                        Y += 3 * mul;
                        break;
                    case 4:
                        Y += 4 * mul;
                        break;
                    case 5:
                        Y += 7 * mul;
                        break;
                    case 6:
                        Y += 10 * mul;
                        break;
                    case 7:
                        break;
                    case 8:
                        Y += 8 * mul;
                        break;
                }

                mul *= 16;
            }


            // The suffix code goes into the slot after the last modifier: with Y = 54 and mul =
            // 256, 成 gives 310 and 不成 gives 566.
            if (strNari.Equals("不成"))
            {
                Y += 2 * mul;
            }
            else if (strNari.Equals("成"))
            {
                Y += 1 * mul;
            }

            if (nStatus == SS_INPUT)
            {
                Y = (int)(Y | 0x80000000);
                UpdateBoard(DRAW_TYPE.ALL_BOARD);
            }

            PlaySoundKifu(idx, X1, Y1, X, Y);
        }

        /// <summary>
        /// Linear scan that returns the index of the first matching char, or -1 for no match or an
        /// empty array.
        /// </summary>
        public static int GetPosFromCharArray(char[] str, char findStr)
        {
            for (int ii = 0; ii < str.Length; ii++)
            {
                if (str[ii] == findStr)
                    return ii;
            }
            return -1;
        }

        public static void PlaySoundKifu(int nSente, int nX, int nY, int nGoma, int nInfo)
        {
            ShogiYomiage.Instance.YomiAgeGibo(nSente, nX, nY, nGoma, nInfo);
        }

        /// <summary>
        /// nOption selects the voice. Options 0 and 4 play only when message SE is enabled. Options
        /// 1, 2, 3, 5 and 6 play only when boyomi is enabled, and each stops the current speech
        /// first. Any other value, or an option whose setting is off, plays nothing.
        /// </summary>
        public static void PlayManVoice(int nID, int nOption)
        {
            if (Global.g_optionSetInfo.IsMsgSeEnable())
            {
                switch (nOption)
                {
                    case 0:
                        ShogiYomiage.Instance.YomiAgeGame(nID);
                        break;
                    case 4:
                        ShogiYomiage.Instance.YomiAgeRule(nID);
                        break;
                }
            }

            if (Global.g_optionSetInfo.IsBoyomiEnable())
            {
                switch (nOption)
                {
                    case 1:
                        ShogiYomiage.Instance.YomiAgeSoundStop();
                        ShogiYomiage.Instance.YomiAgeTimeInfo(nID);
                        break;
                    case 2:
                        ShogiYomiage.Instance.YomiAgeSoundStop();
                        ShogiYomiage.Instance.YomiAgeThinkingTime(nID);
                        break;
                    case 3:
                        ShogiYomiage.Instance.YomiAgeSoundStop();
                        ShogiYomiage.Instance.YomiAgeSecond(nID);
                        break;
                    case 5:
                        ShogiYomiage.Instance.YomiAgeSoundStop();
                        ShogiYomiage.Instance.YomiAgeNumber(nID);
                        break;
                    case 6:
                        ShogiYomiage.Instance.YomiAgeSoundStop();
                        ShogiYomiage.Instance.YomiAgeNogori(nID);
                        break;
                }
            }
        }

        public static void ProcByoyomiYomiage(PlayerInfo pPlayer, int nTickType, int nRemainTime)
        {
            // The current-player and m_thinkType check runs under m_lockThink; the sounds below
            // play outside the lock. Ticks for player 0 during hint thinking, and all ticks for
            // another player, return here.
            lock (m_lockThink)
            {
                if (ShogiDXLib.DoSS_GetCurrentPlayer() != 0 || m_thinkType == THINK_TYPE.THINK_HINT)
                {
                    return;
                }
            }

			if(!Global.g_optionSetInfo.IsBoyomiEnable())
				return;

			// The countdown sound plays at 30, 20 and 10 and at each value from 6 to 9. At 5 or
			// below the timeup sound plays unless nTickType is TIME_NO_LIMIT. PlayEM_Ex ignores a
			// repeat of the same ID, so ticks at 5, 4 and 3 start it only once.
			if(nRemainTime == 30 ||
                nRemainTime == 20 ||
                nRemainTime == 10 ||
				(nRemainTime < 10 && nRemainTime > 5) )
			{
				PlayEM(WSD_SE_CHESCLOCK_COUNTDOWN);
			}

			if(nTickType != TIME_NO_LIMIT && nRemainTime <= 5)
			{
				PlayEM_Ex(WSD_SE_CHESCLOCK_TIMEUP);
			}
        }

        /// <summary>
        /// Sound gate shared with PlayEM_Ex. While m_nSeExIdx holds the countdown or timeup ID,
        /// cursor and menu sounds are dropped. Any other ID except the cursor sound first stops the
        /// Ex effect, which resets m_nSeExIdx to -1 so a later PlayEM_Ex of the same ID plays
        /// again.
        /// </summary>
        public static void PlayEM(int nSeID)
        {
            if (m_nSeExIdx == WSD_SE_CHESCLOCK_COUNTDOWN || m_nSeExIdx == WSD_SE_CHESCLOCK_TIMEUP)
            {
                if (nSeID == WSD_SE_SYOGI_GAMECURSOR || nSeID == WSD_SE_SYOGI_MENUOPEN)
                {
                    return;
                }
            }

            if(nSeID != WSD_SE_SYOGI_GAMECURSOR)
            {
                StopEM_Ex();
            }

			SoundManager.m_pYomiSound.PlaySE(nSeID);				
        }

        /// <summary>
        /// Plays only when nSeID differs from the ID recorded in m_nSeExIdx, and records it;
        /// StopEM_Ex clears the record.
        /// </summary>
        public static void PlayEM_Ex(int nSeID)
        {
            if (m_nSeExIdx == nSeID)
                return;

            m_nSeExIdx = nSeID;
            SoundManager.m_pYomiSound.PlaySE(nSeID);
        }

        public static void StopEM_Ex()
        {
            SoundManager.m_pYomiSound.StopSE();
            m_nSeExIdx = -1;
        }

        /// <summary>
        /// The piece sound is skipped when its option is off or while the analysis root is active.
        /// </summary>
        public static void PlayKomaSound()
        {
            if (!Global.g_optionSetInfo.IsKomaSeEnable())
            {
                return;
            }

            if(GameRes.g_GameRes.analysis_Root.activeSelf)
            {
                return;
            }

            SoundManager.m_pYomiSound.PlayKoma(SEQ_SE_SYOGI_KOMA_01);
        }

        /// <summary>
        /// Chooses and plays BGM. In preview state it does nothing unless the game is continued.
        /// With m_nBgmType 1 it only stops BGM in dojo, pair, tsume and general modes. Otherwise
        /// SS_MOVE selects the game-room track and every other status the replay track, and dojo,
        /// pair and tsume modes then override that choice.
        /// </summary>
        public static void PlayBGM_ByState(bool random = true)
        {
            int bgm;

            int mode = 0;
            int status = ShogiDXLib.DoSS_GetStatus(ref mode);

            if (m_state == GAME_STATE.STATE_PREVIEW)
                if (!Global.IsContinueGame())
                    return; //Preview state

            if (m_nBgmType == 1)
            {
                if (Global.IsDojoMode() || Global.IsPairMode() || Global.IsTumeMode() || Global.IsGeneralMode())
                {
                    SoundManager.m_pYomiSound.StopBGM();
                }
                return;
            }

            switch (status)
            {
                case SS_MOVE:
                    bgm = WSD_BGM_GAME_ROOM;
                    break;
                case SS_INPUT:
                case SS_MATE:
                default:
                    bgm = WSD_BGM_REPLAY;
                    break;
            }


            if (Global.IsDojoMode())
            {
                // Dojo character 7 selects its own track; every other dojo character uses
                // WSD_BGM_GAME_DOJO.
                if (Global.g_userInfo.GetDojoChara() == 7)
                    bgm = WSD_BGM_GAME_DOJO_KAGAWA;
                else
                    bgm = WSD_BGM_GAME_DOJO;
            }
            else if (Global.IsPairMode())
            {
                if (random)
                {
                    // Range(0, 100) with ints returns 0 to 99, so % 2 picks each pair track for 50
                    // of the 100 values. With random false, the current index from GetBGMIndex is
                    // replayed.
                    int nRandom = UnityEngine.Random.Range(0, 100) % 2;
                    bgm = (nRandom == 0) ? WSD_BGM_GAME_PAIR_01 : WSD_BGM_GAME_PAIR_02;
                }
                else
                {
                    bgm = SoundManager.m_pYomiSound.GetBGMIndex();
                }
            }
            else if (Global.IsTumeMode())
            {
                bgm = WSD_BGM_TSUME;
            }

            SoundManager.m_pYomiSound.PlayBGM(bgm);
        }
        #endregion
        /// <summary>
        /// nLevel must lie in [0, CPU_LEVEL_MAX); out-of-range values give an empty string instead
        /// of an array access.
        /// </summary>
        public static string GetLevelTxt(int nLevel)
        {
            if (nLevel < 0 || nLevel >= CPU_LEVEL_MAX)
                return string.Empty;
            return G_SZ_LEVEL[nLevel];
        }
        public static SHOGI_PLAYER_INFO m_mPlayer1 { set { mm_Player1 = value; } get { return mm_Player1; } }
        public static SHOGI_PLAYER_INFO m_mPlayer2 { set { mm_Player2 = value; } get { return mm_Player2; } }

        /// <summary>
        /// A tick value packs a result in the top 8 bits and the remaining time in the low 24.
        /// MM_TICK_MAKE(2, 300) is 33554732, which splits back into 2 and 300. The shift is
        /// arithmetic, so a result of 128 or more comes back negative.
        /// </summary>
        private static int MM_TICK_RESULT(int val)
        {
            return ((val >> 24));
        }

        private static int MM_TICK_REMAIN_TIME(int val)
        {
            return ((val & 0xffffff));
        }

        /// <summary>
        /// time must be between 0 and 16777215; a larger or negative value spills into the result
        /// bits.
        /// </summary>
        public static int MM_TICK_MAKE(int result, int time)
        {
            return ((result << 24) | (time));
        }

        //  MM : Main Management
        public static void MM_SetPlayerInfos(SHOGI_PLAYER_INFO pPlayer1, SHOGI_PLAYER_INFO pPlayer2)
        {
            // bIsMe1P defaults to 1.
            MM_SetPlayerInfos(pPlayer1, pPlayer2, 1);
        }

        /// <summary>
        /// Stores both records in m_mPlayer1 and m_mPlayer2, copies them into m_Player1 and
        /// m_Player2 through SetInfo, and records bIsMe1P.
        /// </summary>
        public static void MM_SetPlayerInfos(SHOGI_PLAYER_INFO pPlayer1, SHOGI_PLAYER_INFO pPlayer2,
                                           int bIsMe1P)
        {
            m_mPlayer1 = pPlayer1;
            m_mPlayer2 = pPlayer2;

            m_Player1.SetInfo(pPlayer1);
            m_Player2.SetInfo(pPlayer2);

            m_bIsMe1P = bIsMe1P;
        }

        /// <summary>
        /// Keeps pPlaySetting in m_setInfo, seats the players as up and down from nFirstPlayer,
        /// sets each player's m_nSenGoTe and sends the combined PLAY_SETTING to the engine.
        /// MM_GetTopPlayer and MM_GetBottomPlayer read the seats chosen here.
        /// </summary>
        public static void MM_SetPlayInfo(SHOGI_PLAY_SETTING pPlaySetting, int nNewGame, string sJongJokName, string sPatternName)
        {
            m_setInfo = pPlaySetting;
            PLAY_SETTING psetting = new PLAY_SETTING();
            psetting.nTeaiHatu = m_setInfo.nTeaiHatu;
            psetting.nWho = m_setInfo.nWho;
            psetting.nPlayToEnd = m_setInfo.nPlayToEnd;
            psetting.nUseJoseki = m_setInfo.nUseJoseki;
            psetting.nPatternUse = m_setInfo.nPatternUse;
            psetting.nViewJongJok = m_setInfo.nViewJongJok;
            psetting.nViewKiki = m_setInfo.nViewKiki;
            psetting.nRandomize = m_setInfo.nRandomize;

            int nFirstPlayer = m_setInfo.nFirstPlayer;
            // In a handicap game, 0 and 1 are swapped for seating only. For example, nFirstPlayer
            // 0 seats Player1 up with handicap but Player2 up in hirate. Values 2 and others seat
            // Player2 up.
            if (m_setInfo.nTeaiHatu != SS_TEAIHATU_HIRATE)
            {
                if (nFirstPlayer == 0)
                    nFirstPlayer = 1;
                else if (nFirstPlayer == 1)
                    nFirstPlayer = 0;
            }

            switch (nFirstPlayer)
            {
                case 0:
                    m_mUpPlayer = m_mPlayer2;
                    m_mDownPlayer = m_mPlayer1;
                    break;
                case 1:
                    m_mUpPlayer = m_mPlayer1;
                    m_mDownPlayer = m_mPlayer2;
                    break;
                case 2:
                    m_mUpPlayer = m_mPlayer2;
                    m_mDownPlayer = m_mPlayer1;
                    break;

                default:
                    m_mUpPlayer = m_mPlayer2;
                    m_mDownPlayer = m_mPlayer1;
                    break;
            }


            // m_nSenGoTe uses the unswapped nFirstPlayer. A value of 2 sets both players to 2, and
            // unknown values are treated like 0.
            switch (m_setInfo.nFirstPlayer)
            {
                case 0:
                    m_mPlayer1.m_nSenGoTe = 0;
                    m_mPlayer2.m_nSenGoTe = 1;
                    break;
                case 1:
                    m_mPlayer1.m_nSenGoTe = 1;
                    m_mPlayer2.m_nSenGoTe = 0;
                    break;

                case 2:    
                    m_mPlayer1.m_nSenGoTe = 2;
                    m_mPlayer2.m_nSenGoTe = 2;
                    break;

                default:
                    m_mPlayer1.m_nSenGoTe = 0;
                    m_mPlayer2.m_nSenGoTe = 1;
                    break;
            }


            psetting.nUpPlayer = m_mUpPlayer.m_nPlayerType;
            psetting.nUpLevel = m_mUpPlayer.m_nPlayerLevel;
            // A negative main time is passed unchanged. Other values are divided by 60 with
            // truncation, so 90 becomes 1 and 600 becomes 10. The same rule applies to the down
            // player.
            if (m_mUpPlayer.m_cMainTime < 0)
                psetting.nUpTime = m_mUpPlayer.m_cMainTime;
            else
                psetting.nUpTime = m_mUpPlayer.m_cMainTime / 60;

            psetting.nUpByoyomi = m_mUpPlayer.m_cByoyomi;
            psetting.nUpKouryo = m_mUpPlayer.m_cKouryoCount;
            psetting.nUpTimeSet = m_mUpPlayer.m_cTimeSet;

            psetting.nDownPlayer = m_mDownPlayer.m_nPlayerType;
            psetting.nDownLevel = m_mDownPlayer.m_nPlayerLevel;
            if (m_mDownPlayer.m_cMainTime < 0)
                psetting.nDownTime = m_mDownPlayer.m_cMainTime;
            else
                psetting.nDownTime = m_mDownPlayer.m_cMainTime / 60;

            psetting.nDownByoyomi = m_mDownPlayer.m_cByoyomi;
            psetting.nDownKouryo = m_mDownPlayer.m_cKouryoCount;
            psetting.nDownTimeSet = m_mDownPlayer.m_cTimeSet;

            ShogiDXLib.DoSS_SetPlayInfo(psetting, nNewGame);
        }

        public static SHOGI_PLAYER_INFO MM_Get1stPlayer()
        {
            return m_mPlayer1;
        }
        public static SHOGI_PLAYER_INFO MM_Get2ndPlayer()
        {
            return m_mPlayer2;
        }
        public SHOGI_PLAYER_INFO MM_GetUpPlayer() { return m_mUpPlayer; }
        public SHOGI_PLAYER_INFO MM_GetDownPlayer() { return m_mDownPlayer; }
        public static SHOGI_PLAYER_INFO MM_GetTopPlayer()
        {
            // When the board is not rotated, the up player is drawn on top; when it is rotated,
            // the down player is. MM_GetBottomPlayer returns the other one.
            int bRotated = ShogiDXLib.DoSS_IsRotated();
            int up_ = (bRotated == 0) ? 1 : 0;

            return (up_ != 0) ? m_mUpPlayer : m_mDownPlayer;
        }
        public static SHOGI_PLAYER_INFO MM_GetBottomPlayer()
        {
            int bRotated = ShogiDXLib.DoSS_IsRotated();
            int up_ = (bRotated == 0) ? 1 : 0;

            return (up_ != 0) ? m_mDownPlayer : m_mUpPlayer;
        }
    }
}
