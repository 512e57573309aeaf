/*
 * Drives an options panel of 18 settings split over five pages of four items each (the last page
 * holds items 17 and 18). Each setting is kept as a small integer on this component. LoadVal
 * copies the values in from Global.g_optionSetInfo and SetVal writes them back, so edits stay
 * local until SetVal runs. The arrow keys and the OnChange handlers step a value with wrap-around,
 * and SetTexture then shows the image for the new value. Keyboard input only works after
 * OnShowWindow has waited half a second, and MyDestroy turns it off again before fading the panel
 * out.
 */
using System.Collections;
using UnityEngine;
using Game;

public class OptionTab : MonoBehaviour
{
    #region Singleton

    public static OptionTab ME;

    /// <summary>
    /// ME always points at the instance that woke most recently. An AnimationSolver is added if
    /// missing, because FadeInAnim and FadeOutAnim fetch it with GetComponent and would fail
    /// without one.
    /// </summary>
    private void Awake()
    {
        ME = this;

        if (transform.GetComponent<AnimationSolver>() == null)
        {
            gameObject.AddComponent<AnimationSolver>();
        }
    }

    #endregion


    /// <summary>
    /// Gate for Update. It is set true 0.5 s after OnShowWindow and false at once in MyDestroy, so
    /// keys pressed during the fades are ignored.
    /// </summary>
    public bool isEnableKey;

    /// <summary>
    /// Indexed by page number 0 to 4; ChangePage and ChangePageIndexAnimation loop over exactly
    /// five entries, so both arrays need at least five.
    /// </summary>
    public GameObject[] pageRootObj;
    /// <summary>
    /// Indexed by item number minus one (0 to 17). SetTexture and PressedLRButton both read it this
    /// way.
    /// </summary>
    public GameObject[] itemObj;

    public GameObject[] pageIndexerObj;
    public GameObject leftArrow;
    public GameObject rightArrow;

    #region Setting value

    /// <summary>
    /// Each setting is an index from 0 to its option count minus one. The same index selects the
    /// texture in the matching opContent array, so the wrap limits in the OnChange handlers must
    /// match those array lengths. The start values here are replaced as soon as LoadVal runs.
    /// </summary>
    [HideInInspector]
    private int nShowKiki = 1;     // 盤面
    [HideInInspector]
    private int nShowOte1 = 2;     // 対局者表示
    [HideInInspector]
    private int nShowOteDJ = 2;    // 棋譜の読み込み
    [HideInInspector]
    private int nKifuSpeed = 1;    // 棋譜の再生速度
    [HideInInspector]
    private int bShowBadMove = 1;    // 悪手評価

    [HideInInspector]
    private int nBGM;
    [HideInInspector]
    private int nBgType;
    [HideInInspector]
    private int nGameVoice;
    [HideInInspector]
    private int nShowPosition;
    [HideInInspector]
    private int nShowMoveable;
    [HideInInspector]
    private int bShowLastMove;
    [HideInInspector]
    private int nKomaAni;
    [HideInInspector]
    private int nKomaType;
    [HideInInspector]
    private int nUseJoseki;
    [HideInInspector]
    private int nUseRandom;
    [HideInInspector]
    private int nShowJoseki;
    [HideInInspector]
    private int nYomi;
    [HideInInspector]
    private int nBoyomiSE;

    #endregion


    /// <summary>
    /// Current page, 0 to 4. It wraps in OnClickedBigArrow, but OnClickPageIndex stores any index
    /// it is given without checking.
    /// </summary>
    public int curActivePageNum;
    /// <summary>
    /// One-based item number, 1 to 18, of the highlighted row. Page p covers items p*4+1 to p*4+4.
    /// </summary>
    private int curSelectedItemIdx = 1;
    /// <summary>
    /// Holds the last texture loaded by SetTexture. If the switch there matches no case, the
    /// previous texture is assigned again.
    /// </summary>
    private Texture tex;

    /// <summary>
    /// Focus texture names indexed by item number minus one. ChangeFoucsTexture adds a suffix to
    /// entry 11 (item 12).
    /// </summary>
    private string[] focusText = { "OP1_FocusElementText_01", "OP1_FocusElementText_02", "OP1_FocusElementText_03", "OP1_FocusElementText_04", "OP1_FocusElementText_05", "OP1_FocusElementText_06", 
                                   "OP1_FocusElementText_07", "OP1_FocusElementText_08", "OP1_FocusElementText_09", "OP1_FocusElementText_10", "OP1_FocusElementText_11", "OP1_FocusElementText_12", 
                                   "OP1_FocusElementText_13", "OP1_FocusElementText_14", "OP1_FocusElementText_15", "OP1_FocusElementText_16", "OP1_FocusElementText_17", "OP1_FocusElementText_18"  };

