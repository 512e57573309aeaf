/*
 * Routes button presses by object name to the TumeWnd on the same object, ignoring every press
 * while its isEnableKey is false; unlisted names do nothing.
 */
using UnityEngine;

public class TumeButtons : MonoBehaviour
{
	private TumeWnd tumeWnd;

	/// <summary>
	/// The TumeWnd is cached here, so a press arriving before Start would find it null.
	/// </summary>
	private void Start()
	{
		tumeWnd = transform.GetComponent<TumeWnd>();
	}

	public void PressedButtons(GameObject obj)
	{
		if (!tumeWnd.isEnableKey)
		{
			return;
		}
		switch (obj.name)
		{
			case "PageArrowU":
				tumeWnd.OnCommand("PageArrowU");
				break;
			case "PageArrowD":
				tumeWnd.OnCommand("PageArrowD");
				break;
			case "btnB":
				tumeWnd.OnCommand("btnB");
				break;
			case "btnX":
				// btnX and the TR buttons play the pressed object's click animation before the
				// command is sent.
				obj.GetComponent<AnimationSolver>().On_Click();
				tumeWnd.OnCommand("btnX");
				break;
			case "TR_btn1":
			case "TR_btn2":
			case "TR_btn3":
			case "TR_btn4":
			case "TR_btn5":
			case "TR_btn6":
			case "TR_btn7":
			case "TR_btn8":
			case "TR_btn9":
			case "TR_btn10":
			case "TR_btn11":
			case "TR_btn12":
			case "TR_btn13":
			case "TR_btn14":
			case "TR_btn15":
				obj.GetComponent<AnimationSolver>().On_Click();
				tumeWnd.OnCommand(obj.name);
				break;
		}
	}
}
