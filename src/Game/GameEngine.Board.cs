/*
 * Draws the shogi board and its overlay marks on Unity objects, and moves the selection cursor
 * across the board and the two piece stands (komadai). Board squares use a one-byte code with the
 * row in the high nibble and the column in the low nibble, so 0x35 is row 3, column 5; the loops
 * scan 0x10 to 0x99 and skip columns outside 1 to 9. Redraws fetch the position from
 * GameExtern.ShogiDXLib and then paint textures in a fixed order. Several layers share the first
 * child of each square: move targets, influence marks and the last-move mark. Picking a piece
 * fills m_nRoadCnt and m_byRoadPos, which the movable-square drawing and clearing methods then
 * read back. Stand cursor slots are numbered 1 to 7 for the lower stand and 9 to 15 for the upper
 * stand.
 */
using UnityEngine;

namespace Game
{
    public partial class GameEngine
    {
        /// <summary>
        /// Returns the raw pick flag; the other methods treat 0 as "no piece held" and 1 as "a
        /// piece is held".
        /// </summary>
        public static int IsKomaPickked()
        {
            return m_bPick;
        }

        /// <summary>
        /// Sets the stand cursor positions, loads the board image, caches the "board" object in
        /// boardRoot, and then draws each non-empty entry of the initial board table.
        /// </summary>
        static private void Start()
        {
            //駒台の初期化
            m_ptDaiPos[1] = new Vector2(9, 0); //上側台の初期化
            m_ptDaiPos[0] = new Vector2(1, 0); //下側台の初期化

            //盤面領域の初期化
            GameRes.g_GameRes.LoadImg_Board(); //盤面画像オブジェクトをロード
            boardRoot = GameRes.g_GameRes.board_Root.transform.Find("board").gameObject; //rootオブジェクトのアタッチ

            //盤面の初期化
            int nPos;
            // The loop runs from 16 to 153, so v takes the values 1 to 9 and h takes 0 to 15; the
            // column check below drops h of 0 and 10 to 15.
            for (int i = 16; i <= 153; i++)
            //i=0x10~0x99 を通常状態のマスとして描画していく
            {
                int v = i >> 4; //上位4桁=Y座標
                int h = i & 0x0F; //下位4桁=X座標から
                // v * 16 + h rebuilds the same byte code as i, so the table is indexed by square
                // code, with zero meaning an empty square.
                nPos = g_nIniBoard[v * 16 + h];

                if (h <= 0 || h > 9) continue;
                if (nPos == 0) { continue; } //nPosが0の時は描画しない
                DrawKomaToBoard(v, h, g_nIniBoard[v * 16 + h]);
            }
        }

        /// <summary>
        /// m_boardOption holds the flags for last-move mark, influence and movable squares that
        /// DrawRoomBoard, DrawAllBoard and PickKomaOnBoard read.
        /// </summary>
        static void SetBoardOption(BOARD_OPTION opt)
        {
            m_boardOption = opt;
        }
        static BOARD_OPTION GetBoardOption()
        {
            return m_boardOption;
        }

        /// <summary>
        /// This is a lighter redraw than DrawMainBoard: it refreshes only the last-move mark and
        /// the stands, and it does not update the cached stand arrays.
        /// </summary>
        static public void DrawRoomBoard()
        {
            int[] nBoard, nUpDai, nDownDai;
            GameExtern.ShogiDXLib.DoSS_GetBoard(out nBoard, out nUpDai, out nDownDai, 0);

            DrawLastMove_Mark(m_boardOption.bShowLastMoveMark);
            DrawBoard_Dai(nBoard, nUpDai, nDownDai);
        }
        /// <summary>
        /// Puts the view back to its starting state: cursor, stand cursor slots, move-target marks,
        /// and every piece texture replaced by the transparent image.
        /// </summary>
        static public void ResetMainBoard()
        {
            // The arguments are in the same (h, v) order that ResetMoveablePos uses, so the cursor
            // starts at column 5, row 9.
            m_ptSelBoxPos = GetXYFromPos(5, 9);

            m_ptDaiPos[1] = new Vector2(9, 0); //上側台の初期化
            m_ptDaiPos[0] = new Vector2(1, 0); //下側台の初期化

            // This clears only the first-child layer of each square, so influence and last-move
            // marks on that layer are also wiped.
            ResetMoveablePos(); //動ける場所の画像を消す

            //駒のデータをすべて空で描画
            for (var i = 2; i < 16; i++)
            {
                // Children 2 to 15 of the first two board_Root children are blanked; children 0
                // and 1 of those groups are left as they are.
                GameRes.g_GameRes.board_Root.transform.GetChild(0).gameObject.transform.GetChild(i).gameObject.GetComponent<UITexture>().mainTexture = GameRes.g_GameRes.imgTrans;
                GameRes.g_GameRes.board_Root.transform.GetChild(1).gameObject.transform.GetChild(i).gameObject.GetComponent<UITexture>().mainTexture = GameRes.g_GameRes.imgTrans;
            }
            // Every child of the third board_Root child is blanked, whatever its count.
            for (var i = 0; i < GameRes.g_GameRes.board_Root.transform.GetChild(2).gameObject.transform.childCount; i++)
            {
                GameRes.g_GameRes.board_Root.transform.GetChild(2).gameObject.transform.GetChild(i).gameObject.GetComponent<UITexture>().mainTexture = GameRes.g_GameRes.imgTrans;
            }
        }
        //盤上の駒を画像配列のimgTransで消す
        static public void ResetKoma()
        {
            // Same blanking as ResetMainBoard, but the cursor, stand slots and move marks are left
            // untouched.
            for (var i = 2; i < 16; i++)
            {
                GameRes.g_GameRes.board_Root.transform.GetChild(0).gameObject.transform.GetChild(i).gameObject.GetComponent<UITexture>().mainTexture = GameRes.g_GameRes.imgTrans;
                GameRes.g_GameRes.board_Root.transform.GetChild(1).gameObject.transform.GetChild(i).gameObject.GetComponent<UITexture>().mainTexture = GameRes.g_GameRes.imgTrans;
            }
            for (var i = 0; i < GameRes.g_GameRes.board_Root.transform.GetChild(2).gameObject.transform.childCount; i++)
            {
                GameRes.g_GameRes.board_Root.transform.GetChild(2).gameObject.transform.GetChild(i).gameObject.GetComponent<UITexture>().mainTexture = GameRes.g_GameRes.imgTrans;
            }
        }

