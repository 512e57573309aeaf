/*
 * Handles the end of a game. OnGameEnd reads the result values staged in m_nTempWhoWin,
 * m_nTempType and m_nTempGameResult. It stops thinking, timers and sounds, then builds a terminal
 * MOVE that encodes how the game ended and plays it into the native ShogiDXLib kifu. Next it
 * appends a result line to the kifu list and shows either a popup message or the face, banner and
 * jingle. OnGameEnd1 repeats that last tail using the stored m_nEndResult. PostGameEnd hands
 * control to the pair or dojo menus, or stops the session and restores free play. SetFace sends
 * face and chat updates to the dojo or pair character. m_nEndResult is the shared outcome: 0 means
 * the first side won, 1 the second side, and 2 a draw.
 */
using System;
using UnityEngine;

namespace Game
{
    public partial class GameEngine
    {
        #region methods

            /// <summary>
            /// The m_nTemp* fields must be filled before this runs, because nothing here derives
            /// the result itself. nGameResult selects the ending kind, nWhoWin the winner, and
            /// nType both picks between mate and resignation and, when it is 1, suppresses the
            /// popup text.
            /// </summary>
            private static void OnGameEnd()
            {
                int nWhoWin, nType, nGameResult;
                nWhoWin = m_nTempWhoWin;
                nType = m_nTempType;
                nGameResult = m_nTempGameResult;
                // The foul flag starts cleared here. Only the foul cases -2 and -1 below set it
                // back to 1.
                m_bBanChik = 0;  // for sure
                m_bDontShowMes = TRUE;

                // nPlayMode is refreshed from the library first, because the switch below checks
                // it against PM_TSUME_TAISEN.
                GameExtern.ShogiDXLib.DoSS_GetStatus(ref nPlayMode);


                // Both the current and previous think types are cleared inside the same lock. Any
                // reader holding m_lockThink therefore sees both reset together.
                lock (m_lockThink)
                {
                    m_thinkType = THINK_TYPE.THINK_NONE;
                    m_thinkType_Prev = THINK_TYPE.THINK_NONE;
                }

                m_bOtherMovable = FALSE;             // 他の動作を受け付けない
                m_nThinkCounter = 0;

                EndTimer(TimeReplay.TM_THINK);


                ShogiYomiage.Instance.YomiAgeSoundStop();

                SoundManager.m_pYomiSound.StopBGM();
                string sMsg = string.Empty;
                // The default outcome comes from the winner: SENTE_WIN gives 0 and anything else
                // gives 1. The draw cases (4, 5 and -100) later overwrite it with 2.
                m_nEndResult = -1;
                m_nVicType = 0;
                if (nWhoWin == (int)WHO_WIN.SENTE_WIN)
                    m_nEndResult = 0;
                else
                    m_nEndResult = 1;

                string szVoice = string.Empty;
                // Every field starts at -1 and byType starts at 0xFF, and each case fills in only
                // what it needs. Because nSrcPos stays negative in every case except -100,
                // AddGameResultToKifuList does not count this terminal move as a real move.
                MOVE move = new MOVE
                {
                    nSrcPos = -1,
                    nDstPos = -1,
                    nNaru = -1,
                    nSrcKind = -1,
                    nDstKind = -1,
                    nTime = -1,
                    nProperty = -1,
                    nFrequency = -1,
                    nRating = -1,
                    nMode = -1,
                    byType = 0xFF
                };
                // A value that matches no case leaves the move at its -1 markers, adds no voice
                // text, and leaves the stored result text as it was.
                switch (nGameResult)
                {
                    case -4:
                    case -3:
                    case 3:
                        // In tsume-taisen play only result 3 is recorded. For -3 and -4 the result
                        // text is emptied, so AddGameResultToKifuList returns without adding a
                        // line.
                        if (nPlayMode == PM_TSUME_TAISEN)
                        {
                            if (nGameResult == 3)
                            {
                                m_nVicType = 0;
                                move.nNaru = (int)GameDataItem.NARU_NO_NARU;    // 成らず
                                move.nTime = (int)CMD2.IMM_WIN;
                                move.nDstKind = (int)CMD2.IMM_WIN;
                                pdoc_m_InfoGame_sGameResult = IDS_TUMI;
                                szVoice = IDS_TUMI;
                            }
                            else
                                pdoc_m_InfoGame_sGameResult = string.Empty;
                        }
                        else if (nType == 0)
                        {
                            m_nVicType = 0;
                            move.nNaru = (int)GameDataItem.NARU_NO_NARU;    // 成らず
                            move.nTime = (int)CMD2.IMM_WIN;
                            move.nDstKind = (int)CMD2.IMM_WIN;
                            pdoc_m_InfoGame_sGameResult = IDS_TUMI;
                            szVoice = IDS_TUMI;
                        }
                        else
                        {
                            m_nVicType = 1;
                            move.nNaru = (int)GameDataItem.NARU_NO_NARU;    // 成らず
                            move.nTime = (int)CMD2.IMM_WIN;
                            move.nDstKind = 5;      // 投了
                            pdoc_m_InfoGame_sGameResult = IDS_TORYO;
                            szVoice = "投了";
                        }
                        break;
                    // This is a foul loss. It sets m_bBanChik, and its popup text is used only
                    // when nType is not 1, which is the same pattern every later case follows.
                    case -2:
                        m_nVicType = -1;
                        move.nNaru = (int)GameDataItem.NARU_NO_NARU;    // 成らず
                        move.nTime = (int)CMD2.IMM_WIN;
                        move.nDstKind = 1;
                        pdoc_m_InfoGame_sGameResult = IDS_BANCHIK_MAKE;
                        m_bBanChik = 1;
                        if (nType != 1)
                            sMsg = IDS_UTSUHU_TSUME;
                        szVoice = IDS_TUMI;
                        break;
                    // This shares the foul encoding of case -2 (nDstKind 1, m_bBanChik set) but
                    // uses different popup and voice text.
                    case -1:
                        m_nVicType = -1;
                        move.nNaru = (int)GameDataItem.NARU_NO_NARU;    // 成らず
                        move.nTime = (int)CMD2.IMM_WIN;
                        move.nDstKind = 1;
                        pdoc_m_InfoGame_sGameResult = IDS_BANCHIK_MAKE;
                        m_bBanChik = 1;
                        if (nType != 1)
                            sMsg = IDS_OTE_SENNITITE;
                        szVoice = "連続王手の\n千日手";
                        break;
                    case 2:
                        m_nVicType = 0;
                        move.nNaru = (int)GameDataItem.NARU_NO_NARU;    // 成らず
                        move.nTime = (int)CMD2.IMM_WIN;
                        move.nDstKind = (int)CMD2.IMM_WIN;
                        pdoc_m_InfoGame_sGameResult = IDS_TUMI;
                        szVoice = IDS_TUMI;
                        break;
                    // This is a draw, so m_nEndResult is forced to 2 whoever nWhoWin named. That
                    // later selects the draw face, banner and jingle.
                    case 4:
                        m_nEndResult = 2;
                        m_nVicType = -1;
                        move.nNaru = (int)GameDataItem.NARU_NO_NARU;    // 成らず
                        move.nTime = (int)CMD2.IMM_WIN;
                        move.nDstKind = 2;      // 千日手
                        pdoc_m_InfoGame_sGameResult = IDS_SENICHITE;
                        if (nType != 1)
                            sMsg = IDS_SENNITITE_END;
                        szVoice = IDS_SENICHITE;
                        break;
                    // This is also a draw, with its own nDstKind 3 and text.
                    case 5:
                        m_nEndResult = 2;
                        m_nVicType = -1;
                        move.nNaru = (int)GameDataItem.NARU_NO_NARU;    // 成らず
                        move.nTime = (int)CMD2.IMM_WIN;
                        move.nDstKind = 3;
                        pdoc_m_InfoGame_sGameResult = IDS_JISHOGI;
                        if (nType != 1)
                            sMsg = IDS_JISHOGI_END;
                        szVoice = IDS_JISHOGI;
                        break;
                    // This is a timeout. The message names the losing side. For example,
                    // m_nEndResult 0 means the first side won, so the text blames the computer in
                    // a CPU game and player 2 otherwise.
                    case -5:
                        m_nVicType = 2;
                        move.nNaru = (int)GameDataItem.NARU_NO_NARU;    // 成らず
                        move.nTime = (int)CMD2.IMM_WIN;
                        move.nDstKind = 4;
                        pdoc_m_InfoGame_sGameResult = IDS_TIMEOUT_MAKE;

                        if (nType != 1)
                        {
                            if (m_nEndResult == 0)
                            {
                                if (Global.IsCpuGame())
                                    sMsg = "コンピュータの時間切れです。";
                                else
                                    sMsg = "プレイヤー2の時間切れです。";
                            }
                            else
                            {
                                if (Global.IsCpuGame())
                                    sMsg = "プレイヤーの時間切れです。";
                                else
                                    sMsg = "プレイヤー1の時間切れです。";
                            }
                            
                        }
     
                        // This picks the voice label for the side that ran out of time, based on
                        // which player sits at the bottom. For a first-side win with m_Player2 at
                        // the bottom, or a second-side win with m_Player1 there, the first label
                        // pair is used. A nonzero GetTeaihatsu switches to the handicap wording.
                        if ((m_nEndResult == 0 && m_Player2 == m_pDownPlayer) || (m_nEndResult == 1 && m_Player1 == m_pDownPlayer))
                            szVoice = Global.g_playRule.GetTeaihatsu() != 0 ? "下手の\n時間切れ" : "先手の\n時間切れ";
                        else
                            szVoice = Global.g_playRule.GetTeaihatsu() != 0 ? "上手の\n時間切れ" : "後手の\n時間切れ";
                        break;
                    // This is another foul variant with nDstKind 1, but unlike -2 and -1 it leaves
                    // m_bBanChik at 0.
                    case -6:
                        m_nVicType = -1;
                        move.nNaru = (int)GameDataItem.NARU_NO_NARU;    // 成らず
                        move.nTime = (int)CMD2.IMM_WIN;
                        move.nDstKind = 1;
                        pdoc_m_InfoGame_sGameResult = IDS_BANCHIK_MAKE;
                        if (nType != 1)
                            sMsg = IDS_MSG_BANCHIK_MAKE;
                        szVoice = IDS_BANCHIK_MAKE;
                        break;
                    // This is the only case that sets nSrcPos, to ENGINE_CUSTOM_POS. It is a draw
                    // with nDstKind 11.
                    case -100://持棋謎初期局面（棋譜入出力の棋譜再生）
                        m_nEndResult = 2;
                        m_nVicType = -1;
                        move.nSrcPos = (int)GameDataItem.ENGINE_CUSTOM_POS;
                        move.nNaru = (int)GameDataItem.NARU_NO_NARU;    // 成らず
                        move.nTime = (int)CMD2.IMM_WIN;
                        move.nDstKind = 11;
                        pdoc_m_InfoGame_sGameResult = IDS_KIFUOVER_DRAW;
                        if (nType != 1)
                            sMsg = IDS_MSG_KIFUOVER_DRAW;
                        szVoice = IDS_MSG_KIFUOVER_DRAW;
                        break;
                }
                // The terminal move is written into the library kifu before
                // AddGameResultToKifuList reads the kifu size and last move back.
                GameExtern.ShogiDXLib.DoSS_PlayMove(move, 1, 1);

                // The result line is added first, and then the joseki, hint and best/worst
                // overlays are cleared.
                AddGameResultToKifuList();
                InitDrawJongjokMoves();
                InitDrawHintMoves();		// for internet
                InitBestWorstMoves();

                // This drops any piece the user is holding so it does not stay selected after the
                // game ends.
                ReleaseKoma(false);

                // When a popup message exists, the method returns right after showing it. The
                // face, banner and jingle are then skipped here, and OnGameEnd1 holds the same
                // steps.
                if (nType != 1)
		        {
                    if (!string.IsNullOrEmpty(sMsg))
                    {
                        GameRes.g_GameRes.AfxMessageBoxForOnGameEnd(sMsg);
                        return;
                    }
                }

                // The face follows m_nEndResult rather than nWhoWin, so draws forced to 2 above
                // get the draw face.
                if (m_nEndResult == 0) // (nWhoWin == SENTE_WIN)
                    SetFace((int)GameSceneFaceType.FACE_YOU_WIN, true,true,true,false);
                else if (m_nEndResult == 1) //(nWhoWin == GOTE_WIN)
                    SetFace((int)GameSceneFaceType.FACE_YOU_LOSE, true, true, true, false);
                else SetFace((int)GameSceneFaceType.FACE_YOU_DRAW, true, true, true, false);

                SoundManager.m_pYomiSound.StopBGM();
                // Outside kifu input, the banner is shown and the method returns without calling
                // PostGameEnd. In kifu input it goes straight to PostGameEnd.
                if (!Global.IsKifuInput())
                {
			        if ( m_nEndResult == 0 /*SENTE_WIN*/ )
			        {
                        if( Global.IsDojoMode())
				        {
					        // The dojo win type is a bit set that is only ever ORed, so earlier
					        // achievements are kept. For example, a stored 1 plus a win with no
					        // hints and no 3-choice mode gives 1|2 = 3.
					        int	nWinType = Global.g_userInfo.GetDojoWinType(Global.g_userInfo.GetDojoChara());
					        if (m_bNoHint == 1 && m_bNoMata == 1 && m_bNo3Mode == 1)
					        {
						        GameRes.g_GameRes.ShowGameWinMes(0, true, true);
						        nWinType |= 3;
					        }
					        else if ( m_bNoHint == 1 && m_bNo3Mode == 1)
					        {
						        GameRes.g_GameRes.ShowGameWinMes(0, true, false);
						        nWinType |= 2;
					        }
					        else if ( m_bNoMata == 1 )
					        {
                                GameRes.g_GameRes.ShowGameWinMes(0, false, true);
						        nWinType |= 1;
					        }
					        else
                                GameRes.g_GameRes.ShowGameWinMes(0, false, false);
					        Global.g_userInfo.SetDojoWinType(nWinType);
				        }
				        else if( Global.IsCpuGame())
                            GameRes.g_GameRes.ShowGameWinMes(0, false, false);
				        else
                            GameRes.g_GameRes.ShowGameWinMes(1, false, false);
                        PlayWinLoseJingle(WSD_WIN);
			        }
			        else if ( m_nEndResult == 1 /*GOTE_WIN*/ )
			        {
				        // In a CPU game a second-side win counts as the user's loss. In a
				        // two-player game it is still shown as a win, for player 2.
				        if( Global.IsCpuGame())
                        {
                            GameRes.g_GameRes.ShowGameLoseMes();
					        PlayWinLoseJingle(WSD_LOSE);
                        }
                        else
                        {
                            GameRes.g_GameRes.ShowGameWinMes(2, false, false);
                            PlayWinLoseJingle(WSD_WIN);
                        }
			        }
			        else
			        {
                        GameRes.g_GameRes.ShowGameDrawMes();
			            PlayWinLoseJingle(WSD_DRAW);
			        }
                    m_bShowGameMessage = TRUE;      // ボタンを表示できるように
                    return;
                }

		        // 棋譜入力なら
                PostGameEnd();
            }

