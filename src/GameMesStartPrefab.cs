/*
 * Plays an intro banner. Start attaches AnimationSolver to bg and the four textures, then calls
 * ShowAnimation, which slides them in and schedules HideAnimation for 2 s later. HideAnimation
 * fades everything out, shows the dojo buttons in dojo mode and restarts the time-count coroutine
 * on GameRes. After 0.7 s it reports animation end 10 and destroys the object.
 */
using UnityEngine;

public class GameMesStartPrefab : MonoBehaviour
{
	public GameObject bg;

	public GameObject[] startTextures;

	private void Start()
	{
		if (bg.GetComponent<AnimationSolver>() == null)
		{
			bg.AddComponent<AnimationSolver>();
		}
		for (int i = 0; i < 4; i++)
		{
			if (startTextures[i].GetComponent<AnimationSolver>() == null)
			{
				startTextures[i].AddComponent<AnimationSolver>();
			}
		}
		ShowAnimation();
	}

	public void ShowAnimation()
	{
		// bg sweeps from x 980 to 0 in 2/15 s while its y scale opens from 0.1 to 1. The textures
		// follow 1/15 s apart, at 1/3, 0.4, 7/15 and 8/15, each moving 24 left and 24 up to rest
		// 256 apart.
		bg.GetComponent<AnimationSolver>().FadeIn(0f, 2f / 15f, new Vector3(980f, 0f, 0f), new Vector3(0f, 0f, 0f), 0f, 1f, new Vector3(1f, 0.1f, 1f), new Vector3(1f, 1f, 1f));
		startTextures[0].GetComponent<AnimationSolver>().FadeIn(1f / 3f, 0.23333333f, new Vector3(-360f, -24f, 0f), new Vector3(-384f, 0f, 0f), 0f, 1f);
		startTextures[1].GetComponent<AnimationSolver>().FadeIn(0.4f, 0.23333333f, new Vector3(-104f, -24f, 0f), new Vector3(-128f, 0f, 0f), 0f, 1f);
		startTextures[2].GetComponent<AnimationSolver>().FadeIn(7f / 15f, 0.23333333f, new Vector3(152f, -24f, 0f), new Vector3(128f, 0f, 0f), 0f, 1f);
		startTextures[3].GetComponent<AnimationSolver>().FadeIn(8f / 15f, 0.23333333f, new Vector3(408f, -24f, 0f), new Vector3(384f, 0f, 0f), 0f, 1f);
		Invoke("HideAnimation", 2f);
	}

	public void HideAnimation()
	{
		bg.GetComponent<AnimationSolver>().FadeIn(0.23333333f, 1f / 3f, 1f, 0f);
		// Exit continues the same diagonal, 24 further left and down while fading to 0, with
		// starts staggered by 1/30 s.
		startTextures[0].GetComponent<AnimationSolver>().FadeIn(0f, 0.23333333f, new Vector3(-384f, 0f, 0f), new Vector3(-408f, -24f, 0f), 1f, 0f);
		startTextures[1].GetComponent<AnimationSolver>().FadeIn(1f / 30f, 0.23333333f, new Vector3(-128f, 0f, 0f), new Vector3(-152f, -24f, 0f), 1f, 0f);
		startTextures[2].GetComponent<AnimationSolver>().FadeIn(1f / 15f, 0.23333333f, new Vector3(128f, 0f, 0f), new Vector3(104f, -24f, 0f), 1f, 0f);
		startTextures[3].GetComponent<AnimationSolver>().FadeIn(0.1f, 0.23333333f, new Vector3(384f, 0f, 0f), new Vector3(360f, -24f, 0f), 1f, 0f);
		if (Global.IsDojoMode())
		{
			ControlButton_Root.Instance.ShowSelctedButtonRoot(ControlButton_Root.BUTTON_ROOT.DOJO);
		}
		// Any earlier TimeCountProc coroutine is stopped first, so only one counter runs on
		// GameRes.
		if (GameRes.g_GameRes.cTimeProc != null)
		{
			GameRes.g_GameRes.StopCoroutine(GameRes.g_GameRes.cTimeProc);
		}
		GameRes.g_GameRes.cTimeProc = GameRes.g_GameRes.StartCoroutine(Game.GameEngine.TimeCountProc());
		Invoke("AnimEnd", 0.7f);
		Object.Destroy(base.gameObject, 0.7f);
	}

	public void AnimEnd()
	{
		Game.GameEngine.OnAnimEnd(10);
	}
}