    #region Contents string

    /// <summary>
    /// opContent_N lists the texture names for item N in value order, so its length is that
    /// setting's option count. For example, opContent_12 has seven names for nKomaType 0 to 6, and
    /// opContent_2 has four names for nBgType 0 to 3.
    /// </summary>
    private string[] opContent_1 = new string[] { "OP1_Param_Text_02_01", "OP1_Param_Text_02_02" };
    private string[] opContent_2 = new string[] { "OP1_Param_Text_01_01", "OP1_Param_Text_01_02", "OP1_Param_Text_01_03", "OP1_Param_Text_01_04" };
    private string[] opContent_3 = new string[] { "OP1_Param_Text_02_01", "OP1_Param_Text_02_02" };
    private string[] opContent_4 = new string[] { "OP1_Param_Text_02_01", "OP1_Param_Text_02_02" };
    private string[] opContent_5 = new string[] { "OP1_Param_Text_05_01", "OP1_Param_Text_05_02", "OP1_Param_Text_05_03" };
    private string[] opContent_6 = new string[] { "OP1_Param_Text_05_01", "OP1_Param_Text_05_02", "OP1_Param_Text_05_03" };
    private string[] opContent_7 = new string[] { "OP1_Param_Text_02_01", "OP1_Param_Text_02_02" };
    private string[] opContent_8 = new string[] { "OP1_Param_Text_03_01", "OP1_Param_Text_03_02", "OP1_Param_Text_03_03" };
    private string[] opContent_9 = new string[] { "OP1_Param_Text_02_01", "OP1_Param_Text_02_02" };
    private string[] opContent_10 = new string[] { "OP1_Param_Text_02_01", "OP1_Param_Text_02_02" };
    private string[] opContent_11 = new string[] { "OP1_Param_Text_02_01", "OP1_Param_Text_02_02" };
    private string[] opContent_12 = new string[] { "OP1_Param_Text_04_01", "OP1_Param_Text_04_02", "OP1_Param_Text_04_03", "OP1_Param_Text_04_04", "OP1_Param_Text_04_05", "OP1_Param_Text_04_06", "OP1_Param_Text_04_07" };
    private string[] opContent_13 = new string[] { "OP1_Param_Text_02_01", "OP1_Param_Text_02_02" };
    private string[] opContent_14 = new string[] { "OP1_Param_Text_02_01", "OP1_Param_Text_02_02" };
    private string[] opContent_15 = new string[] { "OP1_Param_Text_02_01", "OP1_Param_Text_02_02" };
    private string[] opContent_16 = new string[] { "OP1_Param_Text_02_01", "OP1_Param_Text_02_02" };
    private string[] opContent_17 = new string[] { "OP1_Param_Text_02_01", "OP1_Param_Text_02_02" };
    private string[] opContent_18 = new string[] { "OP1_Param_Text_02_01", "OP1_Param_Text_02_02" };

    #endregion


    //-------------------------------------------------------

    private void Init()
    {
        // Resets to the first page and its first item before the page visuals are refreshed.
        curActivePageNum = 0;
        curSelectedItemIdx = 1;
        ChangePageIndexAnimation();
        ChangePage();
        // Leaves the panel shrunk and transparent so that FadeInAnim, called from OnShowWindow,
        // starts from this state.
        transform.localScale = Vector3.one * 0.875f;
        transform.GetComponent<UIWidget>().alpha = 0;

        // Values must be loaded before SetAllTextures, because each texture is chosen from the
        // current field values.
        LoadVal();
        SetAllTextures();
    }

    #region Setting value

