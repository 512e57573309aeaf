/*
 * Forwards clicks on the three settings buttons, matched by object name, to SettingWnd.OnCommand
 * after playing their click animation. Clicks are ignored while the window's input is locked. The
 * SettingWnd is taken from this same object in Start.
 */
using UnityEngine;

public class SettingWndButton : MonoBehaviour
{
	private SettingWnd settingWnd;

	private void Start()
	{
		settingWnd = base.transform.GetComponent<SettingWnd>();
	}

	public void PressedButton(GameObject obj)
	{
		if (!settingWnd.IsEnableKey())
		{
			return;
		}
		switch (obj.name)
		{
		case "btnB":
			obj.GetComponent<AnimationSolver>().ClickCmdButton();
			settingWnd.OnCommand("btnB");
			break;
		case "btnFormat":
			obj.GetComponent<AnimationSolver>().ClickCmdButton();
			settingWnd.OnCommand("btnFormat");
			break;
		case "btnSelect":
			obj.GetComponent<AnimationSolver>().ClickCmdButton();
			settingWnd.OnCommand("btnSelect");
			break;
		}
	}
}