        public static void ShowMainBoard()
        {
            // Re-enables the texture of each child of the third board_Root child except the last
            // one.
            for (var i = 0; i < GameRes.g_GameRes.board_Root.transform.GetChild(2).gameObject.transform.childCount - 1; i++)
            {
                GameRes.g_GameRes.board_Root.transform.GetChild(2).gameObject.transform.GetChild(i).gameObject.GetComponent<UITexture>().enabled = true;
            }
        }

        /// <summary>
        /// Draws the full board from the engine's current position and then caches both stand
        /// arrays in mUpDai and mDownDai for later reads.
        /// </summary>
        public static void DrawMainBoard()
        {
            int[] nBoard, nUpDai, nDownDai;
            GameExtern.ShogiDXLib.DoSS_GetBoard(out nBoard, out nUpDai, out nDownDai, 0);

            DrawAllBoard(nBoard, nUpDai, nDownDai);
            // The cache is written after the redraw, so code that runs during DrawAllBoard still
            // sees the previous stand arrays.
            mUpDai = nUpDai;
            mDownDai = nDownDai;
        }
        //盤面の更新
        protected static void DrawAllBoard(int[] nBoard, int[] nUpDai, int[] nDownDai)
        {

            // The status decides both whether influence marks are shown and whether the cursor is
            // drawn; nPlayMode is also refreshed by reference.
            int status = GameExtern.ShogiDXLib.DoSS_GetStatus(ref nPlayMode);
            
            DrawBackGround(); //盤面の背景を描画

            // The influence buffer is zeroed on every redraw, so when influence is not fetched
            // below, DrawKikies paints every square transparent and old marks disappear.
            for (int i = 0; i < DrawAllBoard_nKikiBoard.Length; i++)
                DrawAllBoard_nKikiBoard[i] = 0;

            //--- 効き表示 (指してる最中のみ)---//
            if (status == SS_MOVE && Global.g_optionSetInfo.IsShowKiki() && GameRes.g_GameRes.tr_Root.activeSelf == false)
            {
                int rotateFlag = 0;
                // When the board option disables influence, the buffer stays all zero and the call
                // below only clears, even though the global option and the move status allow it.
                if (m_boardOption.bShowKiki != 0){
                    rotateFlag = GameExtern.ShogiDXLib.DoSS_IsRotated();
                    // The out parameter replaces the buffer reference with the engine's array,
                    // which must hold at least 154 entries because DrawKikies indexes it by square
                    // code up to 0x99.
                    GameExtern.ShogiDXLib.DoSS_GetKikiBoard(out DrawAllBoard_nKikiBoard);
                }
                DrawKikies(DrawAllBoard_nKikiBoard, rotateFlag);

                
            }else{
                // This is the clearing path: the buffer is all zero, so every square gets the
                // transparent texture and no rotation is applied.
                DrawKikies(DrawAllBoard_nKikiBoard, 0);
            }

            // Order matters from here on: the last-move mark is drawn last, so its texture on a
            // square's first child replaces any influence mark painted on the same child earlier.
            DrawKomaExploision(); // Exploision

            //--- 駒台の描画 --- //
            DrawBoard_Dai(nBoard, nUpDai, nDownDai);

            // The cursor is hidden first, and only the condition below brings one back, so it does
            // not stay visible when the board cannot be operated.
            GameRes.g_GameRes.HideCursor();//カーソルを隠す
            //盤面操作可能な状態ならば、カーソルを描画  //操作不可能なときはカーソルを描画しない
            if ((status == SS_MOVE
                    && IsHumanControlable() != 0)
                || status == SS_MATE
            )
            {
                // The cursor is shown while a human may move, and also in the SS_MATE status,
                // whoever is to move.
                DrawCellBox(m_ptSelBoxPos);
            }

            //掴んでいる駒の画像を特殊な場所にずらして表示する
            DrawPickedKoma();

            //最終着手の印を描画する-----------------
            DrawLastMove_Mark(m_boardOption.bShowLastMoveMark);
        }