    /// <summary>
    /// Commits the local edits to the shared settings object. Until this runs, changes made with
    /// the arrows affect only this panel.
    /// </summary>
    public void SetVal()
    {
        Global.g_optionSetInfo.nBGM = nBGM;/*BGM*/
        Global.g_optionSetInfo.nBgType = nBgType;/*背景*/
        Global.g_optionSetInfo.nGameVoice = nGameVoice;/*効果音*/
        Global.g_optionSetInfo.nShowKiki = nShowKiki;
        Global.g_optionSetInfo.nShowOte1 = nShowOte1;
        Global.g_optionSetInfo.nShowOteDJ = nShowOteDJ;
        Global.g_optionSetInfo.nShowPosition = nShowPosition;/*対局者表示*/
        Global.g_optionSetInfo.nKifuSpeed = nKifuSpeed;/*棋譜再生速度*/
        Global.g_optionSetInfo.nShowMoveable = nShowMoveable;/*可動範囲表示*/
        Global.g_optionSetInfo.bShowLastMove = bShowLastMove;/*前回の手表示*/
        Global.g_optionSetInfo.nKomaAni = nKomaAni;/*駒の動き*/
        Global.g_optionSetInfo.nKomaType = nKomaType;/*駒色*/
        Global.g_optionSetInfo.nUseJoseki = nUseJoseki;/*定跡機能*/
        Global.g_optionSetInfo.nUseRandom = nUseRandom;/*定跡手のランダム選択*/
        Global.g_optionSetInfo.nShowJoseki = nShowJoseki;/*定跡表示*/
        Global.g_optionSetInfo.bShowBadMove = bShowBadMove;/*悪手評価*/
        Global.g_optionSetInfo.nYomi = nYomi;/*読み筋表示*/
        Global.g_optionSetInfo.nBoyomiSE = nBoyomiSE;/*棋譜読み中効果音*/
        // Called without isGame, so it only copies the BGM and background type into GameEngine and
        // does not redraw anything.
        UpdateUIToSettingValue();
    }

    /// <summary>
    /// Pushes the stored BGM and background type into GameEngine's static fields. Only when isGame
    /// is true does it also ask GameEngine to refresh the background and board options.
    /// </summary>
    public void UpdateUIToSettingValue(bool isGame = false)
    {
        GameEngine.m_nBgmType = Global.g_optionSetInfo.nBGM;
        GameEngine.m_nBgType = Global.g_optionSetInfo.nBgType;
        if (isGame)
        {
            GameEngine.UpdateBackground();
            GameEngine.UpdateBoardOption();
        }
    }

    /// <summary>
    /// Reverse of SetVal. It reads every setting from Global.g_optionSetInfo into this panel,
    /// discarding any edits that were not committed.
    /// </summary>
    public void LoadVal()
    {
        nBGM = Global.g_optionSetInfo.nBGM;/*BGM*/
        nBgType = Global.g_optionSetInfo.nBgType;/*背景*/
        nGameVoice = Global.g_optionSetInfo.nGameVoice;/*効果音*/
        nShowKiki = Global.g_optionSetInfo.nShowKiki;
        nShowOte1 = Global.g_optionSetInfo.nShowOte1;
        nShowOteDJ = Global.g_optionSetInfo.nShowOteDJ;
        nShowPosition = Global.g_optionSetInfo.nShowPosition;/*対局者表示*/
        nKifuSpeed = Global.g_optionSetInfo.nKifuSpeed;/*棋譜再生速度*/
        nShowMoveable = Global.g_optionSetInfo.nShowMoveable;/*可動範囲表示*/
        bShowLastMove = Global.g_optionSetInfo.bShowLastMove;/*前回の手表示*/
        nKomaAni = Global.g_optionSetInfo.nKomaAni;/*駒の動き*/
        nKomaType = Global.g_optionSetInfo.nKomaType;/*駒色*/
        nUseJoseki = Global.g_optionSetInfo.nUseJoseki;/*定跡機能*/
        nUseRandom = Global.g_optionSetInfo.nUseRandom;/*定跡手のランダム選択*/
        nShowJoseki = Global.g_optionSetInfo.nShowJoseki;/*定跡表示*/
        bShowBadMove = Global.g_optionSetInfo.bShowBadMove;/*悪手評価*/
        nYomi = Global.g_optionSetInfo.nYomi;/*読み筋表示*/
        nBoyomiSE = Global.g_optionSetInfo.nBoyomiSE;/*棋譜読み中効果音*/
        UpdateUIToSettingValue();
    }

    /// <summary>
    /// Restores the defaults in the shared settings object first, then reloads them into the fields
    /// and redraws all 18 images. The global values therefore change immediately, without a SetVal
    /// call.
    /// </summary>
    public void Reset()
    {
        Global.g_optionSetInfo.Reset();

        //Load value
        LoadVal();

        //Reset textures 
        SetTexture(1, nBGM);
        // Parent indices 1 to 18 follow the item order used by PressedLRButton and itemObj.
        SetTexture(2, nBgType);
        SetTexture(3, nGameVoice);
        SetTexture(4, nShowKiki);
        SetTexture(5, nShowOte1);
        SetTexture(6, nShowOteDJ);    
        SetTexture(7, nShowPosition);
        SetTexture(8, nKifuSpeed);    
        SetTexture(9, nShowMoveable); 
        SetTexture(10, bShowLastMove);
        SetTexture(11, nKomaAni);     
        SetTexture(12, nKomaType);    
        SetTexture(13, nUseJoseki);   
        SetTexture(14, nUseRandom);   
        SetTexture(15, nShowJoseki);  
        SetTexture(16, bShowBadMove); 
        SetTexture(17, nYomi);        
        SetTexture(18, nBoyomiSE);    
    }

