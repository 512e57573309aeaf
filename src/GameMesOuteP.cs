/*
 * Plays the mirrored cut-in effect and then resumes the player's move through
 * GameEngine.ProcHumanMove1. Start lifts the parent UIPanel depth to 9, attaches missing
 * AnimationSolvers, loads the texture chosen by outTextNum and calls ShowAnimation. ShowAnimation
 * queues all fades, slides and scales plus the rotation coroutines and HideAnimation. At 1.5 s the
 * depth drops back to 7 and the stored move is applied. At 2.5 s the object is destroyed.
 */
using System.Collections;
using Game;
using UnityEngine;

public class GameMesOuteP : MonoBehaviour
{
	public GameObject oute_1;

	public GameObject oute_2;

	public GameObject[] light_eff;

	public GameObject circle_eff;

	/// <summary>
	/// Index into outeTextureName; it is valid only from 0 to 3, and anything else throws in Start.
	/// </summary>
	public int outTextNum;

	private string[] outeTextureName = new string[4] { "I1_chrP_O", "I1_chrP1_O", "I1_chrP2_O", "I1_chr08_O" };

	private Quaternion lightRot;

	private Quaternion circleRot;

	private void Start()
	{
		base.transform.parent.GetComponent<UIPanel>().depth = 9;
		if (base.gameObject.GetComponent<AnimationSolver>() == null)
		{
			base.gameObject.AddComponent<AnimationSolver>();
		}
		if (oute_1.GetComponent<AnimationSolver>() == null)
		{
			oute_1.AddComponent<AnimationSolver>();
		}
		if (oute_2.GetComponent<AnimationSolver>() == null)
		{
			oute_2.AddComponent<AnimationSolver>();
		}
		if (oute_2.transform.GetChild(0).GetComponent<AnimationSolver>() == null)
		{
			oute_2.transform.GetChild(0).gameObject.AddComponent<AnimationSolver>();
		}
		for (int i = 0; i < light_eff.Length; i++)
		{
			if (light_eff[i].GetComponent<AnimationSolver>() == null)
			{
				light_eff[i].AddComponent<AnimationSolver>();
			}
		}
		if (circle_eff.GetComponent<AnimationSolver>() == null)
		{
			circle_eff.AddComponent<AnimationSolver>();
		}
		foreach (Transform item in circle_eff.transform)
		{
			if (item.GetComponent<AnimationSolver>() == null)
			{
				item.gameObject.AddComponent<AnimationSolver>();
			}
		}
		// Resources.Load with the as-cast gives null for a missing or non-Texture asset, leaving
		// the UITexture with no texture instead of an error.
		oute_1.GetComponent<UITexture>().mainTexture = Resources.Load("UI/I1/" + outeTextureName[outTextNum]) as Texture;
		ShowAnimation();
	}

