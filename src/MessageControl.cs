using UnityEngine;
using System.Collections;

/// <summary>
/// Shows a modal message box with one of three button layouts (btn_root entries 0 to 2, backed by
/// btns0, btns1 and btns2). The static OnShowWindow stores the caller's panel id and callback,
/// resets the visuals, fades the box in and unlocks keys after 0.67 s. Update moves focus with the
/// arrow keys, wrapping at the ends, and confirms with A, Return, Enter or Space. Confirming or
/// clicking closes the box at once. 0.67 s later it clears the buttons' blink animations and passes
/// the panel id and button index to the stored callback. Everything routes through the ME instance
/// set in Awake.
/// </summary>
public class MessageControl : MonoBehaviour {

	// 呼び出し元パネルのID
	public enum MessageID
	{
		IDS_MSGCON_DOJO_PLAY = 2001,
		MSG_PAUSE = 2002
	}

	// 押されたボタン（はい/いいえ）
	public enum MsgBoxBtn
	{
		MB_OK = 0,
		MB_CANCEL = 1
	}

	/// <summary>
	/// Set to the latest instance that ran Awake. The static OnShowWindow and MessageControlClick
	/// both depend on it.
	/// </summary>
	public static MessageControl ME = null;

	private bool isEnableKey = false;

	/// <summary>
	/// The layout chosen by msgType. It indexes btn_root and picks which button array Update,
	/// SetFocus and confirm use.
	/// </summary>
	private int m_nRootIndex = 0;
	private bool m_bCheck2PTurn = false;
	/// <summary>
	/// True from OnShowWindow until Close. ChangeLockState copies it, so a box closed within 0.67 s
	/// stays locked.
	/// </summary>
	private bool m_bIsActivated = false;

	public  GameObject msgBG;
	public  GameObject msgText;
	public  GameObject[] btn_root;
	public  GameObject[] btns0;
	public  GameObject[] btns1;
	public  GameObject[] btns2;

	/// <summary>
	/// Focused button within the active layout; both SetFocus and the confirm keys use it.
	/// </summary>
	public int idx = 0;

	void Awake()
	{
		ME = this;
		// Overrides the inspector value with the child named msgWnd_BG. If that child is missing,
		// .gameObject throws.
		msgBG = transform.Find ("msgWnd_BG").gameObject;
		InitAnimation ();
	}

	private void InitAnimation() {
		if (msgBG.GetComponent<AnimationSolver>()   == null) {
			msgBG.AddComponent<AnimationSolver>();
		}
		for (var i = 0; i < btn_root.Length; i++) {
			if (btn_root[i].GetComponent<AnimationSolver> () == null) {
				btn_root[i].AddComponent<AnimationSolver> ();
			}
		}
		for (var i = 0; i < btns0.Length; i++) {
			if (btns0[i].GetComponent<AnimationSolver> () == null) {
				btns0[i].AddComponent<AnimationSolver> ();
			}
		}
		for (var i = 0; i < btns1.Length; i++) {
			if (btns1[i].GetComponent<AnimationSolver> () == null) {
				btns1[i].AddComponent<AnimationSolver> ();
			}
		}
		for (var i = 0; i < btns2.Length; i++) {
			if (btns2[i].GetComponent<AnimationSolver> () == null) {
				btns2[i].AddComponent<AnimationSolver> ();
			}
		}
		if (msgText.GetComponent<AnimationSolver> () == null) {
			msgText.AddComponent<AnimationSolver> ();
		}
	}
		
	// Use this for initialization
	void Start () {
	}

	/// <summary>
	/// Sets the text, then snaps the background and text into place with zero-duration calls. It
	/// resets every button root and unfocuses all buttons in all three layouts, not just the active
	/// one.
	/// </summary>
	void OnInitWindow(string str)
	{
		// かぶせ画面
		msgBG.GetComponent<AnimationSolver>().FadeIn(0f,0f,0f,0f,Vector3.one*0.9f,Vector3.one*0.9f);
		msgText.GetComponent<UILabel>().text = str;
		msgText.GetComponent<AnimationSolver>().FadeIn(0,0,0,0,Vector3.one*0.9f,Vector3.one*0.9f);

		// ボタン表示部分
		for (int i = 0; i < btn_root.Length; i++) {
			btn_root[i].GetComponent<AnimationSolver>().FadeIn(0f,0f,0f,0f);
		}

		// 各ボタン
		for (int i = 0; i < btns0.Length; i++) {
			btns0[i].GetComponent<AnimationSolver>().LooseFocus();
		}
		for (int i = 0; i < btns1.Length; i++) {
			btns1[i].GetComponent<AnimationSolver>().LooseFocus();
		}
		for (int i = 0; i < btns2.Length; i++) {
			btns2[i].GetComponent<AnimationSolver>().LooseFocus();
		}
	}