        //各フィールド背景を描画する
        protected static void DrawBackGround()
        {
            GameRes.g_GameRes.DrawBoardNum();
        }

        //ピックした駒を描画する
        protected static void DrawPickedKoma()
        {
            // Nothing is held, so no floating piece is drawn.
            if (m_bPick == 0)
            {
                return;
            }

            // m_bInBoardRect picks the drawing path: a board square is drawn directly, while a
            // pointer outside the board is first mapped through GetXYFromSelPos.
            if (m_bInBoardRect != 0)
            {
                DrawPickKoma(m_byKomaPick, m_ptCurSelPos); /* 盤面上 */
            }
            else
            {
                DrawMousePickKoma(m_byKomaPick, m_ptCurSelPos); /* 盤面外 */
            }
        }

        static private void DrawPickKoma(int nKoma, KomaBoard pt)
        {
            if (pt == null)
            {
                return;
            }
            DrawKoma(nKoma, pt);
        }

        //駒の描画処理
        protected static void DrawKoma(int nKoma, KomaBoard obj)
        {
            // The piece code is not used here; the KomaBoard object draws whatever state it
            // already holds.
            obj.Draw();
        }

        //駒のつまみ上げの描画
        static private void DrawMousePickKoma(int nKoma, KomaBoard pt)
        {
            DrawKoma(nKoma, GetXYFromSelPos(pt));
        }

        //Unity位置を、回転させる  "後手側"の盤面描画で使っている 先手側の描画のRotateは行わない
        static public void CursorPosRotate(ref KomaBoard ptCursor)
        {
            // A null cursor is left as it is.
            if (ptCursor == null)
            {
                return;
            }
            // Square objects are named with a two-character prefix followed by row and column
            // digits; subtracting each digit from 10 mirrors the square, so "b_37" maps to "b_73".
            int v = 10 - int.Parse(ptCursor.gameObject.name.Substring(2, 1));
            int h = 10 - int.Parse(ptCursor.gameObject.name.Substring(3, 1));
            // Mirrored values outside 1 to 9, which come from a digit of 0, leave the cursor
            // unchanged.
            if(v < 1 || v > 9){
                return;
            }
            if(h < 1 || h > 9){
                return;
            }
            if(GameRes.g_GameRes.boardObj.transform.Find("b_" + v.ToString() + h.ToString()).gameObject == null){
                return;
            }
            GameObject pRotatedPos = GameRes.g_GameRes.boardObj.transform.Find("b_" + v.ToString() + h.ToString()).gameObject;

            if(pRotatedPos == null){ 
                return;
            }
            // Because the parameter is passed by ref, the caller's variable now points to the
            // mirrored square's KomaBoard.
            ptCursor = pRotatedPos.GetComponent<KomaBoard>();
        }

        //駒用の Unity位置を、回転させる "後手側"の盤面描画で使っている 先手側の描画のRotateは行わない
        static public void BoardPosRotate(KomaBoard pt)
        {
            if (pt == null)
            {
                return;
            }
            // Uses the same mirroring as CursorPosRotate but has no 1-to-9 range check, and it
            // writes the result to the shared selection cursor m_ptSelBoxPos rather than back into
            // the parameter.
            int v = 10 - int.Parse(pt.gameObject.name.Substring(2, 1));
            int h = 10 - int.Parse(pt.gameObject.name.Substring(3, 1));
            
            if(GameRes.g_GameRes.boardObj.transform.Find("b_" + v.ToString() + h.ToString()).gameObject == null){
                return;
            }

            GameObject pRotatedPos = GameRes.g_GameRes.boardObj.transform.Find("b_" + v.ToString() + h.ToString()).gameObject;

            if (pRotatedPos == null)
            {
                return;
            }

            m_ptSelBoxPos = pRotatedPos.GetComponent<KomaBoard>();
        }

        //操作している駒の位置の背景を描画
        static public void DrawCellBox(KomaBoard pt)
        {
            if (pt == null)
            {
                return;
            }
            // In pair mode the cursor is drawn only on the human partner's turn; otherwise the
            // method returns before any cursor is touched.
            if (Global.IsPairMode()) //ペア対戦の方に移動した時、操作不可にする
            {
                if (MM_GetPairTurn() != MM_PAIR_TURN.ID_PAIR_TURN_HUMAN) //自分のターンじゃないので操作不可
                {
                    return;
                }
            }

            GameObject cur;
            // A turn value of 0 selects cursor2 and any other value selects cursor1.
            if (MM_GetTurn_1P2P() == 0)
            {
                cur = GameRes.g_GameRes.cursor2;
            }
            else
            {
                cur = GameRes.g_GameRes.cursor1;
            }

            // In a game against the CPU, cursor1 is never activated here, but the code below still
            // moves it.
            if(!Global.IsCpuGame() || cur != GameRes.g_GameRes.cursor1){
                cur.SetActive(true);
            }

            //その座標に移動させる
            cur.transform.position = pt.transform.position;
            // The world position of the square is copied first, and then a fixed local offset of
            // (7, -6) is added on top.
            cur.transform.localPosition = cur.transform.localPosition + new Vector3(7f, -6f, 0f); //3/22 ゲーム画面に駒台要素追加によるBoard下げに伴う調整
        }

