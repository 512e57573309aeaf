/*
 * Drives the main menu's six buttons, indices 0 to 5, from the keyboard and from clicks. Arrow
 * keys move the focus index, and confirm, B and Y keys feed PressedButton. PressedButton plays a
 * sound and animation, closes the menu and switches windows. buttonPressed allows only one press
 * until the menu is re-enabled or the return-to-title dialog is cancelled. Dialog answers come
 * back through OnClick_MessageControl.
 */
using UnityEngine;

/// <summary>
/// メインメニュー画面 ボタンコンポーネント
/// </summary>
public class MainMenuPanelButtons : MonoBehaviour, MessageControlEvent
{
	public int idx = 0;
	/// <summary>
	/// Latches after the first press so repeated input cannot start two transitions. It resets in
	/// OnEnable and when a dialog's button 1 is chosen.
	/// </summary>
	private bool buttonPressed = false;
	private MainMenuPanelController controller;

	void Awake()
	{
		controller = transform.GetComponent<MainMenuPanelController> ();
	}

	void Start()
	{
	}

	void OnEnable()
	{
		buttonPressed = false;
	}

	void Update()
	{
		// Requires alpha of exactly 1, so no cursor movement happens during fades.
		if(gameObject.GetComponent<UIPanel>().alpha != 1.0f)	// 暗転中などはボタン順番にカーソル移動させない
			return;
		if (controller.isEnableKey == false) {
			return;
		}

		if (Input.GetKeyUp (KeyCode.LeftArrow)) {
			idx--;
			if (idx < 0) {
				idx = 5;
			}
			SetFocus ();
			controller.ChangeFocusText (idx);
			SoundManager.m_pYomiSound.PlaySE (Game.GameEngine.WSD_SE_SYOGI_CURSOR);
		} else if (Input.GetKeyUp (KeyCode.DownArrow)) {
			// Steps of two stay within the even indices (0, 2, 4) or the odd ones (1, 3, 5). For
			// example, 4 becomes 6 and wraps to 0, while 5 becomes 7 and wraps to 1.
			idx += 2;
			if (idx > 5) {
				if (idx % 2 == 0) {
					idx = 0;
				} else {
					idx = 1;
				}
			}
			SetFocus ();
			controller.ChangeFocusText (idx);
			SoundManager.m_pYomiSound.PlaySE (Game.GameEngine.WSD_SE_SYOGI_CURSOR);
		} else if (Input.GetKeyUp (KeyCode.RightArrow)) {
			idx++;
			if (idx > 5) {
				idx = 0;
			}
			SetFocus ();
			controller.ChangeFocusText (idx);
			SoundManager.m_pYomiSound.PlaySE (Game.GameEngine.WSD_SE_SYOGI_CURSOR);
		} else if (Input.GetKeyUp (KeyCode.UpArrow)) {
			// Wrapping upward keeps parity. 0 becomes -2, whose remainder is 0, so it goes to 4. 1
			// becomes -1, and C# gives -1 % 2 == -1, so it takes the else branch and goes to 5.
			idx -= 2;
			if (idx < 0) {
				if (idx % 2 == 0) {
					idx = 4;
				} else {
					idx = 5;
				}
			}
			SetFocus ();
			controller.ChangeFocusText (idx);
			SoundManager.m_pYomiSound.PlaySE (Game.GameEngine.WSD_SE_SYOGI_CURSOR);
		} else if (Input.GetKeyUp (KeyCode.B)) {
			PressedButton (controller.btnB);
		} else if (Input.GetKeyUp (KeyCode.Y)) {
			PressedButton (controller.btnY);
		}

		// Checked outside the else-if chain, so a confirm in the same frame as an arrow uses the
		// index the arrow just set.
		if (Input.GetKeyUp (KeyCode.A) || Input.GetKeyUp (KeyCode.Return) || Input.GetKeyUp(KeyCode.KeypadEnter) || Input.GetKeyUp(KeyCode.Space)) {
			PressedButton (controller.menuBtns[idx]);
		}
	}
		
	/// <summary>
	/// フォーカス セット
	/// </summary>
	public void SetFocus()
	{
		for (int i = 0; i < 6; i++) {
			controller.menuBtns[i].GetComponent<AnimationSolver> ().LooseFocus ();
		}
		controller.menuBtns [idx].GetComponent<AnimationSolver> ().SetFocus ();
	}

