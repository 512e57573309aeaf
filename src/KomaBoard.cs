/*
 * Each instance is one pressable square of the shogi display: a board cell or a slot on the upper
 * or lower piece stand. Awake packs the square's position, parsed from its GameObject name, into
 * vIndex, and Index, Koma, Kind and the stand counts are all derived from vIndex and the
 * ShogiDXLib arrays. Draw chooses the square's texture from that state and GameRes, and
 * UpdateAllBoard redraws every square in the cached scene list. Presses go to
 * Game.GameEngine.TouchKomaBoard, and getObject maps an engine position back to its square.
 */
using UnityEngine;

public class KomaBoard : MonoBehaviour
{
    public enum KomaBoardType
    {
        Board,  //장기판
        Up,     //상단
        Down    //하단
    }

    public KomaBoardType KomaType = KomaBoardType.Board;
    /// <summary>
    /// Finds every KomaBoard in the scene on first access and caches the array; Awake clears the
    /// cache so the next access scans again.
    /// </summary>
    public static KomaBoard[] komas
    {
        get
        {
            if (s_komas == null)
            {
                s_komas = GameObject.FindObjectsOfType<KomaBoard>();
            }
            return s_komas;
        }
    }

    static KomaBoard[] s_komas = null;

    private bool onSelectClicekd = false;

    public int vIndex = -1;

    /// <summary>
    /// Returns the first square in komas order that matches, or null. When vindex is POS_DAI, the
    /// piece kind nSrcKind picks a stand slot: a Down slot whose vIndex equals it, or an Up slot
    /// whose vIndex/16 equals nSrcKind minus MASK_GOTE. A square that fails both stand tests is
    /// still compared by plain vIndex.
    /// </summary>
    public static KomaBoard getObject(int vindex, int nSrcKind = -1)
    {
        for (int i = 0; i < komas.Length; ++i)
        {
            // TUP + !isrev || TDOWN + isrev
            if (vindex == Game.GameEngine.POS_DAI && komas[i].vIndex == nSrcKind
                && komas[i].KomaType == KomaBoardType.Down)
            {
                return komas[i];
            }

            // TDOWN + !isrev || TUP + isrev
            else if (vindex == Game.GameEngine.POS_DAI && komas[i].vIndex / 16 == nSrcKind - Game.GameEngine.MASK_GOTE
                && komas[i].KomaType == KomaBoardType.Up)
            {
                return komas[i];
            }
            else if (komas[i].vIndex == vindex)
            {
                return komas[i];
            }
        }
        return null;
    }

    public static KomaBoard[] CreateArray(int n)
    {
        KomaBoard[] array = new KomaBoard[n];
        for (int i = 0; i < n; ++i)
        {
            array[i] = new KomaBoard();
        }
        return array;
    }

    /// <summary>
    /// Redraws only the squares in the cached komas array.
    /// </summary>
    public static void UpdateAllBoard()
    {
        for (int i = 0; i < komas.Length; ++i)
        {
            komas[i].Draw();
        }
    }

    //------------------------------------------------------------ property
    public byte Koma
    {
        get
        {
            // Board cells read the engine's board array at Index; stand slots return Index itself,
            // so for them Koma is the slot's piece kind.
            if (KomaType == KomaBoardType.Board)
            {
                return (byte)GameExtern.ShogiDXLib.koma_Board[Index];
            }
            else if (KomaType == KomaBoardType.Up)
            {
                return (byte)Index;
            }
            else
            {
                return (byte)Index;
            }
        }
    }