            /// <summary>
            /// Repeats the face, banner, jingle and PostGameEnd tail of OnGameEnd using only the
            /// stored m_nEndResult, so it depends on OnGameEnd having set that value first.
            /// </summary>
            public static void OnGameEnd1()
            {
                if (m_nEndResult == 0)
                    SetFace((int)GameSceneFaceType.FACE_YOU_WIN, true, true, true, false);
                else if (m_nEndResult == 1)
                    SetFace((int)GameSceneFaceType.FACE_YOU_LOSE, true, true, true, false);
                else
                    SetFace((int)GameSceneFaceType.FACE_YOU_DRAW, true, true, true, false);

                SoundManager.m_pYomiSound.StopBGM();
                if (!Global.IsKifuInput())
                {
                    if (m_nEndResult == 0) // (nWhoWin == SENTE_WIN)
                    {
                        if (Global.IsDojoMode())
                        {
                            // This uses the same OR-only dojo win type update as OnGameEnd: 3 when
                            // all three restrictions were kept, 2 for no hints and no 3-choice
                            // mode, and 1 for no undo alone.
                            int nWinType = Global.g_userInfo.GetDojoWinType(Global.g_userInfo.GetDojoChara());
                            if (m_bNoHint == 1 && m_bNoMata == 1 && m_bNo3Mode == 1)
                            {
                                GameRes.g_GameRes.ShowGameWinMes(0, true, true);
                                nWinType |= 3;
                            }
                            else if (m_bNoHint == 1 && m_bNo3Mode == 1)
                            {
                                GameRes.g_GameRes.ShowGameWinMes(0, true, false);
                                nWinType |= 2;
                            }
                            else if (m_bNoMata == 1)
                            {
                                GameRes.g_GameRes.ShowGameWinMes(0, false, true);
                                nWinType |= 1;
                            }
                            else
                                GameRes.g_GameRes.ShowGameWinMes(0, false, false);
                            Global.g_userInfo.SetDojoWinType(nWinType);
                        }
                        else if (Global.IsCpuGame())
                            GameRes.g_GameRes.ShowGameWinMes(0, false, false);
                        else
                            GameRes.g_GameRes.ShowGameWinMes(1, false, false);
                        PlayWinLoseJingle(WSD_WIN);
                    }
                    else if (m_nEndResult == 1) //(nWhoWin == GOTE_WIN)
                    {
                        if (Global.IsCpuGame())
                        {
                            GameRes.g_GameRes.ShowGameLoseMes();
                            PlayWinLoseJingle(WSD_LOSE);
                        }
                        else
                        {
                            GameRes.g_GameRes.ShowGameWinMes(2, false, false);
                            PlayWinLoseJingle(WSD_WIN);
                        }
                    }
                    else
                    {
                        GameRes.g_GameRes.ShowGameDrawMes();
                        PlayWinLoseJingle(WSD_DRAW);
                    }
                    m_bShowGameMessage = TRUE;      // ボタンを表示できるように
                    return;
                }

                // 棋譜入力なら
                PostGameEnd();
            }

        
            /// <summary>
            /// Flattens moves into 11 ints per move, in field order, starting from moves[1], so
            /// moves must hold at least nCount + 1 entries. For example, nCount 2 gives 22 ints,
            /// and moves[2].nMode lands at arrs[20]. byType is widened to int.
            /// </summary>
            private static int[] MovesToArrays(MOVE[] moves, int nCount)
            {
                int[] arrs = new int[nCount * 11];
                for (int i = 0; i < nCount; i++)
                {
                    arrs[i * 11] = moves[i + 1].nSrcPos;
                    arrs[i * 11 + 1] = moves[i + 1].nDstPos;
                    arrs[i * 11 + 2] = moves[i + 1].nNaru;
                    arrs[i * 11 + 3] = moves[i + 1].nSrcKind;
                    arrs[i * 11 + 4] = moves[i + 1].nDstKind;
                    arrs[i * 11 + 5] = moves[i + 1].nTime;
                    arrs[i * 11 + 6] = moves[i + 1].nProperty;
                    arrs[i * 11 + 7] = moves[i + 1].nFrequency;
                    arrs[i * 11 + 8] = moves[i + 1].nRating;
                    arrs[i * 11 + 9] = moves[i + 1].nMode;
                    arrs[i * 11 + 10] = moves[i + 1].byType;
                }
                return arrs;
            }

