/*
 * Plays the piece toss that decides who moves first. Start stops the music, raises the parent
 * panel depth and rolls five pieces. It counts the results, stores the first player in the engine,
 * makes sure every child has an AnimationSolver and starts ShowAnimation. ShowAnimation schedules
 * timed fades and a light sweep, and SetFuriKomaTexture reveals the pieces partway through the
 * sweep before it sets isFinished. A confirm key then calls HideAnimation, which fades out,
 * restores the depth, starts the game and destroys this object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShowFuriKoma : MonoBehaviour
{
	public Texture[] furiKomaTextures;

    /// <summary>
    /// Holds 0 or 1 per piece and is used as an index into furiKomaTextures. It needs at least five
    /// entries, and furiKomaTextures needs at least two.
    /// </summary>
    public int[]	indivInfo;
    bool    isFinished;
    public int m_ResultCnt;

    Game.GameEngine.MM_SENTE    m_firstPlayer;

	void Start ()
	{
        SoundManager.m_pYomiSound.StopBGM();

        // Raised to 9 for the animation. ResetParentDepth sets it back to 7 when the animation
        // closes.
        transform.parent.GetComponent<UIPanel>().depth = 9;

        for (int i=0; i<5; i++) {
            // Random.Range(0,100) gives 0 to 99, so taking it modulo 2 gives 0 or 1.
            indivInfo[i] = Random.Range(0,100) % 2;
        }

        // Counts every entry, including any past the fifth, which keep their inspector values.
        for (int i=0; i<indivInfo.Length; i++) {
            if (indivInfo[i] == 1) {
                m_ResultCnt++;
            }
        }

        // Three or more 1s make 2P move first. For example, 1,0,1,1,0 counts to 3, which gives
        // MM_SENTE_2P, and 1,0,0,1,0 gives MM_SENTE_1P.
        m_firstPlayer = (m_ResultCnt>=3) ? Game.GameEngine.MM_SENTE.MM_SENTE_2P : Game.GameEngine.MM_SENTE.MM_SENTE_1P;

        Game.GameEngine.m_furikomaResult = (m_ResultCnt>=3) ? Game.GameEngine.MM_SENTE.MM_SENTE_2P : Game.GameEngine.MM_SENTE.MM_SENTE_1P;

        Result2Engine();

		if (gameObject.GetComponent<AnimationSolver>() == null)
		{
			gameObject.AddComponent<AnimationSolver>();
		}
		foreach (Transform child in transform)
		{
			if (child.GetComponent<AnimationSolver>() == null)
			{
				child.gameObject.AddComponent<AnimationSolver>();
			}
		}
        isFinished = false;
        ShowAnimation();
	}

    public void ShowAnimation()
    {
        if (Global.IsCpuGame()) {
            if (m_firstPlayer == Game.GameEngine.MM_SENTE.MM_SENTE_1P) {
                transform.Find("furiKomaText_1").GetComponent<UILabel>().text = "先手：プレイヤー";
            } else {
                transform.Find("furiKomaText_1").GetComponent<UILabel>().text = "先手：コンピュータ";
            }
        } else {
            if (m_firstPlayer == Game.GameEngine.MM_SENTE.MM_SENTE_1P) {
                transform.Find("furiKomaText_1").GetComponent<UILabel>().text = "先手：プレイヤー１";
            } else {
                transform.Find("furiKomaText_1").GetComponent<UILabel>().text = "先手：プレイヤー２";
            }
        }

        // アニメーション開始
        transform.Find("furiKomaBg_1").GetComponent<AnimationSolver>().FadeIn(0f, 0.1667f, 0f, 1f, Vector3.one*0.9f, Vector3.one);

		// The three light segments are chained. Each starts when the previous one ends (1.5 +
		// 0.06667 = 1.5667 and 1.5667 + 0.06667 = 1.6333), so the sweep crosses the screen without
		// a gap.
		transform.Find("furiKomaLight_1").GetComponent<AnimationSolver>().FadeIn(1.5f, 0.06667f, 
            new Vector3(-2000f,0,0), new Vector3(-850f,0,0), 0f, 1f);
		transform.Find("furiKomaLight_1").GetComponent<AnimationSolver>().FadeIn(1.5667f, 0.06667f, 
            new Vector3(-850f,0,0), new Vector3(285f,0,0), 1f, 1f);
		transform.Find("furiKomaLight_1").GetComponent<AnimationSolver>().FadeIn(1.6333f, 0.1f, 
            new Vector3(285f,0,0), new Vector3(2000f,0,0), 1f, 0f);

		// Starts are spaced about 0.083 s apart, so the five pieces appear one after another.
		transform.Find("furiKoma_B_1").GetComponent<AnimationSolver>().FadeIn(0.3833f, 0.11667f, 0f, 1f);
		transform.Find("furiKoma_B_2").GetComponent<AnimationSolver>().FadeIn(0.4667f, 0.11667f, 0f, 1f);
		transform.Find("furiKoma_B_3").GetComponent<AnimationSolver>().FadeIn(0.55f, 0.11667f, 0f, 1f);
		transform.Find("furiKoma_B_4").GetComponent<AnimationSolver>().FadeIn(0.6333f, 0.11667f, 0f, 1f);
		transform.Find("furiKoma_B_5").GetComponent<AnimationSolver>().FadeIn(0.7167f, 0.11667f, 0f, 1f);

        // 1.5833 s falls inside the light sweep, so the piece faces change while the light passes.
        StartCoroutine(SetFuriKomaTexture(1.5833f));
    }

	IEnumerator SetFuriKomaTexture(float delay)
	{
		yield return new WaitForSeconds(delay);
        for (int i = 0; i < 5; ++i)
        {
			// Each piece's texture animation is stopped before its face is set, so the animation
			// cannot overwrite the result.
			transform.Find ("furiKoma_B_" + (i + 1)).GetComponent<UITextureAnimation>().mActive = false;
            transform.Find ("furiKoma_B_" + (i + 1)).GetComponent<UITexture> ().mainTexture = furiKomaTextures [indivInfo [i]];
			transform.Find ("furiKomaText_1").GetComponent<UILabel>().color = new Color32(255,255,255,255);
			// Reveals one piece per frame.
			yield return new WaitForEndOfFrame();
		}
        yield return new WaitForSeconds(0.3f);
        // Set 0.3 s after the last piece, so confirm keys before then do nothing.
        isFinished = true;
	}

    public void HideAnimation()
    {
        // Clearing isFinished stops another key press within the 0.5 s delay from scheduling the
        // Invokes and Destroy again.
        if (isFinished) {
            transform.GetComponent<AnimationSolver>().FadeIn(0f, 0.1667f, 1f, 0f, Vector3.one, Vector3.one*0.9f);
            Invoke("ResetParentDepth", 0.5f);     
            Invoke("StartNewGame1", 0.50f);
            Destroy(gameObject, 0.5f);  
            isFinished = false;
        }
    }

    public void Result2Engine()
    {
        Game.GameEngine.SHOGI_PLAY_SETTING  settting = new Game.GameEngine.SHOGI_PLAY_SETTING();
        Game.GameEngine.MM_GetPlayInfo(ref settting);

        // Maps 1P to nFirstPlayer 0 and 2P to 1.
        if (m_firstPlayer == Game.GameEngine.MM_SENTE.MM_SENTE_1P) {
            settting.nFirstPlayer = 0;
        } else {
            settting.nFirstPlayer = 1;
        }

        Game.GameEngine.Setting2Engine(1);
    }

    public void StartNewGame1()
    {
        Game.GameEngine.StartNewGame1();
    }

    void ResetParentDepth()
    {
        transform.parent.GetComponent<UIPanel>().depth = 7;
    }

    /// <summary>
    /// Any confirm key closes the animation, but only once the reveal has finished.
    /// </summary>
    void Update()
    {
		if (Input.GetKeyUp (KeyCode.A) || Input.GetKeyUp (KeyCode.Return) || Input.GetKeyUp (KeyCode.KeypadEnter) || Input.GetKeyUp (KeyCode.Space)) {
            HideAnimation();
        }
    }
}