    //All textures change
    private void SetAllTextures()
    {
        // Same mapping of item number to field as in Reset. Each value must stay inside its
        // opContent array, or SetTexture indexes out of range.
        SetTexture(1, nBGM);
        SetTexture(2, nBgType);
        SetTexture(3, nGameVoice);
        SetTexture(4, nShowKiki);
        SetTexture(5, nShowOte1);
        SetTexture(6, nShowOteDJ);
        SetTexture(7, nShowPosition);
        SetTexture(8, nKifuSpeed);
        SetTexture(9, nShowMoveable);
        SetTexture(10, bShowLastMove);
        SetTexture(11, nKomaAni);
        SetTexture(12, nKomaType);
        SetTexture(13, nUseJoseki);
        SetTexture(14, nUseRandom);
        SetTexture(15, nShowJoseki);
        SetTexture(16, bShowBadMove);
        SetTexture(17, nYomi);
        SetTexture(18, nBoyomiSE);
    }
    #endregion


    //取得標題
    public void SetParamTitle( int kind )
    {
    }

    #region OnChanges

    //BGM
    public void OnChange1(int direction)
    {
        // Direction 0 steps down and 1 steps up, both wrapping over the two values 0 and 1. Any
        // other direction leaves the value unchanged but still redraws the image.
        if (direction == 0)
        {
            nBGM--;
            if (nBGM < 0)
                nBGM = 1;
        }
        else if (direction == 1)
        {
            nBGM++;
            if (nBGM > 1)
                nBGM = 0;
        }
        SetTexture(1, nBGM);
    }

    //背景種類
    public void OnChange2(int direction)
    {
        // Four options, 0 to 3. Stepping down from 0 wraps to 3, and stepping up from 3 wraps to
        // 0.
        if (direction == 0)
        {
            nBgType--;
            if (nBgType < 0)
                nBgType = 3;
        }
        else if (direction == 1)
        {
            nBgType++;
            if (nBgType > 3)
                nBgType = 0;
        }
        SetTexture(2, nBgType);
    }

    //ゲーム効果音
    public void OnChange3(int direction)
    {
        if (direction == 0)
        {
            nGameVoice--;
            if (nGameVoice < 0)
                nGameVoice = 1;
        }
        else if (direction == 1)
        {
            nGameVoice++;
            if (nGameVoice > 1)
                nGameVoice = 0;
        }
        SetTexture(3, nGameVoice);
    }

    //盤面
    public void OnChange4(int direction)
    {
        if (direction == 0)
        {
            nShowKiki--;
            if (nShowKiki < 0)
                nShowKiki = 1;
        }
        else if (direction == 1)
        {
            nShowKiki++;
            if (nShowKiki > 1)
                nShowKiki = 0;
        }  
        SetTexture(4, nShowKiki);
    }

    //対局者表示
    public void OnChange5(int direction)
    {
        // Three options, 0 to 2, which matches the three names in opContent_5.
        if (direction == 0)
        {
            nShowOte1--;
            if (nShowOte1 < 0)
                nShowOte1 = 2;
        }
        else if (direction == 1)
        {
            nShowOte1++;
            if (nShowOte1 > 2)
                nShowOte1 = 0;
        }
        SetTexture(5, nShowOte1);
    }

    //棋譜の読み方
    public void OnChange6(int direction)
    {
        // Three options, 0 to 2, which matches the three names in opContent_6.
        if (direction == 0)
        {
            nShowOteDJ--;
            if (nShowOteDJ < 0)
                nShowOteDJ = 2;
        }
        else if (direction == 1)
        {
            nShowOteDJ++;
            if (nShowOteDJ > 2)
                nShowOteDJ = 0;
        }
        SetTexture(6, nShowOteDJ);
    }
   
    //評価値表示
    public void OnChange7(int direction)
    {
        if (direction == 0)
        {
            nShowPosition--;
            if (nShowPosition < 0)
                nShowPosition = 1;
        }
        else if (direction == 1)
        {
            nShowPosition++;
            if (nShowPosition > 1)
                nShowPosition = 0;
        }
        SetTexture(7, nShowPosition);
    }
    