        /* ユーザの指し手から、始点と終点の距離を求める */
        static public Vector3 GetDistInMass(MOVE move)
        {
            // Returns the absolute column and row distance between the move's start and end
            // points, with z set to 0; for example, points (2,7) and (2,3) give (0,4,0).
            Vector3 source, target;
            source = GetMoveStartPoint(move);
            target = GetMoveEndPoint(move);
            return new Vector3(Mathf.Abs(target.x - source.x), Mathf.Abs(target.y - source.y), 0); //いくつとなりのマスに飛んだかを求めている
        }

        /* 同じ位置を指しているかの判定。打つ場所と種類が一緒なら同位置判定 */
        static public bool IsSameArrowMove(MOVE move1, MOVE move2)
        {
            // Only source square, destination square and source piece kind are compared; any other
            // MOVE fields do not affect the result.
            if (move1.nSrcPos == move2.nSrcPos && move1.nDstPos == move2.nDstPos && move1.nSrcKind == move2.nSrcKind)
            {
                return true;
            }
            return false;
        }

        //動いた位置の表示を消す
        static public void ResetMoveablePos()
        {
            //盤面のすべてのマスの表示を消す
            int v, h;
            KomaBoard pt;
            // This is the same square scan as in Start; GetXYFromPos is called with column first,
            // then row.
            for (int i = 16; i <= 153; i++)
            {
                v = i >> 4;
                h = i & 0x0F;
                if (h <= 0 || h > 9) continue;

                pt = GetXYFromPos(h, v);
                // Every square's first child gets the transparent texture, which clears move marks
                // and also any influence or last-move mark sharing that child.
                pt.transform.GetChild(0).gameObject.transform.GetComponent<UITexture>().mainTexture = GameRes.g_GameRes.imgTrans;
            }
        }

        static void DrawKikies(int[] nKikiBoard, int bRotate)
        {
            // The array is indexed directly by square code, so entries such as nKikiBoard[0x35]
            // describe row 3, column 5.
            for (int i = 16; i <= 153; i++)
            {
                int v = i >> 4;
                int h = i & 0x0F;
                if (h <= 0 || h > 9) continue;

                KomaBoard pt = GetXYFromPos(h, v);

                // bRotate is passed through unchanged for each square.
                DrawKiki(pt.transform.GetChild(0).gameObject, nKikiBoard[i], bRotate);
            }
        }

