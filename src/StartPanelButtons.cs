/*
 * Reads keys for the title screen's three buttons, which StartPanelController holds, and carries
 * out each press. Left and Right move the focus between the start-over and continue buttons only
 * while continue's collider is enabled, X presses help, and a confirm key presses the focused
 * button. PressedButton lets one press through and then ignores the rest until OnEnable clears
 * buttonPressed or a cancelled overwrite prompt does. Later steps go through MessageControl
 * dialogs, whose answers come back to OnClick_MessageControl under IDs 1001 and 1002.
 */
using UnityEngine;

/// <summary>
/// タイトル画面 ボタンコンポーネント（はじめから / つづきから / ヘルプ）
/// </summary>
public class StartPanelButtons : MonoBehaviour, MessageControlEvent
{
	public int idx = 0;			// 0:はじめから 1:つづきから
	public bool isEnableKey = false;
	private bool buttonPressed = false;
	private StartPanelController controller;

	void Awake()
	{
		controller = transform.GetComponent<StartPanelController> ();
	}

	void OnEnable()
	{
		buttonPressed = false;
	}

	void Update()
	{
		if (isEnableKey == false) {
			return;
		}

		if (Input.GetKeyUp (KeyCode.LeftArrow) || Input.GetKeyUp (KeyCode.RightArrow)) {
			if (controller.continueBtn.GetComponent<BoxCollider> ().enabled) {	// つづきから が選べる時だけ
				idx = 1 - idx;
				SetFocus ();
				SoundManager.m_pYomiSound.PlaySE (Game.GameEngine.WSD_SE_SYOGI_CURSOR);
			}
		} else if (Input.GetKeyUp (KeyCode.X)) {
			PressedButton (controller.helpBtn);
		}

		// This check is not chained to the ones above. If X and a confirm key come up in the same
		// frame, help runs first and the buttonPressed guard drops the second press.
		if (Input.GetKeyUp (KeyCode.A) || Input.GetKeyUp (KeyCode.Return) || Input.GetKeyUp(KeyCode.KeypadEnter) || Input.GetKeyUp(KeyCode.Space)) {
			PressedButton (idx == 0 ? controller.fromStartBtn : controller.continueBtn);
		}
	}

	/// <summary>
	/// フォーカス セット
	/// </summary>
	public void SetFocus()
	{
		controller.fromStartBtn.GetComponent<AnimationSolver> ().LooseFocus ();
		controller.continueBtn.GetComponent<AnimationSolver> ().LooseFocus ();
		(idx == 0 ? controller.fromStartBtn : controller.continueBtn).GetComponent<AnimationSolver> ().SetFocus ();
	}

	public void PressedButton(GameObject obj)
	{
		if (buttonPressed == true) {
			return;
		}
		buttonPressed = true;

		controller.EnableKey (false);
		SoundManager.m_pYomiSound.PlaySE (Game.GameEngine.WSD_SE_SYOGI_SET);	//セーブ音
		if (obj == controller.fromStartBtn) {
			obj.GetComponent<AnimationSolver> ().On_Click ();
			// Existing save data first asks to overwrite (1001); with none, new data is made at
			// once and the save-complete dialog (1002) follows.
			if (Global.IsExistUserData ()) {
				MessageControl.OnShowWindow (controller.IDS_OVERWRITE_TITLE, 0, 1001, this, -1, false);
			} else {
				MakePlayData ();
			}
		} else if (obj == controller.continueBtn) {
			obj.GetComponent<AnimationSolver> ().On_Click ();
			// Data is loaded before the completion dialog opens, so the menu that dialog leads to
			// sees the loaded data.
			Game.GameEngine.LoadUserData ();
			MessageControl.OnShowWindow (controller.IDS_LOAD_COMPLETE_TITLE, 1, 1002, this, -1, false);
		} else if (obj == controller.helpBtn) {
			obj.GetComponent<AnimationSolver> ().ClickCmdButton ();
			controller.MyDestroy ();
			ShogiWndMgr.Instance.SwitchWindow (0, 16);
		}
	}

	/// <summary>プレイデータを作成する</summary>
	private void MakePlayData()
	{
		ShogiSaveData.g_shogiSaveData.InitAllUserData ();
		MessageControl.OnShowWindow (controller.IDS_SAVE_COMPLETE_TITLE, 1, 1002, this, -1, false);
	}

	public void OnClick_MessageControl (int messageID, int btnIndex)
	{
		switch (messageID) {
		case 1001:		// 上書き確認
			// Button 0 confirms the overwrite. Any other button cancels, and focus, controller
			// keys and the press guard are restored so the title screen works again.
			if (btnIndex == 0) {
				MakePlayData ();
			} else {
				SetFocus ();
				controller.EnableKey (true);
				buttonPressed = false;
			}
			break;
		// The save dialog and the load dialog both use 1002, so either one closes the title screen
		// the same way.
		case 1002:		// セーブ/ロード完了 → メインメニューへ
			controller.MyDestroy ();
			ShogiWndMgr.Instance.SwitchWindow (0, 3);
			break;
		}
	}
}
