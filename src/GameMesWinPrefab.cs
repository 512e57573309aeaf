/*
 * Shows an end-of-game result banner and records the result. Awake caches the named child objects,
 * and Start makes sure each animated child has an AnimationSolver and picks which parts are
 * visible from the mode and isPlayer. Start then updates the dojo or pair win/lose/draw tally,
 * saves, and calls ShowAnimation, which schedules fades and slides for the banner, the side titles
 * and the hint/matta stamps. Update waits for a confirm key and calls HideAnimation, which fades
 * the banner out, reports to Game.GameEngine and destroys the object. isPlayer, isHint and isMata
 * must be set before Start runs to affect what is shown.
 */
using UnityEngine;
using System.Collections;

public class GameMesWinPrefab : MonoBehaviour {

	private GameObject hint_root;
	private GameObject matta_root;

	/// <summary>
	/// 0 hides the player label, 1 loads the first player texture, and any other value loads the
	/// second. It is read in Start and ShowAnimation.
	/// </summary>
	public int isPlayer = 0;
	/// <summary>
	/// Chooses which matta stamp pair fades in. It only matters while matta_root is active, which
	/// is in dojo mode.
	/// </summary>
	public bool isMata = false;
	/// <summary>
	/// Chooses which hint stamp pair fades in. It only matters while hint_root is active, which is
	/// in dojo mode.
	/// </summary>
	public bool isHint = false;
	/// <summary>
	/// While true, HideAnimation may run. The first call sets it false, so later key presses do
	/// nothing.
	/// </summary>
	public bool isFinished = true;
	public GameObject GameMesBg_1;
	public GameObject GameMes2P_1;
	public GameObject GameMes2P_2;
	public GameObject GameMesA_1;
	public GameObject Win_1;
	public GameObject Win_2;

	public GameObject hint_bg_0;
	public GameObject hint_bg_1;