            /// <summary>
            /// Appends the stored result text as a numbered kifu line. An empty result or a
            /// negative kifu size does nothing. A last move with a negative nSrcPos is a terminal
            /// marker, so it is not counted. The count is then made 1-based, and the side label
            /// comes from its parity and the initial turn.
            /// </summary>
            public static void AddGameResultToKifuList()
            {
                if (pdoc_m_InfoGame_sGameResult == string.Empty)
                    return;

                int nMoveSz = GameExtern.ShogiDXLib.DoSS_GetKifuSize(SS_KIFU_NUM);    // 棋譜サイズ
                if (nMoveSz < 0)
                    return;

                string sResultText = pdoc_m_InfoGame_sGameResult;

                MOVE resultMove = new MOVE();
                // This reads the last kifu entry. OnGameEnd has just played the terminal move,
                // whose nSrcPos is -1 in every case except -100.
                GameExtern.ShogiDXLib.DoSS_GetKifuMove(resultMove, nMoveSz, 0, 0);
                if (resultMove.nSrcPos < 0)    // 投了とかは数えない
                {
                    // For example, with a kifu size of 41 whose last entry is the terminal move,
                    // nMoveSz goes to 40 and then to 41 as a 1-based number.
                    nMoveSz--;
                    if (nMoveSz < 0)
                        return;
                }
                nMoveSz++;      // １から

                int iniTurn = GameExtern.ShogiDXLib.DoSS_GetIniTurn(); ;
                if (iniTurn < 0)
                    return;
                string sKoma;
                // With SS_DOWN moving first, odd move numbers belong to the first side. In the
                // example, move 41 gets IDS_SENTEKOMA. The other initial turn swaps the labels.
                if (iniTurn == SS_DOWN )
                {
                    if (nMoveSz % 2 == 1)
                        sKoma = IDS_SENTEKOMA;
                    else
                        sKoma = IDS_GOTEKOMA;
                }
                else
                {
                    if (nMoveSz % 2 == 1)
                        sKoma = IDS_GOTEKOMA;
                    else
                        sKoma = IDS_SENTEKOMA;
                }
                string sMessage = string.Format("%d手 %s%s", nMoveSz, sKoma, sResultText);

                int i;
                // This trims stale lines beyond nMoveSz from both the string list and the
                // displayed list, which is offset by one index. The result line then becomes entry
                // nMoveSz.
                for (i = m_sKifuStrings.Count; i > nMoveSz; i--)
                {
                    DeleteItem(i - 2);
                    m_sKifuStrings.RemoveAt(i - 1);
                }

                m_sKifuStrings.Add(sResultText);
                // The move number is zero-padded to three digits, so 41 becomes "041".
                string sMoveNum = nMoveSz.ToString("D3");
                AddMove(sMoveNum, sKoma, sResultText, string.Empty, 0, string.Empty, string.Empty, 0, resultMove.byType, 0);

                // m_nRealCount is clamped so it never exceeds the library kifu size after the
                // result line is added.
                if (m_nRealCount > GameExtern.ShogiDXLib.DoSS_GetKifuSize(0))
                    m_nRealCount = GameExtern.ShogiDXLib.DoSS_GetKifuSize(0);

            }

