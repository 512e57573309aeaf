/*
 * Animates piece moves on the board by flying one shared sprite, the Move_Koma texture, between
 * KomaBoard squares and hand slots, and then applies or hands on the move. Each coroutine looks up
 * the source and destination KomaBoard objects and hides their textures while the sprite tweens
 * for 0.2 seconds. A capture adds a second leg from the destination to the hand slot for the
 * captured kind. After the visuals, the CPU path passes the move to ProcComputerMove1, the human
 * path redraws the board and releases blockTouch, and the replay path calls PlaceMove, which sends
 * the move to ShogiDXLib.
 */
using UnityEngine;
using System.Collections;
using Game;
using GameExtern;
using System.Collections.Generic;
using System;
using System.Resources;
using System.Security.Cryptography;

namespace Game
{
    public partial class GameEngine
    {
        			/// <summary>
        			/// Applies a move through the engine according to the place type. PLACE_MOVE
        			/// plays pMove and appends it to the kifu list. The two replay cases do not
        			/// play pMove itself; they step the engine by the difference between
        			/// m_nCurrentPos and the engine's current position, so m_nCurrentPos must
        			/// already hold the target position. Any other type only plays the move.
        			/// </summary>
        			public static void PlaceMove(PLACE_TYPE placeMethod, MOVE pMove, bool komaAni = false)
			{
				switch (placeMethod)
				{
				case PLACE_TYPE.PLACE_MOVE:
					// The sound starts only when the source position is above zero. It runs as a
					// coroutine on GameRes so it can first wait 0.2 seconds, the same time the
					// animation coroutines wait for one flight.
					if (pMove.nSrcPos > 0)
					{
						GameRes.g_GameRes.StartCoroutine(GameEngine.PlayKomaSound(0.2f));
					}
					ShogiDXLib.DoSS_PlayMove(pMove, 1, 1);
					GameEngine.AddKifuList(true);
					break;
				case PLACE_TYPE.PLACE_KIFU_FORWORD:
					GameEngine.PlayKomaSound();
					// Example: with m_nCurrentPos at 12 and the engine at 11, MoveReplay_Rel
					// receives 1. In the backward case, with the engine at 13, it receives -1.
					GameEngine.MoveReplay_Rel(m_nCurrentPos - ShogiDXLib.DoSS_GetCurrentPos(0));
					break;
				case PLACE_TYPE.PLACE_KIFU_BACKWORD:
					// Unlike the forward case, the backward sound plays only for a positive source
					// position.
					if (pMove.nSrcPos > 0)
					{
						GameEngine.PlayKomaSound();
					}
					GameEngine.MoveReplay_Rel(m_nCurrentPos - ShogiDXLib.DoSS_GetCurrentPos(0));
					break;
				default:
					ShogiDXLib.DoSS_PlayMove(pMove, 1, 1);
					break;
				}
			}