	public void PressedButton(GameObject obj)
	{
		if (buttonPressed == true) {
			return;
		}
		buttonPressed = true;

		// Keys are disabled before any transition so nothing else is handled while the next window
		// opens.
		controller.EnableKey (false);
		switch (obj.name) {
		case "MenuBtn_1":
			SoundManager.m_pYomiSound.PlaySE (Game.GameEngine.WSD_SE_SYOGI_SET);	//セーブ音
			obj.GetComponent<AnimationSolver> ().On_Click ();
			transform.GetComponent<MainMenuPanelController> ().MyDestroy ();
			ShogiWndMgr.Instance.SwitchWindow(0, 4);
			// Each branch records the chosen index, so focus stays on that button when the menu
			// comes back.
			idx = 0;
			break;
		case "MenuBtn_2":
			SoundManager.m_pYomiSound.PlaySE (Game.GameEngine.WSD_SE_SYOGI_SET);	//セーブ音
			obj.GetComponent<AnimationSolver> ().On_Click ();
			transform.GetComponent<MainMenuPanelController> ().MyDestroy ();
			ShogiWndMgr.Instance.SwitchWindow(0, 13);
			idx = 1;
			break;
		case "MenuBtn_3":
			SoundManager.m_pYomiSound.PlaySE (Game.GameEngine.WSD_SE_SYOGI_SET);	//セーブ音
			obj.GetComponent<AnimationSolver> ().On_Click ();
			transform.GetComponent<MainMenuPanelController> ().MyDestroy ();
			ShogiWndMgr.Instance.SwitchWindow (0, 6);
			idx = 2;
			break;
		case "MenuBtn_4":
			SoundManager.m_pYomiSound.PlaySE (Game.GameEngine.WSD_SE_SYOGI_SET);	//セーブ音
			obj.GetComponent<AnimationSolver> ().On_Click ();
			transform.GetComponent<MainMenuPanelController> ().MyDestroy ();
			ShogiWndMgr.Instance.SwitchWindow (0, 8);
			idx = 3;
			break;
		case "MenuBtn_5":
			SoundManager.m_pYomiSound.PlaySE (Game.GameEngine.WSD_SE_SYOGI_SET);	//セーブ音
			obj.GetComponent<AnimationSolver> ().On_Click ();
			transform.GetComponent<MainMenuPanelController> ().MyDestroy ();
			ShogiWndMgr.Instance.SwitchWindow(0, 14);
			idx = 4;
			break;
		case "MenuBtn_6":	//設定
			idx = 5;
			SoundManager.m_pYomiSound.PlaySE (Game.GameEngine.WSD_SE_SYOGI_SET);	//セーブ音
			obj.GetComponent<AnimationSolver> ().On_Click ();
			transform.GetComponent<MainMenuPanelController> ().MyDestroy ();
			SettingWnd.Instance.OnShowWindow(true);
			break;
		case "MenuBtn_7":
			idx = 6;
			break;
		case "btnB":
			SoundManager.m_pYomiSound.PlaySE (Game.GameEngine.WSD_SE_SYOGI_CANCEL);	//キャンセル音
			obj.GetComponent<AnimationSolver> ().ClickCmdButton ();
			controller.EnableKey (false);
			// Opens dialog 1001; the answer is handled in OnClick_MessageControl. The menu stays
			// open and buttonPressed stays set until the player answers.
			MessageControl.OnShowWindow ("タイトル画面へ戻ります。\nよろしいですか？", 0, 1001, this, -1, false);
			controller.menuBtns [idx].GetComponent <AnimationSolver> ().LooseFocus ();
			break;
		case "btnY":		//スタッフロール画面へ遷移
			SoundManager.m_pYomiSound.PlaySE (Game.GameEngine.WSD_SE_SYOGI_SET);	//セーブ音
			obj.GetComponent<AnimationSolver> ().ClickCmdButton ();
			transform.GetComponent<MainMenuPanelController> ().MyDestroy ();
			ShogiWndMgr.Instance.SwitchWindow (0, 15);
			break;
		}
	}

	/// <summary>
	/// Button 0 confirms, and button 1 restores focus, re-enables keys and clears the press latch.
	/// Button 2 does nothing.
	/// </summary>
	public void OnClick_MessageControl (int messageID, int btnIndex)
	{
		switch (messageID) {
		case 1001:
			switch(btnIndex){
			case 0:
				ReturnToTitle ();
				break;
			case 1:
				SetFocus ();
				controller.EnableKey (true);
				buttonPressed = false;
				break;
			case 2:
				break;
			}
			break;
		case 1002:
			switch(btnIndex){
			case 0:
				StartPausedPairGame();
				break;
			case 1:
				SetFocus ();
				controller.EnableKey (true);
				buttonPressed = false;
				break;
			case 2:
				break;
			}
			break;
		}
	}

	/// <summary>タイトルへ戻る</summary>
	private void ReturnToTitle()
	{
		transform.GetComponent<MainMenuPanelController>().MyDestroy();
		ShogiWndMgr.Instance.SwitchWindow(0, 2);
	}

	/// <summary>ポーズ中の状態からはじめる</summary>
	private void StartPausedPairGame()
	{
		// Loads pause slot 0 and publishes it to global state before setting the continue-pair
		// mode, so the game window opens with the restored state.
		Game.GameEngine.ImportPauseData (0);
		Game.GameEngine.ExportGlobalInfos ();
		Global.g_userInfo.SetGameMode (Global.GAME_MODE.GAME_MODE_PAIR_CONT);
		SoundManager.m_pYomiSound.StopBGM ();
		ShogiWndMgr.Instance.SwitchWindow (4, 19);
	}
}