    public int Index
    {
        get
        {
            if (KomaType == KomaBoardType.Board)
            {
                return vIndex;
            }
            else if (KomaType == KomaBoardType.Up)
            {
                // Up slots keep their number in the high nibble, because Awake stores y << 4 with
                // x 0, so slot 3 has vIndex 48 and Index 3.
                return vIndex >> 4;
            }
            else if (KomaType == KomaBoardType.Down)
            {
                // Down slots keep their number in the low nibble, so slot 3 has vIndex 3 and Index
                // 3; only numbers 0 to 15 come back unchanged.
                return vIndex & 0x0F;
            }
            else
            {
                return 0;
            }
        }
    }
    public Vector2 vPos
    {
        get
        {
            if (KomaType == KomaBoardType.Board)
            {
                // Board cells take the row from the character at index 2 of the name and the
                // column from index 3, so a name ending in "53" gives x 3, y 5; a non-digit there
                // makes int.Parse throw.
                return new Vector2(int.Parse(gameObject.name.Substring(3, 1)), int.Parse(gameObject.name.Substring(2, 1)));
            }
            else if (KomaType == KomaBoardType.Up)
            {
                // Stand slots parse everything from index 3 on as their number: Up stores it in y,
                // Down in x.
                return new Vector2(0, int.Parse(gameObject.name.Substring(3)));
            }
            else
            {
                return new Vector2(int.Parse(gameObject.name.Substring(3)), 0);
            }
        }
    }
    public int nUpDai
    {
        get
        {
            // Count of this kind held on the upper stand, indexed by Index; nDownDai reads the
            // lower stand the same way.
            return GameExtern.ShogiDXLib.koma_nUpDai[Index];
        }
    }
    public int nDownDai
    {
        get
        {
            return GameExtern.ShogiDXLib.koma_nDownDai[Index];
        }
    }

    //------------------------------------------------------------ 화면 표시
    //  화면에 그려진 모든것은 여기로 수렴되어 정리되어 진다....
    public void Draw()
    {
        //  눌러서 잡는중이면 원본칸은 투명하게 만듬
        Vector2 vPos = this.vPos;
        // While a piece is held, the square whose vPos equals the pick source's is drawn
        // transparent and nothing else is drawn for it; m_ptSource is tested as a Unity object, so
        // a missing or destroyed source skips this.
        if (Game.GameEngine.m_bPick != 0 && Game.GameEngine.m_ptSource)
        {
            if (Game.GameEngine.m_ptSource.vPos.Equals(vPos) == true)
            {
                GetComponent<UITexture>().mainTexture = GameRes.g_GameRes.imgTrans;
                return;
            }
        }

        int nIdx = Index;

        if (KomaType == KomaBoardType.Board)
        {
            // Values above 15 use sprite row 1 and the rest row 0, and the column is the low
            // nibble, so 18 gives row 1, column 2.
            int nKn = Koma;

            //	« ※ »  공백
            if (nKn < 1)
            {
                GetComponent<UITexture>().mainTexture = GameRes.g_GameRes.imgTrans;
                return;
            }


            //	Game.cr_Root = Nullptr 일때는 기본 값을 넣어준다....
            //	일단 그림자로 대충 채워진다....
            int nSI = (nKn > 15) ? 1 : 0;

            //	9로 바뀌는거 처리...(DxLib 전체에 다 있는 처리)
            if (nKn == 8 && GameExtern.ShogiDXLib.DoSS_IsRotated() == 0)
            {
                // Value 8 on an unrotated board, or 136 on a rotated one, is drawn from column 16
                // instead of its low nibble.
                nKn = 16;
            }
            else if (nKn == 136 && GameExtern.ShogiDXLib.DoSS_IsRotated() != 0)
            {
                nKn = 16;
            }
            else
            {
                nKn &= 0x0F;
            }

            // imgpKoma is indexed by set, row and column; while cr_Root is active, set 5 replaces
            // m_boardOption.nKomaType.
            if (GameRes.g_GameRes.cr_Root.activeSelf == true)
            {
                GetComponent<UITexture>().mainTexture = GameRes.g_GameRes.imgpKoma[5, nSI, nKn];
                return;
            }

            GetComponent<UITexture>().mainTexture =
                GameRes.g_GameRes.imgpKoma[Game.GameEngine.m_boardOption.nKomaType, nSI, nKn];
        }
        else if (KomaType == KomaBoardType.Up)
        {
            // The upper stand always uses row 1 and the lower stand row 0, with Index as the
            // column.
            int nSN = nUpDai;

            //	일단 ※ 를 채우자!!!
            if (nSN < 1)
            {
                GetComponent<UITexture>().mainTexture = GameRes.g_GameRes.imgTrans;
                // With none held, the slot goes transparent and its collider is disabled so it
                // cannot be pressed.
                GetComponent<BoxCollider>().enabled = false;
            }
            else
            {
                GetComponent<BoxCollider>().enabled = true;
                if (GameRes.g_GameRes.cr_Root.activeSelf == true)
                {
                    GetComponent<UITexture>().mainTexture = GameRes.g_GameRes.imgpKoma[5, 1, nIdx];
                }
                else
                {
                    GetComponent<UITexture>().mainTexture =
                        GameRes.g_GameRes.imgpKoma[Game.GameEngine.m_boardOption.nKomaType, 1, nIdx];
                }
            }

            //	일단 ※ 를 채우자!!!
            if (nSN < 2)
            {
                // The count overlay shows only for two or more; the count is zero-padded to two
                // digits for the texture name, so 3 loads "I1_komaNum_1_03" and 12 loads
                // "I1_komaNum_1_12".
                GameRes.g_GameRes.upDaiNum[nIdx].GetComponent<UITexture>().mainTexture = GameRes.g_GameRes.imgTrans;
            }
            else
            {
                string texName = nSN < 10 ? "0" + nSN : nSN.ToString();
                GameRes.g_GameRes.upDaiNum[nIdx].GetComponent<UITexture>().mainTexture = Resources.Load<Texture>("UI/I1/I1_komaNum_1_" + texName);
            }
       
        }
        else if (KomaType == KomaBoardType.Down)
        {
            // Same steps as the upper stand, but with row 0 and the downDaiNum overlays.
            int nSN = nDownDai;

            //	일단 ※ 를 채우자!!!
            if (nSN < 1)
            {
                GetComponent<UITexture>().mainTexture = GameRes.g_GameRes.imgTrans;
                GetComponent<BoxCollider>().enabled = false;
            }
            else
            {
                GetComponent<BoxCollider>().enabled = true;
                if (GameRes.g_GameRes.cr_Root.activeSelf == true)
                {
                    GetComponent<UITexture>().mainTexture = GameRes.g_GameRes.imgpKoma[5, 0, nIdx];
                }
                else
                {
                    GetComponent<UITexture>().mainTexture =
                        GameRes.g_GameRes.imgpKoma[Game.GameEngine.m_boardOption.nKomaType, 0, nIdx];
                }
            }

            //	일단 ※ 를 채우자!!!
            if (nSN < 2)
            {				
                GameRes.g_GameRes.downDaiNum[nIdx].GetComponent<UITexture>().mainTexture = GameRes.g_GameRes.imgTrans;
            }
            else
            {
                string texName = nSN < 10 ? "0" + nSN : nSN.ToString();
                GameRes.g_GameRes.downDaiNum[nIdx].GetComponent<UITexture>().mainTexture = Resources.Load<Texture>("UI/I1/I1_komaNum_1_" + texName);
            }
        }
    }