    //棋譜の再生速度
    public void OnChange8(int direction)
    {
        // Three options, 0 to 2, which matches opContent_8.
        if (direction == 0)
        {
            nKifuSpeed--;
            if (nKifuSpeed < 0)
                nKifuSpeed = 2;
        }
        else if (direction == 1)
        {
            nKifuSpeed++;
            if (nKifuSpeed > 2)
                nKifuSpeed = 0;
        }
        SetTexture(8, nKifuSpeed);
    }

    //可動範囲表示
    public void OnChange9(int direction)
    {
        if (direction == 0)
        {
            nShowMoveable--;
            if (nShowMoveable < 0)
                nShowMoveable = 1;
        }
        else if (direction == 1)
        {
            nShowMoveable++;
            if (nShowMoveable > 1)
                nShowMoveable = 0;
        }
        SetTexture(9, nShowMoveable);
    }

    //前回の手表示
    public void OnChange10(int direction)
    {
        if (direction == 0)
        {
            bShowLastMove--;
            if (bShowLastMove < 0)
                bShowLastMove = 1;
        }
        else if (direction == 1)
        {
            bShowLastMove++;
            if (bShowLastMove > 1)
                bShowLastMove = 0;
        }
        SetTexture(10, bShowLastMove);
    }
    
    //駒の動き
    public void OnChange11(int direction)
    {
        if (direction == 0)
        {
            nKomaAni--;
            if (nKomaAni < 0)
                nKomaAni = 1;
        }
        else if (direction == 1)
        {
            nKomaAni++;
            if (nKomaAni > 1)
                nKomaAni = 0;
        }
        SetTexture(11, nKomaAni);    
    }

    //駒の色
    public void OnChange12(int direction)
    {
        // Seven options, 0 to 6. ChangeFoucsTexture also uses this value to pick the focus image
        // for item 12, which is why Update refreshes focus after each left or right press.
        if (direction == 0)
        {
            nKomaType--;
            if (nKomaType < 0)
                nKomaType = 6;
        }
        else if (direction == 1)
        {
            nKomaType++;
            if (nKomaType > 6)
                nKomaType = 0;
        }
        SetTexture(12, nKomaType);
    }
    
    //定跡機能
    public void OnChange13(int direction)
    {
        if (direction == 0)
        {
            nUseJoseki--;
            if (nUseJoseki < 0)
                nUseJoseki = 1;
        }
        else if (direction == 1)
        {
            nUseJoseki++;
            if (nUseJoseki > 1)
                nUseJoseki = 0;
        }

        SetTexture(13, nUseJoseki);
    }
    
    //定跡手のランダム選択
    public void OnChange14(int direction)
    {
        if (direction == 0)
        {
            nUseRandom--;
            if (nUseRandom < 0)
                nUseRandom = 1;
        }
        else if (direction == 1)
        {
            nUseRandom++;
            if (nUseRandom > 1)
                nUseRandom = 0;
        }
        SetTexture(14, nUseRandom);
    }
    
    //定跡表示
    public void OnChange15(int direction)
    {
        if (direction == 0)
        {
            nShowJoseki--;
            if (nShowJoseki < 0)
                nShowJoseki = 1;
        }
        else if (direction == 1)
        {
            nShowJoseki++;
            if (nShowJoseki > 1)
                nShowJoseki = 0;
        }
        SetTexture(15, nShowJoseki);
    }
    
    //悪手表示
    public void OnChange16(int direction)
    {
        if (direction == 0)
        {
            bShowBadMove--;
            if (bShowBadMove < 0)
                bShowBadMove = 1;
        }
        else if (direction == 1)
        {
            bShowBadMove++;
            if (bShowBadMove > 1)
                bShowBadMove = 0;
        }
        SetTexture(16, bShowBadMove);
    }
    
    //読み筋表示
    public void OnChange17(int direction)
    {
        if (direction == 0)
        {
            nYomi--;
            if (nYomi < 0)
                nYomi = 1;
        }
        else if (direction == 1)
        {
            nYomi++;
            if (nYomi > 1)
                nYomi = 0;
        }
        SetTexture(17, nYomi);
    }
   
    //棋譜読み上げ音声
    public void OnChange18(int direction)
    {
        if (direction == 0)
        {
            nBoyomiSE--;
            if (nBoyomiSE < 0)
                nBoyomiSE = 1;
        }
        else if (direction == 1)
        {
            nBoyomiSE++;
            if (nBoyomiSE > 1)
                nBoyomiSE = 0;
        }
        SetTexture(18, nBoyomiSE);
    }
    #endregion

