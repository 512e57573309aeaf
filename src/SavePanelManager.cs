/*
 * Drives the save-slot panel. It lists saved game records as grid items, moves a focus highlight
 * and a paged scrollbar by key or click, and writes a record into the chosen slot.
 * RefreshSaveItems rebuilds the grid from numbered info files and pads it with blank slots in
 * groups of five. OnCommand picks a slot with GetSavePos and either saves at once or asks
 * MessageControl to confirm an overwrite; the answer comes back in OnClick_MessageControl.
 * UpdateSaveItem writes a slot's labels and its info file. Keys work only while isEnableKey is
 * true, and the panel clears it while closing or while the overwrite prompt is open.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Collections;
using UnityEngine;

using Game;
using static GameRes;

#pragma warning disable CS0618

public class SavePanelManager : MonoBehaviour, MessageControlEvent
{
    /// <summary>
    /// Gates both Update and OnCommand. It is set one second after OnShowWindow and cleared in
    /// MyDestroy and while the overwrite prompt waits for an answer.
    /// </summary>
    private bool isEnableKey = false;

    /// <summary>
    /// Set in Awake to the most recently woken instance.
    /// </summary>
    public static SavePanelManager Instance;

    public GameObject dispTitle_Root;
    public GameObject saveItem_View;
    public GameObject save_Scrollbar;

    /// <summary>
    /// Awake replaces this with the first child of saveItem_View, so any inspector value is
    /// overwritten.
    /// </summary>
    public GameObject saveGrid;
    public GameObject saveItem;

    public GameObject m_btnSelect;
    public GameObject m_btnB;

    /// <summary>
    /// Prompt text shown through MessageControl before an existing record file is overwritten.
    /// </summary>
    public string IDS_OVERWRITE_TITLE = "プレイデータを上書きしますか？\n（プレイデータが初期化されます）";

    /// <summary>
    /// Zero-based index of the focused grid child, whose name is index + 1. Dividing it by 5 gives
    /// the scroll page it sits on.
    /// </summary>
    private int selectedBtnFocus = 0;

    /// <summary>
    /// When 1, closing with btnB resets it to 0 and calls ShogiWndMgr.SwitchWindow(0, 3).
    /// </summary>
    public int codeNumber = 0;

    /// <summary>
    /// Zero-based slot last chosen by GetSavePos. File names use savePos + 1, and both
    /// UpdateSaveItem and the overwrite confirmation read it.
    /// </summary>
    public int savePos = 0;

    //対局履歴保存最大件数
    public int LIMIT_COUNT = 100;

    /// <summary>
    /// Limits what info files may deserialize to. Only the full names of string[] and string
    /// resolve, and any other type name throws SerializationException inside RefreshSaveItems.
    /// </summary>
    private sealed class StringArrayBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            if (typeName == typeof(string[]).FullName)
            {
                return typeof(string[]);
            }
            if (typeName == typeof(string).FullName)
            {
                return typeof(string);
            }
            throw new SerializationException("Unexpected type in save info: " + typeName);
        }
    }

    #region Init() ============
    // Use this for initialization
    void Awake()
    {
        // Creates the SaveKifu folder under Application.dataPath when it is absent, so later
        // File.Create calls have a directory to write into.
        if (Directory.Exists(Application.dataPath + "/SaveKifu/") == false)
        {
            Directory.CreateDirectory(Application.dataPath + "/SaveKifu/");
        }

        Instance = this;

        // AnimationSolver is added only where it is missing: on the title root, its second and
        // third children, the item view and the scrollbar. The fade methods below call it on each
        // of these.
        if (dispTitle_Root.GetComponent<AnimationSolver>() == null)
        {
            dispTitle_Root.AddComponent<AnimationSolver>();
        }
        if (dispTitle_Root.transform.GetChild(1).gameObject.GetComponent<AnimationSolver>() == null)
        {
            dispTitle_Root.transform.GetChild(1).gameObject.AddComponent<AnimationSolver>();
        }
        if (dispTitle_Root.transform.GetChild(2).gameObject.GetComponent<AnimationSolver>() == null)
        {
            dispTitle_Root.transform.GetChild(2).gameObject.AddComponent<AnimationSolver>();
        }

        if (saveItem_View.GetComponent<AnimationSolver>() == null)
        {
            saveItem_View.AddComponent<AnimationSolver>();
        }
        if (save_Scrollbar.GetComponent<AnimationSolver>() == null)
        {
            save_Scrollbar.AddComponent<AnimationSolver>();
        }

        saveGrid = saveItem_View.transform.GetChild(0).gameObject;

        // Deactivates the panel 0.33 s after it wakes.
        StartCoroutine(HidePanel(0.33f));
    }

    void Start()
    {
    }
    #endregion

    #region key ==================
    public void EnableKey(bool enable)
    {
        isEnableKey = enable;
    }

    void Update()
    {
        // Input is ignored while the panel is fully transparent or keys are disabled.
        if (gameObject.GetComponent<UIPanel>().alpha == 0)
        {
            return;
        }

        if (!isEnableKey)
        {
            return;
        }

        // L and R scroll by a whole page without moving the focus.
        if (Input.GetKeyUp(KeyCode.L))
        {
            OnCommand("ArrowUp");
        }
        else if (Input.GetKeyUp(KeyCode.R))
        {
            OnCommand("ArrowDown");
        }
        else if (Input.GetKeyUp(KeyCode.UpArrow))
        {
            SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_SYOGI_CURSOR);

            selectedBtnFocus--;
			if( selectedBtnFocus < 0 ){
				selectedBtnFocus = 0;
			}
			UpdateBtnFocus();

            // perValue is the scrollbar step for one page of five items. With 15 children, (15 -
            // 5) / 5 = 2 in integer division, so perValue is 0.5. The visible page is the
            // scrollbar value divided by that step, truncated.
            float perValue = 1f / ((saveGrid.transform.childCount - 5) / 5);
            int index = (int)(save_Scrollbar.GetComponent<UIScrollBar>().value / perValue);

            // If the focus has moved above the visible page, the view scrolls back one page.
            if (index != selectedBtnFocus / 5)
            {
                OnCommand("ArrowUp");
            }
        }
        else if (Input.GetKeyUp(KeyCode.DownArrow))
        {
            SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_SYOGI_CURSOR);

            selectedBtnFocus++;
			// Clamped to the last grid child, which may be a blank padding slot.
			if( selectedBtnFocus >= saveGrid.transform.childCount ){
				selectedBtnFocus = saveGrid.transform.childCount-1;
			}
			UpdateBtnFocus();

            float perValue = 1f / ((saveGrid.transform.childCount - 5) / 5);
            int index = (int)(save_Scrollbar.GetComponent<UIScrollBar>().value / perValue);

            // Focus 5 while page 0 is shown gives 5 / 5 = 1, which differs from 0, so the view
            // scrolls down one page.
            if (index != selectedBtnFocus / 5)
            {
                OnCommand("ArrowDown");
            }
        }
        else if (Input.GetKeyUp(KeyCode.A)
                || Input.GetKeyUp(KeyCode.Return)
                || Input.GetKeyUp(KeyCode.KeypadEnter)
                || Input.GetKeyUp(KeyCode.Space))
        {
            // A, Return, keypad Enter and Space all confirm the focused slot.
            OnCommand("btnSelect");
        }
        else if (Input.GetKeyUp(KeyCode.B))
        {
            OnCommand("btnB");
        }
    }
    #endregion

    #region event ================
    /// <summary>
    /// Rebuilds the list from disk while the item view is transparent. The title, view and
    /// scrollbar are set to their starting poses, and the command buttons are hidden until
    /// FadeInAnim shows them.
    /// </summary>
    public void OnInitWindow()
    {
        saveItem_View.GetComponent<UIPanel>().alpha = 0.0f;
        RefreshSaveItems();

        dispTitle_Root.GetComponent<AnimationSolver>().FadeIn(0, 0, new Vector3(100, 0, 0), new Vector3(100, 0, 0), 0, 0);
        saveItem_View.GetComponent<AnimationSolver>().FadeIn(0, 0, 0, 0, Vector3.one * 0.9f, Vector3.one * 0.9f);
        save_Scrollbar.GetComponent<AnimationSolver>().FadeIn(0, 0, 0, 0, Vector3.one * 0.9f, Vector3.one * 0.9f);

        m_btnB.GetComponent<UITexture>().alpha = 0.0f;
        m_btnSelect.GetComponent<UITexture>().alpha = 0.0f;
    }

    /// <summary>
    /// Shows the panel and starts the fade-in. Keys are accepted only after ChangeLockState's
    /// one-second wait.
    /// </summary>
    public void OnShowWindow()
    {
        GetComponent<UIPanel>().alpha = 1.0f;
        FadeInAnim();

        StartCoroutine(ChangeLockState());

        UpdateBtnFocus();
    }

    public void FadeInAnim()
    {
        dispTitle_Root.GetComponent<AnimationSolver>().FadeIn(0.33f, 0.33f, new Vector3(100, 0, 0), new Vector3(0, 0, 0), 0.0f, 1.0f);
        saveItem_View.GetComponent<AnimationSolver>().FadeIn(0.5f, 0.5f, 0, 1, Vector3.one * 0.9f, Vector3.one);
        save_Scrollbar.GetComponent<AnimationSolver>().FadeIn(0.5f, 0.5f, 0, 1, Vector3.one * 0.9f, Vector3.one);

        ShowHideCmdButton(m_btnSelect, new Vector3(700f, -485f, 0f), new Vector3(700f, -465f, 0f), true);
        ShowHideCmdButton(m_btnB, new Vector3(-700f, -485f, 0f), new Vector3(-700f, -465f, 0f), true);
    }

    IEnumerator ChangeLockState()
    {
        yield return new WaitForSeconds(1.0f);
        isEnableKey = true;
    }

    /// <summary>
    /// Skips the animation when the button's alpha already matches the target (1 when showing, 0
    /// when hiding), so repeated calls do not restart it.
    /// </summary>
    void ShowHideCmdButton(GameObject target, Vector3 startPos, Vector3 targetPos, bool shState)
    {
        if (shState && target.GetComponent<UITexture>().alpha == 1.0f)
        {
            return;
        }
        else if (!shState && target.GetComponent<UITexture>().alpha == 0.0f)
        {
            return;
        }

        if (shState)
        {
            target.GetComponent<AnimationSolver>().FadeIn(0f, 0.33f, startPos, targetPos, 0f, 1f);
        }
        else if (!shState)
        {
            target.GetComponent<AnimationSolver>().FadeIn(0f, 0.33f, 1f, 0f);
        }
    }

    /// <summary>
    /// Button alphas are zeroed at once rather than faded, and HidePanel deactivates the GameObject
    /// after 0.33 s.
    /// </summary>
    public void FadeOutAnim()
    {
        dispTitle_Root.GetComponent<AnimationSolver>().FadeIn(0.0f, 0.3f, new Vector3(0, 0, 0), new Vector3(0, 20, 0), 1.0f, 0.0f);
        saveItem_View.GetComponent<AnimationSolver>().FadeIn(0.0f, 0.3f, 1, 0, Vector3.one, Vector3.one);
        save_Scrollbar.GetComponent<AnimationSolver>().FadeIn(0.0f, 0.0f, 1, 0, Vector3.one, Vector3.one);

        m_btnB.GetComponent<UITexture>().alpha = 0.0f;
        m_btnSelect.GetComponent<UITexture>().alpha = 0.0f;

        StartCoroutine(HidePanel(0.33f));
    }

    IEnumerator HidePanel(float delay)
    {
        yield return new WaitForSeconds(delay);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Closes the panel and hands input back to the menu that opened it. GameEngine.m_nOpenSaveKifu
    /// 1, 2 or 3 selects which menu is reactivated and focused; any other value reactivates none.
    /// The game board is shown in every case.
    /// </summary>
    public void MyDestroy()
    {
        isEnableKey = false;

        DeleteAllItems();
        FadeOutAnim();

        if (GameEngine.m_nOpenSaveKifu == 1)
        {
            g_GameRes.dMenu_Root.SetActive(true);
            g_GameRes.dMenu_Root.GetComponent<DMenu_Root>().EnableKey();
            g_GameRes.dMenu_Root.GetComponent<DMenu_Root>().SetFocus();
        }
        else if (GameEngine.m_nOpenSaveKifu == 2)
        {
            g_GameRes.pMenu_Root.SetActive(true);
            g_GameRes.pMenu_Root.GetComponent<PMenu_Root>().EnableKey();
            g_GameRes.pMenu_Root.GetComponent<PMenu_Root>().SetFocus();
        }
        else if (GameEngine.m_nOpenSaveKifu == 3)
        {
            g_GameRes.pMenuWin_Root.SetActive(true);
            g_GameRes.pMenuWin_Root.GetComponent<PMenuWin_Root>().EnableKey();
            g_GameRes.pMenuWin_Root.GetComponent<PMenuWin_Root>().SetFocus();
        }

        GameEngine.ShowGameBoard();
    }
    #endregion

    #region handler ==============
    /// <summary>
    /// Shared handler for keys and clicks; every command is dropped while isEnableKey is false.
    /// </summary>
    public void OnCommand(string objName)
    {
        if (!isEnableKey)
        {
            return;
        }

        float value = 0.0f;
        float perValue;

        switch (objName)
        {
            case "btnB":
                SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_SYOGI_CANCEL);

                MyDestroy();

				// After closing, a codeNumber of 1 is reset and a window switch is requested.
				if (codeNumber == 1) {
					codeNumber = 0;
					ShogiWndMgr.Instance.SwitchWindow(0, 3);
				}

                break;

            case "btnSelect":
                SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_SYOGI_SET);

                // GetSavePos may move the target to the first free slot, so the slot saved to can
                // differ from the focused one.
                savePos = GetSavePos();
                string currentKifuPath = GetKifuFileName(savePos + 1); ;

                // 上書きしますか確認
                if (File.Exists(currentKifuPath))
                {
                    // Keys stay off until OnClick_MessageControl receives message 1001, the id
                    // that ties this prompt to this panel.
                    isEnableKey = false;
                    MessageControl.OnShowWindow(IDS_OVERWRITE_TITLE, 0, 1001, this, -1, false);
                }
                else
                {
                    // When no file exists at that slot, the record is written straight away.
                    GameEngine.OnMenu_Save(currentKifuPath);
                }
                break;

            case "ArrowDown":
                SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_SYOGI_CURSOR);

                // Scrolls one page step and clamps at 1. With perValue 0.5 and a current value of
                // 0.75, the sum 1.25 is stored as 1.
                perValue = 1f / ((saveGrid.transform.childCount - 5) / 5);
                value = save_Scrollbar.GetComponent<UIScrollBar>().value + perValue;
                if (value > 1.0f)
                {
                    value = 1.0f;
                }
                save_Scrollbar.GetComponent<UIScrollBar>().value = value;
                break;

            case "ArrowUp":
                SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_SYOGI_CURSOR);

                // Scrolls the same page step upward and clamps at 0.
                perValue = 1f / ((saveGrid.transform.childCount - 5) / 5);
                value = save_Scrollbar.GetComponent<UIScrollBar>().value - perValue;
                if (value < 0.0f)
                {
                    value = 0.0f;
                }
                save_Scrollbar.GetComponent<UIScrollBar>().value = value;
                break;
        }
    }

    /// <summary>
    /// Routes clicks from the panel's buttons and grid items; grid items are named by their 1-based
    /// slot number.
    /// </summary>
    public void PressedButton(GameObject obj)
    {
        float value = 0.0f;

        switch (obj.name)
        {
            case "btnB":
                obj.GetComponent<AnimationSolver>().ClickCmdButton();
                OnCommand("btnB");
                break;

            case "btnSelect":
                obj.GetComponent<AnimationSolver>().ClickCmdButton();
                OnCommand("btnSelect");
                break;

            case "ArrowUp":
                OnCommand("ArrowUp");
                break;

            case "ArrowDown":
                OnCommand("ArrowDown");
                break;

            // Any name that is not a listed button is parsed as a slot number, and int.Parse
            // throws if the name is not numeric. Numbers outside 1..childCount are ignored. A
            // valid number moves the focus without passing through the isEnableKey check.
            default:
                int id = int.Parse(obj.name);
                if (id > 0 && id <= saveGrid.transform.childCount)
                {
                    SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_SYOGI_CURSOR);
                    selectedBtnFocus = id - 1;
                    UpdateBtnFocus();
                }
                break;
        }
    }

    /// <summary>
    /// Child 0 of each item holds the highlight texture. The focused item replays its TweenAlpha
    /// from the start and is scaled to 1.1. Every other item stops its tween, sets the highlight
    /// alpha to 0 and returns to scale 1.
    /// </summary>
    public void UpdateBtnFocus()
    {
        for (int i = 0; i < saveGrid.transform.childCount; i++)
        {
            GameObject currentSaveItem = saveGrid.transform.GetChild(i).gameObject;
            if (i == selectedBtnFocus)
            {
                currentSaveItem.transform.GetChild(0).gameObject.GetComponent<TweenAlpha>().enabled = true;
                currentSaveItem.transform.GetChild(0).gameObject.GetComponent<TweenAlpha>().ResetToBeginning();
                currentSaveItem.transform.GetChild(0).gameObject.GetComponent<TweenAlpha>().PlayForward();
				currentSaveItem.transform.localScale = Vector3.one * 1.1f;
            }
            else
            {
                currentSaveItem.transform.GetChild(0).gameObject.GetComponent<TweenAlpha>().enabled = false;
                currentSaveItem.transform.GetChild(0).gameObject.GetComponent<UITexture>().alpha = 0.0f;
				currentSaveItem.transform.localScale = Vector3.one;
            }
        }
    }

    /// <summary>
    /// Fills the slot at savePos with two label lines: the current time plus sContentInfo1, then
    /// sTeaihatsu plus sContentInfo2. It stores the same two strings as a serialized string[] in
    /// that slot's info file, which RefreshSaveItems reads back.
    /// </summary>
    public void UpdateSaveItem(string sTeaihatsu, string sContentInfo1, string sContentInfo2)
    {
        // 遠方盤での着手数を求める
        GameEngine.SHOGI_PLAY_SETTING playSetting = new GameEngine.SHOGI_PLAY_SETTING();
        GameEngine.MM_GetPlayInfo( ref playSetting );

        string[] sSaveData = { string.Empty, string.Empty };

        // 日時と戦型
        DateTime nowTime = DateTime.Now;
        string strTimeData = nowTime.ToString("yyyy/MM/dd HH:mm");
        sSaveData[0] = strTimeData + "   " + sContentInfo1;
        saveGrid.transform.GetChild(savePos).gameObject.transform.GetChild(1).gameObject.GetComponent<UILabel>().text = sSaveData[0];

        // 日時と戦型
        sSaveData[1] = sTeaihatsu + " " + sContentInfo2;
        saveGrid.transform.GetChild( savePos ).gameObject.transform.GetChild(2).gameObject.GetComponent<UILabel>().text = sSaveData[1];

        // セーブ処理
        FileStream fs;
        string currentInfoPath = GetKifuInfoFileName(savePos + 1);
        if (File.Exists(currentInfoPath))
        {
            fs = File.OpenWrite(currentInfoPath);
        }
        else
        {
            fs = File.Create(currentInfoPath);
        }

        // データ書き込み
        BinaryFormatter bf = new BinaryFormatter();
        bf.Serialize(fs, sSaveData);
        fs.Close();     // ファイルクローズ

        // 終端のダミーを追加
        if (IsHaveToMakeExtra())
        {
            MakeExtraItems();
        }
        // Lays out the grid again so that any newly added blank items are placed.
        saveGrid.GetComponent<UIGrid>().Reposition();
    }

    /// <summary>
    /// Returns true when a record file exists for the highest slot number, childCount. That means
    /// the last grid item is in use and another group of blank slots is needed.
    /// </summary>
    bool IsHaveToMakeExtra()
    {
        int currentItemChilds = saveGrid.transform.childCount;
        if (File.Exists(GetKifuFileName(currentItemChilds)))
        {
            return true;
        }
        return false;
    }
    #endregion

    #region Save data =============
    /// <summary>
    /// Reads Kifu001_info.dat, Kifu002_info.dat and so on in order, stopping at the first missing
    /// number, so records numbered after that point are not listed. Each file found adds a grid
    /// item named by its slot number and showing the two stored lines.
    /// </summary>
    public void RefreshSaveItems()
    {
        // Load Save datas and activate
        int kifuIndexCount = 0;

        for (kifuIndexCount = 0; ; kifuIndexCount++)
        {
            FileStream fs;

            string currentInfoPath = GetKifuInfoFileName(kifuIndexCount + 1);
            if (File.Exists(currentInfoPath))
            {
                fs = File.OpenRead(currentInfoPath);

                BinaryFormatter bf = new BinaryFormatter();
                bf.Binder = new StringArrayBinder();
                string[] variables;
                try
                {
                    variables = (string[])bf.Deserialize(fs);
                }
                finally
                {
                    // Closing in finally releases the file even when the binder or formatter
                    // throws; the exception still propagates.
                    fs.Close();
                }

                // 対局履歴データをコピー
                GameObject currentItemObj = NGUITools.AddChild(saveGrid, saveItem);
                currentItemObj.transform.GetChild(1).gameObject.GetComponent<UILabel>().text = variables[0];
                currentItemObj.transform.GetChild(2).gameObject.GetComponent<UILabel>().text = variables[1];
                currentItemObj.transform.name = (kifuIndexCount + 1).ToString();

                currentItemObj.SetActive(true);
            }
            else
            {
                break;
            }
        }

        Debug.Log("Save Item Count " + kifuIndexCount);

        // 終端のダミーを追加
        MakeExtraItems();

        saveGrid.GetComponent<UIGrid>().Reposition();
    }

    /// <summary>
    /// Pads the grid with blank items up to the next multiple of five, and adds a full group of
    /// five when the count is already a multiple: 7 items gain 3, and 10 gain 5. Padding stops once
    /// LIMIT_COUNT items exist. New names continue the numbering from the existing count.
    /// </summary>
    void MakeExtraItems()
    {
        int currentItemChilds = saveGrid.transform.childCount;

        // 終端のダミーを追加
        int extraCount = 5 - (saveGrid.transform.childCount % 5);
        for (int extraCountIndex = 0; extraCountIndex < extraCount; extraCountIndex++)
        {
            if (saveGrid.transform.childCount >= LIMIT_COUNT)
            {
                return;
            }
            GameObject aExtra = NGUITools.AddChild(saveGrid, saveItem);
            aExtra.name = (currentItemChilds + extraCountIndex + 1).ToString();
            aExtra.SetActive(true);
        }
    }

    /// <summary>
    /// Unity defers Destroy, so the items stay in the hierarchy until the end of the frame.
    /// </summary>
    public void DeleteAllItems()
    {
        for (int i = saveGrid.transform.childCount - 1; i >= 0; i--)
        {
            Destroy(saveGrid.transform.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// Slot numbers are zero-padded to three digits, so slot 7 maps to SaveKifu/Kifu007.dat. The
    /// info file adds _info before the extension.
    /// </summary>
    public string GetKifuFileName(int index)
    {
        return Application.dataPath + "/SaveKifu/Kifu" + index.ToString("D3") + ".dat";
    }

    string GetKifuInfoFileName(int index)
    {
        return Application.dataPath + "/SaveKifu/Kifu" + index.ToString("D3") + "_info.dat";
    }

    /// <summary>
    /// Returns a zero-based slot to write. It finds the first slot with no record file, or slot
    /// LIMIT_COUNT. The focused slot is used if it lies at or before that point; otherwise the
    /// first free slot is used. With records in slots 1 to 3, focus 1 returns 1 (an overwrite) and
    /// focus 6 returns 3. When no slot qualifies, it returns 0.
    /// </summary>
    int GetSavePos()
    {
        for (int i = 0; i < saveGrid.transform.childCount; i++)
        {
            string currentFileString = GetKifuFileName(i + 1);

            if (!File.Exists(currentFileString) || i + 1 == LIMIT_COUNT)
            {
                if (i >= selectedBtnFocus)
                {
                    return selectedBtnFocus;        // 上書き保存都合で選択箇所を取る
                }
                return i;
            }
        }
        return 0;
    }
    #endregion

    /// <summary>
    /// Snaps the scrollbar to the nearest page boundary. With 15 items, perValue is 0.5: a value
    /// below 0.25 becomes 0, a value from 0.25 to 0.75 becomes 0.5 (page 1), and a value from 0.75
    /// to 1.25 becomes 1 (page 2). If the focused item is not on that page, the focus moves to the
    /// page's first item.
    /// </summary>
    public void onScrollBarValueChange()
    {
        int changeLine = 0;
        int page = 0;
        float sc = save_Scrollbar.GetComponent<UIScrollBar>().value;
        float perValue = 1f / ((saveGrid.transform.childCount - 5) / 5);
        if (sc < (perValue / 2))
        {
            save_Scrollbar.GetComponent<UIScrollBar>().value = 0;
        }

        for (int i = 1; i <= (saveGrid.transform.childCount - 5) / 5; i++)
        {
            float mxX = (perValue * i + perValue / 2);
            float mnX = (perValue * (i - 1) + perValue / 2);
            if (sc <= mxX && sc >= mnX)
            {
                save_Scrollbar.GetComponent<UIScrollBar>().value = (i) * perValue;
                page = i;
                break;
            }
        }

        if (page != selectedBtnFocus / 5)
        {
            selectedBtnFocus = 5 * page;
            UpdateBtnFocus();
        }
    }

    /// <summary>
    /// Handles only the overwrite prompt, message 1001. Button 0 saves to the slot kept in savePos,
    /// the other buttons do nothing, and keys are re-enabled either way.
    /// </summary>
    public void OnClick_MessageControl(int messageID, int btnIndex)
    {
        if (messageID != 1001)
        {
            return;
        }

        switch (btnIndex)
        {
            case 0:
                string currentKifuPath = GetKifuFileName(savePos + 1);
                GameEngine.OnMenu_Save(currentKifuPath);
                break;
            case 1:
                break;
            case 2:
                break;
        }

        isEnableKey = true;
    }
}