            /// <summary>
            /// Finishes the game after the result is shown. Pair and dojo modes reset their cached
            /// faces to -1, so the next score-driven face and voice trigger again, then open their
            /// own menus and return. Other modes stop the session into free play, possibly update
            /// trophies or run the extra-mode ending, and finally restore the kifu cursor, buttons
            /// and BGM.
            /// </summary>
            public static void PostGameEnd()
            {
		        SoundManager.m_pYomiSound.StopBGM();

                UpdateBoard(DRAW_TYPE.ALL_BOARD);

                if (Global.IsPairMode() == true)
                {
                    m_nPairSetFace = -1;
                    m_nPairPrevScoreFace = -1;
                    OnGameEnd_Pair(m_nEndResult);
                    return;
                }
                else if (Global.IsDojoMode() == true)
                {
                    m_nDojoSetFace = -1;
                    m_nDojoPrevScoreFace = -1;
                    OnGameEnd_Dojo(m_nEndResult);
                    return;
                }

                // Only non-pair, non-dojo games reach this point and have the engine status set to
                // stopped in free-play mode.
                SS_SetStatus(SS_STATE.SS_STATE_STOP, GameMsg.PM_FREE_PLAY, GameMsg.MV_INTERUPT);

                if (m_nEndResult == 0 && Global.IsCpuGame())
                    UpdateTrophy();

                // Extra game modes end here, and skip the continue-game flag, cursor restore and
                // BGM below.
                if (IsExGameMode())
                {
                    ExGameEndProc();
                    return;
                }

                
                Global.g_userInfo.SetAsContinueGame();
                // Messages are allowed again after OnGameEnd suppressed them.
                m_bDontShowMes = FALSE;

                int nCurPos = -1;
                nCurPos = GameExtern.ShogiDXLib.DoSS_GetCurrentPos(0);

                // The kifu cursor is placed on the library's current position so replay starts
                // where the game ended.
                SetKifuPos(nCurPos);

                if (Global.g_userInfo.GetGameMode() == Global.GAME_MODE.MODE_KIFU_INPUT)
                {
                    ControlButton_Root.Instance.ShowSelctedButtonRoot(ControlButton_Root.BUTTON_ROOT.REPLAY);
                    UpdateBoard(DRAW_TYPE.ALL_BOARD);
                }

                PlayBGM_ByState(true);
            }