    //Image Set
    public void SetTexture(int parentIdx, int childIdx)
    {
        // Loads a texture from the Resources path "UI/OP1/" plus the name the value selects from
        // item parentIdx's array. It then places the texture on the "SetParamParam_1" child of
        // itemObj[parentIdx - 1].
        switch (parentIdx)
        {
            case 1:
                tex = Resources.Load("UI/OP1/" + opContent_1[childIdx]) as Texture;
                break;

            case 2:
                tex = Resources.Load("UI/OP1/" + opContent_2[childIdx]) as Texture;
                break;

            case 3:
                tex = Resources.Load("UI/OP1/" + opContent_3[childIdx]) as Texture;
                break;

            case 4:
                tex = Resources.Load("UI/OP1/" + opContent_4[childIdx]) as Texture;
                break;

            case 5:
                tex = Resources.Load("UI/OP1/" + opContent_5[childIdx]) as Texture;
                break;

            case 6:
                tex = Resources.Load("UI/OP1/" + opContent_6[childIdx]) as Texture;
                break;

            case 7:
                tex = Resources.Load("UI/OP1/" + opContent_7[childIdx]) as Texture;
                break;

            case 8:
                tex = Resources.Load("UI/OP1/" + opContent_8[childIdx]) as Texture;
                break;

            case 9:
                tex = Resources.Load("UI/OP1/" + opContent_9[childIdx]) as Texture;
                break;

            case 10:
                tex = Resources.Load("UI/OP1/" + opContent_10[childIdx]) as Texture;
                break;

            case 11:
                tex = Resources.Load("UI/OP1/" + opContent_11[childIdx]) as Texture;
                break;

            case 12:
                tex = Resources.Load("UI/OP1/" + opContent_12[childIdx]) as Texture;
                break;

            case 13:
                tex = Resources.Load("UI/OP1/" + opContent_13[childIdx]) as Texture;
                break;

            case 14:
                tex = Resources.Load("UI/OP1/" + opContent_14[childIdx]) as Texture;
                break;

            case 15:
                tex = Resources.Load("UI/OP1/" + opContent_15[childIdx]) as Texture;
                break;

            case 16:
                tex = Resources.Load("UI/OP1/" + opContent_16[childIdx]) as Texture;
                break;

            case 17:
                // Item 17 uses its two names in reverse order. The value 0 shows entry 1 and the
                // value 1 shows entry 0, because (childIdx + 1) % 2 swaps them.
                tex = Resources.Load("UI/OP1/" + opContent_17[(childIdx + 1) % 2]) as Texture;
                break;

            case 18:
                tex = Resources.Load("UI/OP1/" + opContent_18[childIdx]) as Texture;
                break;
        }

        // The item object needs a child named exactly "SetParamParam_1" with a UITexture, or Find
        // returns null and this line throws.
        itemObj[parentIdx - 1].transform.Find("SetParamParam_1").GetComponent<UITexture>().mainTexture = tex;
    }

    //paging
    public void OnClickedBigArrow(int direction)
    {
        // Direction 0 goes back a page and any other value goes forward, wrapping over the five
        // pages 0 to 4. For example, going back from page 0 lands on page 4.
        if (direction == 0)
        {
            curActivePageNum--;
            if (curActivePageNum < 0)
                curActivePageNum = 4;
        }
        else
        {
            curActivePageNum++;
            if (curActivePageNum > 4)
                curActivePageNum = 0;
        }

        // The indicator is refreshed before the page itself. ChangePage also moves the selection
        // to the new page's first item.
        ChangePageIndexAnimation();
        ChangePage();
    }

    //Pageの移動
    public void OnClickPageIndex( int idx )
    {
        // The index is stored as given. Values outside 0 to 4 leave every page and indicator
        // deselected, and later key handling builds child paths from the bad number.
        curActivePageNum = idx;     
        ChangePageIndexAnimation();
        ChangePage();
    }

    //Pageindexerアニメーション変更
    private void ChangePageIndexAnimation()
    {
	    // Marks exactly one of the five indicators as selected, the one matching curActivePageNum,
	    // and deselects the rest.
	    for(int id=0; id<5; id++)
	    {
		    if(id == curActivePageNum)
		    {
                pageIndexerObj[id].GetComponent<PageIndexerController>().Selected();
		    }else
		    {
                pageIndexerObj[id].GetComponent<PageIndexerController>().Deselected();
		    }	
	    }
    }