        /* 利きの描画 */
        public static void DrawKiki(GameObject kikiObj, int nKiki, int bRotate)
        {
            /* 利きがない場合は描画を消して終わる */
            int nSente = (nKiki >> 4) & 0x0F;
            // The low nibble holds the second player's count; for example, 0x21 gives a
            // first-player count of 2 and a second-player count of 1.
            int nGote = nKiki & 0x0F;
            PLAY_SETTING tempPlaySetting = new PLAY_SETTING();
            // The play settings are fetched again for every square, because DrawKikies calls this
            // method once for each of the 81 squares.
            GameExtern.ShogiDXLib.DoSS_GetPlayInfo(tempPlaySetting);

            // A square with no influence from either side is blanked and the method stops.
            if (nSente == 0 && nGote == 0) { kikiObj.transform.GetComponent<UITexture>().mainTexture = GameRes.g_GameRes.imgTrans; return; }
            if (!Global.IsPairMode() && tempPlaySetting.nDownPlayer == 1 && tempPlaySetting.nUpPlayer == 1) { kikiObj.transform.GetComponent<UITexture>().mainTexture = GameRes.g_GameRes.imgTrans; return; } //COM vs COM 
            //1p=nSenteは変わらない。 互い飛び先手は1p先後逆。の仕様はそのままなので、互い飛びが起動したら向きを入れ替える。
            SHOGI_PLAYER_INFO tempInfo = MM_Get1stPlayer();
            // The two counts are swapped when the first player's side disagrees with the handicap
            // flag: side 1 without a handicap, or side 0 with one.
            if (tempPlaySetting.nTeaiHatu == 0)
            {
                if (tempInfo.m_nSenGoTe == 1)
                {
                    int temp = nSente;
                    nSente = nGote;
                    nGote = temp;
                }
            }
            else
            {
                if (tempInfo.m_nSenGoTe == 0)
                {
                    int temp = nSente;
                    nSente = nGote;
                    nGote = temp;
                }
            }


            // The flag indexes imgpKikiMark: 0 and 1 mean only the first side, 5 and 6 mean only
            // the second side, and 2, 3 and 4 mean both sides with the first ahead, a tie, or the
            // second ahead.
            int iKikiFlg = -1;
            if (nGote == 0)  //先手b...Player1
            {
                if (nSente > 1) //飛角view...1P2P KIKI_8
                {
                    iKikiFlg = 0;
                }
                else //少ないor0...1P2P KIKI_9
                {
                    iKikiFlg = 1;
                }
            }
            else if (nSente == 0) //後手i...Player2
            {
                if (nGote > 1) //飛角view... 1P2P KIKI_2
                {
                    iKikiFlg = 6;
                }
                else //少ないor0... 1P2P KIKI_1
                {
                    iKikiFlg = 5;
                }
            }
            else if (nSente > nGote) //先手・viewが多いとき 1P2P KIKI_7
            {
                iKikiFlg = 2;
            }
            else if (nGote > nSente) //後手・viewが多いとき  KIKI_3
            {
                iKikiFlg = 4;
            }
            else //それ以外 KIKI_10 
            {
                iKikiFlg = 3;
            }



            // Mode 0 blanks the square even though a flag has already been worked out above.
            if ((int)Global.g_nKiKiMode == 0) //表示なし
            {
                kikiObj.transform.GetComponent<UITexture>().mainTexture = GameRes.g_GameRes.imgTrans;
                return;
            }
            if (Global.g_nKiKiMode == Global.KIKI_MODE.KIKI_1P) //自分が先手以外を隠す
            {
                // In 1P mode, flags 4 to 6 are hidden, so the tie mark 3 stays visible.
                if (iKikiFlg > 3)
                {
                    kikiObj.transform.GetComponent<UITexture>().mainTexture = GameRes.g_GameRes.imgTrans;
                    return;
                }
            }
            else if (Global.g_nKiKiMode == Global.KIKI_MODE.KIKI_2P) //自分が後手以外を隠す
            {
                // In 2P mode, flags 0 to 4 are hidden, which also hides the tie mark, so only
                // marks for the second side alone stay visible.
                if (iKikiFlg < 5)
                {
                    kikiObj.transform.GetComponent<UITexture>().mainTexture = GameRes.g_GameRes.imgTrans;
                    return;
                }
            }

            // Any other mode shows every flag; the texture is enabled because other paths may have
            // turned it off.
            kikiObj.transform.GetComponent<UITexture>().mainTexture = GameRes.g_GameRes.imgpKikiMark[iKikiFlg];
            kikiObj.transform.GetComponent<UITexture>().enabled = true;
        }

        //駒が最後に描画された場所に描画
        public static void DrawLastMove_Mark(int bDrawLastMoveMark)
        {
            // The move is kept in a shared field and not in a local variable, and it is
            // overwritten on every call.
            DrawLastMove_Mark_move = new MOVE();
            GameExtern.ShogiDXLib.DoSS_GetLastMove(DrawLastMove_Mark_move, 0);

            // The destination square is decoded the same way as board squares; for example, 0x77
            // gives row 7, column 7.
            int v = DrawLastMove_Mark_move.nDstPos >> 4;
            int h = DrawLastMove_Mark_move.nDstPos & 0x0F;
            // Destination codes outside the 9 by 9 board, such as stand or empty-move codes, are
            // skipped before the flag is checked.
            if (h <= 0 || h > 9 || v <= 0 || v > 9)
            {
                return; /* 表示してはいけない位置ならば終わる */
            }
            // This only paints the mark; turning the option off here does not clear a mark that is
            // already drawn.
            if (bDrawLastMoveMark != 0)
            {
                DrawLastMark(DrawLastMove_Mark_move.nDstPos);
            }
        }

        static protected void DrawLastMark(int nPos)
        {
            // This paints the destination square's first child with the second move-mark image,
            // the same image that PickKomaOnBoard uses for the picked square.
            KomaBoard pt = GetXYFromPos(nPos);

            pt.transform.GetChild(0).GetComponent<UITexture>().enabled = true;
            pt.transform.GetChild(0).GetComponent<UITexture>().mainTexture = GameRes.g_GameRes.imgpMoveMark[1];
        }

        //駒が動けるマスを描画
        protected static void DrawMovablePos()
        {
            // Move targets are drawn only while a piece is held.
            if (m_bPick == 0)
            {
                return;
            }

            DrawMovablePos0();
        }

        //駒が動けるマスを描画(共通)
        protected static void DrawMovablePos0()
        {
            KomaBoard pt;
            // The loop reads the first m_nRoadCnt entries that SearchMovablePos last wrote into
            // m_byRoadPos.
            for (int i = 0; i < m_nRoadCnt; i++)
            {
                pt = GetXYFromPos(m_byRoadPos[i]);
                pt.transform.GetChild(0).GetComponent<UITexture>().mainTexture = GameRes.g_GameRes.imgpMoveMark[0];
                pt.transform.GetChild(0).GetComponent<UITexture>().enabled = true;
            }
        }

