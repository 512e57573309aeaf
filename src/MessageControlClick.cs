/*
 * Forwards its button's click, with btnIndex, to MessageControl.ME.
 */
using UnityEngine;

public class MessageControlClick : MonoBehaviour {

	public int btnIndex;
	public void OnClickButton()
	{
		MessageControl.ME.OnClickButton(this);
	}
}