    //画面切り替え
    private void ChangePage()
    {
	    for(int id=0; id<5; id++)
	    {
		    if(id == curActivePageNum)
		    {
                // Shows the active root, hides the others, and moves the selection to the page's
                // first item. For example, page 2 sets curSelectedItemIdx to 2*4+1 = 9.
                pageRootObj[id].GetComponent<SetParamRootAction>().ActiveRoot(1);
                curSelectedItemIdx = curActivePageNum * 4 + 1;
		    }else
		    {
                pageRootObj[id].GetComponent<SetParamRootAction>().ActiveRoot(0);
		    }	
	    }
    }

    //Focus on shell texture changes 
    public void ChangeFoucsTexture(int focusIndex)
    {
        string shellFocusingText;  
        // Index 11 is item 12, the piece color, whose focus image depends on nKomaType. For
        // nKomaType 0 to 5, (n+1) % 7 gives 1 to 6. For 6 it gives 0, which the conditional turns
        // into 7. The suffix is therefore always "_01" to "_07".
        if (focusIndex == 11)
        {
            int currentKomaDesign = (nKomaType + 1) % 7 == 0 ? 7 : (nKomaType + 1) % 7;            
            shellFocusingText = focusText[focusIndex] + "_0" + currentKomaDesign.ToString();
        }
        else
        {
            shellFocusingText = focusText[focusIndex];
        }

        // The finished name is passed to the SettingWnd component on the parent object, so the
        // panel must sit under one.
        transform.parent.GetComponent<SettingWnd>().SetFocusTexture(shellFocusingText);
    }

    /// <summary>
    /// Lets other components set the highlighted item. The value must be 1 to 18, because
    /// Initialize and PressedLRButton subtract one from it to index arrays.
    /// </summary>
    public void SetCurrentSelectedItemIdx(int idx)
    {
        curSelectedItemIdx = idx;        
    }
    public void OnInitWindow()
    {
        Init();
    }

    //Focus on shell with texture change
    public void Initialize()
    {
        // Shows the focus image for the item that is currently highlighted. Init resets that item
        // to 1, so after OnInitWindow this shows the first entry.
        ChangeFoucsTexture(curSelectedItemIdx - 1);
    }

    /// <summary>
    /// The fade starts at once, while keys stay locked until ChangeLockState finishes, so input
    /// during the fade-in is ignored.
    /// </summary>
    public void OnShowWindow()
    {
        FadeInAnim();
        StartCoroutine(ChangeLockState());
    }

    IEnumerator ChangeLockState()
    {
        yield return new WaitForSeconds(0.5f);
        isEnableKey = true;
    }

    //Fade in
    private void FadeInAnim()
    {
        // The 0.5 s timing and the scale move from 0.875 to 1 and alpha from 0 to 1 mirror the
        // start state that Init leaves.
        transform.GetComponent<AnimationSolver>().FadeIn(0.5f, 0.5f, 0f, 1f, Vector3.one * 0.875f, Vector3.one);
    }

    //Fade out
    private void FadeOutAnim()
    {  
        transform.GetComponent<AnimationSolver>().FadeIn(0f, 0.3f, 1f, 0f, Vector3.one, Vector3.one * 0.9f);
    }

    /// <summary>
    /// Keys are disabled first so no input is handled during the fade-out. HidePanel then forces
    /// alpha to 0 after 0.33 s, just after the 0.3 s fade value passed in FadeOutAnim.
    /// </summary>
    public void MyDestroy()
    {
        isEnableKey = false;
        FadeOutAnim();
        StartCoroutine(HidePanel(0.33f));
    }

    IEnumerator HidePanel(float delay)
    {
        yield return new WaitForSeconds(delay);
        transform.GetComponent<UIWidget>().alpha = 0;
    }
    
    void OnCommand(int nCommand)
    {
    }

    private void Update()
    {
        // Nothing below runs until ChangeLockState sets the flag. GetKeyUp fires on key release,
        // and the else-if chain handles at most one key per frame.
        if (!isEnableKey)					//unlock check
            return;

        if (Input.GetKeyUp(KeyCode.LeftArrow))						     //왼쪽 커서키 이동
        {
            SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_SYOGI_CURSOR);
            // Changes the highlighted item's value, then refreshes its focus image. For item 12
            // that image depends on the new piece color.
            PressedLRButton(true);
            ChangeFoucsTexture(curSelectedItemIdx - 1);
        }

