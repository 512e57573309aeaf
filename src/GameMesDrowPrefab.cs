/*
 * Shows an end-of-game result banner and tallies the result. Start hides the control buttons,
 * attaches an AnimationSolver wherever one is missing and stops the game timers. In dojo or pair
 * mode it records the result and saves, then starts the intro fades. A confirm key pressed while
 * the message panel is hidden calls HideAnimation. HideAnimation fades the banner out, reports
 * animation end 12, fades the jingle, shows the replay buttons outside dojo and pair modes, and
 * destroys the object.
 */
using Game;
using UnityEngine;

public class GameMesDrowPrefab : MonoBehaviour
{
	public GameObject bg;

	public GameObject a;

	public GameObject[] drowTextures;

	/// <summary>
	/// Starts true and is cleared on the first HideAnimation call, so later key presses cannot
	/// repeat the end callback or the destroy.
	/// </summary>
	public bool isFinished = true;

	private void Start()
	{
		ControlButton_Root.Instance.HideAllButtons();
		if (base.gameObject.GetComponent<AnimationSolver>() == null)
		{
			base.gameObject.AddComponent<AnimationSolver>();
		}
		if (bg.GetComponent<AnimationSolver>() == null)
		{
			bg.AddComponent<AnimationSolver>();
		}
		if (a.GetComponent<AnimationSolver>() == null)
		{
			a.AddComponent<AnimationSolver>();
		}
		a.SetActive(value: false);
		// Indexes 0 to 3 directly, so drowTextures must hold at least four entries or this throws.
		for (int i = 0; i < 4; i++)
		{
			if (drowTextures[i].GetComponent<AnimationSolver>() == null)
			{
				drowTextures[i].AddComponent<AnimationSolver>();
			}
		}
		GameEngine.KillTimer(GameEngine.TimeReplay.All);
		if (Global.IsDojoMode())
		{
			// Any result other than Win or Lose is counted as a draw here, and the save runs after
			// the tally has changed.
			if (GameEngine.m_nEndResult == GameEngine.GameResult.Win)
			{
				Global.g_userInfo.AddDojoWin();
			}
			else if (GameEngine.m_nEndResult == GameEngine.GameResult.Lose)
			{
				Global.g_userInfo.AddDojoLose();
			}
			else
			{
				Global.g_userInfo.AddDojoDraw();
			}
			ShogiSaveData.g_shogiSaveData.SaveAllUserData();
		}
		else if (Global.IsPairMode())
		{
			if (GameEngine.m_nEndResult == GameEngine.GameResult.Win)
			{
				Global.g_userInfo.AddPairWin();
			}
			else if (GameEngine.m_nEndResult == GameEngine.GameResult.Lose)
			{
				Global.g_userInfo.AddPairLose();
			}
			else
			{
				Global.g_userInfo.AddPairDraw();
			}
			ShogiSaveData.g_shogiSaveData.SaveAllUserData();
		}
		ShowAnimation();
	}

	public void ShowAnimation()
	{
		bg.GetComponent<AnimationSolver>().FadeIn(0f, 7f / 30f, 0f, 1f);
		// Each texture runs two chained steps at a fixed x: y goes from 32 to 10, then from 10 to
		// 0. Starts are 2/30 s apart, and each second step begins where the first ends, e.g. 4/30
		// + 0.3667 = 0.5.
		drowTextures[0].GetComponent<AnimationSolver>().FadeIn(4f / 30f, 0.36666667f, new Vector3(-312f, 32f, 0f), new Vector3(-312f, 10f, 0f), 0f, 1f);
		drowTextures[0].GetComponent<AnimationSolver>().FadeIn(0.5f, 1f / 6f, new Vector3(-312f, 10f, 0f), new Vector3(-312f, 0f, 0f), 1f, 1f);
		drowTextures[1].GetComponent<AnimationSolver>().FadeIn(6f / 30f, 0.36666667f, new Vector3(-116f, 32f, 0f), new Vector3(-116f, 10f, 0f), 0f, 1f);
		drowTextures[1].GetComponent<AnimationSolver>().FadeIn(0.56666666f, 1f / 6f, new Vector3(-116f, 10f, 0f), new Vector3(-116f, 0f, 0f), 1f, 1f);
		drowTextures[2].GetComponent<AnimationSolver>().FadeIn(8f / 30f, 0.36666667f, new Vector3(96f, 32f, 0f), new Vector3(96f, 10f, 0f), 0f, 1f);
		drowTextures[2].GetComponent<AnimationSolver>().FadeIn(0.6333333f, 1f / 6f, new Vector3(96f, 10f, 0f), new Vector3(96f, 0f, 0f), 1f, 1f);
		drowTextures[3].GetComponent<AnimationSolver>().FadeIn(10f / 30f, 0.36666667f, new Vector3(328f, 32f, 0f), new Vector3(328f, 10f, 0f), 0f, 1f);
		drowTextures[3].GetComponent<AnimationSolver>().FadeIn(0.7f, 1f / 6f, new Vector3(328f, 10f, 0f), new Vector3(328f, 0f, 0f), 1f, 1f);
	}

	private System.Collections.IEnumerator StartLoopAni()
	{
		yield return new WaitForSeconds(1f);
		a.GetComponent<AnimationSolver>().SetFocus1();
	}

	public void HideAnimation()
	{
		if (isFinished)
		{
			isFinished = false;
			// The 1/6 s fade ends well inside the 0.5 s destroy delay below, so it plays out
			// before the object goes.
			base.transform.GetComponent<AnimationSolver>().FadeIn(0f, 1f / 6f, 1f, 0f);
			GameEngine.OnAnimEnd(12);
			SoundManager.m_pYomiSound.FadeOutJingle();
			if (!Global.IsPairMode() && !Global.IsDojoMode())
			{
				ControlButton_Root.Instance.ShowSelctedButtonRoot(ControlButton_Root.BUTTON_ROOT.REPLAY);
			}
			UnityEngine.Object.Destroy(base.gameObject, 0.5f);
		}
	}

	private void Update()
	{
		// Confirm keys are ignored while the message panel is visible, that is while its alpha is
		// above zero.
		if (!(MessageControl.ME.gameObject.GetComponent<UIPanel>().alpha > 0f) && (Input.GetKeyUp(KeyCode.A) || Input.GetKeyUp(KeyCode.Return) || Input.GetKeyUp(KeyCode.KeypadEnter) || Input.GetKeyUp(KeyCode.Space)))
		{
			HideAnimation();
		}
	}
}