	public void ShowAnimation()
	{
		// The self fade starts at 40/30 s and lasts 1/6 s, so it finishes at 1.5 s, in step with
		// the invoked depth reset and move.
		base.transform.GetComponent<AnimationSolver>().FadeIn(40f / 30f, 1f / 6f, 1f, 0f, Vector3.one, Vector3.one * 1.2f);
		// These steps mirror the other cut-in: the texture enters from the right, going from x
		// 1714 through 1371 and 685 to 0, with steps starting at 1/6, 0.25 and 0.4167.
		oute_1.GetComponent<AnimationSolver>().FadeIn(1f / 6f, 1f / 12f, new Vector3(1714f, 0f, 0f), new Vector3(1371f, 0f, 0f), 0f, 1f, new Vector3(1f, 0.02f, 1f), new Vector3(1f, 0.35f, 1f));
		oute_1.GetComponent<AnimationSolver>().FadeIn(0.25f, 1f / 6f, new Vector3(1371f, 0f, 0f), new Vector3(685f, 0f, 0f), 1f, 1f, new Vector3(1f, 0.35f, 1f), new Vector3(1f, 1f, 1f));
		oute_1.GetComponent<AnimationSolver>().FadeIn(0.41666666f, 1f / 6f, new Vector3(685f, 0f, 0f), Vector3.zero, 1f, 1f);
		oute_2.transform.GetChild(0).GetComponent<AnimationSolver>().FadeIn(1f / 3f, 1f / 3f, 1f, 0f);
		oute_2.GetComponent<AnimationSolver>().FadeIn(0f, 1f / 3f, new Vector3(-1500f, 0f, 0f), new Vector3(20f, 0f, 0f), 1f, 1f, Vector3.zero, Vector3.one);
		// After crossing from -1500 to 20, oute_2 moves on to x 460; this is not the negation of
		// the other effect's -515.
		oute_2.GetComponent<AnimationSolver>().FadeIn(1f / 3f, 1f / 3f, new Vector3(20f, 0f, 0f), new Vector3(460f, 0f, 0f), 1f, 1f);
		light_eff[0].GetComponent<AnimationSolver>().FadeIn(0f, 1f / 6f, 0f, 1f, Vector3.zero, Vector3.one * 0.5f);
		light_eff[0].GetComponent<AnimationSolver>().FadeIn(1f / 6f, 1f / 3f, 1f, 0f, Vector3.one * 0.5f, Vector3.one * 1.5f);
		light_eff[1].GetComponent<AnimationSolver>().FadeIn(0f, 1f / 6f, 0f, 1f, Vector3.zero, Vector3.one * 0.5f);
		light_eff[1].GetComponent<AnimationSolver>().FadeIn(1f / 6f, 1f / 3f, 1f, 0f, Vector3.one * 0.5f, Vector3.one * 1.5f);
		// The streak chain matches the other effect: x scale grows from 0.2 to 5 while y thins to
		// 0.005, ending at 0.6667 s.
		light_eff[2].GetComponent<AnimationSolver>().FadeIn(1f / 12f, 1f / 12f, 0.4f, 1f, Vector3.zero, Vector3.one * 0.2f);
		light_eff[2].GetComponent<AnimationSolver>().FadeIn(1f / 6f, 1f / 12f, 1f, 1f, Vector3.one * 0.2f, new Vector3(0.8f, 0.2f, 0f));
		light_eff[2].GetComponent<AnimationSolver>().FadeIn(0.25f, 1f / 12f, 1f, 1f, new Vector3(0.8f, 0.2f, 0f), new Vector3(1.85f, 0.16f, 0f));
		light_eff[2].GetComponent<AnimationSolver>().FadeIn(1f / 3f, 1f / 12f, 1f, 1f, new Vector3(1.85f, 0.16f, 0f), new Vector3(2.9f, 0.12f, 0f));
		light_eff[2].GetComponent<AnimationSolver>().FadeIn(0.41666666f, 1f / 6f, 1f, 1f / 3f, new Vector3(2.9f, 0.12f, 0f), new Vector3(5f, 0.044f, 0f));
		light_eff[2].GetComponent<AnimationSolver>().FadeIn(0.5833333f, 1f / 12f, 1f / 3f, 0f, new Vector3(5f, 0.044f, 0f), new Vector3(5f, 0.005f, 0f));
		StartCoroutine(RotateLight_eff2());
		// The circle scales from 0 to 1.5 over 0.5 s, starting at 1/6 s. Its tween to 180 degrees
		// starts at 0.25 s and runs 0.5833 s.
		circle_eff.GetComponent<AnimationSolver>().FadeIn(1f / 6f, 0.5f, 0.8f, 0.8f, Vector3.zero, Vector3.one * 1.5f);
		StartCoroutine(Rotate_Circle());
		for (int i = 0; i < circle_eff.transform.childCount; i++)
		{
			circle_eff.transform.GetChild(i).GetComponent<AnimationSolver>().FadeIn(0f, 1f / 3f, 0f, 1f);
			circle_eff.transform.GetChild(i).GetComponent<AnimationSolver>().FadeIn(1f / 3f, 1f / 3f, 1f, 0f);
		}
		StartCoroutine(HideAnimation());
	}

	private System.Collections.IEnumerator RotateLight_eff2()
	{
		lightRot.eulerAngles = new Vector3(0f, 0f, 30f);
		yield return new WaitForSeconds(0.2f);
		TweenRotation.Begin(light_eff[2], 0.15f, lightRot);
	}

	private System.Collections.IEnumerator Rotate_Circle()
	{
		circleRot.eulerAngles = new Vector3(0f, 0f, 180f);
		yield return new WaitForSeconds(0.25f);
		TweenRotation.Begin(circle_eff, 0.5833333f, circleRot);
	}

	private System.Collections.IEnumerator HideAnimation()
	{
		// Both calls are string-based Invokes timed to the 1.5 s fade end; a renamed target would
		// silently never run.
		Invoke("ResetParentDepth", 1.5f);
		Invoke("ProcHumanMove", 1.5f);
		yield return new WaitForSeconds(2.5f);
		Object.Destroy(base.gameObject);
	}

	private void ProcHumanMove()
	{
		// Hands the move stored in movePlayForHumanMove to GameEngine.ProcHumanMove1, then calls
		// EnableKey(true).
		GameEngine.ProcHumanMove1(GameRes.g_GameRes.movePlayForHumanMove);
		GameRes.g_GameRes.EnableKey(true);
	}

	private void ResetParentDepth()
	{
		base.transform.parent.GetComponent<UIPanel>().depth = 7;
	}
}
