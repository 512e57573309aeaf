/*
 * Writes each player's panel on the game screen by finding a named child of
 * GameRes.playerInfoRoots[0] or [1] and setting either a UI/I1 texture or a label's text. The
 * paired Player1/Player2 setters differ only in which root they use. UpdateValueToSetting fills
 * the time, byoyomi and time-count labels of both panels from Global.g_playRule.
 */
using UnityEngine;

/// <summary>
/// 対局画面の対局者情報（上：Player1、下：Player2）。GameRes.playerInfoRoots[0]/[1] の子を書き換える
/// </summary>
public class PlayerInfoRootControl : MonoBehaviour
{
	/// <summary>
	/// Assigned in Awake, so it holds the most recently awakened instance.
	/// </summary>
	public static PlayerInfoRootControl ME;

	public GameObject modeTitleBG;		// 子：modeTitle_1

	void Awake()
	{
		ME = this;
	}

	private Transform Item(int nPlayer, string name)
	{
		// Transform.Find returns null for a missing name, and the GetComponent call that follows
		// in each caller would then throw.
		return GameRes.g_GameRes.playerInfoRoots[nPlayer].transform.Find(name);
	}

	private void SetTexture(int nPlayer, string name, string tex)
	{
		Item(nPlayer, name).GetComponent<UITexture>().mainTexture = Resources.Load("UI/I1/" + tex) as Texture;
	}

	private void SetText(int nPlayer, string name, string text)
	{
		Item(nPlayer, name).GetComponent<UILabel>().text = text;
	}

	public void SetPlayer1Back(string s) { SetTexture(0, "playerInfoBg", s); }
	public void SetPlayer2Back(string s) { SetTexture(1, "playerInfoBg", s); }
	public void SetPlayer1Icon(string s) { SetTexture(0, "playerInfoIcon", s); }
	public void SetPlayer2Icon(string s) { SetTexture(1, "playerInfoIcon", s); }
	public void SetPlayer1Name(string s) { SetText(0, "playerName", s); }
	public void SetPlayer2Name(string s) { SetText(1, "playerName", s); }
	public void SetPlayer1Time(string s) { SetText(0, "playerTime", s); }
	public void SetPlayer2Time(string s) { SetText(1, "playerTime", s); }
	public void SetPlayer1Yomi(string s) { SetText(0, "playerYomi", s); }
	public void SetPlayer2Yomi(string s) { SetText(1, "playerYomi", s); }
	public void SetPlayer1Kouryo(string s) { SetText(0, "playerKouryo", s); }
	public void SetPlayer2Kouryo(string s) { SetText(1, "playerKouryo", s); }

	public void ShowPlayerIcon(bool b)
	{
		Item(0, "playerInfoIcon").gameObject.SetActive(b);
		Item(1, "playerInfoIcon").gameObject.SetActive(b);
	}

	/// <summary>
	/// 決まったルール（Global.g_playRule）の持ち時間・秒読み・考慮回数を表示する。1P は下（Player2）、2P は上（Player1）
	/// </summary>
	public void UpdateValueToSetting()
	{
		for (int nPlayer = 0; nPlayer < 2; nPlayer++)
		{
			int nRule = (nPlayer == 1) ? (int)Global.SO_ePlayer.SO_PLAYER_1 : (int)Global.SO_ePlayer.SO_PLAYER_2;
			int nHaveTime = Global.g_playRule.GetHaveTime(nRule);
			// A negative have time shows dashes in all three labels, and byoyomi and count are not
			// read.
			if (nHaveTime < 0)
			{
				SetText(nPlayer, "playerTime", "--:--");
				SetText(nPlayer, "playerYomi", "-");
				SetText(nPlayer, "playerKouryo", "--");
			}
			else
			{
				// The value is split into two zero-padded parts by 60: for example, 95 gives 01:35
				// and 600 gives 10:00.
				SetText(nPlayer, "playerTime", string.Format("{0:D2}:{1:D2}", nHaveTime / 60, nHaveTime % 60));
				SetText(nPlayer, "playerYomi", Global.g_playRule.GetBoyomi(nRule).ToString());
				SetText(nPlayer, "playerKouryo", Global.g_playRule.GetKouryoCount(nRule).ToString());
			}
		}
	}
}