	/// <summary>
	/// Kept static so the callback target survives until the click resolves. A new OnShowWindow
	/// overwrites the previous caller's id and callback.
	/// </summary>
	private static int targetPanelID = -1; // 呼び出し元パネルのID 
	private static MessageControlEvent targetMsgEvent;
	/// <summary>
	/// msgType must be 0, 1 or 2. A defaultIndex of -1 picks the layout's own default focus in
	/// FadeIn.
	/// </summary>
	public static void OnShowWindow(string msgText, int msgType, int targetpanelid = -1, MessageControlEvent targetmsgevent = null, int defaultIndex = -1, bool bCheck2PTurn = false) {
		ME.m_nRootIndex = msgType;
		ME.m_bCheck2PTurn = bCheck2PTurn;

		targetPanelID = targetpanelid;
		targetMsgEvent = targetmsgevent;

		// 初期化
		ME.OnInitWindow(msgText);
		// Set before the coroutines start, so ChangeLockState sees true unless Close runs in
		// between.
		ME.m_bIsActivated = true;

		ME.StartCoroutine(ME.FadeIn(0f, defaultIndex));

		// ロックを解除する
		ME.StartCoroutine(ME.ChangeLockState());
	}

	// ボタン押下時
	public void OnClickButton(MessageControlClick btn){
		SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_SET);