        /// <summary>
        /// Activates the sprite at Board_Root/board/Move_Koma and returns its UITexture. Every
        /// animation coroutine in this class calls this, so they all retarget the same UITexture
        /// and TweenPosition.
        /// </summary>
        public static UITexture GetTmpKoma()
        {
            EVNEVAN.TransformUtils.GetChild<Transform>(GameRes.g_GameRes, "Board_Root/board/Move_Koma").gameObject.SetActive(true);            
            return EVNEVAN.TransformUtils.GetChild<Transform>(GameRes.g_GameRes, "Board_Root/board/Move_Koma").gameObject.GetComponent<UITexture>();
        }
        /// <summary>
        /// Animates a computer move and then passes all its arguments unchanged to move processing.
        /// It sets blockTouch at the start and does not clear it itself. The flight plays only when
        /// nKomaAni is 0 and both squares resolve to KomaBoard objects; otherwise control goes
        /// straight to move processing.
        /// </summary>
        public static IEnumerator MoveKomaAniForCpu(MOVE pMove, int nRetCode, int nThinkRet, MOVE[] pMoveNext, int nNextMoveCount, int nMoveAtrr, MM_TURN_1P2P curTurn, bool isKomaAni = true)
        {
            blockTouch = true;
            UITexture tmp = GetTmpKoma();
            KomaBoard dstObj = KomaBoard.getObject(pMove.nDstPos, -1);            
            KomaBoard scrObj = KomaBoard.getObject(pMove.nSrcPos, -1);            
            if (scrObj != null && dstObj != null)
            {
                // Outside GAME_MODE_TUME, the destination's second child is activated before the
                // flight starts.
                if ((Global.g_userInfo.GetGameMode() != Global.GAME_MODE.GAME_MODE_TUME))
                {
                    // set active explosion
                    dstObj.transform.GetChild(1).gameObject.SetActive(true);
                }
                if (Global.g_optionSetInfo.nKomaAni == 0)
                {
                    TweenPosition tp = tmp.GetComponent<TweenPosition>();
                    tmp.GetComponent<UITexture>().enabled = true;
                    // The from and to positions are converted into the local space of the sprite's
                    // parent, the space in which the tween moves the sprite.
                    tp.from = tp.transform.parent.InverseTransformPoint(scrObj.transform.position);
                    tp.to = tp.transform.parent.InverseTransformPoint(dstObj.transform.position);
                    tmp.mainTexture = scrObj.GetComponent<UITexture>().mainTexture;                    
                    // Resetting tweenFactor to 0 makes PlayForward start at the source, not where
                    // the previous flight stopped.
                    tp.tweenFactor = 0f;
                    tp.PlayForward();
                    // The source texture is hidden during the flight, so the piece appears only
                    // once, on the sprite.
                    scrObj.GetComponent<UITexture>().enabled = false;
                    yield return new WaitForSeconds(0.2f);
                    dstObj.GetComponent<UITexture>().enabled = true;                    
                    tmp.GetComponent<UITexture>().enabled = false;
                    // A capture adds a second leg that carries the texture shown on the
                    // destination to the hand slot for the captured kind.
                    if (IsKomaAte(pMove) != 0)
                    {
                        int nDaiKind = 0;
                        // Maps the kind to the other side's hand kind. A kind above MASK_GOTE,
                        // such as MASK_GOTE + 10, gives 10 % 8 = 2. A kind at or below it, such as
                        // 10, gives 2 + MASK_GOTE. The % 8 folds kinds that are 8 apart onto one
                        // slot.
                        if (pMove.nDstKind > MASK_GOTE)
                        {
                            nDaiKind = ((pMove.nDstKind - MASK_GOTE) % 8);
                        }
                        else
                        {
                            nDaiKind = ((pMove.nDstKind) % 8) + MASK_GOTE;
                        }
                        KomaBoard ptMovingDai = KomaBoard.getObject(POS_DAI, nDaiKind);

                        if (ptMovingDai != null)
                        {
                            tmp.GetComponent<UITexture>().enabled = true;
                            tp.from = tp.transform.parent.InverseTransformPoint(dstObj.transform.position);
                            tp.to = tp.transform.parent.InverseTransformPoint(ptMovingDai.transform.position);
                            tmp.mainTexture = dstObj.GetComponent<UITexture>().mainTexture;                            
                            tp.tweenFactor = 0f;
                            tp.ResetToBeginning();
                            tp.PlayForward();
                            dstObj.GetComponent<UITexture>().enabled = false;
                            // The slot index comes from the hand object's name after its first
                            // three characters, so a name like abc5 gives 5. Non-digits there make
                            // int.Parse throw a FormatException.
                            int numIdx = int.Parse(ptMovingDai.gameObject.name.Substring(3));
                            // A slot whose own texture and whose count entry in downDaiNum or
                            // upDaiNum are both named trans stays hidden while the sprite flies.
                            // It is shown again after the wait.
                            if (ptMovingDai.gameObject.transform.parent.gameObject.name.Equals("DowndaiRoot")
                                && ptMovingDai.GetComponent<UITexture>().mainTexture.name.Equals("trans")
                                && GameRes.g_GameRes.downDaiNum[numIdx].gameObject.GetComponent<UITexture>().mainTexture.name.Equals("trans"))
                            {
                                ptMovingDai.GetComponent<UITexture>().enabled = false;
                            }
                            if (ptMovingDai.gameObject.transform.parent.gameObject.name.Equals("UpdaiRoot")
                                && ptMovingDai.GetComponent<UITexture>().mainTexture.name.Equals("trans")
                                && GameRes.g_GameRes.upDaiNum[numIdx].gameObject.GetComponent<UITexture>().mainTexture.name.Equals("trans"))
                            {
                                ptMovingDai.GetComponent<UITexture>().enabled = false;
                            }
                            yield return new WaitForSeconds(0.2f);
                            dstObj.GetComponent<UITexture>().enabled = true;
                            ptMovingDai.GetComponent<UITexture>().enabled = true;
							tmp.GetComponent<UITexture>().enabled = false;
                        }
                    }

                    // The source texture comes back only after both legs, and only on this
                    // animated path.
                    scrObj.GetComponent<UITexture>().enabled = true;
                }
            }


            // Move processing runs whether or not the animation played. GAME_MODE_TUME routes it
            // to TR_Root instead of GameEngine.
            if (Global.g_userInfo.GetGameMode() != Global.GAME_MODE.GAME_MODE_TUME)
            {
                ProcComputerMove1(pMove, nRetCode, nThinkRet, pMoveNext, nNextMoveCount, nMoveAtrr, curTurn);
            }
            else {
                TR_Root.Instance.ProcComputerMove1(pMove, nRetCode, nThinkRet, pMoveNext, nNextMoveCount, nMoveAtrr, curTurn);
                
            }
        }

