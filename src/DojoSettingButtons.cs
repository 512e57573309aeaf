/*
 * Routes clicks on the window's command buttons by GameObject name. While DojoSettingWnd reports
 * keys enabled, it plays the button's click animation and forwards that name to OnCommand; other
 * names are ignored.
 */
using UnityEngine;

public class DojoSettingButtons : MonoBehaviour
{
	private DojoSettingWnd dojoSettingWnd;

	private void Start()
	{
		dojoSettingWnd = base.transform.GetComponent<DojoSettingWnd>();
	}

	public void PressedButtons(GameObject obj)
	{
		if (!dojoSettingWnd.IsEnableKey())
		{
			return;
		}
		switch (obj.name)
		{
		case "btnB":
			obj.GetComponent<AnimationSolver>().ClickCmdButton();
			dojoSettingWnd.OnCommand("btnB");
			break;
		case "btnStart":
			obj.GetComponent<AnimationSolver>().ClickCmdButton();
			dojoSettingWnd.OnCommand("btnStart");
			break;
		case "btnFormat":
			obj.GetComponent<AnimationSolver>().ClickCmdButton();
			dojoSettingWnd.OnCommand("btnFormat");
			break;
		case "btnSelect":
			obj.GetComponent<AnimationSolver>().ClickCmdButton();
			dojoSettingWnd.OnCommand("btnSelect");
			break;
		}
	}
}
