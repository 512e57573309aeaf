/*
 * Turns keyboard and pointer input on the shogi screen into piece picks, drops and moves, and maps
 * between packed positions, cursor coordinates and the KomaBoard objects in the scene. OnKeyPress1
 * moves a cursor held as a Vector2, with x as the column and y as the row, where y 0 means a piece
 * stand. It then feeds the same MouseMove, MouseDown and MouseUp handlers that touch input uses.
 * MouseDown stores a pick in shared static state (m_bPick, m_byKomaPick, m_ptSource,
 * m_wStartBoard), and MouseUp reads that state to hand a move to ProcHumanMove, so a pick must
 * come before its release. ReleaseKoma and CancelKoma undo a pick and redraw, and the other
 * helpers choose piece textures and animation start points.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using EVNEVAN;
using UnityEngine;

namespace Game
{
    using UnityEngine.UI;

    public partial class GameEngine
    {
        /// <summary>
        /// Handles one key press for cursor play. It rebuilds the cursor coordinates from the
        /// currently selected object, applies the key, redraws the cursor box, and then routes
        /// hover and confirm through the pointer handlers so keyboard and touch share one pick
        /// state.
        /// </summary>
        public static void OnKeyPress1(KeyCode nKey, int nController = 0)
        {
            int[] pnBoard, pnUpDai, pnDownDai;
            // The board arrays are fetched but this method reads none of them; only status and
            // turn drive the key logic.
            GameExtern.ShogiDXLib.DoSS_GetBoard(out pnBoard, out pnUpDai, out pnDownDai, 0);
            int nPlayMode = 0;
            int nGameStat = GameExtern.ShogiDXLib.DoSS_GetStatus(ref nPlayMode);
            int nTurn = GameExtern.ShogiDXLib.DoSS_GetTurn();

            // On a rotated board the turn is flipped so that nTurn refers to the side shown at the
            // same screen edge as the stand the cursor can reach.
            if (GameExtern.ShogiDXLib.DoSS_IsRotated() != 0)
                nTurn = nTurn == 0 ? 1 : 0;


            // Keys are ignored in SS_INPUT, and in every other status except SS_MOVE nothing
            // happens either.
            if (nGameStat == SS_INPUT)
                return;
            else if (nGameStat == SS_MOVE)
            {
                // With no selection yet, the cursor starts at column 5, row 9.
                if (m_ptSelBoxPos == null)
                    m_ptSelBoxPos_ = new Vector2(5, 9);
                else if (m_ptSelBoxPos.KomaType == KomaBoard.KomaBoardType.Up)
                {
                    // The coordinates are parsed back out of the object name, which GetXYFromPos
                    // builds as "b_" + y + x. For the upper stand the name is "b_1" + (x - 8), so
                    // the digit at index 3 plus 8 restores x. For example, "b_12" gives x 10, y 0,
                    // and a board name "b_95" gives x 5, y 9.
                    m_ptSelBoxPos_.x = int.Parse(m_ptSelBoxPos.gameObject.name.Substring(3, 1)) + 8;
                    m_ptSelBoxPos_.y = 0;
                }
                else
                {
                    m_ptSelBoxPos_.x = int.Parse(m_ptSelBoxPos.gameObject.name.Substring(3, 1));
                    m_ptSelBoxPos_.y = int.Parse(m_ptSelBoxPos.gameObject.name.Substring(2, 1));
                }

                // R toggles between the board and a stand. Leaving a stand stores the stand slot
                // in m_ptDaiPos and returns to the saved board cell. Entering a stand, which is
                // allowed only while nothing is held, saves the board cell and jumps to the stored
                // slot of the side to move.
                if (nKey == KeyCode.R)
                {
                    SoundManager.m_pYomiSound.PlaySE(WSD_SE_SYOGI_GAMECURSOR);

                    // When SelBox_IsDaiPos reports index 2 for the cursor, this key does nothing,
                    // not even a redraw.
                    if (SelBox_IsDaiPos(2, m_ptSelBoxPos_))
                        return;

                    if (SelBox_IsDaiPos(1, m_ptSelBoxPos_))
                    {
                        // Vector2 is a struct, so these assignments copy the coordinates and later
                        // edits to m_ptSelBoxPos_ do not change the saved slot.
                        m_ptDaiPos[1] = m_ptSelBoxPos_;
                        m_ptSelBoxPos_ = m_ptBackBoardPos_;
                    }
                    else if (SelBox_IsDaiPos(0, m_ptSelBoxPos_))
                    {
                        m_ptDaiPos[0] = m_ptSelBoxPos_;
                        m_ptSelBoxPos_ = m_ptBackBoardPos_;
                    }
                    else
                    {
                        if (m_bPick == 0)
                        {
                            m_ptBackBoardPos_ = m_ptSelBoxPos_;
                            // Stand index 1 belongs to SS_UP and index 0 to the other side,
                            // matching the Left and Right handlers below.
                            m_ptSelBoxPos_ = m_ptDaiPos[(nTurn == SS_UP ? 1 : 0)];
                        }
                    }

                    m_ptSelBoxPos = GetXYFromPos((int)m_ptSelBoxPos_.x, (int)m_ptSelBoxPos_.y);
                    DrawCellBox(m_ptSelBoxPos);
                }

                // Left moves one column left on the board, or along a stand. Stepping past column
                // 1 wraps to column 9, or enters the upper stand when it holds a piece, nothing is
                // picked and it is SS_UP's turn.
                if (nKey == KeyCode.LeftArrow)
                {
                    SoundManager.m_pYomiSound.PlaySE(WSD_SE_SYOGI_GAMECURSOR);

                    if (SelBox_IsDaiPos(2, m_ptSelBoxPos_))
                        return;

                    if (SelBox_IsDaiPos(1, m_ptSelBoxPos_))
                    {
                        // Only the low three bits of x are used as the stand slot, so an
                        // upper-stand x such as 10 becomes slot 2.
                        int ixpos = ((int)m_ptSelBoxPos_.x) & 0x7;

                        // A zero result means stay on the stand and step to the next slot in
                        // direction 0. A nonzero result is the board column to land on, reached
                        // from the saved board row.
                        int ret = SelBox_MoveDaiToBoard(1, ixpos, 0);
                        if (ret == 0)
                            m_ptSelBoxPos_.x = SelBox_GetNextDaiPosEx(1, ixpos, 0);
                        else
                        {
                            m_ptDaiPos[1] = m_ptSelBoxPos_;
                            m_ptSelBoxPos_ = m_ptBackBoardPos_;
                            m_ptSelBoxPos_.x = ret;
                        }
                    }
                    else if (SelBox_IsDaiPos(0, m_ptSelBoxPos_))
                    {
                        int ixpos = ((int)m_ptSelBoxPos_.x) & 0x7;

                        int ret = SelBox_MoveDaiToBoard(0, ixpos, 0);
                        if (ret == 0)
                            m_ptSelBoxPos_.x = SelBox_GetNextDaiPosEx(0, ixpos, 0);
                        else
                        {
                            m_ptDaiPos[0] = m_ptSelBoxPos_;
                            m_ptSelBoxPos_ = m_ptBackBoardPos_;
                            m_ptSelBoxPos_.x = ret;
                        }
                    }
                    else
                    {
                        m_ptSelBoxPos_.x--;

                        // m_ptBackBoardPos_ records column 1 on this row, so leaving the stand
                        // later lands back beside the edge the cursor crossed.
                        if (m_ptSelBoxPos_.x <= 0)
                        {
                            m_ptBackBoardPos_ = m_ptSelBoxPos_;
                            m_ptBackBoardPos_.x = (1);
                            int ixpos = SelBox_GetDaiKomaEx(1, 0, (int)m_ptBackBoardPos_.y);
                            if (ixpos != 0 && m_bPick == 0 && nTurn == SS_UP)
                            {
                                m_ptSelBoxPos_.x = UPDAI_POS(ixpos);
                                m_ptSelBoxPos_.y = 0;
                            }
                            else
                            {
                                m_ptSelBoxPos_.x = 9;
                            }
                        }
                    }

                    m_ptSelBoxPos = GetXYFromPos((int)m_ptSelBoxPos_.x, (int)m_ptSelBoxPos_.y);
                    DrawCellBox(m_ptSelBoxPos);
                }

                // Right mirrors Left. Stand checks run in the opposite order, direction code 1 is
                // used, and wrapping past column 9 either enters the lower stand on SS_DOWN's turn
                // or returns to column 1.
                if (nKey == KeyCode.RightArrow)
                {
                    SoundManager.m_pYomiSound.PlaySE(WSD_SE_SYOGI_GAMECURSOR);

                    if (SelBox_IsDaiPos(2, m_ptSelBoxPos_))
                        return;

                    if (SelBox_IsDaiPos(0, m_ptSelBoxPos_))
                    {
                        int ixpos = ((int)m_ptSelBoxPos_.x) & 0x7;

                        int ret = SelBox_MoveDaiToBoard(0, ixpos, 1);
                        if (ret == 0)
                            m_ptSelBoxPos_.x = SelBox_GetNextDaiPosEx(0, ixpos, 1);
                        else
                        {
                            m_ptDaiPos[0] = m_ptSelBoxPos_;
                            m_ptSelBoxPos_ = m_ptBackBoardPos_;
                            m_ptSelBoxPos_.x = ret;
                        }
                    }
                    else if (SelBox_IsDaiPos(1, m_ptSelBoxPos_))
                    {
                        int ixpos = ((int)m_ptSelBoxPos_.x) & 0x7;

                        int ret = SelBox_MoveDaiToBoard(1, ixpos, 1);
                        if (ret == 0)
                            m_ptSelBoxPos_.x = SelBox_GetNextDaiPosEx(1, ixpos, 1);
                        else
                        {
                            m_ptDaiPos[1] = m_ptSelBoxPos_;
                            m_ptSelBoxPos_ = m_ptBackBoardPos_;
                            m_ptSelBoxPos_.x = ret;
                        }
                    }
                    else
                    {
                        m_ptSelBoxPos_.x++;

                        if (m_ptSelBoxPos_.x > 9)
                        {
                            m_ptBackBoardPos_ = m_ptSelBoxPos_;
                            m_ptBackBoardPos_.x = (9);
                            int ixpos = SelBox_GetDaiKomaEx(0, 1, (int)m_ptBackBoardPos_.y);
                            if (ixpos != 0 && m_bPick == 0 && nTurn == SS_DOWN)
                            {
                                m_ptSelBoxPos_.x = DOWNDAI_POS(ixpos);
                                m_ptSelBoxPos_.y = 0;
                            }
                            else
                            {
                                m_ptSelBoxPos_.x = 1;
                            }
                        }
                    }

                    m_ptSelBoxPos = GetXYFromPos((int)m_ptSelBoxPos_.x, (int)m_ptSelBoxPos_.y);
                    DrawCellBox(m_ptSelBoxPos);
                }

                // Up and Down step rows 1 to 9 with wraparound, so row 1 goes up to 9 and row 9
                // goes down to 1. On a stand, where y is 0, they instead move between slots with
                // direction codes 2 and 3, and only while nothing is held.
                if (nKey == KeyCode.UpArrow)
                {
                    SoundManager.m_pYomiSound.PlaySE(WSD_SE_SYOGI_GAMECURSOR);

                    if (m_ptSelBoxPos_.y == 0)
                    {
                        if (m_bPick == 0)
                        {
                            int ixpos = ((int)m_ptSelBoxPos_.x) & 0x7;

                            if (SelBox_IsDaiPos(1, m_ptSelBoxPos_))
                                m_ptSelBoxPos_.x = SelBox_GetNextDaiPosEx(1, ixpos, 2);
                            else if (SelBox_IsDaiPos(0, m_ptSelBoxPos_))
                                m_ptSelBoxPos_.x = SelBox_GetNextDaiPosEx(0, ixpos, 2);
                        }
                    }
                    else
                    {
                        m_ptSelBoxPos_.y--;

                        if (m_ptSelBoxPos_.y < 1)
                            m_ptSelBoxPos_.y = (9);
                    }

                    m_ptSelBoxPos = GetXYFromPos((int)m_ptSelBoxPos_.x, (int)m_ptSelBoxPos_.y);
                    DrawCellBox(m_ptSelBoxPos);
                }

                if (nKey == KeyCode.DownArrow)
                {
                    SoundManager.m_pYomiSound.PlaySE(WSD_SE_SYOGI_GAMECURSOR);

                    if (m_ptSelBoxPos_.y == 0)
                    {
                        if (m_bPick == 0)
                        {
                            int ixpos = ((int)m_ptSelBoxPos_.x) & 0x7;

                            if (SelBox_IsDaiPos(1, m_ptSelBoxPos_))
                                m_ptSelBoxPos_.x = SelBox_GetNextDaiPosEx(1, ixpos, 3);
                            else if (SelBox_IsDaiPos(0, m_ptSelBoxPos_))
                                m_ptSelBoxPos_.x = SelBox_GetNextDaiPosEx(0, ixpos, 3);
                        }
                    }
                    else
                    {
                        m_ptSelBoxPos_.y++;

                        if (m_ptSelBoxPos_.y > 9)
                            m_ptSelBoxPos_.y = (1);
                    }

                    m_ptSelBoxPos = GetXYFromPos((int)m_ptSelBoxPos_.x, (int)m_ptSelBoxPos_.y);
                    DrawCellBox(m_ptSelBoxPos);
                }

                // After any key, the hover handler runs with the new cell so a held piece's icon,
                // highlights and m_ptSelBoxPos follow the cursor.
                if (m_ptSelBoxPos_.y >= 0)
                {
                    KomaBoard ptPanePos = GetXYFromSelPos(m_ptSelBoxPos_, DRAW_OBJ.DRAW_PANE);
                    MouseMove(ptPanePos);
                }

                // Confirm keys act like a tap. With nothing held they pick through MouseDown, and
                // otherwise they release at the cursor through MouseUp.
                if (nKey == KeyCode.A || nKey == KeyCode.Return || nKey == KeyCode.Space || nKey == KeyCode.KeypadEnter)
                {
                    KomaBoard ptPanePos = GetXYFromSelPos(m_ptSelBoxPos_, DRAW_OBJ.DRAW_PANE);
                    if (m_bPick == 0)
                        MouseDown(ptPanePos.gameObject);
                    else
                        MouseUp(ptPanePos.gameObject);
                }

                // B cancels a pick, except in the mode Global.IsTumeMode reports. It runs as a
                // coroutine on the GameRes object because this class is static.
                if (nKey == KeyCode.B)
                {
                    if (Global.IsTumeMode())
                        return;
                    GameRes.g_GameRes.StartCoroutine(CancelKoma(0.33f));
                }
            }
        }

        /// <summary>
        /// Coroutine that drops the held piece and, after the delay, refreshes whichever button
        /// panel is active. When the TR_Root panel is active with m_bCorrectFlag set, it only waits
        /// one frame and changes nothing.
        /// </summary>
        public static IEnumerator CancelKoma(float delay)
        {
            if (TR_Root.Instance.gameObject.activeSelf)
            {
                if (TR_Root.Instance.m_bCorrectFlag)
                {
                    yield return null;
                }
                else
                {
                    // The board is fully redrawn before the wait, so buttons are re-enabled only
                    // after the screen already shows the cancelled state.
                    ReleaseKoma(true);
                    yield return new WaitForSeconds(delay);
                    TR_Root.Instance.UpdateButtonStates(-1);
                }
            }
            else
            {
                ReleaseKoma(true);
                yield return new WaitForSeconds(delay);
                ControlButton_Root.Instance.ActivateButtons();
            }
        }

        /// <summary>
        /// Returns 1 when MM_IsMyTurn or MM_IsOtherMoving reports nonzero, and 0 otherwise.
        /// MouseDown uses it to block picks in SS_MOVE.
        /// </summary>
        public static int IsHumanControlable()
        {
            if (MM_IsMyTurn() != 0 || MM_IsOtherMoving() != 0)
                return 1;
            else
                return 0;
        }

        public static Vector2 GetXYFromUpDai(int nKind, DRAW_OBJ drawobj)
        {
            // Kinds outside 1 to 7 return the origin.
            if (nKind < 1 || nKind > 7)
                return new Vector2(0, 0);

            string subject;
            if (nKind == 7)
                subject = "koma_L_7";
            else if (nKind == 6)
                subject = "koma_L_6";
            else if (nKind == 5)
                subject = "koma_L_5";
            else if (nKind == 4)
                subject = "koma_L_4";
            else if (nKind == 3)
                subject = "koma_L_3";
            else if (nKind == 2)
                subject = "koma_L_2";
            else if (nKind == 1)
                subject = "koma_L_1";

            return new Vector2(0, 0);
        }

        /// <summary>
        /// Looks up the scene object for a lower-stand slot by kind. Kinds outside 1 to 7 give
        /// null, so callers must check before use.
        /// </summary>
        public static GameObject GetXYFromDownDai(int nKind)
        {
            if (nKind < 1 || nKind > 7) return null;

            return GameRes.g_GameRes.downDai_pos[nKind];
        }

        /// <summary>
        /// Uses the Vector2 overload of GetXYFromDownDai for the same kind and moves the result 561
        /// units down along y. Kinds outside 1 to 7 therefore give (0, -561).
        /// </summary>
        public static Vector2 GetXYFromKomaBako(int nKind, DRAW_OBJ drawobj)
        {
            Vector2 ptCenter = GetXYFromDownDai(nKind, drawobj);
            ptCenter.y -= 561;
            return ptCenter;
        }

        /// <summary>
        /// Unpacks a position byte with the column in the low nibble and the row in the next
        /// nibble. For example, 0x95 gives (5, 9).
        /// </summary>
        public static Vector2 GetPosFromPos(int nPos)
        {
            int nXpos = nPos & 0xf;
            int nYpos = ((nPos >> 4) & 0xf);

            return new Vector2(nXpos, nYpos);
        }

        /// <summary>
        /// Identity overload, so callers holding a KomaBoard and callers holding coordinates can
        /// use the same name.
        /// </summary>
        public static KomaBoard GetXYFromSelPos(KomaBoard nPos)
        {
            return nPos;
        }

        public static KomaBoard GetXYFromSelPos(Vector2 pos, DRAW_OBJ drawobj)
        {
            // drawobj is ignored, and the float coordinates are truncated to ints before lookup.
            return GetXYFromPos((int)pos.x, (int)pos.y);

        }

        public static Vector2 GetXYFromDownDai(int nKind, DRAW_OBJ drawobj)
        {
            if (nKind < 1 || nKind > 7)
                return new Vector2(0, 0);

            string subject;
            if (nKind == 7)
                subject = "koma_R_7";
            else if (nKind == 6)
                subject = "koma_R_6";
            else if (nKind == 5)
                subject = "koma_R_5";
            else if (nKind == 4)
                subject = "koma_R_4";
            else if (nKind == 3)
                subject = "koma_R_3";
            else if (nKind == 2)
                subject = "koma_R_2";
            else if (nKind == 1)
                subject = "koma_R_1";

            return new Vector2(0, 0);
        }

        /// <summary>
        /// Finds the KomaBoard for cursor coordinates. With row 0, x of 8 or more is upper-stand
        /// slot x - 8 and smaller x is a lower-stand slot. Any other row is a board cell named by
        /// row then column. Find returns null for a missing name, so coordinates without a matching
        /// object throw at .gameObject.
        /// </summary>
        public static KomaBoard GetXYFromPos(int x, int y)
        {
            if (y == 0)
            {
                if (x >= 8)
                {
                    var shogiobj = GameRes.g_GameRes.board_Root.transform.Find("UpdaiRoot/b_1" + (x - 8)).gameObject;
                    return shogiobj.GetComponent<KomaBoard>();
                }
                else
                {
                    // Here y is 0, so the name is "b_0" followed by x. For example, x 3 gives
                    // "DowndaiRoot/b_03".
                    var shogiobj = GameRes.g_GameRes.board_Root.transform.Find("DowndaiRoot/b_" + y + x).gameObject;
                    return shogiobj.GetComponent<KomaBoard>();
                }
            }
            else
            {
                var shogiobj = GameRes.g_GameRes.GetChild<Transform>("Board_Root/board/b_" + y + x).gameObject;
                return shogiobj.GetComponent<KomaBoard>();
            }
        }

        public static KomaBoard GetXYFromPos(int nPos)
        {
            // Same nibble packing as GetPosFromPos. For example, 0x37 gives x 7 and y 3, which
            // looks up "b_37" on the board.
            int nXpos = nPos & 0xf;
            int nYpos = ((nPos >> 4) & 0xf);
            return GetXYFromPos(nXpos, nYpos);
        }

        /// <summary>
        /// Clears the pick and sends the move to the library as an array. The only move it skips is
        /// one whose source kind has low nibble 8 and whose destination low byte is 221; both must
        /// hold.
        /// </summary>
        public static void PlaceEditMove(MOVE move)
        {
            m_bPick = 0;

            if (((move.nSrcKind & 0xf) != 8) || (move.nDstPos & 0x000ff) != 221)
            {
                GameExtern.ShogiDXLib.DoSS_PlayEditMove(MoveToArray(move));
            }
        }

        /// <summary>
        /// Maps a piece code to the texture cell index. Codes above MASK_GOTE keep only their low
        /// nibble plus MASK_GOTE, which drops any other flag bits.
        /// </summary>
        private static int GetCellNoFromKomaKind(int nKoma)
        {
            int nCellNo = nKoma;

            if (nKoma > MASK_GOTE)
                nCellNo = (nKoma & 0x0f) + MASK_GOTE;

            // Kind 8 on the side drawn at the bottom (sente when not rotated, gote when rotated)
            // uses the separate cell 16, shifted by MASK_GOTE for gote. The two kind-8 pieces can
            // therefore get different images.
            if ((nKoma & 0xf) == 8)
            {
                if ((GameExtern.ShogiDXLib.DoSS_IsRotated() != 0 && nKoma > MASK_GOTE) ||
                     (GameExtern.ShogiDXLib.DoSS_IsRotated() == 0 && nKoma <= MASK_GOTE))
                {
                    nCellNo = 16;
                    if (nKoma > MASK_GOTE)
                        nCellNo += MASK_GOTE;
                }
            }

            return nCellNo;
        }

        /// <summary>
        /// 駒の画像を読み込む
        /// </summary>
        public static Texture GetKomaImg(int nWho, int nKind)
        {
            // The texture set comes from the current board option, so changing nKomaType changes
            // every piece drawn after that.
            int nType = m_boardOption.nKomaType;

            return GameRes.g_GameRes.imgpKoma[nType, nWho, nKind];
        }


        /// <summary>
        /// 駒の画像を読み込む
        /// </summary>
        public static Texture GetKomaImg(int nKoma)
        {
            int nCellNo = GetCellNoFromKomaKind(nKoma);

            // Splits the cell into a side index and a kind index. The mask form only works when
            // MASK_GOTE is a power of two.
            int nWho = nCellNo / MASK_GOTE;
            int nKind = nCellNo & (MASK_GOTE - 1);

            return GetKomaImg(nWho, nKind);
        }

        /// <summary>
        /// Sets where the move animation begins. Backward kifu playback starts at the destination,
        /// because the piece travels from there back to its source.
        /// </summary>
        private static void UpdateMoveStartPos(PLACE_TYPE placeType, Vector2 ptLogicSrc, Vector2 ptLogicDest, Vector2 ptLogicDai)
        {
            if (placeType != PLACE_TYPE.PLACE_KIFU_BACKWORD)
                m_ptKomaAnimStart = ptLogicSrc;
            else
                m_ptKomaAnimStart = ptLogicDest;
        }

        private static void UpdateEatStartPos(PLACE_TYPE placeType, Vector2 ptLogicSrc, Vector2 ptLogicDest, Vector2 ptLogicDai)
        {
            // For a capture, the captured piece animates from the stand point when playing
            // forward, or from the destination square when stepping backward. (-1, -1) marks that
            // no capture animation is needed.
            if (IsKomaAte(m_moveKomaAnim) != 0)
            {
                if (placeType != PLACE_TYPE.PLACE_KIFU_BACKWORD)
                    m_ptEatAnimStart = ptLogicDai;
                else
                    m_ptEatAnimStart = ptLogicDest;

            }
            else
            {
                m_ptEatAnimStart = new Vector2(-1, -1);
            }
        }

        protected static int IsKomaAte(MOVE pMove)
        {
            // Only the low three bits are tested, so any nonzero value there counts as a capture;
            // the upper bound of 7 always holds after the mask.
            if (((pMove.nDstKind & 0x7) > 0 && (pMove.nDstKind & 0x7) <= 7))
                return 1;
            else
                return 0;
        }

        /// <summary>
        /// Drops any held piece and redraws. Pick flags are reset and both cursor icons get the
        /// transparent texture only if something was held. The cancel object, last-move mark and
        /// board redraw happen every time.
        /// </summary>
        public static void ReleaseKoma(bool bUpdateBoard = false)
        {
            if (m_bPick != 0)
            {
                m_bPick = 0;
                m_bFirstClick = 0;
                blockTouch = false;
                GameRes.g_GameRes.cursor1.transform.GetChild(1).gameObject.GetComponent<UITexture>().mainTexture = GameRes.g_GameRes.imgTrans;
                GameRes.g_GameRes.cursor2.transform.GetChild(1).gameObject.GetComponent<UITexture>().mainTexture = GameRes.g_GameRes.imgTrans;
            }

            GameRes.g_GameRes.SetCancelKomaObj(false);

            DrawLastMove_Mark(m_boardOption.bShowLastMoveMark);

            // true repaints the whole board through UpdateBoard; false repaints only the main
            // board.
            if(bUpdateBoard)
                UpdateBoard(DRAW_TYPE.ALL_BOARD);
            else
                DrawMainBoard();
        }

        /// <summary>
        /// Builds a MOVE from the current pick and release state. Sources that are not board cells
        /// become 255. The destination stays at its default when m_ptDest is null, as it is after a
        /// drop onto a stand.
        /// </summary>
        public static MOVE GetHumanMove()
        {
            MOVE move = new MOVE();

            move.nSrcPos = m_ptSource.vIndex;
            // Board columns run from 1, so an index of 7 or less or one with low nibble 0 cannot
            // be a board square under the nibble packing.
            if (move.nSrcPos <= 7)
                move.nSrcPos = 255;
            else
            {
                if ((move.nSrcPos & 0xf) == 0)
                    move.nSrcPos = 255;
            }
            if (m_ptDest != null)
            {
                move.nDstPos = m_ptDest.vIndex;
            }

            move.nSrcKind = m_byKomaPick;
            move.nDstKind = 0;
            move.nNaru = 0;
            move.nTime = 0;




            // nPlayMode here is the shared field that the status call updates, not a local.
            int nStatus = GameExtern.ShogiDXLib.DoSS_GetStatus(ref nPlayMode);
            if (nStatus == SS_MATE)
            {
                // In SS_MATE the start and end area codes are ORed into the positions, except for
                // the same kind-8-to-221 case that PlaceEditMove skips.
                if ((move.nSrcKind & 0xf) != 8 || move.nDstPos != 221)
                {
                    move.nSrcPos |= m_wStartBoard;
                    move.nDstPos |= m_wEndBoard;
                }
            }

            return move;
        }



        /// <summary>
        /// Sets the texture of a cell under boardRoot named "b_" + x + y, with column before row,
        /// which differs from the row-then-column names in GetXYFromPos. A zero high nibble uses
        /// style slot 3 for side 0; any other code uses slot 4 for side 1. Both ignore the koma
        /// style option.
        /// </summary>
        private static void DrawKomaToBoard(int xPos, int yPos, int komaNum)
        {
            GameObject pKomaObj = boardRoot.transform.Find("b_" + xPos + "" + yPos).gameObject;

            if ((komaNum >> 4) == 0)
            {
                pKomaObj.GetComponent<UITexture>().mainTexture = GameRes.g_GameRes.imgpKoma[3, 0, komaNum & 0x0F];
            }
            else
            {
                pKomaObj.GetComponent<UITexture>().mainTexture = GameRes.g_GameRes.imgpKoma[4, 1, komaNum & 0x0F];
            }
        }

        /// <summary>
        /// Starts a pick on a board cell or a stand. If the previous press was never released, that
        /// release is run first so the pick state does not carry over.
        /// </summary>
        public static void MouseDown(GameObject clickedObj)
        {
            if (blockTouch) { return; }

            if (!isMouseUp)
            {
                MouseUp(clickedObj);

            }
            isMouseUp = false;

            if (TR_Root.Instance.gameObject.activeSelf)
            {
                // While the TR_Root panel is active, input is refused once the current position is
                // past m_nMaxKifu.
                if (GameExtern.ShogiDXLib.DoSS_GetCurrentPos(0) > TR_Root.Instance.m_nMaxKifu) return;
            }

            if (m_eEngineUserMsg == EngineUserMessage.WM_STARTTHINK || m_eEngineUserMsg == EngineUserMessage.WM_RECV_MOVE)
            {
                return;
            }

            if (m_eEngineUserMsg == EngineUserMessage.WM_START_SITUATION || m_eEngineUserMsg == EngineUserMessage.WM_RECV_SITUATION)
            {

                return;
            }

            // Objects without a KomaBoard are ignored, before any pick flag changes.
            KomaBoard clickedKoma = clickedObj.GetComponent<KomaBoard>();
            if (clickedKoma == null)
            {
                return;
            }

            // Cleared on every accepted press and set again by MouseMove while dragging a held
            // piece.
            m_bFromDaiToBoard = 0;
            int[] pnBoard, pnUpDai, pnDownDai;
            GameExtern.ShogiDXLib.DoSS_GetBoard(out pnBoard, out pnUpDai, out pnDownDai, 0);

            int nGameStat = GameExtern.ShogiDXLib.DoSS_GetStatus(ref nPlayMode);

            if (nGameStat == SS_IDLE)
                return;

            if (nGameStat == SS_INPUT)
                return;

            if (nGameStat == SS_MOVE)
            {
                if (IsHumanControlable() == 0)
                    return;
            }

            int nTurn = GameExtern.ShogiDXLib.DoSS_GetTurn();

            // Flipped when rotated so the side checks below compare against the side at the screen
            // edge.
            if (GameExtern.ShogiDXLib.DoSS_IsRotated() != 0)
                nTurn = nTurn == 0 ? 1 : 0;

            if (clickedKoma.KomaType == KomaBoard.KomaBoardType.Board)
            {

                // Each press toggles m_bFirstClick. A press made while it was set only clears it
                // and picks nothing, so a second tap on the board never starts a new pick here.
                if (m_bFirstClick != 0)
                    m_bFirstClick = 0;
                else
                    m_bFirstClick = 1;

                if (m_bFirstClick != 0)
                {
                    int nGote;
                    // Bit 7 of the board code marks a gote piece. Empty cells are refused. In the
                    // play and edit statuses listed, a gote piece can be picked only on SS_UP's
                    // turn and a sente piece only on SS_DOWN's turn.
                    if ((pnBoard[clickedKoma.vIndex] >> 7) != 0)
                        nGote = 1;
                    else
                        nGote = 0;

                    if (pnBoard[clickedKoma.vIndex] == 0 || ((nGameStat == SS_MOVE || nGameStat == SS_INPUT || nGameStat == SS_STU_JONGJOKEDIT) && ((nGote != 0 && nTurn != SS_UP) || (nGote == 0 && nTurn != SS_DOWN))))
                    {
                        m_bFirstClick = 0;
                        m_bPick = 0;
                        return;
                    }

                    // The board branch does not set m_ptMouseDown, so MouseUp's same-cell test
                    // compares against the last stand press.
                    m_ptSelBoxPos = clickedKoma;
                    m_bPick = 1;
                    m_byKomaPick = m_ptSelBoxPos.Koma;
                    m_ptCurSelPos = m_ptSelBoxPos;
                    m_bInBoardRect = 1;
                    m_ptSource = m_ptSelBoxPos;
                    m_wStartBoard = SS_EDIT_POS_BOARD;
                    DrawKomaIcon(m_byKomaPick);
                    PickKomaOnBoard(1);
                }
            }
            else if (clickedKoma.KomaType == KomaBoard.KomaBoardType.Up)
            {

                if (m_bFirstClick != 0)
                    m_bFirstClick = 0;
                else
                    m_bFirstClick = 1;


                // Stand arrays are indexed by the slot's Index and hold a count; 0 means the slot
                // is empty and cannot be picked.
                int nKoma = pnUpDai[clickedKoma.Index];

                m_ptMouseDown = clickedKoma;
                m_ptMousePos = clickedKoma;

                if (m_bFirstClick != 0)
                {
                    m_ptSource = m_ptMouseDown;
                    if (((nGameStat == SS_MOVE || nGameStat == SS_INPUT || nGameStat == SS_STU_JONGJOKEDIT) && nTurn != SS_UP) || nKoma == 0)
                    {
                        m_bFirstClick = 0;
                        m_bPick = 0;
                        return;
                    }

                    m_bPick = 1;
                    // Upper-stand pieces are stored with MASK_GOTE added so the picked code
                    // carries the gote side.
                    m_byKomaPick = (byte)(MASK_GOTE + clickedKoma.Koma);
                    m_wStartBoard = SS_EDIT_POS_UPDAI;
                    m_ptCurSelPos = clickedKoma;
                    m_bInBoardRect = 0;
                    m_ptSelBoxPos = m_ptCurSelPos;
                    DrawKomaIcon(m_byKomaPick);
                    PickKomaOnBoard(2);
                }
            }
            else if (clickedKoma.KomaType == KomaBoard.KomaBoardType.Down)
            {
                if (m_bFirstClick != 0)
                    m_bFirstClick = 0;
                else
                    m_bFirstClick = 1;

                m_ptMouseDown = clickedKoma;
                m_ptMousePos = clickedKoma;

                int nKoma = pnDownDai[clickedKoma.Index];

                if (m_bFirstClick != 0)
                {
                    m_ptSource = m_ptMouseDown;
                    // && binds tighter than ||, so an empty slot is refused in every status, as in
                    // the upper-stand branch.
                    if ((nGameStat == SS_MOVE || nGameStat == SS_INPUT || nGameStat == SS_STU_JONGJOKEDIT) && nTurn != SS_DOWN || nKoma == 0)
                    {
                        m_bFirstClick = 0;
                        m_bPick = 0;
                        return;
                    }

                    m_bPick = 1;
                    m_byKomaPick = clickedKoma.Koma;
                    m_wStartBoard = SS_EDIT_POS_DOWNDAI;
                    m_ptCurSelPos = clickedKoma;
                    m_bInBoardRect = 0;
                    m_ptSelBoxPos = m_ptCurSelPos;
                    DrawKomaIcon(m_byKomaPick);
                    PickKomaOnBoard(3);
                }
            }
        }
        /// <summary>
        /// Hover handler. While a piece is held it tracks the board cell under the pointer,
        /// repaints the highlight layer and icon, and shows legal targets when bShowMovablePos is
        /// set. With nothing held it clears the icons and redraws the main board.
        /// </summary>
        public static void MouseMove(KomaBoard point)
        {
            if (m_bPick != 0)
            {
                if (point.KomaType == KomaBoard.KomaBoardType.Board)
                {
                    m_ptCurSelPos = point;
                    // Hovering over a stand keeps the last board cell in m_ptCurSelPos and only
                    // clears the in-board flag.
                    m_bInBoardRect = 1;
                }
                else
                    m_bInBoardRect = 0;
                DrawRoomBoard();
                DrawKomaIcon(m_byKomaPick);
               
               if (m_boardOption.bShowMovablePos != 0)
                    DrawMovablePos();
                m_ptSelBoxPos = m_ptCurSelPos;
                m_bFromDaiToBoard = 1;
            }
            else
            {
                GameRes.g_GameRes.cursor1.transform.GetChild(1).gameObject.GetComponent<UITexture>().mainTexture = GameRes.g_GameRes.imgTrans;
                GameRes.g_GameRes.cursor2.transform.GetChild(1).gameObject.GetComponent<UITexture>().mainTexture = GameRes.g_GameRes.imgTrans;

                DrawMainBoard();

            }

        }

        /// <summary>
        /// 駒台駒を表示
        /// </summary>
        /// <param name="nKoma"></param>
        public static void DrawKomaIcon(byte nKoma)
        {
            // Sets both cursor icons to the texture of the held code. Codes below 1 clear them.
            // Codes above 15 use the gote side, and the rest use the low nibble. For example, 0x85
            // gives side 1 and kind 5.
            int withoutFlag = nKoma;
            if (withoutFlag < 1)
            {
                GameRes.g_GameRes.cursor1.transform.GetChild(1).gameObject.GetComponent<UITexture>().mainTexture = GameRes.g_GameRes.imgTrans;
                GameRes.g_GameRes.cursor2.transform.GetChild(1).gameObject.GetComponent<UITexture>().mainTexture = GameRes.g_GameRes.imgTrans;
            }
            else
            {
                int nActor = ((withoutFlag > 15) ? 1 : 0);
                // 8 unrotated and 136 rotated are kind 8 on the bottom side, the same case
                // GetCellNoFromKomaKind maps to cell 16.
                if (withoutFlag == 8 && GameExtern.ShogiDXLib.DoSS_IsRotated() == 0)
                    withoutFlag = 16;
                else if (withoutFlag == 136 && GameExtern.ShogiDXLib.DoSS_IsRotated() != 0)
                    withoutFlag = 16;
                else
                    withoutFlag &= 0x0F;

                GameRes.g_GameRes.cursor1.transform.GetChild(1).gameObject.GetComponent<UITexture>().mainTexture = GameRes.g_GameRes.imgpKoma[m_boardOption.nKomaType, nActor, withoutFlag];
                GameRes.g_GameRes.cursor2.transform.GetChild(1).gameObject.GetComponent<UITexture>().mainTexture = GameRes.g_GameRes.imgpKoma[m_boardOption.nKomaType, nActor, withoutFlag];
            }
        }

        /// <summary>
        /// Finishes a pick. A board release hands the move to ProcHumanMove, a stand release drops
        /// the piece back to a stand with no destination square, and any other object cancels the
        /// pick. The release flag and first-click reset happen before the block check, so a blocked
        /// release still lets the next press start cleanly.
        /// </summary>
        public static void MouseUp(GameObject releasedObj)
        {
            isMouseUp = true;
            m_bFirstClick = 0;

            if (blockTouch) { return; }

            if (TR_Root.Instance.gameObject.activeSelf)
            {
                if (GameExtern.ShogiDXLib.DoSS_GetCurrentPos(0) > TR_Root.Instance.m_nMaxKifu) return;
            }

            if (m_eEngineUserMsg == EngineUserMessage.WM_STARTTHINK || m_eEngineUserMsg == EngineUserMessage.WM_RECV_MOVE)
            {
                return;
            }

            KomaBoard releasedKoma = releasedObj.GetComponent<KomaBoard>();
            if (releasedKoma == null)
            {
                return;
            }

            m_ptMouseUp = releasedKoma;

            if (releasedKoma.KomaType == KomaBoard.KomaBoardType.Board)
            {
                // A release on the cell where the press landed commits a move even when m_bPick is
                // clear; ProcHumanMove then works from the shared source and pick state.
                if (m_ptMouseDown == releasedKoma)
                {
                    int nMainStatus = GameExtern.ShogiDXLib.DoSS_GetStatus(ref nPlayMode);
                    int nKifuSize = GameExtern.ShogiDXLib.DoSS_GetKifuSize(0);
                   int nPos = GameExtern.ShogiDXLib.DoSS_GetCurrentPos(0);
                    m_ptDest = releasedKoma;
                    m_wEndBoard = SS_EDIT_POS_BOARD;

                    if (nMainStatus == SS_INPUT)
                    {
                        m_bPick = 0;

                        MOVE move = new MOVE();
                        move.nSrcPos = m_ptSource.vIndex;
                        move.nDstPos = m_ptDest.vIndex;
                        move.nSrcKind = m_byKomaPick;
                        move.nDstKind = 0;
                        move.nNaru = 0;
                        move.nTime = 0;
                    }
                    else
                    {
                        // Moves run only outside SS_INPUT, and m_ptDest and m_wEndBoard must be
                        // set before this call because ProcHumanMove reads them.
                        ProcHumanMove();
                        DrawMainBoard();
                        m_bPick = 0;
                    }
                    m_bPick = 0;
                }
                else if (m_bPick != 0)
                {
                    // A release on any other cell while holding a piece makes that cell the cursor
                    // position and the destination.
                    m_ptSelBoxPos = releasedKoma;

                    int nMainStatus = GameExtern.ShogiDXLib.DoSS_GetStatus(ref nPlayMode);

                    m_bFirstClick = 0;
                    m_ptDest = releasedKoma;
                    m_wEndBoard = SS_EDIT_POS_BOARD;

                    if (nMainStatus == SS_INPUT)
                    {
                        m_bPick = 0;

                        MOVE move = new MOVE();
                        move.nSrcPos = m_ptSource.vIndex;
                        move.nDstPos = m_ptDest.vIndex;
                        move.nSrcKind = m_byKomaPick;
                        move.nDstKind = 0;
                        move.nNaru = 0;
                        move.nTime = 0;
                    }
                    else
                    {
                        ProcHumanMove();
                        DrawMainBoard();
                        m_bPick = 0;
                    }
                }
            }
            else if (releasedKoma.KomaType == KomaBoard.KomaBoardType.Up)
            {
                // Dropping onto the upper stand sets m_ptDest to null, which GetHumanMove turns
                // into a move with no destination square.
                if (m_bPick != 0)
                {
                    if (m_bFirstClick == 0 || (m_bFirstClick != 0 && m_wStartBoard != SS_EDIT_POS_UPDAI))
                    {
                        m_bFirstClick = 0;
                        m_ptDest = null;
                        m_wEndBoard = SS_EDIT_POS_UPDAI;
                        ProcHumanMove();
                        DrawMainBoard();
                        m_bPick = 0;
                    }
                }
            }
            else if (releasedKoma.KomaType == KomaBoard.KomaBoardType.Down)
            {
                if (m_bPick != 0)
                {
                    if (m_bFirstClick == 0 || (m_bFirstClick != 0 && m_wStartBoard != SS_EDIT_POS_DOWNDAI))
                    {
                        m_bFirstClick = 0;
                        m_ptDest = null;
                        m_wEndBoard = SS_EDIT_POS_DOWNDAI;
                        ProcHumanMove();
                        DrawMainBoard();
                        m_bPick = 0;
                    }
                }
            }
            else
            {
                if (m_bPick != 0)
                {
                    // Releasing over a non-board, non-stand KomaBoard cancels the pick and points
                    // the destination back at the source.
                    m_bPick = 0;
                    m_bFirstClick = 0;
                    m_ptDest = m_ptSource;
                }
            }
            // The held icon stays visible only when a positive pick code remains and
            // m_bNaruDlgEnabled is set, for example while a promotion choice is pending; otherwise
            // both cursor icons are cleared.
            if (m_byKomaPick > 0 && m_bNaruDlgEnabled)
            {
                DrawKomaIcon(m_byKomaPick);
            }
            else
            {
                GameRes.g_GameRes.cursor1.transform.GetChild(1).gameObject.GetComponent<UITexture>().mainTexture = GameRes.g_GameRes.imgTrans;
                GameRes.g_GameRes.cursor2.transform.GetChild(1).gameObject.GetComponent<UITexture>().mainTexture = GameRes.g_GameRes.imgTrans;
            }
        }

        /// <summary>
        /// Coroutine that waits the given seconds and then calls the parameterless PlayKomaSound,
        /// so the sound can be timed against an animation.
        /// </summary>
        public static IEnumerator PlayKomaSound(float delay)
        {

            yield return new WaitForSeconds(delay);
            PlayKomaSound();
        }
    }
}