        /// <summary>
        /// Finishes a human move visually. It optionally activates the destination's second child,
        /// then plays only the capture leg from destination to hand slot, with no
        /// source-to-destination flight. The board is redrawn only when both squares resolve.
        /// blockTouch is cleared at the end in every case, including when a lookup fails.
        /// </summary>
        public static IEnumerator MoveKomaAniForHuman(MOVE pMove,bool isKomaExplosion=true)
        {
            UITexture tmp = GetTmpKoma();
            KomaBoard dstObj = KomaBoard.getObject(pMove.nDstPos, -1);
            if (dstObj != null)
            {
                // Here the activation depends only on isKomaExplosion, not on the game mode.
                if (isKomaExplosion)
                {
                    // set active explosion
                    dstObj.transform.GetChild(1).gameObject.SetActive(true);
                }
            }
            
            KomaBoard scrObj = KomaBoard.getObject(pMove.nSrcPos, -1);
            

            if (scrObj != null && dstObj != null)
            {
                if (Global.g_optionSetInfo.nKomaAni == 0)
                {
                    // Captures animate only when nKomaAni is 0, but the redraw below runs either
                    // way.
                    if (IsKomaAte(pMove) != 0)
                    {
                        int nDaiKind = 0;
                        // This uses the same other-side kind mapping as MoveKomaAniForCpu.
                        if (pMove.nDstKind > MASK_GOTE)
                        {
                            nDaiKind = ((pMove.nDstKind - MASK_GOTE) % 8);
                        }
                        else
                        {
                            nDaiKind = ((pMove.nDstKind) % 8) + MASK_GOTE;
                        }
                        KomaBoard ptMovingDai = KomaBoard.getObject(POS_DAI, nDaiKind);

                        if (ptMovingDai != null)
                        {
                            TweenPosition tp = tmp.GetComponent<TweenPosition>();
                            tmp.GetComponent<UITexture>().enabled = true;
                            tp.from = tp.transform.parent.InverseTransformPoint(dstObj.transform.position);
                            tp.to = tp.transform.parent.InverseTransformPoint(ptMovingDai.transform.position);
                            tmp.mainTexture = dstObj.GetComponent<UITexture>().mainTexture;
                            tp.tweenFactor = 0f;
                            tp.ResetToBeginning();
                            tp.PlayForward();
                            dstObj.GetComponent<UITexture>().enabled = false;
                            int numIdx = int.Parse(ptMovingDai.gameObject.name.Substring(3));
                            if (ptMovingDai.gameObject.transform.parent.gameObject.name.Equals("DowndaiRoot")
                                && ptMovingDai.GetComponent<UITexture>().mainTexture.name.Equals("trans")
                                && GameRes.g_GameRes.downDaiNum[numIdx].gameObject.GetComponent<UITexture>().mainTexture.name.Equals("trans"))
                            {
                                ptMovingDai.GetComponent<UITexture>().enabled = false;
                            }
                            if (ptMovingDai.gameObject.transform.parent.gameObject.name.Equals("UpdaiRoot")
                                && ptMovingDai.GetComponent<UITexture>().mainTexture.name.Equals("trans")
                                && GameRes.g_GameRes.upDaiNum[numIdx].gameObject.GetComponent<UITexture>().mainTexture.name.Equals("trans"))
                            {
                                ptMovingDai.GetComponent<UITexture>().enabled = false;
                            }
                            yield return new WaitForSeconds(0.2f);
                            dstObj.GetComponent<UITexture>().enabled = true;
                            ptMovingDai.GetComponent<UITexture>().enabled = true;
                            tmp.GetComponent<UITexture>().enabled = false;
                        }
                    }
                }
                // The whole board is redrawn only after the capture leg's wait has finished, so
                // the redraw never cuts into the flight.
                UpdateBoard(DRAW_TYPE.ALL_BOARD);

                
            }
            blockTouch = false;
        }
        /// <summary>
        /// Animates one replay step and then decides whether to apply it through PlaceMove. The
        /// visuals here ignore nKomaAni. Afterwards, bBlock and bKomaAnim choose between three
        /// outcomes: placing at once, stopping without placing, or placing and clearing
        /// m_bMovingKoma only for non-captures.
        /// </summary>
        public static IEnumerator MoveKomaAniForReplay(MOVE pMove, PLACE_TYPE placeMethod, int bBlock, int bKomaAnim)
        {        
            UITexture tmp = GetTmpKoma();
            KomaBoard dstObj = KomaBoard.getObject(pMove.nDstPos, -1);
            KomaBoard scrObj = KomaBoard.getObject(pMove.nSrcPos, -1);
			// When the source is not a board square and CR_Root is active, the hand slot for
			// nSrcKind becomes the flight's start. This lets a move from off the board still
			// animate.
			if (scrObj == null && CR_Root.Instance.gameObject.activeSelf)
			{
				scrObj = KomaBoard.getObject(POS_DAI, pMove.nSrcKind);
			}

			if (scrObj != null && dstObj != null)
			{
				TweenPosition tp = tmp.GetComponent<TweenPosition>();

				// Forward replay flies the piece first and plays the capture leg after it. Every
				// other place type runs the two legs in the reverse order.
				if (placeMethod == PLACE_TYPE.PLACE_KIFU_FORWORD)
				{

					tmp.GetComponent<UITexture>().enabled = true;
					tp.from = tp.transform.parent.InverseTransformPoint(scrObj.transform.position);
					tp.to = tp.transform.parent.InverseTransformPoint(dstObj.transform.position);
					tmp.mainTexture = scrObj.GetComponent<UITexture>().mainTexture;
					tp.tweenFactor = 0f;
					tp.PlayForward();
					scrObj.GetComponent<UITexture>().enabled = false;
					yield return new WaitForSeconds(0.2f);

					// On the forward path, the destination's second child is activated after the
					// flight lands, outside GAME_MODE_TUME.
					if (Global.g_userInfo.GetGameMode() != Global.GAME_MODE.GAME_MODE_TUME)
					{
						// set active explosion
						dstObj.transform.GetChild(1).gameObject.SetActive(true);
					}
					tmp.GetComponent<UITexture>().enabled = false;
					if (GameEngine.IsKomaAte(pMove) != 0)
					{
						int nDaiKind = 0;
						if (pMove.nDstKind > MASK_GOTE)
						{
							nDaiKind = (pMove.nDstKind - MASK_GOTE) % 8;
						}
						else
						{
							nDaiKind = pMove.nDstKind % 8 + MASK_GOTE;
						}
						KomaBoard ptMovingDai = KomaBoard.getObject(POS_DAI, nDaiKind);
						if (ptMovingDai != null)
						{
							tmp.GetComponent<UITexture>().enabled = true;
							tp.from = tp.transform.parent.InverseTransformPoint(dstObj.transform.position);
							tp.to = tp.transform.parent.InverseTransformPoint(ptMovingDai.transform.position);
							tmp.mainTexture = dstObj.GetComponent<UITexture>().mainTexture;
							tp.tweenFactor = 0f;
							tp.ResetToBeginning();
							tp.PlayForward();
							dstObj.GetComponent<UITexture>().enabled = false;
							int numIdx = int.Parse(ptMovingDai.gameObject.name.Substring(3));
							if (ptMovingDai.gameObject.transform.parent.gameObject.name.Equals("DowndaiRoot")
								&& ptMovingDai.GetComponent<UITexture>().mainTexture.name.Equals("trans")
								&& GameRes.g_GameRes.downDaiNum[numIdx].gameObject.GetComponent<UITexture>().mainTexture.name.Equals("trans"))
							{
								ptMovingDai.GetComponent<UITexture>().enabled = false;
							}
							if (ptMovingDai.gameObject.transform.parent.gameObject.name.Equals("UpdaiRoot")
								&& ptMovingDai.GetComponent<UITexture>().mainTexture.name.Equals("trans")
								&& GameRes.g_GameRes.upDaiNum[numIdx].gameObject.GetComponent<UITexture>().mainTexture.name.Equals("trans"))
							{
								ptMovingDai.GetComponent<UITexture>().enabled = false;
							}
							yield return new WaitForSeconds(0.2f);
							dstObj.GetComponent<UITexture>().enabled = true;
							ptMovingDai.GetComponent<UITexture>().enabled = true;
							tmp.GetComponent<UITexture>().enabled = false;
						}
					}
					scrObj.GetComponent<UITexture>().enabled = true;
				}
				else
				{
					if (GameEngine.IsKomaAte(pMove) != 0)
					{
						// This mapping differs from the forward one because kinds above 136 lose
						// an extra 8. In the first branch, 140 gives 132 - MASK_GOTE. In the
						// second branch, 12 gives 4 + MASK_GOTE and 5 gives 5 + MASK_GOTE.
						int nDstKind = 0;
						if (pMove.nDstKind > MASK_GOTE)
						{
							nDstKind = ((pMove.nDstKind > 136) ? (pMove.nDstKind - 8 - MASK_GOTE) : (pMove.nDstKind - MASK_GOTE));
						}
						else
						{
							nDstKind = ((pMove.nDstKind > 8) ? (pMove.nDstKind - 8 + MASK_GOTE) : (pMove.nDstKind + MASK_GOTE));
						}
						KomaBoard ptMovingDai = KomaBoard.getObject(POS_DAI, nDstKind);
						if (ptMovingDai != null)
						{
							tmp.GetComponent<UITexture>().enabled = true;
							tp.from = tp.transform.parent.InverseTransformPoint(dstObj.transform.position);
							tp.to = tp.transform.parent.InverseTransformPoint(ptMovingDai.transform.position);
							tmp.mainTexture = dstObj.GetComponent<UITexture>().mainTexture;
							tp.tweenFactor = 0f;
							tp.ResetToBeginning();
							tp.PlayForward();
							dstObj.GetComponent<UITexture>().enabled = false;
							int numIdx = int.Parse(ptMovingDai.gameObject.name.Substring(3));
							if (ptMovingDai.gameObject.transform.parent.gameObject.name.Equals("DowndaiRoot")
								&& ptMovingDai.GetComponent<UITexture>().mainTexture.name.Equals("trans")
								&& GameRes.g_GameRes.downDaiNum[numIdx].gameObject.GetComponent<UITexture>().mainTexture.name.Equals("trans"))
							{
								ptMovingDai.GetComponent<UITexture>().enabled = false;
							}
							if (ptMovingDai.gameObject.transform.parent.gameObject.name.Equals("UpdaiRoot")
								&& ptMovingDai.GetComponent<UITexture>().mainTexture.name.Equals("trans")
								&& GameRes.g_GameRes.upDaiNum[numIdx].gameObject.GetComponent<UITexture>().mainTexture.name.Equals("trans"))
							{
								ptMovingDai.GetComponent<UITexture>().enabled = false;
							}
							yield return new WaitForSeconds(0.2f);
							ptMovingDai.GetComponent<UITexture>().enabled = true;
							tmp.GetComponent<UITexture>().enabled = false;
						}
					}
					// The move leg hides both squares during the flight and shows both again
					// afterwards. The forward path instead re-shows the source only at the very
					// end.
					tmp.GetComponent<UITexture>().enabled = true;
					tp.from = tp.transform.parent.InverseTransformPoint(scrObj.transform.position);
					tp.to = tp.transform.parent.InverseTransformPoint(dstObj.transform.position);
					tmp.mainTexture = scrObj.GetComponent<UITexture>().mainTexture;
					tp.tweenFactor = 0f;
					tp.PlayForward();
					dstObj.GetComponent<UITexture>().enabled = false;
					scrObj.GetComponent<UITexture>().enabled = false;

					yield return new WaitForSeconds(0.2f);
					dstObj.GetComponent<UITexture>().enabled = true;
					scrObj.GetComponent<UITexture>().enabled = true;

					if (Global.g_userInfo.GetGameMode() != Global.GAME_MODE.GAME_MODE_TUME)
					{
						// set active explosion
						dstObj.transform.GetChild(1).gameObject.SetActive(true);
					}
					tmp.GetComponent<UITexture>().enabled = false;
				}
			}



			m_moveKomaAnim = pMove;
			PLACE_TYPE m_komaPlaceType = placeMethod;
			int bAnim;
			// bAnim is 1 only when both bKomaAnim and nKomaAnimFrames of m_boardOption are
			// nonzero. With the BOARD_OPTION.Reset defaults of 1 and 7, it is 1.
			if (m_boardOption.bKomaAnim == 0 || m_boardOption.nKomaAnimFrames == 0)
			{
				bAnim = 0;
			}
			else
			{
				bAnim = 1;
			}
			// A negative source position is placed at once and ends the coroutine, before bBlock
			// or bKomaAnim are checked.
			if (pMove.nSrcPos < 0)
			{
				GameEngine.PlaceMove(placeMethod, pMove, (bAnim != 0));
				yield break;
			}
			KomaBoard m_ptMovingSrc = KomaBoard.getObject(pMove.nSrcPos, -1);
			KomaBoard m_ptMovingDest = KomaBoard.getObject(pMove.nDstPos, -1);
			KomaBoard m_ptMovingDai = KomaBoard.getObject(pMove.nDstPos, -1);
			int nKomaFrames;
			if (bAnim != 0)
			{
				nKomaFrames = GameEngine.m_nKomaPlaceFrames;
			}
			else
			{
				nKomaFrames = 0;
			}
			KomaBoard[] ptArrayPlace = new KomaBoard[2];
			KomaBoard[] ptArrayEat = new KomaBoard[2];
			// For backward replay each pair is swapped, so index 0 holds where the piece starts on
			// this step and index 1 where it ends.
			if (placeMethod != PLACE_TYPE.PLACE_KIFU_BACKWORD)
			{
				ptArrayPlace[0] = m_ptMovingSrc;
				ptArrayPlace[1] = m_ptMovingDest;
			}
			else
			{
				ptArrayPlace[0] = m_ptMovingDest;
				ptArrayPlace[1] = m_ptMovingSrc;
			}
			if (placeMethod != PLACE_TYPE.PLACE_KIFU_BACKWORD)
			{
				ptArrayEat[0] = m_ptMovingDest;
				ptArrayEat[1] = m_ptMovingDai;
			}
			else
			{
				ptArrayEat[0] = m_ptMovingDai;
				ptArrayEat[1] = m_ptMovingDest;
			}
			// With bBlock set, the move is placed immediately and m_bMovingKoma is left false on
			// both sides of the call.
			if (bBlock != 0)
			{
				GameEngine.m_bMovingKoma = false;
				GameEngine.PlaceMove(placeMethod, pMove, (bAnim != 0));
				GameEngine.m_bMovingKoma = false;
			}
			else
			{
				// A nonzero bKomaAnim without bBlock ends the step without calling PlaceMove.
				if (bKomaAnim != 0)
				{
					yield break;
				}
				// A capture is placed without touching m_bMovingKoma. A plain move is placed and
				// also clears it.
				if (GameEngine.IsKomaAte(pMove) != 0)
				{
					if (bKomaAnim == 0)
					{
						GameEngine.PlaceMove(placeMethod, pMove, (bAnim != 0));
					}
				}
				else
				{
					GameEngine.PlaceMove(placeMethod, pMove, (bAnim != 0));
					GameEngine.m_bMovingKoma = false;
				}
			}
			yield break;
		}

