/*
 * Builds a list of saved game records from numbered info files, lets the player move a highlight
 * over the rows with keys, on-screen buttons or clicks, and hands the chosen record's data file
 * path to the game engine. Awake adds the needed AnimationSolver components, sets the hidden start
 * pose and deactivates the object. OnShowWindow fills the grid, fades in and unlocks input one
 * second later. The focus index, the scrollbar value and the grid's child count are kept in step
 * in pages of five rows by Update, OnCommand and onScrollBarValueChange. MyDestroy clears the
 * rows, fades out and deactivates the object after a short delay.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using UnityEngine;

public class OpenPanelManager : MonoBehaviour
{
    /// <summary>
    /// Gates both Update and OnCommand, so clicks are ignored as well as keys while false; set true
    /// one second after OnShowWindow and false in MyDestroy.
    /// </summary>
    bool isEnableKey = false; //小ゲームほかからのキーをいれない.

    public static OpenPanelManager Instance;

    public GameObject dispTitle_Root;
    public GameObject loadItem_View;
    public GameObject load_Scrollbar;
    public GameObject loadGrid;
    public GameObject loadItem;
    public GameObject m_btnSelect;
    public GameObject m_btnB;
    /// <summary>
    /// Zero-based index of the highlighted grid child; that row's name, and the number of its save
    /// file, is this value plus one.
    /// </summary>
    int selectedBtnFocus = 0;
    /// <summary>
    /// 1 loads the selected record through OnMenu_LoadKifu and 2 through OnMenu_LoadKifuForReplay;
    /// it is reset to 0 after a successful selection.
    /// </summary>
    public int codeNumber = 0;
    /// <summary>
    /// Caps only the blank padding rows added by MakeExtraItems; rows read from save files are not
    /// counted against it.
    /// </summary>
    public int LIMIT_COUNT = 100;

    // Use this for initialization
    void Awake()
    {
        Instance = this;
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
        if (loadItem_View.GetComponent<AnimationSolver>() == null)
        {
            loadItem_View.AddComponent<AnimationSolver>();
        }
        if (load_Scrollbar.GetComponent<AnimationSolver>() == null)
        {
            load_Scrollbar.AddComponent<AnimationSolver>();
        }
        // Overrides any assigned grid with the view's first child, so the rows must live directly
        // under that child.
        loadGrid = loadItem_View.transform.GetChild(0).gameObject;
        OnInitWindow();

        // The panel is left at full alpha but inactive, so being shown depends on the object being
        // activated again.
        transform.GetComponent<UIPanel>().alpha = 1;
        gameObject.SetActive(false);
    }

    void Start()
    {

    }

    public void EnableKey(bool enable)
    {
        isEnableKey = enable;
    }

    // Update is called once per frame
    void Update()
    {
        // Input is skipped while the panel is fully transparent or still locked.
        if (gameObject.GetComponent<UIPanel>().alpha == 0)
        {
            return;
        }
        if (isEnableKey == false)
        {
            return;
        }

        //'l' キー
        if (Input.GetKeyUp(KeyCode.L))
        {
            OnCommand("ArrowUp");
        }
        //'r' キー
        else if (Input.GetKeyUp(KeyCode.R))
        {
            OnCommand("ArrowDown");
        }
        //↑　キー
        else if (Input.GetKeyUp(KeyCode.UpArrow))
        {
            SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_CURSOR);
            // Focus clamps at the first row, then the page shown by the scrollbar is compared with
            // focus / 5 to decide whether to scroll up one page.
            selectedBtnFocus--;
            if (selectedBtnFocus < 0)
            {
                selectedBtnFocus = 0;
            }
            UpdateBtnFocus();
            // One page step on the scrollbar: with 20 rows there are (20 - 5) / 5 = 3 steps past
            // the first page, so oneParth is 1/3, and a value of 0.34 gives scrollStatus 1.
            float oneParth = 1f / ((loadGrid.transform.childCount - 5) / 5);
            int scrollStatus = (int)(load_Scrollbar.GetComponent<UIScrollBar>().value / oneParth);
            if (scrollStatus != selectedBtnFocus / 5)
            {
                OnCommand("ArrowUp");
            }
        }
        //↓　キー
        else if (Input.GetKeyUp(KeyCode.DownArrow))
        {
            SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_CURSOR);
            selectedBtnFocus++;
            // Focus clamps at the last child, which may be a blank padding row.
            if (selectedBtnFocus >= loadGrid.transform.childCount)
            {
                selectedBtnFocus = loadGrid.transform.childCount - 1;
            }
            UpdateBtnFocus();
            float oneParth = 1f / ((loadGrid.transform.childCount - 5) / 5);
            int scrollStatus = (int)(load_Scrollbar.GetComponent<UIScrollBar>().value / oneParth);
            if (scrollStatus != selectedBtnFocus / 5)
            {
                OnCommand("ArrowDown");
            }
        }
        //enter または space キー
        else if (Input.GetKeyUp(KeyCode.A) || Input.GetKeyUp(KeyCode.Return) || Input.GetKeyUp(KeyCode.KeypadEnter) || Input.GetKeyUp(KeyCode.Space))
        {
            OnCommand("btnSelect");
        }
        //'b' キー
        else if (Input.GetKeyUp(KeyCode.B))
        {
            OnCommand("btnB");
        }
    }

    public void OnInitWindow()
    {
        loadItem_View.GetComponent<UIPanel>().alpha = 0f;
        // Zero-length FadeIn calls set the starting values that FadeInAnim later animates from.
        dispTitle_Root.GetComponent<AnimationSolver>().FadeIn(0f, 0f, new Vector3(100f, 0f, 0f), new Vector3(100f, 0f, 0f), 0f, 0f);
        loadItem_View.GetComponent<AnimationSolver>().FadeIn(0f, 0f, 0f, 0f, Vector3.one * 0.9f, Vector3.one * 0.9f);
        load_Scrollbar.GetComponent<AnimationSolver>().FadeIn(0f, 0f, 0f, 0f, Vector3.one * 0.9f, Vector3.one * 0.9f);
        // Button alpha must be 0 here because ShowHideCmdButton skips showing a button already at
        // alpha 1.
        m_btnB.GetComponent<UITexture>().alpha = 0f;
        m_btnSelect.GetComponent<UITexture>().alpha = 0f;
    }

    public void OnShowWindow()
    {
        // Rows are built before the fade and UpdateBtnFocus runs last so the highlight lands on
        // the new rows.
        RefreshSaveItems();
        transform.GetComponent<UIPanel>().alpha = 1;
        FadeInAnim();
        // Input stays locked for one second, covering the fade-in.
        StartCoroutine(ChangeLockState());

        UpdateBtnFocus();
    }

    public void FadeInAnim()
    {
        dispTitle_Root.GetComponent<AnimationSolver>().FadeIn(0.33f, 0.33f, new Vector3(100f, 0f, 0f), new Vector3(0f, 0f, 0f), 0f, 1f);
        loadItem_View.GetComponent<AnimationSolver>().FadeIn(0.5f, 0.5f, 0f, 1f, Vector3.one * 0.9f, Vector3.one);
        load_Scrollbar.GetComponent<AnimationSolver>().FadeIn(0.5f, 0.5f, 0f, 1f, Vector3.one * 0.9f, Vector3.one);
        ShowHideCmdButton(m_btnSelect, new Vector3(700, -485, 0), new Vector3(700, -465, 0), true);
        ShowHideCmdButton(m_btnB, new Vector3(-700, -485, 0), new Vector3(-700, -465, 0), true);
    }

    IEnumerator ChangeLockState()
    {
        yield return new WaitForSeconds(1f);
        isEnableKey = true;
    }

    void ShowHideCmdButton(GameObject target, Vector3 startPos, Vector3 targetPos, bool shState)
    {
        // Does nothing when the button already has the requested alpha (1 to show, 0 to hide);
        // otherwise showing slides it from startPos to targetPos while fading in.
        if (shState && target.GetComponent<UITexture>().alpha == 1)
        { return; }
        if (!shState && target.GetComponent<UITexture>().alpha == 0)
        { return; }
        if (shState)
        {
            target.GetComponent<AnimationSolver>().FadeIn(0, 0.33f, startPos, targetPos, 0, 1);
        }
        else if (!shState)
        {
            target.GetComponent<AnimationSolver>().FadeIn(0, 0.33f, 1, 0);
        }
    }

    public void FadeOutAnim()
    {
        dispTitle_Root.GetComponent<AnimationSolver>().FadeIn(0f, 0.3f, new Vector3(0f, 0f, 0f), new Vector3(0f, 20f, 0f), 1f, 0f);
        loadItem_View.GetComponent<AnimationSolver>().FadeIn(0f, 0.3f, 1f, 0f, Vector3.one, Vector3.one);
        load_Scrollbar.GetComponent<AnimationSolver>().FadeIn(0f, 0f, 1f, 0f, Vector3.one, Vector3.one);
        // Buttons are hidden at once rather than faded, so the next FadeInAnim can show them
        // again.
        m_btnB.GetComponent<UITexture>().alpha = 0f;
        m_btnSelect.GetComponent<UITexture>().alpha = 0f;

        // The 0.33 second delay lets the 0.3 second fades finish before the object is deactivated.
        StartCoroutine(HidePanel(0.33f));
    }

    IEnumerator HidePanel(float delay)
    {
        yield return new WaitForSeconds(delay);
        gameObject.SetActive(false);
    }

    public void MyDestroy()
    {
        // Input is locked first so no command runs during the fade-out.
        isEnableKey = false;
        DeleteAllItems();
        FadeOutAnim();
    }

    // Delete the items
    public void DeleteAllItems()
    {
        // Unity's Destroy takes effect at the end of the frame, so childCount still includes these
        // rows until then.
        for (int i = loadGrid.transform.childCount - 1; i >= 0; i--)
        {
            Destroy(loadGrid.transform.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// Commands handled
    /// </summary>
    /// <param name="objName"></param>
    public void OnCommand(string objName)
    {
        // Button clicks routed through PressedButton are also ignored while input is locked.
        if (isEnableKey == false)
        {
            return;
        }

        float scrollValue = 0f;
        float oneParth;
        switch (objName)
        {
            case "btnB":
                SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_CANCEL);
                MyDestroy();
                ShogiWndMgr.Instance.SwitchWindow(0, 4);
                break;
            case "btnSelect":
                SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_SET);
                // Focus index 0 maps to Kifu001.dat, index 6 to Kifu007.dat.
                string selectedFile = GetKifuFileName(selectedBtnFocus + 1);
                // Padding rows have no data file, so selecting one only plays the sound and leaves
                // the panel open.
                if (File.Exists(selectedFile))
                {
                    // The panel is locked and cleared before the engine starts loading.
                    MyDestroy();
                    if (codeNumber == 1)
                    {
                        Game.GameEngine.OnMenu_LoadKifu(selectedFile);
                    }
                    else if (codeNumber == 2)
                    {
                        Game.GameEngine.OnMenu_LoadKifuForReplay(selectedFile);
                    }
                    codeNumber = 0;
                }
                else
                {
                    return;
                }
                break;
            case "ArrowDown":
                SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_CURSOR);
                // Moves down one page step, clamped to 1; ArrowUp below mirrors this with a clamp
                // at 0.
                oneParth = 1f / ((loadGrid.transform.childCount - 5) / 5);
                scrollValue = load_Scrollbar.GetComponent<UIScrollBar>().value + oneParth;
                if (scrollValue > 1)
                {
                    scrollValue = 1;
                }
                load_Scrollbar.GetComponent<UIScrollBar>().value = scrollValue;
                break;
            case "ArrowUp":
                SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_CURSOR);
                oneParth = 1f / ((loadGrid.transform.childCount - 5) / 5);
                scrollValue = load_Scrollbar.GetComponent<UIScrollBar>().value - oneParth;
                if (scrollValue < 0)
                {
                    scrollValue = 0;
                }
                load_Scrollbar.GetComponent<UIScrollBar>().value = scrollValue;
                break;
        }
    }

    public void PressedButton(GameObject obj)
    {
        // Dispatches on the clicked object's name; grid rows are named by their one-based number.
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
            default:
                // Any name that is not a command and not numeric makes int.Parse throw; numbers
                // outside 1..childCount are ignored.
                int btnNumber = int.Parse(obj.name);
                if (btnNumber > 0 && btnNumber <= loadGrid.transform.childCount)
                {
                    SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_CURSOR);
                    selectedBtnFocus = btnNumber - 1;
                    UpdateBtnFocus();
                }
                break;
        }
    }

    public void UpdateBtnFocus()
    {
        // Each row needs a first child with a TweenAlpha and a UITexture: the focused row restarts
        // its tween and grows to 1.1, the others stop the tween, clear alpha and reset scale.
        for (int i = 0; i < loadGrid.transform.childCount; i++)
        {
            GameObject loadGridObj = loadGrid.transform.GetChild(i).gameObject;
            //focused
            if (i == selectedBtnFocus)
            {
                loadGridObj.transform.GetChild(0).gameObject.GetComponent<TweenAlpha>().enabled = true;
                loadGridObj.transform.GetChild(0).gameObject.GetComponent<TweenAlpha>().ResetToBeginning();
                loadGridObj.transform.GetChild(0).gameObject.GetComponent<TweenAlpha>().PlayForward();
                loadGridObj.transform.localScale = Vector3.one * 1.1f;
            }
            //unfocused
            else
            {
                loadGridObj.transform.GetChild(0).gameObject.GetComponent<TweenAlpha>().enabled = false;
                loadGridObj.transform.GetChild(0).gameObject.GetComponent<UITexture>().alpha = 0f;
                loadGridObj.transform.localScale = Vector3.one;
            }
        }
    }

    public void RefreshSaveItems()
    {
        string saveFile;
        FileStream fileStream;
        BinaryFormatter formatter;
        string[] saveInfo;
        int ind = 0;
        // Reads info files 1, 2, 3 and so on until the first missing one, so a gap ends the list:
        // with files 001, 002 and 004 only two rows are read.
        for (ind = 0; ; ind++)
        {
            saveFile = GetKifuInfoFileName(ind + 1);
            if (File.Exists(saveFile))
            {
                fileStream = File.OpenRead(saveFile);
                formatter = new BinaryFormatter();
                // The binder limits deserialization to a string array.
                formatter.Binder = new StringArrayBinder();
                try
                {
                    // The stream is closed even if deserializing fails, but the exception still
                    // leaves RefreshSaveItems with the rows built so far.
                    saveInfo = (string[])formatter.Deserialize(fileStream);
                }
                finally
                {
                    fileStream.Close();
                }

                GameObject itemObj = NGUITools.AddChild(loadGrid, loadItem);
                // The first two strings of the info array fill the labels on the row's second and
                // third children.
                itemObj.transform.GetChild(1).gameObject.GetComponent<UILabel>().text = saveInfo[0];
                itemObj.transform.GetChild(2).gameObject.GetComponent<UILabel>().text = saveInfo[1];
                itemObj.transform.name = (ind + 1).ToString();
                itemObj.SetActive(true);
            }
            else
            {
                break;
            }
        }

        // Generate the null items
        MakeExtraItems();
        // Reposition lays out the grid after all real and padding rows are added.
        loadGrid.GetComponent<UIGrid>().Reposition();
    }

    public string GetKifuFileName(int index)
    {
        // D3 pads the index to three digits, so 7 gives SaveKifu/Kifu007.dat under the data path.
        return UnityEngine.Application.dataPath + "/SaveKifu/Kifu" + index.ToString("D3") + ".dat";
    }
    string GetKifuInfoFileName(int index)
    {
        return UnityEngine.Application.dataPath + "/SaveKifu/Kifu" + index.ToString("D3") + "_info.dat";
    }

    void MakeExtraItems()
    {
        int curCount = loadGrid.transform.childCount;
        // Pads to the next multiple of five: 7 rows get 3 more for 10, 10 rows get a full 5 more
        // for 15, and an empty grid gets 5.
        int itemToMake = (5 - loadGrid.transform.childCount % 5);
        for (int i = 0; i < itemToMake; i++)
        {
            if (loadGrid.transform.childCount >= LIMIT_COUNT)
            {
                return;
            }
            GameObject itemObj = NGUITools.AddChild(loadGrid, loadItem);
            // Padding rows continue the numbering after the real rows, so PressedButton can still
            // focus them.
            itemObj.transform.name = (curCount + i + 1).ToString();
            itemObj.SetActive(true);
        }
    }

    bool IsHaveToMakeExtra()
    {
        int index = loadGrid.transform.childCount;
        // Checks for the data file whose number equals the current row count.
        string saveFile = GetKifuFileName(index);
        if (File.Exists(saveFile))
        {
            return true;
        }
        return false;
    }

    // Action event when the value of the scrollBar change
    public void onScrollBarValueChange()
    {
        int i = 0;
        int startPos = 0;
        float curValue = load_Scrollbar.GetComponent<UIScrollBar>().value;
        // Snaps the scrollbar to the nearest page step and, if that page differs from the focused
        // row's page, moves focus to the page's first row.
        float oneParth = 1f / ((loadGrid.transform.childCount - 5) / 5);
        // Values below half a step snap to the first page and leave startPos at 0.
        if (curValue < oneParth / 2f)
        {
            load_Scrollbar.GetComponent<UIScrollBar>().value = 0;
        }
        for (i = 1; i <= (loadGrid.transform.childCount - 5) / 5; i++)
        {
            // Page i covers step i ± half a step: with 20 rows and oneParth 1/3, a value of 0.5
            // falls in 1/6..1/2, snaps to 1/3, and moves focus to row index 5.
            float upperCond = oneParth * i + oneParth / 2f;
            float lowerCond = oneParth * (i - 1) + oneParth / 2f;
            if (curValue <= upperCond && curValue >= lowerCond)
            {
                load_Scrollbar.GetComponent<UIScrollBar>().value = i * oneParth;
                startPos = i;
                break;
            }
        }
        if (startPos != selectedBtnFocus / 5)
        {
            selectedBtnFocus = 5 * startPos;
            UpdateBtnFocus();
        }
    }

    // Only a string array may be read back from a save info file
    sealed class StringArrayBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            // Any type other than string[] throws SerializationException, which aborts
            // Deserialize.
            if (typeName == typeof(string[]).FullName)
            {
                return typeof(string[]);
            }
            throw new SerializationException("Unexpected type in save info: " + typeName);
        }
    }

}
