/*
 * Handles presses on a settings row's left and right arrows. Each press plays a cursor sound and
 * tells SetParamRootAction on the grandparent that this arrow's parent row is now selected. It
 * also starts an animation coroutine, which reports the change and plays the press feedback.
 * Because StartCoroutine runs the coroutine up to its first yield, the collider is disabled and
 * SendAction runs before SelectSetParm. The code depends on a fixed hierarchy: arrow, then the
 * numbered row, then the root with SetParamRootAction, then the object that receives the OnChange
 * messages.
 */
using System.Collections;
using UnityEngine;

public class SubArrowButton : MonoBehaviour
{
	/// <summary>
	/// Unlike the animation coroutines, this does not check whether a BoxCollider exists.
	/// </summary>
	public void Active(bool state)
	{
		transform.GetComponent<BoxCollider>().enabled = state;
	}

	public void PressedArrowLeft()
	{
		SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_CURSOR);
		StartCoroutine(LeftArrowAnimation());
		transform.parent.parent.GetComponent<SetParamRootAction>().SelectSetParm(transform.parent.gameObject);
	}

	private IEnumerator LeftArrowAnimation()
	{
		// The collider is disabled for the whole animation, so repeated taps can't send several
		// changes at once.
		if (transform.GetComponent<BoxCollider>() != null)
		{
			transform.GetComponent<BoxCollider>().enabled = false;
		}
		// The row number is the row name from character index 9 onward; for example, an
		// 11-character name ending in "12" gives 12. A shorter name or a non-numeric remainder
		// makes this throw before anything is sent.
		int itemNum = int.Parse(transform.parent.name.Substring(9));
		SendAction(0, itemNum);

		// The arrow nudges 16 units outward (x 197 to 181) while the row's SetParamParam_1 shrinks
		// to 0.9 and fades out; both then return.
		TweenPosition.Begin(gameObject, 0.083333336f, new Vector3(181f, 0f, 0f));
		TweenScale.Begin(transform.parent.Find("SetParamParam_1").gameObject, 0.083333336f, Vector3.one * 0.9f);
		TweenAlpha.Begin(transform.parent.Find("SetParamParam_1").gameObject, 0.083333336f, 0f);
		yield return new WaitForSeconds(0.083333336f);
		TweenScale.Begin(transform.parent.Find("SetParamParam_1").gameObject, 0.083333336f, Vector3.one);
		TweenAlpha.Begin(transform.parent.Find("SetParamParam_1").gameObject, 0.083333336f, 1f);
		TweenPosition.Begin(gameObject, 0.083333336f, new Vector3(197f, 0f, 0f));
		// The 0.1 s wait is longer than the return tween, so the collider comes back only after
		// the arrow is settled.
		yield return new WaitForSeconds(0.1f);
		if (transform.GetComponent<BoxCollider>() != null)
		{
			transform.GetComponent<BoxCollider>().enabled = true;
		}
	}

	public void PressedArrowRight()
	{
		SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_CURSOR);
		StartCoroutine(RightArrowAnimation());
		transform.parent.parent.GetComponent<SetParamRootAction>().SelectSetParm(transform.parent.gameObject);
	}

	private IEnumerator RightArrowAnimation()
	{
		if (transform.GetComponent<BoxCollider>() != null)
		{
			transform.GetComponent<BoxCollider>().enabled = false;
		}
		int itemNum = int.Parse(transform.parent.name.Substring(9));
		// Direction 1 means right, and 0 means left in LeftArrowAnimation.
		SendAction(1, itemNum);

		// Mirror of the left nudge: x goes from 688 to 704 and back.
		TweenPosition.Begin(gameObject, 0.083333336f, new Vector3(704f, 0f, 0f));
		TweenScale.Begin(transform.parent.Find("SetParamParam_1").gameObject, 0.083333336f, Vector3.one * 0.9f);
		TweenAlpha.Begin(transform.parent.Find("SetParamParam_1").gameObject, 0.083333336f, 0f);
		yield return new WaitForSeconds(0.083333336f);
		TweenScale.Begin(transform.parent.Find("SetParamParam_1").gameObject, 0.083333336f, Vector3.one);
		TweenAlpha.Begin(transform.parent.Find("SetParamParam_1").gameObject, 0.083333336f, 1f);
		TweenPosition.Begin(gameObject, 0.083333336f, new Vector3(688f, 0f, 0f));
		yield return new WaitForSeconds(0.1f);
		if (transform.GetComponent<BoxCollider>() != null)
		{
			transform.GetComponent<BoxCollider>().enabled = true;
		}
	}

	/// <summary>
	/// Maps row number n to the message "OnChange" + n, sent to the great-grandparent with the
	/// direction; numbers outside 1–18 send nothing. SendMessage's default option logs an error if
	/// no receiver handles the method.
	/// </summary>
	public void SendAction(int direction, int itemNum)
	{
		switch (itemNum)
		{
		case 1:
			transform.parent.parent.parent.SendMessage("OnChange1", direction);
			break;
		case 2:
			transform.parent.parent.parent.SendMessage("OnChange2", direction);
			break;
		case 3:
			transform.parent.parent.parent.SendMessage("OnChange3", direction);
			break;
		case 4:
			transform.parent.parent.parent.SendMessage("OnChange4", direction);
			break;
		case 5:
			transform.parent.parent.parent.SendMessage("OnChange5", direction);
			break;
		case 6:
			transform.parent.parent.parent.SendMessage("OnChange6", direction);
			break;
		case 7:
			transform.parent.parent.parent.SendMessage("OnChange7", direction);
			break;
		case 8:
			transform.parent.parent.parent.SendMessage("OnChange8", direction);
			break;
		case 9:
			transform.parent.parent.parent.SendMessage("OnChange9", direction);
			break;
		case 10:
			transform.parent.parent.parent.SendMessage("OnChange10", direction);
			break;
		case 11:
			transform.parent.parent.parent.SendMessage("OnChange11", direction);
			break;
		case 12:
			transform.parent.parent.parent.SendMessage("OnChange12", direction);
			break;
		case 13:
			transform.parent.parent.parent.SendMessage("OnChange13", direction);
			break;
		case 14:
			transform.parent.parent.parent.SendMessage("OnChange14", direction);
			break;
		case 15:
			transform.parent.parent.parent.SendMessage("OnChange15", direction);
			break;
		case 16:
			transform.parent.parent.parent.SendMessage("OnChange16", direction);
			break;
		case 17:
			transform.parent.parent.parent.SendMessage("OnChange17", direction);
			break;
		case 18:
			transform.parent.parent.parent.SendMessage("OnChange18", direction);
			break;
		}
	}
}
