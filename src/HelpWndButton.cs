/*
 * Forwards clicks on the help window's buttons, matched by GameObject name, to HelpWnd.OnCommand
 * after playing each button's click animation. Clicks are dropped while HelpWnd has input
 * disabled, and unknown names are ignored.
 */
using UnityEngine;

/// <summary>
/// ヘルプ画面 ボタン コンポーネント
/// </summary>
public class HelpWndButton : MonoBehaviour {

	HelpWnd helpWnd;

	void Start()
	{
		// HelpWnd is looked up on this same GameObject, so both components must sit together.
		helpWnd = transform.GetComponent<HelpWnd>();
	}

	public void PressedButton(GameObject obj)
	{
		if (helpWnd.IsEnableKey () == false) {
			return;
		}

		switch(obj.name){
		case "btnBack":
			obj.GetComponent<AnimationSolver>().ClickCmdButton();
			helpWnd.OnCommand("btnBack");
			break;
		case "btnPrev":
			obj.GetComponent<AnimationSolver>().ClickCmdButton();
			helpWnd.OnCommand("btnPrev");
			break;
		case "btnNext":
			obj.GetComponent<AnimationSolver>().ClickCmdButton();
			helpWnd.OnCommand("btnNext");
			break;
		case "btnLink":
			obj.GetComponent<AnimationSolver>().ClickCmdButton();
			helpWnd.OnCommand ("btnLink");
			break;
		}
	}

}