        //駒が動けるマスを非描画
        public static void DrawMovablePos1()
        {
            // This uses the same list as DrawMovablePos0, so it must run before the list is
            // refilled, or else the old marks stay on screen.
            KomaBoard pt;
            for (int i = 0; i < m_nRoadCnt; i++)
            {
                pt = GetXYFromPos(m_byRoadPos[i]);
                pt.transform.GetChild(0).GetComponent<UITexture>().mainTexture = GameRes.g_GameRes.imgTrans;
                pt.transform.GetChild(0).GetComponent<UITexture>().enabled = true;
            }

            // m_LastClicked is the source square that PickKomaOnBoard highlighted; its highlight
            // is cleared after the target marks.
            if (m_LastClicked == null)
            {
                return; //KomaBoardが何一つクリックされていない状態 ゲームが始まった直後等
            }

            if (m_LastClicked.transform.childCount != 0)
            {
                m_LastClicked.transform.GetChild(0).GetComponent<UITexture>().mainTexture = GameRes.g_GameRes.imgTrans;
            }
        }

        //nPosの駒が動ける可能性がある座標を探す
        static void SearchMovablePos(int nPos, ref int pnMoves, byte[] pbyMovePos)
        {
            // The count is reset first, so the caller's array holds valid entries only from index
            // 0 up to the new count.
            pnMoves = 0;

            int nToPos, nKomaPick;
            //局面の駒の位置を取得
            int[] nBoard, nUpDai, nDownDai;
            GameExtern.ShogiDXLib.DoSS_GetBoard(out nBoard, out nUpDai, out nDownDai, 0);


            // The held piece code is used unless nPos turns out to be a stand code.
            nKomaPick = m_byKomaPick;

            // 盤面を全マス調べる
            for (nToPos = 0x11; nToPos < 170; nToPos++)
            {
                //盤面内のマスだけ計算したい = マスの範囲から外れる数字を除外する
                if ((((nToPos >> 4) & 0x0F) == 0) || ((nToPos >> 4) & 0x0F) > 9
                    || ((nToPos & 0x0F) == 0) || (nToPos & 0x0F) > 9) { continue; }

                //nKomaPickの駒が移動できる場所を計算する イメージ: nKomaPickの移動できるマスと、そこにある物が置かれてる情報を計算
                if (nPos <= 7)
                {
                    // A value from 1 to 7 is taken as a piece kind on a stand, so the engine is
                    // asked about a drop from POS_DAI.
                    nKomaPick = nPos;
                    nPos = POS_DAI;
                }
                else if ((nPos & 0x0F) == 0)
                {
                    // A code with a zero low nibble is also read as a stand entry for the second
                    // side; for example, 0x30 is 48, and 48 / 15 gives 3, so the piece becomes
                    // MASK_GOTE + 3.
                    nKomaPick = MASK_GOTE + (nPos / 0x0F);
                    nPos = POS_DAI;
                }
                // The scan covers codes 0x11 to 0xA9, and after the nibble filter it tests the 81
                // board squares, so pbyMovePos needs room for 81 entries.
                int nRet = GameExtern.ShogiDXLib.DoSS_CheckMoveable(nBoard, nUpDai, nDownDai, nPos, nToPos, nKomaPick);
                // Moves that are legal, moves that must promote and moves that may promote all
                // count as reachable squares.
                if (nRet == SS_OK || nRet == SS_MUSTNARU || nRet == SS_NARUABLE)
                {
                    pbyMovePos[pnMoves] = (byte)nToPos; //nPosの駒が動ける場所をpbyMove[]に格納する
                    pnMoves++;
                }
            }
        }

