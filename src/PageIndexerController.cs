/*
 * Drives one page indicator. The characters of its name from index 8 on must parse as an integer,
 * the 1-based page number. Page 1 starts selected, and Selected and Deselected tween scale and
 * color only when the state changes. A click sends the 0-based page index to the parent.
 */
using UnityEngine;

public class PageIndexerController : MonoBehaviour {

	/// <summary>
	/// Starts true so that Deselected called from Start actually runs its dim-and-shrink tween.
	/// </summary>
	bool isSelected = true;

	void Start () {
		int pageNum = int.Parse (transform.name.Substring (8));
		if (pageNum == 1) {
			Selected ();
		} else {
			Deselected ();
		}
	}

	public void Selected() {
		if (isSelected) return;
		isSelected = true;
		TweenScale.Begin (this.gameObject, 0.3f, Vector3.one);
		TweenColor.Begin(gameObject, 0.3f, new Color(1, 1, 1));
	}

	public void Deselected() {
		if (!isSelected) return;
		isSelected = false;
		TweenScale.Begin (this.gameObject, 0.3f, Vector3.one * 0.9f);
		TweenColor.Begin(gameObject, 0.3f, new Color(0.5f, 0.5f, 0.5f));
	}

	public void On_ClickPageIndex(GameObject obj) {
		SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_CURSOR);

		int pageIdx = int.Parse(obj.name.Substring(8)) - 1;
		transform.parent.SendMessage ("OnClickPageIndex", pageIdx);
	}
}