            public static PlayerInfo Get2ndPlayer()
            {
                return m_Player2;
            }
            public static PlayerInfo Get1stPlayer()
            {
                return m_Player1;
            }

            public static void UpdateTrophy()
            {
                PlayerInfo pPlayInfo = Get1stPlayer();
                if (Global.IsNewGame() == true && Global.IsCpuGame() == true)
                {
                    if (m_bHintUse == 0)    // ヒントはグローバル変数をつかってます
                    {
                        if (pPlayInfo.GetInfo().m_nPlayerType == 0)
                        {
                            if (pPlayInfo.GetInfo().m_nSenGoTe != 0)
                            {
                                return;
                            }
                        }
                        else if (pPlayInfo.GetInfo().m_nPlayerType == 1)
                        {
                            if (pPlayInfo.GetInfo().m_nSenGoTe == 0)
                            {
                                return;
                            }
                        }
                        else
                        {
                            return;
                        }
                    }
                }
            }

            /// <summary>
            /// Returns the stored game mode as an int. When both the CPU and CPU-double bits are
            /// set, it returns exactly those two bits and drops any others. For example,
            /// CPU|CPU_DOUBLE|2P yields CPU|CPU_DOUBLE.
            /// </summary>
            public static int GetGameMode()
            {
                int iGameMode = (int)Global.g_userInfo.GetGameMode();

                int cpu_doubleset = (int)(Global.GAME_MODE.GAME_MODE_CPU | Global.GAME_MODE.GAME_MODE_CPU_DOUBLE_MODE);
                if ((iGameMode & cpu_doubleset) == cpu_doubleset)
                    return cpu_doubleset;
                return iGameMode;
            }

            /// <summary>
            /// Stops the CPU status animation by calling ThinkAnimation with bStart 0.
            /// </summary>
            public static void ExGameEndProc()
            {
                ThinkAnimation(0, 1);
                int nGameMode = GetGameMode();
            }