        else if (Input.GetKeyUp(KeyCode.RightArrow))					    //오른쪽 커서키 이동
        {
            SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_SYOGI_CURSOR);
            PressedLRButton( false );
            ChangeFoucsTexture(curSelectedItemIdx - 1);
        }

        else if (Input.GetKeyUp(KeyCode.UpArrow))						    //상방향 커서키 이동
        {
            SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_SYOGI_CURSOR);
		    // Moves up within the current page's four items, wrapping to the bottom. On page 4,
		    // item 17 becomes 16, which is at or below 16, so it goes to 20 and is then clamped to
		    // 18, the last real item.
		    curSelectedItemIdx--;
		    if( curSelectedItemIdx <= curActivePageNum*4){
			    curSelectedItemIdx+=4;
		    }
		    if(curSelectedItemIdx > 18 ){
			    curSelectedItemIdx = 18;
		    }
		    // Expects children named "Root{page}/SetParam_{item}" under this object, and hands the
		    // found item to that page's SetParamRootAction to select it.
		    GameObject obj = transform.Find("Root"+curActivePageNum.ToString()+"/SetParam_"+curSelectedItemIdx.ToString()).gameObject;
		    transform.Find("Root"+curActivePageNum.ToString()).GetComponent<SetParamRootAction>().SelectSetParm( obj );
        }

        else if (Input.GetKeyUp(KeyCode.DownArrow))					        //하방향 커서키 이동
        {
            SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_SYOGI_CURSOR);
	        // Moves down within the page, wrapping to its first item. The second check covers page
	        // 4, where 18 becomes 19, which is not above 20 but is above 18, so it wraps to 17.
	        curSelectedItemIdx ++;
	        if(curSelectedItemIdx > (curActivePageNum+1)*4 ){
		        curSelectedItemIdx = curActivePageNum*4+1;
	        }
	        if(curSelectedItemIdx > 18 ){
		        curSelectedItemIdx = curActivePageNum*4+1;
	        }
	        GameObject obj = transform.Find("Root"+curActivePageNum.ToString()+"/SetParam_"+curSelectedItemIdx.ToString()).gameObject;
	        transform.Find("Root"+curActivePageNum.ToString()).GetComponent<SetParamRootAction>().SelectSetParm( obj );
        }
        else if (Input.GetKeyUp(KeyCode.L))						    //페이징 왼쪽으로 이동
        {
            // The L and R keys go through the page arrow buttons rather than calling
            // OnClickedBigArrow directly. This needs children named "PageArrowL" and "PageArrowR"
            // with BigArrowButton components.
            transform.Find("PageArrowL").GetComponent<BigArrowButton>().PressedArrowLeft();
        }
        else if (Input.GetKeyUp(KeyCode.R))					        //페이징 오른쪽으로 이동
        {
            transform.Find("PageArrowR").GetComponent<BigArrowButton>().PressedArrowRight();
        }
    }

    //Play an audio when up and down key is clicked
    public void PlayCursorAudio()
    {
        SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_SYOGI_CURSOR);
    }

    /// <summary>
    /// Turns the key side into the direction code the OnChange handlers use, 0 for left and 1 for
    /// right. It only changes the value when the highlighted row's IndivSetItemAction reports
    /// ishighLight.
    /// </summary>
    private void PressedLRButton( bool isLeft )
    {
        int leftRight;
        if( isLeft )
        {
            leftRight = 0;
        }else
        {
            leftRight = 1;
        }

        if (!itemObj[curSelectedItemIdx - 1].transform.GetComponent<IndivSetItemAction>().ishighLight)
        {
            return;
        }
    
        // Item number N calls OnChangeN. Values outside 1 to 18 match no case, but the itemObj
        // lookup before the switch would already fail for them.
        switch( curSelectedItemIdx )
        {
            case  1:OnChange1( leftRight );break;
            case  2:OnChange2( leftRight );break;
            case  3:OnChange3( leftRight );break;
            case  4:OnChange4( leftRight );break;
            case  5:OnChange5( leftRight );break;
            case  6:OnChange6( leftRight );break;
            case  7:OnChange7( leftRight );break;
            case  8:OnChange8( leftRight );break;
            case  9:OnChange9( leftRight );break;
            case 10:OnChange10( leftRight );break;
            case 11:OnChange11( leftRight );break;
            case 12:OnChange12( leftRight );break;
            case 13:OnChange13( leftRight );break;
            case 14:OnChange14( leftRight );break;
            case 15:OnChange15( leftRight );break;
            case 16:OnChange16( leftRight );break;
            case 17:OnChange17( leftRight );break;
            case 18:OnChange18( leftRight );break;
        }
    }
}