	void Awake() {
		// Transform.Find returns null for a missing child, and .gameObject would then throw, so
		// the prefab must contain every child named here.
		GameMesBg_1	= this.transform.Find("GameMesBg_1").gameObject;
		GameMes2P_1 = this.transform.Find("GameMes2P_1").gameObject;
		GameMes2P_2 = this.transform.Find("GameMes2P_2").gameObject;
		GameMesA_1  = this.transform.Find("GameMesA_1").gameObject;
		GameMesA_1.SetActive(false);
		Win_1 = this.transform.Find("Win_1").gameObject;
		Win_2 = this.transform.Find("Win_2").gameObject;
		hint_root = this.transform.Find("hint_root").gameObject;
		matta_root = this.transform.Find("matta_root").gameObject;
		hint_bg_0 = hint_root.transform.Find("hint_bg_0").gameObject;
		hint_bg_1 = hint_root.transform.Find("hint_bg_1").gameObject;



	}
	void Start () {
		ControlButton_Root.Instance.HideAllButtons();

		// Every fade goes through AnimationSolver. A component is added only when absent, so a
		// solver already on the prefab is kept. The root's own solver is used by HideAnimation.
		if (this.transform.GetComponent<AnimationSolver>() == null) {
			this.gameObject.AddComponent<AnimationSolver>();
		}

		if (GameMesBg_1.GetComponent<AnimationSolver>() == null) {
			GameMesBg_1.AddComponent<AnimationSolver>();
		}
		if (GameMes2P_1.GetComponent<AnimationSolver>() == null) {
			GameMes2P_1.AddComponent<AnimationSolver>();
		}
		if (GameMes2P_2.GetComponent<AnimationSolver>() == null) {
			GameMes2P_2.AddComponent<AnimationSolver>();
		}
		// GameMes2P_2 stays hidden from here on, and only GameMes2P_1 carries the player label
		// below.
		GameMes2P_2.gameObject.SetActive(false);
		if (GameMesA_1.GetComponent<AnimationSolver>() == null) {
			GameMesA_1.AddComponent<AnimationSolver>();
		}
		if (Win_1.GetComponent<AnimationSolver>() == null) {
			Win_1.AddComponent<AnimationSolver>();
		}
		if (Win_2.GetComponent<AnimationSolver>() == null) {
			Win_2.AddComponent<AnimationSolver>();
		}


		if (hint_bg_0.GetComponent<AnimationSolver>() == null) {
			hint_bg_0.AddComponent<AnimationSolver>();
		}
		if (hint_bg_1.GetComponent<AnimationSolver>() == null) {
			hint_bg_1.AddComponent<AnimationSolver>();
		}

		if(hint_root.transform.Find("hint_0").GetComponent<AnimationSolver>() == null)
		{
			hint_root.transform.Find("hint_0").gameObject.AddComponent<AnimationSolver>();
		}
		if(hint_root.transform.Find("hint_1").GetComponent<AnimationSolver>() == null)
		{
			hint_root.transform.Find("hint_1").gameObject.AddComponent<AnimationSolver>();
		}

		if(matta_root.transform.Find("matta_bg_0").GetComponent<AnimationSolver>() == null)
		{
			matta_root.transform.Find("matta_bg_0").gameObject.AddComponent<AnimationSolver>();
		}

		if(matta_root.transform.Find("matta_bg_1").GetComponent<AnimationSolver>() == null)
		{
			matta_root.transform.Find("matta_bg_1").gameObject.AddComponent<AnimationSolver>();
		}

		if(matta_root.transform.Find("matta_0").GetComponent<AnimationSolver>() == null)
		{
			matta_root.transform.Find("matta_0").gameObject.AddComponent<AnimationSolver>();
		}
		if(matta_root.transform.Find("matta_1").GetComponent<AnimationSolver>() == null)
		{
			matta_root.transform.Find("matta_1").gameObject.AddComponent<AnimationSolver>();
		}


		 // The matta_1 and hint_1 stamps get their textures here and are tinted opaque white, so
		 // each is drawn with its texture's own colors.
		 matta_root.transform.Find("matta_1").gameObject.GetComponent<UITexture>().mainTexture = Resources.Load("UI/E1/E2_hanko_matta") as Texture;
		 matta_root.transform.Find("matta_1").gameObject.GetComponent<UITexture>().color = new Color32(255,255,255,255);

		hint_root.transform.Find("hint_1").gameObject.GetComponent<UITexture>().mainTexture = Resources.Load("UI/E1/E2_hanko_hint") as Texture;
		hint_root.transform.Find("hint_1").gameObject.GetComponent<UITexture>().color = new Color32(255,255,255,255);


		// Outside dojo mode both stamp groups are turned off. ShowAnimation checks activeSelf, so
		// it then skips them entirely.
		if(! Global.IsDojoMode())
		{
			hint_root.SetActive(false);
			matta_root.SetActive(false);
		}


		if (isPlayer == 0) {
			GameMes2P_1.SetActive(false);
			GameMes2P_2.SetActive(false);
		}
		else if (isPlayer == 1) {
			GameMes2P_1.SetActive(true);
			GameMes2P_1.GetComponent<UITexture> ().mainTexture = Resources.Load ("UI/I1/I1_gameMesP_1") as Texture;
		} 
		else {
			GameMes2P_1.SetActive (true);
			GameMes2P_1.GetComponent<UITexture> ().mainTexture = Resources.Load ("UI/I1/I1_gameMesP_2") as Texture;
		}



		Game.GameEngine.KillTimer(Game.GameEngine.TimeReplay.TIME_REPLAY_CHAMPION);

		// Win and Lose are matched explicitly, and every other m_nEndResult counts as a draw. The
		// tally is saved right after it is updated.
		if(Global.IsDojoMode())
		{
			if(Game.GameEngine.m_nEndResult == Game.GameEngine.GameResult.Win)
			{
				Global.g_userInfo.AddDojoWin();
			}
			else if(Game.GameEngine.m_nEndResult == Game.GameEngine.GameResult.Lose)
			{
				Global.g_userInfo.AddDojoLose();
			}
			else
			{
				Global.g_userInfo.AddDojoDraw();
			}

			ShogiSaveData.g_shogiSaveData.SaveAllUserData();
		}
		else	if(Global.IsPairMode())
		{
			if(Game.GameEngine.m_nEndResult == Game.GameEngine.GameResult.Win)
			{
				Global.g_userInfo.AddPairWin();
			}
			else if(Game.GameEngine.m_nEndResult == Game.GameEngine.GameResult.Lose)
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


	public void ShowAnimation() {
		// The player label fade starts at 4/6 and uses 1/6, so it is only scheduled when a label
		// was enabled in Start.
		GameMesBg_1.GetComponent<AnimationSolver>().FadeIn(0f, 1.0f / 2.0f, 0f, 1f);
		if (isPlayer != 0) {
			GameMes2P_1.GetComponent<AnimationSolver> ().FadeIn (4.0f / 6.0f, 1.0f / 6.0f, 0f, 1f);
		}

		// Win_1 and Win_2 get the same arguments with mirrored x positions, -980 to -148 and 980
		// to 148. MoveSideTitle then moves them on from ±148 to ±160.
		Win_1.GetComponent<AnimationSolver>().FadeIn(7.0f / 30.0f, 0.1f, new Vector3(-980f, 0f, 0f), new Vector3(-148f, 0f, 0f), 1.0f / 4.0f, 1f, new Vector3(1f, 0.2f, 1f), Vector3.one);
		Win_2.GetComponent<AnimationSolver>().FadeIn(7.0f / 30.0f, 0.1f, new Vector3(980f, 0f, 0f), new Vector3(148f, 0f, 0f), 1.0f / 4.0f, 1f, new Vector3(1f, 0.2f, 1f), Vector3.one);
		StartCoroutine(MoveSideTitle());
		// Base display time grows per active stamp group: +0.5 when used, +1 when not. Example:
		// dojo mode with isHint false and isMata true gives 1.5 + 1 + 0.5 = 3.
		float show_time = (3.0f / 2.0f);


		if (hint_root.activeSelf) {
			if(isHint)
			{
				// The unused-state pair gets zero values while the used-state pair is faded to 1,
				// so only the used stamp appears.
				hint_bg_0.GetComponent<AnimationSolver>().FadeIn(0.0f, 0f, 0f, 0);
				hint_root.transform.Find("hint_0").GetComponent<AnimationSolver>().FadeIn(0.0f, 0f, 0f, 0);

				hint_bg_1.GetComponent<AnimationSolver>().FadeIn(0.0f, 1.0f / 2.0f, 0f, 1);
				hint_root.transform.Find("hint_1").GetComponent<AnimationSolver>().FadeIn(0.0f, 1.0f / 2.0f, 0f, 1);
				show_time += (1.0f / 2.0f);

			}
			else
			{
				hint_bg_1.GetComponent<AnimationSolver>().FadeIn(0.0f, 0f, 0f, 0);
				hint_root.transform.Find("hint_1").GetComponent<AnimationSolver>().FadeIn(0.0f, 0f, 0f, 0);

				hint_bg_0.GetComponent<AnimationSolver>().FadeIn(0.0f, 1.0f / 2.0f, 0f, 1);
				// A second FadeIn on the same object, with 1.5 first and values 1 to 0, follows
				// the fade-in. That is why this branch adds a full second to show_time.
				hint_bg_0.GetComponent<AnimationSolver>().FadeIn(1.5f , 2.5f / 3.0f, 1f, 0);
				hint_root.transform.Find("hint_0").GetComponent<AnimationSolver>().FadeIn(0.0f, 1.0f / 2.0f, 0f, 1);
				hint_root.transform.Find("hint_0").GetComponent<AnimationSolver>().FadeIn(1.5f , 2.5f / 3.0f, 1f, 0);
				show_time += (1);
			}
		}
		if (matta_root.activeSelf) {
			if(isMata)
			{
				matta_root.transform.Find("matta_bg_0").GetComponent<AnimationSolver>().FadeIn(0.0f, 0f, 0f, 0);
				matta_root.transform.Find("matta_0").GetComponent<AnimationSolver>().FadeIn(0.0f, 0f, 0f, 0);

				matta_root.transform.Find("matta_bg_1").GetComponent<AnimationSolver>().FadeIn(0.0f, 1.0f / 2.0f, 0f, 1);
				matta_root.transform.Find("matta_1").GetComponent<AnimationSolver>().FadeIn(0.0f, 1.0f / 2.0f, 0f, 1);
				show_time += (1.0f / 2.0f);
			}
			else
			{
				matta_root.transform.Find("matta_bg_1").GetComponent<AnimationSolver>().FadeIn(0.0f, 0f, 0f, 0);
				matta_root.transform.Find("matta_1").GetComponent<AnimationSolver>().FadeIn(0.0f, 0f, 0f, 0);

				matta_root.transform.Find("matta_bg_0").GetComponent<AnimationSolver>().FadeIn(0.0f, 1.0f / 2.0f, 0f, 1);
				matta_root.transform.Find("matta_bg_0").GetComponent<AnimationSolver>().FadeIn(1.5f , 2.5f / 3.0f, 1f, 0);
				matta_root.transform.Find("matta_0").GetComponent<AnimationSolver>().FadeIn(0.0f, 1.0f / 2.0f, 0f, 1);
				matta_root.transform.Find("matta_0").GetComponent<AnimationSolver>().FadeIn(1.5f , 2.5f / 3.0f, 1f, 0);
				show_time += 1;
			}
		}

		StartCoroutine(EndCharacterMessage(show_time));
	}
	private IEnumerator EndCharacterMessage(float delay) {
		yield return new WaitForSeconds (delay);
	}

	/// <summary>
	/// Runs 0.3 seconds after ShowAnimation starts the slide-in. It moves the titles a further 12
	/// units outward on each side.
	/// </summary>
	private IEnumerator MoveSideTitle() {
		yield return new WaitForSeconds(0.3f);
		Win_1.GetComponent<AnimationSolver>().FadeIn(0.0f, 1.0f, new Vector3(-148f, 0f, 0f), new Vector3(-160f, 0f, 0f), 1f, 1f);
		Win_2.GetComponent<AnimationSolver>().FadeIn(0.0f, 1.0f, new Vector3(148f, 0f, 0f), new Vector3(160f, 0f, 0f), 1f, 1f);
	}
	
	public	void	HideAnimation()
	{
		// This guard keeps repeated key presses from fading, notifying the engine or scheduling
		// Destroy more than once.
		if(isFinished == false)	return;
		isFinished = false;
		this.transform.GetComponent<AnimationSolver>().FadeIn(0f, 1.0f / 6.0f, 1f, 0f);
		// The end is reported to Game.GameEngine at the start of the fade-out, not after it.
		Game.GameEngine.OnAnimEnd(12);

		SoundManager.m_pYomiSound.FadeOutJingle();
		// Start hid all control buttons. Only outside pair and dojo mode are the replay buttons
		// shown again here.
		if(Global.IsPairMode() == false && Global.IsDojoMode() == false)
		{
			ControlButton_Root.Instance.ShowSelctedButtonRoot(ControlButton_Root.BUTTON_ROOT.REPLAY);
		}
		// The 0.5 second delay leaves time for the 1/6 second fade above to finish before the
		// object is removed.
		Destroy (gameObject, 0.5f);
	}
	void	Update()
	{
		// Confirm keys are ignored while the MessageControl panel is visible at all. GetKeyUp
		// fires only on the frame a key is released.
		if(MessageControl.ME.gameObject.GetComponent<UIPanel>().alpha > 0)	return;
		if(Input.GetKeyUp(KeyCode.A) == true
		   || Input.GetKeyUp(KeyCode.Return) == true
		   || Input.GetKeyUp(KeyCode.Space)  == true
		   || Input.GetKeyUp(KeyCode.KeypadEnter) == true
		   )
		{
			HideAnimation();
		}
	}

}
