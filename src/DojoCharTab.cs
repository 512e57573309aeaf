/*
 * Drives a dojo character selection panel: eight character buttons, a movable focus marker, and a
 * parameter panel with the chosen character's portrait, name, stars, strategy labels, record
 * counts and two flag indicators. OnShowWindow initializes and fades in, then checks for saved
 * pause data. If there is some, keys stay disabled until the dialog's answer reaches
 * OnClick_MessageControl, which either resumes the paused game or re-enables keys. Button clicks
 * (OnCommand) and arrow keys (Update) both write m_nDojoCharSelect, redraw the panel and store the
 * choice in Global.g_userInfo.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DojoCharTab : MonoBehaviour, MessageControlEvent
{
    /// <summary>
    /// Slots 0 to 7 are the character buttons; slot 8 is the focus marker that SetFocus moves onto
    /// the selected button.
    /// </summary>
    public GameObject[] dojoButtons = new GameObject[9];

    public enum DojoChar_BTN_LIST
    {
        IDC_BTN_CHAR_1,
        IDC_BTN_CHAR_2,
        IDC_BTN_CHAR_3,
        IDC_BTN_CHAR_4,
        IDC_BTN_CHAR_5,
        IDC_BTN_CHAR_6,
        IDC_BTN_CHAR_7,
        IDC_BTN_CHAR_8
    }

    /// <summary>
    /// Texture names under UI/E1, indexed by character number 0 to 7: this array holds the large
    /// portrait for unlocked characters, and g_ChSn_bs holds the locked counterpart.
    /// </summary>
    public static string[]
    g_ChSn_b = {
        
        "E2_chSn01_b",
        "E2_chSn02_b",
        "E2_chSn03_b",
        "E2_chSn04_b",
        "E2_chSn05_b",
        "E2_chSn06_b",
        "E2_chSn07_b",
        "E2_chSn08_b"           

    };
    /// <summary>
    /// Entries 0 and 1 are empty because the unlocked count is clamped to at least two, so
    /// characters 0 and 1 never take the locked path.
    /// </summary>
    public static string[]
    g_ChSn_bs = {

        "",
        "",
        "E2_chSn03_bs",
        "E2_chSn04_bs",
        "E2_chSn05_bs",
        "E2_chSn06_bs",
        "E2_chSn07_bs",
        "E2_chSn08_bs"
    };
    /// <summary>
    /// Button textures for unlocked characters; g_ChSn_s holds the locked versions, which are again
    /// empty for 0 and 1.
    /// </summary>
    public static string[]
    g_ChSn = {

        "E2_chSn01",
        "E2_chSn02",
        "E2_chSn03",
        "E2_chSn04",
        "E2_chSn05",
        "E2_chSn06",
        "E2_chSn07",
        "E2_chSn08"

    };

    public static string[]
    g_ChSn_s = {

        "",
        "",
        "E2_chSn03_s",
        "E2_chSn04_s",
        "E2_chSn05_s",
        "E2_chSn06_s",
        "E2_chSn07_s",
        "E2_chSn08_s"

    };

    public static string[]
    g_Msch = {

        "E2_Msch01",
        "E2_Msch02",
        "E2_Msch03",
        "E2_Msch04",
        "E2_Msch05",
        "E2_Msch06",
        "E2_Msch07",
        "E2_Msch08"

    };

    public static string
    g_Msch_Locked = "E2_Msch99";

    /// <summary>
    /// Two rows of eight labels, one column per character: row 0 goes to ChtPrmSt_text_1 and row 1
    /// to ChtPrmSt_text_2, so character 7 gets an empty second label.
    /// </summary>
    public static string[,]
    g_Senpou = {

        {"美濃囲","横歩取り","角換わり","四間飛車","ひねり飛車","矢倉","中飛車","全戦法"},
        {"向かい飛車","森下システム","藤井システム","相掛かり","居飛車穴熊","居飛車","三間飛車" ,""}
    
    };


    public GameObject chracterObj;
    public GameObject lockObj;
    public GameObject ChtPrm;
    public GameObject E2_chSn;
    public GameObject normalRoot;

    public static DojoCharTab Instance;
    /// <summary>
    /// Gates OnCommand and Update; it is cleared while the pause dialog is open and by MyDestroy,
    /// and set again when the dialog's second button is pressed.
    /// </summary>
    public bool isEnableKey;

    private GameObject m_pBtnMenu;

    /// <summary>
    /// Character index 0 to 7; it also indexes dojoButtons, every texture array and g_Senpou, so
    /// values outside that range throw.
    /// </summary>
    public int m_nDojoCharSelect;
    private int m_nSelCount;

    private void Awake()
    {
        Instance = this;

        // The component is added on demand because Initialize and the fade methods call
        // AnimationSolver without null checks.
        if (transform.GetComponent<AnimationSolver>() == null)
        {
            gameObject.AddComponent<AnimationSolver>();
        }
    }

    private void Start()
    {
        if (transform.GetComponent<AnimationSolver>() == null)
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

        // SetFocus1 runs only when the marker's solver is newly created, not when one was already
        // attached.
        if (dojoButtons[8].GetComponent<AnimationSolver>() == null)
        {
            dojoButtons[8].AddComponent<AnimationSolver>();
            dojoButtons[8].GetComponent<AnimationSolver>().SetFocus1();
        }
    }

    public void OnInitWindow()
    {
        UpdateButtons();
    }

    /// <summary>
    /// Example: an unlocked count of 4 gives buttons 0 to 3 their normal texture and buttons 4 to 7
    /// the locked one. A stored count of 0 or 1 is treated as 2. Counts from 2 to 8 fit the eight
    /// texture entries.
    /// </summary>
    private void UpdateButtons()
    {
        int numOfUnlocked_ = Global.g_userInfo.GetDojoLocked();

        if (numOfUnlocked_ < 2)
            numOfUnlocked_ = 2;

        for (int i = 0; i < numOfUnlocked_; i++)
        {
            dojoButtons[i].GetComponent<UITexture>().mainTexture = Resources.Load("UI/E1/" + g_ChSn[i]) as Texture;
        }

        for (int i = numOfUnlocked_; i < 8; i++)
        {
            dojoButtons[i].GetComponent<UITexture>().mainTexture = Resources.Load("UI/E1/" + g_ChSn_s[i]) as Texture;
        }

    }

    /// <summary>
    /// Order matters: the selection is loaded from user info before SetFocus and the info panels
    /// read it.
    /// </summary>
    public void Initialize()
    {
        m_nDojoCharSelect = Global.g_userInfo.GetDojoChara();

        normalRoot.GetComponent<UIWidget>().alpha = 1;
        SetFocus();

        UpdateButtons();

        ShowSelectedPlayerInfo();
        ShowMyInfo();

        transform.GetComponent<UIWidget>().alpha = 0;
        transform.GetComponent<AnimationSolver>().FadeIn(0, 0, 0, 0);
        ChtPrm.GetComponent<AnimationSolver>().FadeIn(0, 0, 1, 1, Vector3.one * 0.8f, Vector3.one * 0.8f);
        E2_chSn.GetComponent<AnimationSolver>().FadeIn(0, 0, 1, 1, Vector3.one * 0.8f, Vector3.one * 0.8f);
    }

    public void SetFocus()
    {
        // Moves the marker in slot 8 onto the selected button's world position.
        dojoButtons[8].transform.position = dojoButtons[m_nDojoCharSelect].transform.position;
    }

    public void ShowSelectedPlayerInfo()
    {
        // A locked character shows the _bs portrait, the lock overlay and the shared locked name;
        // an unlocked one shows its own portrait and name with the overlay hidden.
        bool isLockedChar = IsLockedCharacter(m_nDojoCharSelect);

        if (isLockedChar)
        {
            chracterObj.GetComponent<UITexture>().mainTexture = Resources.Load("UI/E1/" + g_ChSn_bs[m_nDojoCharSelect]) as Texture;
            lockObj.GetComponent<UIWidget>().alpha = 1;

            ChtPrm.transform.Find("ChtPrm_1/Ch_Name").GetComponent<UITexture>().mainTexture = Resources.Load("UI/E1/" + g_Msch_Locked) as Texture;
        } else
        {
            chracterObj.GetComponent<UITexture>().mainTexture = Resources.Load("UI/E1/" + g_ChSn_b[m_nDojoCharSelect]) as Texture;
            lockObj.GetComponent<UIWidget>().alpha = 0;

            ChtPrm.transform.Find("ChtPrm_1/Ch_Name").GetComponent<UITexture>().mainTexture = Resources.Load("UI/E1/" + g_Msch[m_nDojoCharSelect]) as Texture;
        }
        

        // Stars 1 to 7 are lit up to the selected index: selection 3 lights stars 1 to 3 and hides
        // 4 to 7, while selection 0 lights none.
        for (int i = 1; i < 8; i++)
        {
            if (i <= m_nDojoCharSelect)
            {
                ChtPrm.transform.Find("ChtPrm_1/ChtPrmStar_" + i).GetComponent<UITexture>().enabled = true;
            }
            else
            {
                ChtPrm.transform.Find("ChtPrm_1/ChtPrmStar_" + i).GetComponent<UITexture>().enabled = false;
            }
        }
        

        ChtPrm.transform.Find("ChtPrm_1/ChtPrmSt_text_1").GetComponent<UILabel>().text = g_Senpou[0,m_nDojoCharSelect];
        ChtPrm.transform.Find("ChtPrm_1/ChtPrmSt_text_2").GetComponent<UILabel>().text = g_Senpou[1, m_nDojoCharSelect];
    }

    public void ShowMyInfo()
    {
        // Bit 1 (value 2) drives the hint indicator and bit 0 (value 1) drives the wait indicator;
        // for example, 3 turns both on and 2 turns on only the hint.
        int winType_ = Global.g_userInfo.GetDojoWinType(m_nDojoCharSelect);

        if ((winType_ & (1 << 1)) != 0)
        {
            ChtPrm.transform.Find("ChtPrm_2/ChtStp_hint_on").GetComponent<UITexture>().enabled = true;
            ChtPrm.transform.Find("ChtPrm_2/ChtStp_hint_off").GetComponent<UITexture>().enabled = false;
        }
        else
        {
            ChtPrm.transform.Find("ChtPrm_2/ChtStp_hint_on").GetComponent<UITexture>().enabled = false;
            ChtPrm.transform.Find("ChtPrm_2/ChtStp_hint_off").GetComponent<UITexture>().enabled = true;

        }

        if ((winType_ & 1) != 0)
        {
            ChtPrm.transform.Find("ChtPrm_2/ChtStp_wait_on").GetComponent<UITexture>().enabled = true;
            ChtPrm.transform.Find("ChtPrm_2/ChtStp_wait_off").GetComponent<UITexture>().enabled = false;
        }
        else
        {
            ChtPrm.transform.Find("ChtPrm_2/ChtStp_wait_on").GetComponent<UITexture>().enabled = false;
            ChtPrm.transform.Find("ChtPrm_2/ChtStp_wait_off").GetComponent<UITexture>().enabled = true;

        }

        // D4 pads counts to four digits, so 7 displays as 0007; larger values print all their
        // digits.
        ChtPrm.transform.Find("ChtPrm_2/ChtScoreWin_text").GetComponent<UILabel>().text =
            string.Format("{0:D4}", Global.g_userInfo.GetDojoWin(m_nDojoCharSelect));
        ChtPrm.transform.Find("ChtPrm_2/ChtScoreLose_text").GetComponent<UILabel>().text =
            string.Format("{0:D4}", Global.g_userInfo.GetDojoLose(m_nDojoCharSelect));

        ChtPrm.transform.Find("ChtPrm_2/ChtScoreDw_text").GetComponent<UILabel>().text =
            string.Format("{0:D4}", Global.g_userInfo.GetDojoDraw(m_nDojoCharSelect));
        
    }

   
    /// <summary>
    /// Shown by CheckPauseData with IDS_MSGCON_DOJO_PLAY; the dialog's buttons come back to
    /// OnClick_MessageControl as index 0 or 1.
    /// </summary>
    private const string IDS_MSG_PAUSE_DOJO = "中断データがあります。対局を再開しますか？\n（再開後、中断データは破棄されます）\n（新規対局を行うには中断している対局を終わらせる必要があります）";

    public bool CheckPauseData()
    {
        int nRet_ = Game.GameEngine.IsPauseData((int)Game.GameEngine.PauseData.WSD_DOJO_DATA); 
        if (nRet_ == (int)Game.GameEngine.SaveRetCode.WSD_SAVE_ERROR_OK)
        {
            // WSD_SAVE_ERROR_OK is taken as pause data being present; keys on both this tab and
            // DojoSettingWnd stay disabled until the dialog is answered.
            isEnableKey = false;
            DojoSettingWnd.Instance.EnableKey(false);

            MessageControl.OnShowWindow(IDS_MSG_PAUSE_DOJO, 0, (int)MessageControl.MessageID.IDS_MSGCON_DOJO_PLAY, this);
            return true;
        }
        else
        {
            return false;
        }
    }

    public void OnShowWindow()
    {
        Initialize();
        FadeInAnim();

        // When no dialog is shown, DojoSettingWnd keys come back after 0.5 s; this tab's
        // isEnableKey is left as it was.
        if (!CheckPauseData())
        {
            StartCoroutine(ChangeLockState());
        }

    }

    IEnumerator ChangeLockState()
    {
        yield return new WaitForSeconds(0.5f);

        DojoSettingWnd.Instance.EnableKey(true);
    }

    public void MyDestroy()
    {
        isEnableKey = false;
        FadeOutAnim();
        // The hide delay matches the 0.33 passed to the FadeOutAnim calls, so the alpha is zeroed
        // once that animation is over.
        StartCoroutine(HidePanel(0.33f));
    }

    public void SetBtnInitStatus()
    {

    }


    

    #region Fade Animation
    void FadeInAnim()
    {
        transform.GetComponent<AnimationSolver>().FadeIn(0.5f, 0.5f, 0, 1);
        ChtPrm.GetComponent<AnimationSolver>().FadeIn(0, 1, 1, 1, Vector3.one * 0.8f, Vector3.one);
        E2_chSn.GetComponent<AnimationSolver>().FadeIn(0, 1, 1, 1, Vector3.one * 0.8f, Vector3.one);
    }

    void FadeOutAnim()
    {
        transform.GetComponent<AnimationSolver>().FadeIn(0, 0.33f, 1, 0);
        ChtPrm.GetComponent<AnimationSolver>().FadeIn(0, 0.33f, 1, 1, Vector3.one, Vector3.one * 0.8f);
        E2_chSn.GetComponent<AnimationSolver>().FadeIn(0, 0.33f, 1, 1, Vector3.one, Vector3.one * 0.8f);
    }

    IEnumerator HidePanel(float delay)
    {
        yield return new WaitForSeconds(delay);
        this.transform.GetComponent<UIWidget>().alpha = 0f;
    }
    #endregion

    /// <summary>
    /// Uses the same clamp as UpdateButtons so the buttons and the detail panel agree; with 4
    /// unlocked, indices 4 to 7 are locked.
    /// </summary>
    public bool IsLockedCharacter(int nChara)
    {
        int numOfUnlocked_ = Global.g_userInfo.GetDojoLocked();

        if (numOfUnlocked_ < 2)
            numOfUnlocked_ = 2;

        if (nChara >= numOfUnlocked_)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public void OnCommand(string objName)
    {
        // Ignored while keys are disabled, such as during the pause dialog or after MyDestroy.
        if (!isEnableKey)
            return;

        switch (objName)
        {
            // Each button name maps to a GAME_LEVEL value used as the character index, which also
            // picks the CPU level from DOJO_LEVELS for the dojo rules.
            case "chSn01_Normal":
                
                m_nDojoCharSelect = (int)Global.GAME_LEVEL.GAME_LEVEL_KYU_MASTER;
                DojoRuleTab.rule_dojo.nCpuLevel = Global.DOJO_LEVELS[m_nDojoCharSelect];
                break;
            case "chSn02_Normal":
                
                m_nDojoCharSelect = (int)Global.GAME_LEVEL.GAME_LEVEL_SHODAN;
                DojoRuleTab.rule_dojo.nCpuLevel = Global.DOJO_LEVELS[m_nDojoCharSelect];
                break;
            case "chSn03_Normal":
                m_nDojoCharSelect= (int)Global.GAME_LEVEL.GAME_LEVEL_NIDAN_1;
                DojoRuleTab.rule_dojo.nCpuLevel = Global.DOJO_LEVELS[m_nDojoCharSelect];
                break;
            case "chSn04_Normal":
                m_nDojoCharSelect = (int)Global.GAME_LEVEL.GAME_LEVEL_NIDAN_2;
                DojoRuleTab.rule_dojo.nCpuLevel = Global.DOJO_LEVELS[m_nDojoCharSelect];
                break;
            case "chSn05_Normal":
                m_nDojoCharSelect = (int)Global.GAME_LEVEL.GAME_LEVEL_SANDAN_1;
                DojoRuleTab.rule_dojo.nCpuLevel = Global.DOJO_LEVELS[m_nDojoCharSelect];
                break;
            case "chSn06_Normal":
                m_nDojoCharSelect = (int)Global.GAME_LEVEL.GAME_LEVEL_SANDAN_2;
                DojoRuleTab.rule_dojo.nCpuLevel = Global.DOJO_LEVELS[m_nDojoCharSelect];
                break;
            case "chSn07_Normal":
                m_nDojoCharSelect = (int)Global.GAME_LEVEL.GAME_LEVEL_SANDAN_3;
                DojoRuleTab.rule_dojo.nCpuLevel = Global.DOJO_LEVELS[m_nDojoCharSelect];
                break;
            case "chSn08_Normal":
                m_nDojoCharSelect = (int)Global.GAME_LEVEL.GAME_LEVEL_SANDAN_4;
                DojoRuleTab.rule_dojo.nCpuLevel = Global.DOJO_LEVELS[m_nDojoCharSelect];
                break;

        }

        // This also runs for unmatched names, in which case the current selection is redrawn and
        // stored unchanged. Locked characters can be selected too.
        SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_SET);

        SetFocus();
        ShowSelectedPlayerInfo();
        ShowMyInfo();

        Global.g_userInfo.SetDojoChara(m_nDojoCharSelect);
    }

    /// <summary>
    /// Reverse lookup of DOJO_LEVELS over the eight characters; it returns the first match, or 0
    /// when no entry equals nLevel.
    /// </summary>
    private int getCharaFromCpuLevel(int nLevel)
    {
        int ret = 0;
        for(int i = 0; i < 8; i++ )
        {
            if(Global.DOJO_LEVELS[i] == nLevel)
            {
                ret = i;
                break;
            }
        }

        return ret;
    }

    private void Update()
    {
        if (!isEnableKey)
            return;

        // GetKeyUp acts once per key release. Left wraps from KYU_MASTER to SANDAN_4, Right wraps
        // back, and both step through the indices in between.
        if (Input.GetKeyUp(KeyCode.LeftArrow))
        {
            if (m_nDojoCharSelect <= (int)Global.GAME_LEVEL.GAME_LEVEL_KYU_MASTER)
            {
                m_nDojoCharSelect = (int)Global.GAME_LEVEL.GAME_LEVEL_SANDAN_4;
            } else
            {
                m_nDojoCharSelect--;
            }

            Global.g_userInfo.SetDojoChara(m_nDojoCharSelect);
            SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_CURSOR);
            SetFocus();
            ShowSelectedPlayerInfo();
            ShowMyInfo();
        }
        else if (Input.GetKeyUp(KeyCode.RightArrow))
        {
            if (m_nDojoCharSelect >= (int)Global.GAME_LEVEL.GAME_LEVEL_SANDAN_4)
            {
                m_nDojoCharSelect = (int)Global.GAME_LEVEL.GAME_LEVEL_KYU_MASTER;
            }
            else
            {
                m_nDojoCharSelect ++;
                
            }
            Global.g_userInfo.SetDojoChara(m_nDojoCharSelect);
            SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_CURSOR);
            SetFocus();
            ShowSelectedPlayerInfo();
            ShowMyInfo();
        }
    }

    public void OnClick_MessageControl(int messageID, int btnIndex)
    {
        switch (messageID)
        {
            case (int)MessageControl.MessageID.IDS_MSGCON_DOJO_PLAY:
                switch (btnIndex)
                {
                    // Button 0 resumes the paused game: the saved data is imported, the character
                    // is recovered from the restored CPU level, system data is saved, the other UI
                    // is synced, and the settings window is closed while switching to player info.
                    case 0:
                        int nRet_ = Game.GameEngine.ImportPauseData( (int)Game.GameEngine.PauseData.WSD_DOJO_DATA);
                        Game.GameEngine.ExportGlobalInfos();
                        SoundManager.m_pYomiSound.StopBGM();

                        Global.g_userInfo.SetGameMode(Global.GAME_MODE.GAME_MODE_DOJO_CONT);

                        // The character is taken from the restored rule, not from the stored
                        // selection, so the saved character matches the game being resumed.
                        int nChara = getCharaFromCpuLevel(Global.g_playRule.GetCpuLevel());
                        Global.g_userInfo.SetDojoChara(nChara);

                        ShogiSaveData.g_shogiSaveData.SaveSysData();

                        OptionTab.ME.UpdateUIToSettingValue(true);
                        PlayerInfoRootControl.ME.UpdateValueToSetting();

                        DojoSettingWnd.Instance.MyDestroy();

                        ShogiWndMgr.Instance.SwitchWindow(ShogiWndMgr.WINDOW.WND_PLAYER_INFO, (int)ShogiWndMgr.ANIM.WSD_ANIM_OUT_CENTER_2);

                        GameRes.g_GameRes.StartCoroutine(GameRes.g_GameRes.CloseGameObjectWithoutWatch(DojoSettingWnd.Instance.gameObject));

                        break;
                    // Button 1 hands control back to this tab and the settings window without
                    // resuming.
                    case 1:
                        isEnableKey = true;
                        DojoSettingWnd.Instance.EnableKey(true);
                        break;
                }
                break;
            default:
                break;
        }
    }

}
