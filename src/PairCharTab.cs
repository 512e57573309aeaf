/*
 * Runs the pair-mode character picker: seven character buttons, a focus marker, and a detail panel
 * with a portrait, lock mark, name, stars, two text labels and win/loss/draw counts. The unlock
 * progress from Global.g_userInfo.GetPairLocked is clamped to at least 1, and it decides for each
 * index whether a character is unlocked, half-locked or fully locked; every table below is indexed
 * by character. A selection change can come from the arrow keys in Update or from OnCommand. Each
 * change runs SetFocus, ShowSelectedPlayerInfo and ShowMyInfo and stores the choice in user info.
 * Input is gated by isEnableKey, which PairSettingWnd.EnableKey also sets, and a suspended game
 * found by CheckPauseData blocks input until OnClick_MessageControl handles the answer.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class PairCharTab : MonoBehaviour, MessageControlEvent
{
    /// <summary>
    /// Gates both Update and OnCommand. It is cleared while the pause dialog or the fade-out runs,
    /// and set again by ChangeLockState, PairSettingWnd.EnableKey or a No answer in the dialog.
    /// </summary>
    public bool isEnableKey;

    /// <summary>
    /// Button textures for unlocked characters, indexed by button 0 to 6 and loaded from Resources
    /// under UI/E1/.
    /// </summary>
    public static string[] g_Char_UnLocked = new string[] {
       "E2_chSn01","E2_chSn02","E2_chSn03","E2_chSn04","E2_chSn05","E2_chSn06","E2_chSn07"
    };
    /// <summary>
    /// Button textures for locked buttons. Entries 0 and 1 are empty because UpdateButtons, after
    /// clamping progress to 1, always draws buttons 0 and 1 from the unlocked table.
    /// </summary>
    public static string[] g_Char_Locked = new string[] { 
        "", "",
       "E2_chSn03_s","E2_chSn04_s","E2_chSn05_s","E2_chSn06_s","E2_chSn07_s"
    };
    /// <summary>
    /// Detail-panel portraits used when LockedStatus is negative, one for each selectable character
    /// 0 to 5.
    /// </summary>
    public static string[] g_Pair_UnLocked = new string[] {
      "E4_chSn01_b","E4_chSn02_b","E4_chSn03_b","E4_chSn04_b","E4_chSn05_b","E4_chSn06_b"
    };
    /// <summary>
    /// Portraits used when LockedStatus is positive. Indices 0 and 1 can never reach that state
    /// because progress is at least 1, hence the empty entries.
    /// </summary>
    public static string[] g_Pair_FullLocked = new string[]{
        "","",
       "E4_chSn03_bs01","E4_chSn04_bs01","E4_chSn05_bs01","E4_chSn06_bs01"
    };
    /// <summary>
    /// Portraits used when LockedStatus is zero, that is, when the index equals the progress value.
    /// Index 0 is empty since progress is never below 1.
    /// </summary>
    public static string[] g_Pair_HalfLocked = new string[]{
         "","E4_chSn02_bs02",
        "E4_chSn03_bs02","E4_chSn04_bs02","E4_chSn05_bs02","E4_chSn06_bs02"
    };
    /// <summary>
    /// Lock mark shown in both the half-locked and the fully locked case; index 0 is never locked.
    /// </summary>
    public static string[] g_Mark_Locked = new string[] {
        "","E4_Lock01","E4_Lock02","E4_Lock03","E4_Lock04","E4_Lock05"
    };
    public static string[] g_Name_UnLocked = new string[] {
        "E4_Msch01","E4_Msch02","E4_Msch03","E4_Msch04","E4_Msch05","E4_Msch06"
    };
    /// <summary>
    /// Name textures for the half-locked case, empty at index 0 for the same reason.
    /// </summary>
    public static string[] g_Name_HalfLocked = new string[] {
        "","E4_Msch12","E4_Msch13","E4_Msch14","E4_Msch15","E4_Msch16"
    };
    /// <summary>
    /// One shared name texture, used for every fully locked character.
    /// </summary>
    public static string g_Name_FullLocked = "E4_Msch99";

    /// <summary>
    /// Two text rows per character, read as g_Senpou[row, character] by ShowSelectedPlayerInfo.
    /// </summary>
    public static string[,] g_Senpou = new string[,] {
        {"横歩取り","角換わり","四間飛車","ひねり飛車","矢倉","中飛車"},
        {"森下システム","藤井システム","相掛かり","居飛車穴熊","居飛車","三間飛車"}
    };


    public enum PairChar_BTN_LIST                 //List of buttons on this screen
	{
		IDC_BTN_CHAR_1 = 0 ,
			
		IDC_BTN_CHAR_2 ,
		
		IDC_BTN_CHAR_3 ,
			
        IDC_BTN_CHAR_4 ,
	       
		IDC_BTN_CHAR_5 ,
		
		IDC_BTN_CHAR_6 ,

        IDC_BTN_CHAR_7,
    };

	/// <summary>
	/// Message body that CheckPauseData shows when a suspended pair game exists; the answer comes
	/// back through OnClick_MessageControl.
	/// </summary>
	private const string IDS_MSG_PAUSE_PAIR         = "中断データがあります。対局を再開しますか？\n（再開後、中断データは破棄されます）\n（新規対局を行うには中断している対局を終わらせる必要があります）";
    private const int CHARA_BTN_COUNT = 7;

    public GameObject chracterObj;
    public GameObject lockObj;
    public GameObject ChtPrm;
    public GameObject E2_chSn;
    public GameObject normalRoot;
    /// <summary>
    /// Entries 0 to 6 are the character buttons; entry 7 is the focus marker that SetFocus moves
    /// between them.
    /// </summary>
    public GameObject[] pairButton = new GameObject[8];
    private GameObject m_pBtnMenu;
    private int m_nSelCount;
	/// <summary>
	/// Current character index. The arrow keys keep it in 0 to 5, and it is written back through
	/// SetPairChara.
	/// </summary>
	public int m_nPairCharSelect;

    // Use this for initialization
    void Start()
    {
        // Adds the AnimationSolver that the fade methods fetch with GetComponent, so those calls
        // find one even when the object lacks it.
        if (GetComponent<AnimationSolver>() == null)
        {
            gameObject.AddComponent<AnimationSolver>();
        }
        if (ChtPrm.GetComponent<AnimationSolver>() == null)
        {
            ChtPrm.AddComponent<AnimationSolver>();
        }
        if (E2_chSn.GetComponent<AnimationSolver>() == null)
        {
            E2_chSn.AddComponent<AnimationSolver>();
        }
        // The focus marker gets SetFocus1 only when its solver is created here, not when one
        // already existed.
        if (pairButton[7].GetComponent<AnimationSolver>() == null)
        {
            pairButton[7].AddComponent<AnimationSolver>();
            pairButton[7].GetComponent<AnimationSolver>().SetFocus1();
        }
    }

    public void OnInitWindow()
    {
        UpdateButtons();
    }

    private void UpdateButtons()
    {
        // Progress is clamped to at least 1, the same rule LockedStatus uses. Example: progress 3
        // gives unlocked textures on buttons 0 to 3 and locked ones on 4 to 6; character 3 is
        // half-locked in the detail panel but still gets the unlocked button art.
        int pLocked = Global.g_userInfo.GetPairLocked();
        if(pLocked < 1)
        {
            pLocked = 1;
        }
        for(int i = 0; i < pLocked+1; i++)
        {
            pairButton[i].GetComponent<UITexture>().mainTexture = Resources.Load("UI/E1/" + g_Char_UnLocked[i]) as Texture;
        }
        for (int i = pLocked+1; i < CHARA_BTN_COUNT; i++)
        {
            pairButton[i].GetComponent<UITexture>().mainTexture = Resources.Load("UI/E1/" + g_Char_Locked[i]) as Texture;
        }
    }

    public void Initialize()
    {
        // Restores the stored selection before any of the index-based drawing below runs.
        m_nPairCharSelect = Global.g_userInfo.GetPairChara();
        normalRoot.GetComponent<UIWidget>().alpha = 1.0f; 
        SetFocus();
        UpdateButtons();
        ShowSelectedPlayerInfo();
        ShowMyInfo();
        // Zeroes this panel's alpha and gives the solvers the same start arguments that FadeInAnim
        // later animates from; OnShowWindow calls FadeInAnim right after this.
        GetComponent<UIWidget>().alpha = 0;
        GetComponent<AnimationSolver>().FadeIn(0f, 0f, 0f, 0f);
        ChtPrm.GetComponent<AnimationSolver>().FadeIn(0f, 0f, 1f, 1f, Vector3.one * 0.8f, Vector3.one * 0.8f);
        E2_chSn.GetComponent<AnimationSolver>().FadeIn(0f, 0f, 1f, 1f, Vector3.one * 0.8f, Vector3.one * 0.8f);
    }

    public void SetFocus()
    {
        // Places the marker halfway between the selected button and the next one: selection 2 puts
        // it at the midpoint of buttons 2 and 3, and selection 5 pairs button 5 with button 6.
        Vector3 pos = (pairButton[m_nPairCharSelect].transform.position + pairButton[m_nPairCharSelect+1].transform.position) / 2.0f;
        Debug.Log("Character Pos :" + pos);
        pairButton[7].transform.position = pos;
    }

    public void ShowSelectedPlayerInfo()
    {
        // 1.キャラクター絵表示
        int locked = LockedStatus(m_nPairCharSelect);
        if( locked < 0)
        {
            chracterObj.GetComponent<UITexture>().mainTexture = Resources.Load("UI/E1/" + g_Pair_UnLocked[m_nPairCharSelect]) as Texture;
            lockObj.GetComponent<UIWidget>().alpha = 0f;
            ChtPrm.transform.Find("ChtPrm_1/Ch_Name").GetComponent<UITexture>().mainTexture = Resources.Load("UI/E1/" + g_Name_UnLocked[m_nPairCharSelect]) as Texture;
        }
        else if( locked == 0)
        {
            chracterObj.GetComponent<UITexture>().mainTexture = Resources.Load("UI/E1/" + g_Pair_HalfLocked[m_nPairCharSelect]) as Texture;
            lockObj.GetComponent<UITexture>().mainTexture = Resources.Load("UI/E1/" + g_Mark_Locked[m_nPairCharSelect]) as Texture;
            lockObj.GetComponent<UIWidget>().alpha = 1f;
            ChtPrm.transform.Find("ChtPrm_1/Ch_Name").GetComponent<UITexture>().mainTexture = Resources.Load("UI/E1/" + g_Name_HalfLocked[m_nPairCharSelect]) as Texture;
        }
        else
        {
            chracterObj.GetComponent<UITexture>().mainTexture = Resources.Load("UI/E1/" + g_Pair_FullLocked[m_nPairCharSelect]) as Texture;
            lockObj.GetComponent<UITexture>().mainTexture = Resources.Load("UI/E1/" + g_Mark_Locked[m_nPairCharSelect]) as Texture;
            lockObj.GetComponent<UIWidget>().alpha = 1f;
            ChtPrm.transform.Find("ChtPrm_1/Ch_Name").GetComponent<UITexture>().mainTexture = Resources.Load("UI/E1/" + g_Name_FullLocked) as Texture;
        }

        // 2.キャラの最強レベル表示
        for (int i = 0; i < CHARA_BTN_COUNT - 1; i++)
        {
            if (i <= m_nPairCharSelect)
            {
                ChtPrm.transform.Find("ChtPrm_1/ChtPrmStar_" + (i + 1)).GetComponent<UITexture>().enabled = true;
            }
            else
            {
                ChtPrm.transform.Find("ChtPrm_1/ChtPrmStar_" + (i + 1)).GetComponent<UITexture>().enabled = false;
            }
        }
        // 3.戦法情報
        ChtPrm.transform.Find("ChtPrm_1/ChtPrmSt_text_1").GetComponent<UILabel>().text = g_Senpou[0,m_nPairCharSelect];
        ChtPrm.transform.Find("ChtPrm_1/ChtPrmSt_text_2").GetComponent<UILabel>().text = g_Senpou[1, m_nPairCharSelect];
    }

    public void ShowMyInfo()
    {
        // D4 pads each count to four digits, so 12 wins is shown as 0012.
        ChtPrm.transform.Find("ChtPrm_2/ChtScoreWin_text").GetComponent<UILabel>().text = string.Format("{0:D4}", Global.g_userInfo.GetPairWin(m_nPairCharSelect)); 
        ChtPrm.transform.Find("ChtPrm_2/ChtScoreLose_text").GetComponent<UILabel>().text = string.Format("{0:D4}", Global.g_userInfo.GetPairLose(m_nPairCharSelect));
        ChtPrm.transform.Find("ChtPrm_2/ChtScoreDw_text").GetComponent<UILabel>().text = string.Format("{0:D4}", Global.g_userInfo.GetPairDraw(m_nPairCharSelect));
    }

    public bool CheckPauseData()
    {
        // Checks pause slot 0. A result of 1 disables input on both this tab and the window and
        // opens the message with this object as listener, so OnClick_MessageControl gets the
        // answer; returning true tells callers to stop.
        int ret = Game.GameEngine.IsPauseData(0);
        if (ret == 1)
        {
            isEnableKey = false;
            PairSettingWnd.Instance.EnableKey(false);
            MessageControl.OnShowWindow(IDS_MSG_PAUSE_PAIR, 0, (int)MessageControl.MessageID.MSG_PAUSE, this, -1, false);
            return true;
        }
        return false;
    }

    public void OnShowWindow()
    {
        // Drawing state is set before the fade-in. Input is enabled only when no suspended game is
        // pending; otherwise the dialog answer enables it again.
        Initialize();
        FadeInAnim();
        if (!CheckPauseData())
        {
            PairSettingWnd.Instance.EnableKey(true);
            // EnableKey already sets isEnableKey on this tab; the coroutine sets it again after
            // 0.5 seconds.
            StartCoroutine(ChangeLockState());
        }
    }

    private IEnumerator ChangeLockState()
    {
        yield return new WaitForSeconds(0.5f);
        isEnableKey = true;
    }
    

    /// <summary>
    /// Input stops first so no selection change lands during the fade. HidePanel then zeroes the
    /// alpha of this widget and of its first child after 0.33 seconds.
    /// </summary>
    public void MyDestroy()
    {
        isEnableKey = false;
        FadeOutAnim();
        StartCoroutine(HidePanel(0.33f));
    }

    public void SetBtnInitStatus()
    {

    }

    

    private void FadeInAnim()
    {
        GetComponent<AnimationSolver>().FadeIn(0.5f,0.5f,0,1);

        ChtPrm.GetComponent<AnimationSolver>().FadeIn(0f, 1f, 1f, 1f,Vector3.one * 0.8f, Vector3.one);
        E2_chSn.GetComponent<AnimationSolver>().FadeIn(0f, 1f, 1f, 1f, Vector3.one * 0.8f, Vector3.one);
    }

    private void FadeOutAnim()
    {
        if (!gameObject.activeSelf)
        {
            return;
        }

        
        GetComponent<AnimationSolver>().FadeIn(0f, 0.3f, 1, 0);
       
        ChtPrm.GetComponent<AnimationSolver>().FadeIn(0f, 0.3f, 1f, 1f,Vector3.one, Vector3.one * 0.8f);
        E2_chSn.GetComponent<AnimationSolver>().FadeIn(0f, 0.3f, 1f, 1f, Vector3.one, Vector3.one * 0.8f);
    }

    private IEnumerator HidePanel(float delay)
    {
        yield return new WaitForSeconds(delay);
        GetComponent<UIWidget>().alpha = 0;
        transform.GetChild(0).GetComponent<UIWidget>().alpha = 0;
    }


    /// <summary>
    /// Returns the character index minus the unlock progress, with progress at least 1. Example
    /// with progress 2: index 1 gives -1 (unlocked), index 2 gives 0 (half-locked) and index 4
    /// gives 2 (fully locked). Callers only test the sign and zero.
    /// </summary>
    public int LockedStatus(int nChara)
    {
        int nPairLocked = Global.g_userInfo.GetPairLocked();
        if(nPairLocked < 1)
        {
            nPairLocked = 1;
        }

        return nChara - nPairLocked;
    }

    /// <summary>
    /// Clicks routed by PairCharTabButtons set the selection by object name and then refresh as the
    /// arrow keys do, without a lock test. An unknown name keeps the old selection but still plays
    /// the sound and refreshes.
    /// </summary>
    public void OnCommand(string objName)
    {
        // 選択可能確認
        if (!isEnableKey)
        {
            return;
        }

        switch (objName)
        {
            case "chSn01_Pair":
                m_nPairCharSelect = 0;
                break;
            case "chSn02_Pair":
                m_nPairCharSelect = 1;
                break;
            case "chSn03_Pair":
                m_nPairCharSelect = 2;
                break;
            case "chSn04_Pair":
                m_nPairCharSelect = 3;
                break;
            case "chSn05_Pair":
                m_nPairCharSelect = 4;
                break;
            case "chSn06_Pair":
                m_nPairCharSelect = 5;
                break;
            case "chSn07_Pair":
                m_nPairCharSelect = 5;
                break;
        }
        SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_SET);
        SetFocus();
        ShowSelectedPlayerInfo();
        ShowMyInfo();
        Global.g_userInfo.SetPairChara(m_nPairCharSelect);
    }


    // Update is called once per frame
    void Update()
    {
        // 選択可能確認
        if(!isEnableKey)
        {
            return;
        }

        // Left from 0 wraps to 5 and right from 5 wraps to 0, so the keys cycle only characters 0
        // to 5; the choice is saved on every step.
        if (Input.GetKeyUp(KeyCode.LeftArrow))
        {
            if(m_nPairCharSelect <= 0)
            {
                m_nPairCharSelect = 5;
            }
            else
            {
                m_nPairCharSelect--;
            }
            Global.g_userInfo.SetPairChara(m_nPairCharSelect);
            SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_CURSOR);
            SetFocus();
            ShowSelectedPlayerInfo();
            ShowMyInfo();
        }
        else if (Input.GetKeyUp(KeyCode.RightArrow))
        {
            if(m_nPairCharSelect >= 5)
            {
                m_nPairCharSelect = 0;
            }
            else
            {
                m_nPairCharSelect++;
            }
            Global.g_userInfo.SetPairChara(m_nPairCharSelect);
            SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_CURSOR);
            SetFocus();
            ShowSelectedPlayerInfo();
            ShowMyInfo();
        }

        // A locked selection (LockedStatus zero or more) plays the refusal sound and stops here.
        // Otherwise, if no game is suspended, the choice is saved and the parent window's start
        // command runs, after which this tab stops taking keys.
        if (Input.GetKeyUp(KeyCode.A) || Input.GetKeyUp(KeyCode.Return) || Input.GetKeyUp(KeyCode.KeypadEnter) || Input.GetKeyUp(KeyCode.Space))
        {
            if(LockedStatus(m_nPairCharSelect) >= 0)
            {
                SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_NO);
                return;
            }
            SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_SET);
            if (!CheckPauseData())
            {
                // 合駒設定に渡す
                SetFocus();
                ShowSelectedPlayerInfo();
                ShowMyInfo();
                Global.g_userInfo.SetPairChara(m_nPairCharSelect);
                // 次のボタンへ
                transform.parent.GetComponent<PairSettingWnd>().OnCommand("btnStart");
                isEnableKey = false;
            }
        }
    }


    /// <summary>
    /// Reverses the lookup in PairSettingWnd.GotoGame. It searches PAIR_LEVELS[1..6] for the level
    /// and returns that index minus one, so a level equal to PAIR_LEVELS[4] yields character 3;
    /// with no match it returns 0.
    /// </summary>
    int getCharaFromCpuLevel(int nLevel)
    {
        int nSel = 0;
        for (int i = 1; i <= 6; i++)
        {
            if (Global.PAIR_LEVELS[i] == nLevel)
            {
                nSel = i - 1;
                break;
            }
        }
        return nSel;
    }
    /// <summary>
    /// Handles only the pause message. Yes resumes the game: it loads slot 0, sets continue mode,
    /// recovers the character from the resumed CPU level, saves, refreshes the option and player
    /// UI, closes the window and switches to the battle window. No enables input again on the tab
    /// and the window.
    /// </summary>
    public void OnClick_MessageControl(int messageID, int btnIndex)
	{
		if (messageID != (int)MessageControl.MessageID.MSG_PAUSE)
		{
			return;
		}

		switch((MessageControl.MsgBoxBtn)btnIndex)
		{
			case MessageControl.MsgBoxBtn.MB_OK:     //「はい」の場合
				{
                    int ret = Game.GameEngine.ImportPauseData(0);
                    Game.GameEngine.ExportGlobalInfos();

                    SoundManager.m_pYomiSound.StopBGM();
                    Global.g_userInfo.SetGameMode(Global.GAME_MODE.GAME_MODE_PAIR_CONT);
                    int nPairId = getCharaFromCpuLevel(Global.g_playRule.GetCpuLevel());
                    Global.g_userInfo.SetPairChara(nPairId);
                    ShogiSaveData.g_shogiSaveData.SaveSysData();
                    OptionTab.ME.UpdateUIToSettingValue(true);
                    PlayerInfoRootControl.ME.UpdateValueToSetting();
                    PairSettingWnd.Instance.MyDestroy();
					ShogiWndMgr.Instance.SwitchWindow((int)ShogiWndMgr.Win_Index.WND_REGULATION_BATTLE, (int)ShogiWndMgr.Win_Index.WND_GAMETOP);
                    GameRes.g_GameRes.StartCoroutine(GameRes.g_GameRes.CloseGameObjectWithoutWatch(PairSettingWnd.Instance.gameObject));

                }
				break;
			case MessageControl.MsgBoxBtn.MB_CANCEL: //「いいえ」の場合
				{
                    isEnableKey = true;
                    PairSettingWnd.Instance.EnableKey(true);
				}
				break;
		}
	}


}