            /// <summary>
            /// Shows or hides the CPU status panel with a text chosen from nThinkType. m_bAnimThink
            /// tracks whether the panel is shown, so a repeated call with the same bStart only
            /// refreshes the text.
            /// </summary>
            public static void ThinkAnimation(int bStart, int nThinkType = 0)
            {

                // The switch below maps each think type to an index into this array, from 0 to 5.
                string[] g_sz_message = new string[] {
                "思考中",
                "候補手無し",
                "定跡読込中",
                "思考中",
                "思考中",
                "形勢判断中"
        };
                int nMessageType = 0;

                switch (nThinkType)
                {
                    case (int)CPUThinkType.THINK_NORMAL:	// 思考中
                        nMessageType = 0;
                        break;
                    case (int)CPUThinkType.THINK_NO_MOVE:	// 候補手無しの時
                        nMessageType = 1;
                        break;
                    case (int)CPUThinkType.THINK_JOSEKI_WAIT:	// 定跡読み込み中
                        if (IsSel3Mode())
                            nMessageType = 3;
                        else
                            nMessageType = 2;
                        break;
                    case (int)CPUThinkType.THINK_TSUMI2:	// 補足説明あり
                        nMessageType = 4;
                        break;
                    case (int)CPUThinkType.THINK_PREVIEW:		// 読み筋演出時
                        nMessageType = 5;
                        break;
                    default:
                        nMessageType = 0;
                        break;
                }
                if (nMessageType == 2)	// 横長にすると定跡がはみ出すので
                    return;

                // If the panel is already in the requested state, only the label is updated and
                // the show or hide call is skipped.
                if (m_bAnimThink == bStart)
                {
			        GameRes.g_GameRes.UpdateCpuStatus(g_sz_message[nMessageType]);
                    return;
                }
                
                // The text is set only when starting. Stopping hides the panel without changing
                // its text.
                if (bStart == TRUE)
		            GameRes.g_GameRes.UpdateCpuStatus(g_sz_message[nMessageType]);

		        // アニメーションする
		        if (bStart == TRUE)
                {
				    GameRes.g_GameRes.ShowCpuRootStatus();
                    m_bAnimThink = TRUE;
                }
                else
                {
			        GameRes.g_GameRes.HideCpuRootStatus();
                    m_bAnimThink = FALSE;
                }
            }

            /// <summary>
            /// Sets the pair-mode face from m_nEndResult rather than nResult, and saves the game
            /// state. A win opens the win menu when this character's ending was already won before
            /// or when a story game was running, and the story flag is cleared. Every other result
            /// opens the regular pair menu.
            /// </summary>
            public static void OnGameEnd_Pair(int nResult)
            {
                if (m_nEndResult == 0) // (nWhoWin == SENTE_WIN)
                    SetFace((int)GameSceneFaceType.FACE_PAIR_YOU_WIN, true, true, true, false);
                else if (m_nEndResult == 1) //(nWhoWin == GOTE_WIN)
                    SetFace((int)GameSceneFaceType.FACE_PAIR_YOU_LOSE, true, true, true, false);
                else
                    SetFace((int)GameSceneFaceType.FACE_PAIR_YOU_DRAW, true, true, true, false);

                PreSaveGameState();

                int ncharacode = Global.g_userInfo.GetPairChara();
                bool bcheckReadEnding = (Global.g_userInfo.GetPairWin(ncharacode) == 1);

                if (nResult==0 && (bcheckReadEnding || m_bPairStoryGame))
                {
                    m_bPairStoryGame = false;
                    GameRes.g_GameRes.pMenuWin_Root.SetActive(true);
                    GameRes.g_GameRes.pMenuWin_Root.GetComponent<PMenuWin_Root>().ShowWindow();
                }
                else
                {
                    GameRes.g_GameRes.pair_Root.SetActive(true);
                    GameRes.g_GameRes.pMenu_Root.SetActive(true);
                    GameRes.g_GameRes.pMenu_Root.GetComponent<PMenu_Root>().ShowWindow();
                }
            }

            /// <summary>
            /// Uses the pair face types for the dojo result too, saves the game state, and then
            /// always opens the dojo menu.
            /// </summary>
            public static void OnGameEnd_Dojo(int nResult)
            {
                if (m_nEndResult == 0) // (nWhoWin == SENTE_WIN)
                    SetFace((int)GameSceneFaceType.FACE_PAIR_YOU_WIN, true, true, true, false);
                else if (m_nEndResult == 1) //(nWhoWin == GOTE_WIN)
                    SetFace((int)GameSceneFaceType.FACE_PAIR_YOU_LOSE, true, true, true, false);
                else
                    SetFace((int)GameSceneFaceType.FACE_PAIR_YOU_DRAW, true, true, true, false);

                PreSaveGameState();

                GameRes.g_GameRes.dMenu_Root.SetActive(true);
                GameRes.g_GameRes.dMenu_Root.GetComponent<DMenu_Root>().ShowWindow();
            }

            /// <summary>
            /// Temporarily adds the CPU or 2P bit to the game mode while the moves, library state
            /// and stop-time flags are saved. The original mode is restored at the end, so the bit
            /// never persists. It always returns true.
            /// </summary>
            public static bool PreSaveGameState()
            {
                Global.GAME_MODE gameMode = Global.g_userInfo.GetGameMode();
                    if (Global.IsCpuGame())
			            Global.g_userInfo.SetGameMode(gameMode | Global.GAME_MODE.GAME_MODE_CPU);
		            else
			            Global.g_userInfo.SetGameMode(gameMode | Global.GAME_MODE.GAME_MODE_2P);
		 

		        SetMoveString(m_MoveArray);
                Load_SS_Interface();
		        ImportGlobalInfos();

                SetFurikomaResult(m_furikomaResult);
		        SetMataFlagInStop(m_bNoMata);
		        SetHintFlagInStop(m_bNoHint);
                Set3SelModeFlagInStop(m_bNo3Mode);
		        SetJongjokRandIDFlagInStop(m_nJosekiRandID);
		        string sTitle = string.Empty;
                // The title comes from m_sKifuStrings at the kifu size, so the list must hold more
                // entries than the move count. An empty kifu uses the literal title instead.
                int nMoveNum = GameExtern.ShogiDXLib.DoSS_GetKifuSize(SS_KIFU_NUM);
		        if (nMoveNum <= 0)
			        sTitle = "0手";
                else
                    sTitle = m_sKifuStrings[nMoveNum];
                
                SetKifuDataTitle(ref sTitle);
		        SetContentInfo(ref sTitle);
                Global.g_userInfo.SetGameMode(gameMode);
                

		        return true;
	        
	}