    //------------------------------------------------------------ property
    public byte Kind
    {
        get
        {
            // Removes the MASK_GOTE offset when Koma is above it, then removes 8 when the rest is
            // above 8, so a value of 10 that is below MASK_GOTE gives kind 2.
            byte v = Koma;
            if (v > Game.GameEngine.MASK_GOTE)
            {
                v -= Game.GameEngine.MASK_GOTE;
            }

            if (v > 8)
            {
                v -= 8;
            }
            return v;
        }
    }
    public bool isNaru
    {
        get
        {
            // Same MASK_GOTE step as Kind; a remainder above 8 counts as promoted.
            byte v = Koma;
            if (v > Game.GameEngine.MASK_GOTE)
            {
                v -= Game.GameEngine.MASK_GOTE;
            }

            if (v > 8)
            {
                return true;
            }
            return false;
        }
    }
    public bool isKilled
    {
        get
        {
            // For stand slots Koma is Index, so among them only slot 0 reports isKilled.
            return Koma == 0;
        }
    }

    //------------------------------------------------------------ event
    void Awake()
    {
        s_komas = null;     // a scene loaded anew has its own squares
        Vector2 vPos = this.vPos;
        // Packs y into the high nibble and x into the low one, so cell x 3, y 5 gives 0x53, which
        // is 83; Index, Koma and getObject all depend on this value.
        vIndex = ((int)vPos.y << 4) | ((int)vPos.x);
    }

    void Start()
    {
        // Only the press-down edge (state true) is forwarded; releases are ignored.
        UIEventListener.Get(gameObject).onPress += delegate(GameObject go, bool state)
        {
            if (state == true)
            {
                Game.GameEngine.TouchKomaBoard(gameObject);
            }
        };
    }

}
