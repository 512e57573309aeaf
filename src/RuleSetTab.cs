/*
 * Holds the handicap setting for the kifu-input rule set, lets the player cycle it with the arrow
 * keys, and shows a texture matching the current value. Initialize points Global.g_ruleSetInfo at
 * the engine's system rule data and copies its values into the fields. OnInitWindow instead stores
 * the handicap into rule_kifuInput and zeroes every other setting there. Both then shrink and hide
 * the widget. OnShowWindow fades it in and enables keys after a delay, while MyDestroy disables
 * keys, fades it out and hides it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 持ち時間設定
/// </summary>
public class RuleSetTab : MonoBehaviour
{
    #region Members
    // 変数類
    public bool isEnableKey;

	public GameObject pageRootObj;
	public GameObject itemObj;	// itemObjは個々の項目

	[HideInInspector]
	public int nCpuLevel;                  // (3) PC思考の強さ(0{最弱} - 9{最強})
	[HideInInspector]
	public int nFirstPlayer;               // (5) 先手(0:互角 1:先手が強い 2:後手が強い)
	[HideInInspector]
	public int nTeaihatsu;                 // (6) 対局開始手番(0:平手 1:香落ち 2:右香落ち 3:角落ち 4:飛車落ち 5:飛香落ち 6:二枚落ち 7:四枚落ち)
	[HideInInspector]
	public int n1PHaveTime;                // 1P 持ち時間(分)
	[HideInInspector]
	public int n1PBoyomi;                  // 1P 秒読み(秒)
	[HideInInspector]
	public int n1PTimeCount;               // 1P 秒読み切れ負け(0:使用しない 1:使用する)
	[HideInInspector]
	public int n2PHaveTime;                // 2P 持ち時間(分)
	[HideInInspector]
	public int n2PBoyomi;                  // 2P 秒読み(秒)
	[HideInInspector]
	public int n2PTimeCount;               // 2P 秒読み切れ負け(0:使用しない 1:使用する)

    /// <summary>
    /// Static, so it is shared by every instance. Both the Get and the Set method reassign it from
    /// Global.g_ruleSetInfo.ruleset_kifuInput before using it.
    /// </summary>
    public static Global.StRuleSetInfo rule_kifuInput;
    private Texture tex;

    /// <summary>
    /// Sent to the parent GameSettingWnd whatever focus index is requested.
    /// </summary>
    private string focusText = "D4_FocusElementText_03_01";

    #endregion Members

	#region Methods
    /// <summary>
    /// Init
    /// </summary>
	void Start()
	{
        // FadeInAnim and FadeOutAnim fetch AnimationSolver without a null check, so one is added
        // here when missing.
        if (transform.GetComponent<AnimationSolver>() == null)
        {
            gameObject.AddComponent<AnimationSolver>();
        }
	}

	/// <summary>
	/// Init
	/// </summary>
	private void Init()
	{
		SetParamTex1();

        // Scale 0.875 equals the start scale of FadeInAnim, and alpha 0 keeps the widget invisible
        // until the fade runs.
        transform.localScale = Vector3.one * 0.875f;
        transform.GetComponent<UIWidget>().alpha = 0;
	}

	/// <summary>
	/// rule_kifuInputからパラメータを読み込む
	/// </summary>
	public void GetparamsFromRuleSetInfo()
	{
		rule_kifuInput = Global.g_ruleSetInfo.ruleset_kifuInput;

		nCpuLevel = rule_kifuInput.nCpuLevel;
		nFirstPlayer = rule_kifuInput.nFirstPlayer;
		nTeaihatsu = rule_kifuInput.nTeaihatsu;
		n1PHaveTime = rule_kifuInput.n1PHaveTime;
		n1PBoyomi = rule_kifuInput.n1PBoyomi;
		n1PTimeCount = rule_kifuInput.n1PTimeCount;
		n2PHaveTime = rule_kifuInput.n2PHaveTime;
		n2PBoyomi = rule_kifuInput.n2PBoyomi;
		n2PTimeCount = rule_kifuInput.n2PTimeCount;
	}

	/// <summary>
	/// rule_kifuInputにパラメータを保存する
	/// </summary>
	public void SetparamsToRuleSetInfo()
	{
		rule_kifuInput = Global.g_ruleSetInfo.ruleset_kifuInput;

        // Only the handicap keeps the field value; every other setting is written as zero.
        rule_kifuInput.nCpuLevel = 0;
        rule_kifuInput.nFirstPlayer = 0;
		rule_kifuInput.nTeaihatsu = nTeaihatsu;
        rule_kifuInput.n1PHaveTime = 0;
        rule_kifuInput.n1PBoyomi = 0;
        rule_kifuInput.n1PTimeCount = 0;
        rule_kifuInput.n2PHaveTime = 0;
        rule_kifuInput.n2PBoyomi = 0;
        rule_kifuInput.n2PTimeCount = 0;
	}

	/// <summary>
	/// 現在のタブインデックスセット
	/// </summary>
	public void SetCurrentSelectedItemIdx(int idx)
	{

	}
    #endregion Methods

    #region Item1
    /// <summary>
    /// Item1変更
    /// </summary>
    /// <param name="direction"></param>
    public void OnChange1(int direction)
    {
        // Direction 0 steps down and 1 steps up, wrapping within 0..7. For example, 0 going down
        // becomes -1 and wraps to 7, and 7 going up becomes 8 and wraps to 0. Any other direction
        // leaves the value unchanged but still refreshes the texture.
        if (direction == 0)
        {
            if (--nTeaihatsu < 0)
            {
                nTeaihatsu = 7;
            }

        }
        else if (direction == 1)
        {
            if (++nTeaihatsu > 7)
            {
                nTeaihatsu = 0;
            }
        }

        SetParamTex1();
    }

    private void SetParamTex1()
    {
        SetTexture(3,nTeaihatsu);
    }
    /// <summary>
    /// Only parentIdx 3 loads a texture, using childIdx as an index into
    /// RuleConfig.ruleSetContent_3. For any other index, tex keeps its previous texture, which is
    /// then assigned again.
    /// </summary>
    public void SetTexture(int parentIdx, int childIdx)
    {
        switch (parentIdx)
        {
            case 3:
                tex = Resources.Load("UI/D1/" + RuleConfig.ruleSetContent_3[childIdx]) as Texture;
                break;
            default:
                break;
        }
        itemObj.transform.Find("SetParamParam_1").GetComponent<UITexture>().mainTexture = tex;
    }

    #endregion Item1

    #region Item2
    /// <summary>
    /// focusIndex is not used; the same focus text is always applied.
    /// </summary>
    public void ChangeFoucsTexture(int focusIndex)
    {
        transform.parent.GetComponent<GameSettingWnd>().SetFocusTexture(focusText);
    }
    #endregion Item2

    #region Animation
    /// <summary>
    /// OnInitWindow
    /// </summary>
    public void OnInitWindow()
    {
        SetparamsToRuleSetInfo();
        Init();
    }
    /// <summary>
    /// Initialize
    /// </summary>
    public void Initialize()
    {
        ChangeFoucsTexture(0);

        // Replaces the global rule info with the engine's stored rules before reading, so the
        // fields start from the system data.
        Global.g_ruleSetInfo = Game.GameEngine.m_sysData.m_InfoRule;

        GetparamsFromRuleSetInfo();
        Init();

    }
    /// <summary>
    /// OnShowWindow
    /// </summary>
    public void OnShowWindow()
    {
        FadeInAnim();

        ChangeFoucsTexture(1);

        // Keys become active one second after showing starts; until then Update returns
        // immediately.
        StartCoroutine(ChangeLockState());
    }

    IEnumerator ChangeLockState()
    {
        yield return new WaitForSeconds(1);
        isEnableKey = true;
    }
    /// <summary>
    /// EnableKey
    /// </summary>
    public void EnableKey(bool enable)
    {
        isEnableKey = enable;
    }

    void FadeInAnim()
    {
        transform.GetComponent<AnimationSolver>().FadeIn(0.3f, 0.5f, 0, 1, Vector3.one * 0.875f, Vector3.one);
    }
    void FadeOutAnim()
    {
        // Reuses FadeIn with the values reversed: alpha goes from 1 to 0 and scale from 1 to 0.9.
        transform.GetComponent<AnimationSolver>().FadeIn(0f, 0.3f, 1, 0, Vector3.one, Vector3.one * 0.9f);
    }

	/// <summary>
	/// MyDestroy
	/// </summary>
	public void MyDestroy()
	{
		isEnableKey = false;
        FadeOutAnim();
        // After 0.33 seconds, alpha is forced to 0 so the panel stays hidden.
        StartCoroutine(HidePanel(0.33f));
	}
    IEnumerator HidePanel(float delay)
    {
        yield return new WaitForSeconds(delay);
        transform.GetComponent<UIWidget>().alpha = 0;
    }
    #endregion Animation

    /// <summary>
    /// OnCommand
    /// </summary>
    /// <param name="nCommand"></param>
    private void OnCommand(int nCommand)
    {
    }

    /// <summary>
    /// Update
    /// </summary>
    void Update()
    {
       
        // キー入力系
        if (!isEnableKey) return;

        // Acts on key release, and the else-if chain handles at most one action per frame.
        if (Input.GetKeyUp(KeyCode.LeftArrow))
        {
            SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_CURSOR);
            PressedLRButton(true);
        }
        else if (Input.GetKeyUp(KeyCode.RightArrow))
        {
            SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_CURSOR);
            PressedLRButton(false);
        }
        else if (Input.GetKeyUp(KeyCode.A) || Input.GetKeyUp(KeyCode.Return) || Input.GetKeyUp(KeyCode.KeypadEnter) || Input.GetKeyUp(KeyCode.Space)) 
        {
            // The confirm keys animate the window's start button but send the "btnSelect" command.
            GameSettingWnd.Instance.m_btnStart.GetComponent<AnimationSolver>().ClickCmdButton();
            GameSettingWnd.Instance.OnCommand("btnSelect");
        }
    }

    /// <summary>
    /// Left maps to direction 0 (decrement) and right to 1 (increment).
    /// </summary>
    private void PressedLRButton(bool isLeft)
    {
        int direction;
        if (isLeft) direction = 0;
        else direction = 1;
        OnChange1(direction);
    }
}