        /* 盤面上の駒をつかんだ事象、めくれているボードタイプによって挙動が異なる */
        static void PickKomaOnBoard(int nBoardType)
        {
            // Cancel and button state are changed before the early return below, so they change
            // even when no piece is held.
            GameRes.g_GameRes.SetCancelKomaObj(true);
            ControlButton_Root.Instance.DeactivateButtons(false);
            int[] nBoard, nUpDai, nDownDai;
            GameExtern.ShogiDXLib.DoSS_GetBoard(out nBoard, out nUpDai, out nDownDai, 0);

            int nKomaPos;
            int status = GameExtern.ShogiDXLib.DoSS_GetStatus(ref nPlayMode);

            // With no piece code set, the pick flag is cleared and nothing else is drawn.
            if (m_byKomaPick == 0)
            {
                m_bPick = 0;
                return;
            }
            // The source square comes from m_ptSource, and its vIndex is the square code passed to
            // SearchMovablePos.
            KomaBoard pt = m_ptSource;
            nKomaPos = pt.vIndex;

            // This refills the shared move list that DrawMovablePos0 and DrawMovablePos1 read
            // later.
            SearchMovablePos(nKomaPos, ref m_nRoadCnt, m_byRoadPos);

            // The full redraw is done before the move marks are painted, so it cannot overwrite
            // them.
            if (status == SS_MOVE
                && m_boardOption.bShowMovablePos != 0)
            {
                DrawMainBoard(); //盤面を描画する
                for (int i = 0; i < m_nRoadCnt; i++)
                {
                    DrawAloneKoma(m_byRoadPos[i], (byte)nBoard[m_byRoadPos[i]], 2, 1); //視界を外で駒を置く
                }
            }


            // Board types 2 and 3 record the position of the first reachable square in
            // m_ptBackBoardPos_, and only when at least one exists; types 1 and 4 do not set it.
            switch (nBoardType)
            {
                case 1:
                    /*自分の視界内で描画する */
                    DrawAloneKoma((byte)nKomaPos, 0, 0, 1);
                    break;
                case 2:
                case 3:
                    if (m_nRoadCnt > 0)
                    {
                        KomaBoard dstPos = GetXYFromPos(m_byRoadPos[0]);
                        m_ptBackBoardPos_ = dstPos.vPos;
                    }
                    break;
                case 4:
                    break;
            }

            //動ける場所を描画
            if (status == SS_MOVE
                && m_boardOption.bShowMovablePos != 0)
            {
                // The picked square is highlighted and remembered in m_LastClicked only if it has
                // a child to paint.
                if (pt.gameObject.transform.childCount != 0)
                {
                    m_LastClicked = pt;
                    pt.transform.GetChild(0).GetComponent<UITexture>().mainTexture = GameRes.g_GameRes.imgpMoveMark[1];
                    pt.transform.GetChild(0).GetComponent<UITexture>().enabled = true;
                }

                DrawMovablePos();
            }
            // The cursor is redrawn under the same condition that DrawAllBoard uses.
            if ((status == SS_MOVE && IsHumanControlable() != 0) || status == SS_MATE)
            {
                DrawCellBox(m_ptSelBoxPos);
            }
        }



        //単体表示

        /* 駒1つを描画する */
        static void DrawAloneKoma(byte nPos, byte byKoma, int nBackKoma, int bVisible)
        {
        }

        //　驚きマークを描く処理 ありません。
        static protected void DrawKomaExploision()
        {
        }

        //駒台の駒を描画する
        static protected void DrawBoard_Dai(int[] nBoard, int[] nUpDai, int[] nDownDai)
        {
            // The stand arrays are not read here; the refresh is done through
            // KomaBoard.UpdateAllBoard.
            KomaBoard.UpdateAllBoard();
        }

        //選択BOXのポインタを設定
        static public void SetCursorPos(KomaBoard pt)
        {
            // This cursor is the one that DrawAllBoard, PickKomaOnBoard and BoardPosRotate use.
            m_ptSelBoxPos = pt;
        }

        //選択BOXのポインタを取得
        static public KomaBoard GetCursorPos()
        {
            return m_ptSelBoxPos;
        }

        //点は駒台の部分にあるか
        //Vector2はXの情報のみが入っている。
        static public bool SelBox_IsDaiPos(int nWhere, Vector2 pPos)
        {
            // Stand cursor points keep y at 0 and store the slot number in x, so any point with a
            // nonzero y is rejected.
            int nPos = (int)pPos.x;
            if (pPos.y != 0) return false;
            int max, min;
            max = min = 0;

            switch (nWhere)
            {
                case 0: //下側の駒台
                    min = 1;
                    max = 7;
                    break;
                case 1: //上側の駒台
                    min = 9;
                    max = 15;
                    break;
                case 2:
                    min = 17;
                    max = 24;
                    break;
            }

            // The ranges match UPDAI_POS and DOWNDAI_POS: kinds 1 to 7 give slots 1 to 7 on the
            // lower stand and 9 to 15 on the upper stand.
            if (min <= nPos && nPos <= max)
            {
                return true;
            }
            return false;
        }

        //駒台から盤面へカーソルを動かす
        static public int SelBox_MoveDaiToBoard(int nWhere, int nKind, int nDriect)
        {
            // The result is a board column: 9, 1, or 0 when the cursor does not leave the stand.
            int nPos = 0;
            switch (nDriect)
            {
                // Direction 0 moves to column 9 from lower-stand kinds 3, 5 or 7, or from
                // upper-stand kinds 1, 4 or 6, and from any kind while a piece is held.
                case 0:
                    if (nWhere == 0)
                    {
                        if (nKind == 3 || nKind == 5 || nKind == 7 || m_bPick == 1)
                        {
                            nPos = 9;
                        }
                    }
                    else if (nWhere == 1)
                    {
                        if (nKind == 1 || nKind == 4 || nKind == 6 || m_bPick == 1)
                        {
                            nPos = 9;
                        }
                    }
                    else
                    { //未実装(ユニットの選択ができなくなるため)
                    }
                    break;
                // Direction 1 uses the opposite kind sets from direction 0 and moves to column 1.
                case 1:
                    if (nWhere == 0)
                    {
                        if (nKind == 1 || nKind == 4 || nKind == 6 || m_bPick == 1)
                        {
                            nPos = 1;
                        }
                    }
                    else if (nWhere == 1)
                    {
                        if (nKind == 3 || nKind == 5 || nKind == 7 || m_bPick == 1)
                        {
                            nPos = 1;
                        }
                    }
                    else
                    {//未実装(ユニットの選択ができなくなるため)
                    }
                    break;
                case 2:
                    break;
                case 3:
                    break;
            }
            return nPos;
        }