        /// <summary>
        /// Animates a move with the capture leg first and then the flight from source to
        /// destination. It does not check nKomaAni. Afterwards it redraws the main board when
        /// CR_Root is active. Like the replay path, it can start from a hand slot when the source
        /// is off the board.
        /// </summary>
        public static IEnumerator MoveKomaAni(MOVE pMove, bool isKomaExplosion=true)
        {
            UITexture tmp = GetTmpKoma();
            KomaBoard dstObj = KomaBoard.getObject(pMove.nDstPos, -1);
            KomaBoard scrObj = KomaBoard.getObject(pMove.nSrcPos, -1);
            if (scrObj == null && CR_Root.Instance.gameObject.activeSelf)
            {
                scrObj = KomaBoard.getObject(POS_DAI, pMove.nSrcKind);
            }
			if (scrObj != null && dstObj != null)
            {
                TweenPosition tp = tmp.GetComponent<TweenPosition>();
                if (IsKomaAte(pMove) != 0)
                {
                    int nDstKind = 0;
                    // This uses the same kind mapping as the non-forward replay branch, including
                    // the extra 8 subtracted above 136.
                    if (pMove.nDstKind > MASK_GOTE)
                    {
                        nDstKind = ((pMove.nDstKind > 136) ? (pMove.nDstKind - 8 - MASK_GOTE) : (pMove.nDstKind - MASK_GOTE));
                    }
                    else
                    {
                        nDstKind = ((pMove.nDstKind > 8) ? (pMove.nDstKind - 8 + MASK_GOTE) : (pMove.nDstKind + MASK_GOTE));
                    }
                    KomaBoard ptMovingDai = KomaBoard.getObject(POS_DAI, nDstKind);

                    if (ptMovingDai != null)
                    {
                        tmp.GetComponent<UITexture>().enabled = true;
                        tp.from = tp.transform.parent.InverseTransformPoint(dstObj.transform.position);
                        tp.to = tp.transform.parent.InverseTransformPoint(ptMovingDai.transform.position);
                        tmp.mainTexture = dstObj.GetComponent<UITexture>().mainTexture;
                        tp.tweenFactor = 0f;
                        tp.ResetToBeginning();
                        tp.PlayForward();
                        dstObj.GetComponent<UITexture>().enabled = false;
                        int numIdx = int.Parse(ptMovingDai.gameObject.name.Substring(3));
                        if (ptMovingDai.gameObject.transform.parent.gameObject.name.Equals("DowndaiRoot")
                            && ptMovingDai.GetComponent<UITexture>().mainTexture.name.Equals("trans")
                            && GameRes.g_GameRes.downDaiNum[numIdx].gameObject.GetComponent<UITexture>().mainTexture.name.Equals("trans"))
                        {
                            ptMovingDai.GetComponent<UITexture>().enabled = false;
                        }
                        if (ptMovingDai.gameObject.transform.parent.gameObject.name.Equals("UpdaiRoot")
                            && ptMovingDai.GetComponent<UITexture>().mainTexture.name.Equals("trans")
                            && GameRes.g_GameRes.upDaiNum[numIdx].gameObject.GetComponent<UITexture>().mainTexture.name.Equals("trans"))
                        {
                            ptMovingDai.GetComponent<UITexture>().enabled = false;
                        }
                        yield return new WaitForSeconds(0.2f);
                        ptMovingDai.GetComponent<UITexture>().enabled = true;
                        tmp.GetComponent<UITexture>().enabled = false;
                    }
                }

                tmp.GetComponent<UITexture>().enabled = true;
                tp.from = tp.transform.parent.InverseTransformPoint(scrObj.transform.position);
                tp.to = tp.transform.parent.InverseTransformPoint(dstObj.transform.position);
                tmp.mainTexture = scrObj.GetComponent<UITexture>().mainTexture;
                tp.tweenFactor = 0f;
                tp.PlayForward();
                // Both squares are hidden during the 0.2-second flight and shown again before the
                // optional activation of the destination's second child.
                dstObj.GetComponent<UITexture>().enabled = false;
                scrObj.GetComponent<UITexture>().enabled = false;

                yield return new WaitForSeconds(0.2f);
                dstObj.GetComponent<UITexture>().enabled = true;
                scrObj.GetComponent<UITexture>().enabled = true;

                if (isKomaExplosion)
                {
                    if(Global.g_userInfo.GetGameMode() != Global.GAME_MODE.GAME_MODE_TUME)
                    {
                        // set active explosion
                        dstObj.transform.GetChild(1).gameObject.SetActive(true);
                    }
                }
                
                tmp.GetComponent<UITexture>().enabled = false;
            }


            // The redraw depends only on CR_Root being active, so it also runs when a lookup
            // failed and nothing was animated.
            if (CR_Root.Instance.gameObject.activeSelf)
            {
                DrawMainBoard();
            }
        }

    }
}