		btn.GetComponent<AnimationSolver> ().On_Click ();
		// Closing first locks keys immediately, so a second confirm in the next frames does not
		// fire again.
		Close ();
		StartCoroutine (IEnumeratorOnClick (btn));
	}

	IEnumerator IEnumeratorOnClick(MessageControlClick btn) {
		// The 0.67 s wait lets the click animation play before the cleanup and callback.
		yield return new WaitForSeconds(0.67f);

		// マウス当てないと点滅が残ってしまうので
		MessageControlClick[] btns = GetComponentsInChildren<MessageControlClick> ();
		foreach (MessageControlClick b in btns) {
			if (b.GetComponent<AnimationSolver> () != null) {
				b.GetComponent<AnimationSolver>().StopAllCoroutines();
			}
		}

		// ここで止めておかないと次回点滅開始できない
		if (btn.gameObject.GetComponent<TweenScale> () != null) {
			Destroy (btn.gameObject.GetComponent<TweenScale> ());
		}
		if (btn.gameObject.GetComponent<TweenAlpha> () != null) {
			Destroy (btn.gameObject.GetComponent<TweenAlpha> ());
		}

		// 外のを呼ぶ
		targetMsgEvent.OnClick_MessageControl(targetPanelID, btn.btnIndex);
	}

	IEnumerator ChangeLockState(){
		yield return new WaitForSeconds(0.67f);
		isEnableKey = m_bIsActivated;
	}

	public bool IsActivated(){
		return m_bIsActivated;
	}

	/// <summary>
	/// FadeOutAnim reads m_nRootIndex, so it runs before the state is cleared. The panel alpha
	/// drops to 0 in the same call.
	/// </summary>
	public void Close(){
		isEnableKey = false;
		m_bCheck2PTurn = false;
		FadeOutAnim ();
		transform.GetComponent<UIPanel>().alpha = 0;
		m_bIsActivated = false;
	}

	IEnumerator FadeIn(float delay, int defaultIndex){
		yield return new WaitForSeconds(delay);

		transform.GetComponent<UIPanel>().alpha = 1f;

		// かぶせ画面
		msgBG.GetComponent<AnimationSolver>().FadeIn(0f, 1/6f, 0f, 1f, Vector3.one*0.9f, Vector3.one);
		// メッセージ
		msgText.GetComponent<AnimationSolver>().FadeIn(0f, 1/6f, 0f, 1f, Vector3.one*0.9f, Vector3.one);

		// ボタン表示部分
		btn_root[m_nRootIndex].GetComponent<AnimationSolver>().FadeIn(0f, 1/6f, 0f, 1f);

		// 各ボタン
		msgText.GetComponent<AnimationSolver>().FadeIn(0, 1/6f, 0, 1);

		// 直前に選択していた項目を上げる
		yield return new WaitForSeconds(0.5f);

		// An explicit index wins. Otherwise layout 0 focuses button 1, layout 1 button 0 and
		// layout 2 button 2. For example, msgType 0 with -1 highlights btns0[1] and sets idx 1.
		if (defaultIndex >= 0) {
			SetFocus (m_nRootIndex, defaultIndex);
			idx = defaultIndex;
		} else {
			switch (m_nRootIndex) {
			case 0: {
					SetFocus (m_nRootIndex, 1);
					idx = 1;
					break;
				}
			case 1: {
					SetFocus (m_nRootIndex, 0);
					idx = 0;
					break;
				}
			case 2: {
					SetFocus (m_nRootIndex, 2);
					idx = 2;
					break;
				}
			}
		}
	}

	private void FadeOutAnim() {
		// かぶせ画面
		msgBG.GetComponent<AnimationSolver>().FadeIn(0f, 1/6f, 1f, 0f, Vector3.one, Vector3.one*0.9f);

		// ボタン表示部分
		btn_root[m_nRootIndex].GetComponent<AnimationSolver>().FadeIn(0f, 0.1f, 1f, 0f);

		// 各ボタン
		msgText.GetComponent<AnimationSolver>().FadeIn(0, 0.1f, 1, 0);
	}

	/// <summary>
	/// Layouts 0 and 2 focus the matching index and unfocus the rest. Layout 1 always focuses
	/// btns1[0] and ignores focusObjIdx.
	/// </summary>
	public void SetFocus(int msgType, int focusObjIdx) {
		switch (msgType) {
		case 0: {
				for (int i = 0; i < btns0.Length; i++) {
					if (i == focusObjIdx) {
						btns0[i].GetComponent<AnimationSolver>().SetFocus();
					} else {
						btns0[i].GetComponent<AnimationSolver>().LooseFocus();
					}
				}
				break;
			}
		case 1: {
				btns1[0].GetComponent<AnimationSolver>().SetFocus();
				break;
			}
		case 2: {
				for (int i = 0; i < btns2.Length; i++) {
					if (i == focusObjIdx) {
						btns2[i].GetComponent<AnimationSolver>().SetFocus();
					} else {
						btns2[i].GetComponent<AnimationSolver>().LooseFocus();
					}
				}
				break;
			}
		}
	}

	// Update is called once per frame
	void Update () {
		if (!isEnableKey) {
			return;
		}

		if (Input.GetKeyUp (KeyCode.LeftArrow)) {
			SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_CURSOR);

			// Wraps below zero to the last button of the active layout. For example, with two
			// buttons in layout 0, idx goes from 0 to 1.
			idx--;
			if (idx < 0) {
				switch (m_nRootIndex) {
				case 0: {
					idx = btns0.Length - 1;
					break;
				}
				case 1: {
					idx = btns1.Length - 1;
					break;
				}
				case 2: {
					idx = btns2.Length - 1;
					break;
				}
				}
			}
			SetFocus(m_nRootIndex, idx);
		} else if (Input.GetKeyUp (KeyCode.RightArrow)) {
			SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_CURSOR);

			idx++;
			// Wraps past the end to 0. Layout 1 always resets to 0.
			switch (m_nRootIndex) {
			case 0: {
				if (idx >= btns0.Length) {
						idx = 0;
				}
				break;
			}
			case 1: {
					idx = 0;
				break;
			}
			case 2: {
				if (idx >= btns2.Length) {
						idx = 0;
				}
				break;
			}
			}
			SetFocus(m_nRootIndex, idx);
		}

		// 決定処理
		if (Input.GetKeyUp (KeyCode.A) || Input.GetKeyUp (KeyCode.Return) || Input.GetKeyUp (KeyCode.KeypadEnter) || Input.GetKeyUp (KeyCode.Space)) {
			switch (m_nRootIndex) {
			case 0:
				OnClickButton (btns0 [idx].GetComponent<MessageControlClick> ());
				break;
			case 1:
				OnClickButton (btns1 [idx].GetComponent<MessageControlClick> ());
				break;
			case 2:
				OnClickButton (btns2 [idx].GetComponent<MessageControlClick> ());
				break;
			}
		}
	}
}