        //駒台から駒台へカーソル移動をさせる
        static public int SelBox_GetNextDaiPosEx(int nWhere, int nKind, int nDirect)
        {
            // Other nWhere values return 0.
            int nPos = 0;
            switch (nWhere)
            {
                case 1: //上側の駒台
                    nPos = SelBox_GetNextUpDaiPos(nKind, nDirect);
                    break;
                case 0: //下側の駒台
                    nPos = SelBox_GetNextDownDaiPos(nKind, nDirect);
                    break;
                case 2://未実装(ユニットの選択ができなくなるため)
                    break;
            }
            return nPos;
        }

        // 上側の駒台でのカーソル移動
        static public int SelBox_GetNextUpDaiPos(int nKind, int nDirect)
        {
            // On the upper stand, direction 0 steps down and direction 1 steps up, both wrapping
            // within 1 to 7; for example, kind 1 with direction 0 becomes 7.
            int nKind2 = nKind;
            switch (nDirect)
            {
                case 0:
                    nKind2--;
                    if (nKind2 <= 0)
                    {
                        nKind2 = 7;
                    }
                    break;
                case 1:
                    nKind2++;
                    if (nKind2 > 7)
                    {
                        nKind2 = 1;
                    }
                    break;
                // Direction 3 jumps from kind 1 to kind 4, adds 2 for kinds 2 to 5, and leaves
                // kinds 6 and 7 unchanged; for example, kind 3 becomes 5, which gives slot 13.
                case 3:
                    if (nKind2 == 1)
                    {
                        nKind2 = 4;
                    }
                    else if (nKind2 < 6)
                    {
                        nKind2 += 2;
                    }
                    break;
                // Direction 2 subtracts 2 for kinds 4 and above, so kind 4 becomes 2 and kinds 1
                // to 3 stay where they are.
                case 2:
                    if (nKind2 >= 4)
                    {
                        nKind2 -= 2;
                    }
                    break;
            }
            // The & 0x07 in UPDAI_POS keeps the kind in 0 to 7 before 8 is added.
            return UPDAI_POS(nKind2);
        }

        // 下側の駒台でのカーソル移動
        static public int SelBox_GetNextDownDaiPos(int nKind, int nDirect)
        {
            // The lower stand mirrors the upper one: direction 0 steps up and direction 1 steps
            // down, both wrapping within 1 to 7.
            int nKind2 = nKind;
            switch (nDirect)
            {
                case 0:
                    nKind2++;
                    if (nKind2 > 7)
                    {
                        nKind2 = 1;
                    }
                    break;
                case 1:
                    nKind2--;
                    if (nKind2 <= 0)
                    {
                        nKind2 = 7;
                    }
                    break;
                // On this stand, direction 2 performs the +2 jump and direction 3 performs the -2
                // step.
                case 2:
                    if (nKind2 == 1)
                    {
                        nKind2 = 4;
                    }
                    else if (nKind2 < 6)
                    {
                        nKind2 += 2;
                    }
                    break;
                case 3:
                    if (nKind2 >= 4)
                    {
                        nKind2 -= 2;
                    }
                    break;
            }
            return DOWNDAI_POS(nKind2);
        }

        // 方向とY座標から、駒台のどの駒の位置かを判定する
        static public int SelBox_GetDaiKomaEx(int nWhere, int nDirect, int nPosY)
        {
            // The result is a stand kind, or 0 when the direction does not enter that stand.
            int value = 0;

            switch (nWhere)
            {
                case 0:
                    // The lower stand answers only for direction 1: rows 1 to 7 give kind 7, row 8
                    // gives kind 5, and any other row gives kind 3.
                    if (nDirect == 1)
                    {
                        if (nPosY >= 1 && nPosY <= 7)
                        {
                            value = 7;
                        }
                        else if (nPosY == 8)
                        {
                            value = 5;
                        }
                        else
                        {
                            value = 3;
                        }
                    }
                    break;
                case 1:
                    // The upper stand answers only for direction 0: rows 3 to 9 give kind 7, row 2
                    // gives kind 5, and any other row gives kind 3.
                    if (nDirect == 0)
                    {
                        if (nPosY >= 3 && nPosY <= 9)
                        {
                            value = 7;
                        }
                        else if (nPosY == 2)
                        {
                            value = 5;
                        }
                        else
                        {
                            value = 3;
                        }
                    }
                    break;
                case 2:
                    break;
            }
            return value;
        }

        //駒の種類から上側駒台の位置を求める
        static public int UPDAI_POS(int x)
        {
            // Only the low three bits are kept, so kind 3 gives slot 11 and kind 9 gives slot 9.
            return (x & 0x07) + 8;
        }
        //駒の種類から下側駒台の位置を求める
        static public int DOWNDAI_POS(int x)
        {
            // Kinds 1 to 7 map to slots 1 to 7 unchanged, and kind 8 wraps to 0.
            return x & 0x07;
        }
    }
}