            /// <summary>
            /// Dojo mode takes priority over pair mode. When neither mode is active, the call does
            /// nothing.
            /// </summary>
            public static void SetFace(int nScore, bool bException, bool showText = true, bool playVoice = true, bool bTumi = false)
            {
                if (Global.IsDojoMode())
                    Dojo_SetFace(nScore, bException, showText, playVoice, bTumi);
                else if (Global.IsPairMode())
                    Pair_SetFace(nScore, bException, showText, playVoice, bTumi);
	}

    /// <summary>
    /// When bException is true, nScore is an event code from 0 to 10. When it is false, nScore is
    /// an evaluation score mapped to one of five face bands. The face selects the image
    /// "COMN_chrNN_actK" with K = nFace + 1 for characters 0 to 7, and then the chat text and, for
    /// character 7 only, a voice.
    /// </summary>
    private static void Dojo_SetFace(int nScore, bool bException, bool showText, bool playVoice, bool bTumi)
    {
        // A repeated event code is ignored so the same face and line do not replay, except for
        // FACE_NORMAL.
        if (bException && (nScore != (int)GameSceneFaceType.FACE_NORMAL) && (m_nDojoSetFace == nScore))
            return;

        int nChara;
        bool showchat = showText;
        int nFace = -1;
        int nTextCol = 0;
        int nRand=0;
        // The cache is cleared first, so score-driven calls leave it at -1 and only event calls
        // store their code below.
        m_nDojoSetFace = -1;

        if (bException)
        {
            m_nDojoSetFace = nScore;
            switch (nScore)
            {
                case 0: // SEK_VS_FIRST:
                    nFace = 2;  // SEK_FACE_NORMAL;
                    nTextCol = (int)MOVE_RESULT.NORMAL;
                    break;
                case 1: // SEK_SENSEI_FACE:
                    if (nFace == -1)
                        m_nDojoBackScoreFace = 2; // SEK_FACE_NORMAL;
                    else
                        m_nDojoBackScoreFace = nFace;

                    nFace = 7;  // SEK_FACE_SAD_YOU;
                    showchat = false;  // フェイスを変えるだけ
                    break;
                case 2: // SEK_FACE_WIN_YOU: // 勝ち
                    nFace = 5;  // SEK_FACE_WIN_YOU;
                    nTextCol = (int)MOVE_RESULT.WIN;// GN_RESULT_WIN;
                    break;
                case 3: // SEK_FACE_LOS_YOU: // 負け
                    nFace = 6;  // SEK_FACE_LOS_YOU;
                    nTextCol = (int)MOVE_RESULT.LOSE;// GN_RESULT_LOSE;
                    break;
                case 4: // SEK_VS_OTTHER:
                    nFace = 2;  // SEK_FACE_NORMAL;
                    nTextCol = 3; // GN_RESULT_W_L;
                    break;
                case 5: // SEK_FACE_WIN_KATI:// 勝ち
                    nFace = 0;  // SEK_FACE_WIN_SENSEI;
                    nTextCol = (int)MOVE_RESULT.WIN_1; // GN_RESULT_WIN_1;
                    nRand = UnityEngine.Random.Range(0, 100) % 3;
                    break;
                case 6: // SEK_FACE_LOS_KATI:// 負け
                    nFace = 4;  // SEK_FACE_LOS_SENSEI;
                    nTextCol = (int)MOVE_RESULT.LOSE_1; // GN_RESULT_LOSE_1;
                    nRand = UnityEngine.Random.Range(0, 100) % 3;
                    break;
                case 7: // SEK_FACE_ESC_YOU:// 逃げ
                    nFace = 5;  // SEK_FACE_WIN_YOU;
                    nTextCol = (int)MOVE_RESULT.DRAW; // GN_RESULT_DRAW;
                    nRand = UnityEngine.Random.Range(0, 100) % 3;
                    break;
                case 8: // SEK_FACE_MOV_OTTHER:
                    nFace = 6;  // SEK_FACE_LOS_YOU;
                    nTextCol = 5; // GN_RESULT_RANDOM;
                    nRand = UnityEngine.Random.Range(0, 100) % 3;
                    break;
                case 9: // SEK_VT_OTTHER:
                    // This event picks a random face from 0 to 2 instead of a fixed one.
                    nFace =UnityEngine.Random.Range(0, 100) % 3;
                    nTextCol = 6; // GN_RESULT_MOVE;
                    break;
                case 10: // SEK_FACE_RESTOR:
                    // This restores the face saved by event 1, and the chat stays hidden when the
                    // text colour is still NORMAL.
                    nFace = m_nDojoBackScoreFace;  // SEK_FACE_RESTOR;
                    if (nTextCol == (int)MOVE_RESULT.NORMAL )
                        showchat = false;
                    break;
					
                default:
                    nFace = 2;  // SEK_FACE_NORMAL;
                    nTextCol = 0;
                    break;
            }
        }
        else
        {
            // The bands are: 1000 and up gives face 0, 300 to 999 gives 1, -300 to 299 gives 2,
            // -1000 to -301 gives 3, and below -1000 gives 4. For example, a score of -500 gives
            // face 3 with LOSE text and image act4.
            if (nScore >= 1000)
            {
                nFace = 0;
                nTextCol = (int)MOVE_RESULT.WIN_1; //GN_RESULT_WIN_1;
            }
            else if (nScore >= 300)
            {
                nFace = 1;
                nTextCol = (int)MOVE_RESULT.WIN; //GN_RESULT_WIN;
            }
            else if (nScore >= -300) // 互角ぐらい
            {
                nFace = 2;
                nTextCol = (int)MOVE_RESULT.DRAW; //GN_RESULT_DRAW;
            }
            else if (nScore >= -1000)
            {
                nFace = 3;
                nTextCol = (int)MOVE_RESULT.LOSE;// GN_RESULT_LOSE;
            }
            else
            {
                nFace = 4;
                nTextCol = (int)MOVE_RESULT.LOSE_1; //GN_RESULT_LOSE_1;
            }
            // 0...3
            nRand = UnityEngine.Random.Range(0, 100) % 3 ;
            // The score is clamped to ±3000. After this it is only compared with 1 and 10 in the
            // no-chat branch.
            if (nScore > 3000) // MAX_RATING)
                nScore = 3000; //MAX_RATING;
            else if (nScore < -3000)
                nScore = -3000; //-MAX_RATING);

        }
        nChara = Global.g_userInfo.GetDojoChara();

        string strImgFile = string.Empty;
        // A character outside 0 to 7 leaves the file name empty, so the load path has no file
        // part.
        switch (nChara)
        {
            case 0: strImgFile = "COMN_chr01_act" + (nFace + 1); break;
            case 1: strImgFile = "COMN_chr02_act" + (nFace + 1); break;
            case 2: strImgFile = "COMN_chr03_act" + (nFace + 1); break;
            case 3: strImgFile = "COMN_chr04_act" + (nFace + 1); break;
            case 4: strImgFile = "COMN_chr05_act" + (nFace + 1); break;
            case 5: strImgFile = "COMN_chr06_act" + (nFace + 1); break;
            case 6: strImgFile = "COMN_chr07_act" + (nFace + 1); break;
            case 7: strImgFile = "COMN_chr08_act" + (nFace + 1); break;
        }

        GameRes.g_GameRes.dojoT_chrAvatar.GetComponent<UITexture>().mainTexture = Resources.Load("UI/COMMON/" + strImgFile) as Texture;
        if (showchat == true)
        {
            ShowText(true);
            if (bTumi)
            {
                // A mate warning replaces the normal talk line when bTumi is set.
                GameRes.g_GameRes.dojoT_chrText.GetComponent<UILabel>().text = IDS_TUMI_WARN;
            }
            else
            {
                GameRes.g_GameRes.dojoT_chrText.GetComponent<UILabel>().text = Talk(g_sz_dojo_talk, nChara, nTextCol, nRand);
            }

            // Only character 7 has voice lines, and only when the game voice option is on.
            if (nChara == 7 && Global.g_optionSetInfo.IsGameVoiceOn() )   // このキャラならボイス対応
            {
                // Colour 0 has no voice, and playVoice false silences this call even when the chat
                // is shown.
                if (nTextCol == 0 || playVoice == false)
                    return;

                if (bException == false)
                {
                    // Score-driven voice plays only when the face band changes. PostGameEnd resets
                    // m_nDojoPrevScoreFace to -1 so the next band plays again.
                    if (m_nDojoPrevScoreFace != nFace)
                    {
                        SoundManager.m_pYomiSound.PlayDojo(nTextCol, nRand);
                        m_nDojoPrevScoreFace = nFace;
                    }
                }
                else if ( nTextCol > (int)MOVE_RESULT.NORMAL && nTextCol < 7/*GN_RESULT_MOVE*/)
                {
                    SoundManager.m_pYomiSound.PlayDojo(nTextCol, nRand);
                }
                else if (nTextCol == (int)MOVE_RESULT.WIN_1 /*GN_RESULT_WIN_1*/ || nTextCol == (int)MOVE_RESULT.LOSE_1 /*GN_RESULT_LOSE_1*/)
                {
                    if (Global.g_optionSetInfo.IsShowOuteDjWarn() != 0)
                    {
                        SoundManager.m_pYomiSound.PlayDojo(nTextCol, nRand);
                    }
                }
            }
        }
        else
        {
            ShowText(false);
            // Events 1 and 10 only change the face, so they never play the normal voice.
            if ( nScore == 1 || nScore == 10 )
                return;

            // With chat hidden, character 7 can still play the normal voice line, variant 0.
            if (nTextCol == (int)MOVE_RESULT.NORMAL && nChara == 7 && playVoice && Global.g_optionSetInfo.IsGameVoiceOn())
            {
                SoundManager.m_pYomiSound.PlayDojo((int)MOVE_RESULT.NORMAL, 0);
            }

        }
    }

    /// <summary>
    /// Handles a pass in pair mode. It moves the cursor back, shows the fixed first image of
    /// character 08 with the pass text, and sets m_bPass2Pair.
    /// </summary>
    private static void Pair_SetFace_Pass()
    {
        BackCursorPos(true);

        //キャラ表示する
        GameRes.g_GameRes.pairT_chrAvatar.GetComponent<UITexture>().mainTexture = Resources.Load("UI/COMMON/COMN_chr08_act1") as Texture;
        ShowText(true);
        GameRes.g_GameRes.pairT_chrText.GetComponent<UILabel>().text = IDS_PAIR_PASS;
        m_bPass2Pair = true;
    }

    #endregion
}
}
