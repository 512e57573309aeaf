/*
 * Runs the main menu panel's show and hide animations. Awake makes sure each animated element has
 * an AnimationSolver, takes the six buttons from the root's first six children, and leaves the
 * panel inactive. OnShowWindow resets every element to a hidden starting pose through
 * OnInitWindow, then starts the FadeIn coroutine and a separate 0.5 s unlock of key input. FadeIn
 * reads the focus index from the MainMenuPanelButtons component on the same object and hands focus
 * back to it one second later. MyDestroy locks keys and runs FadeoutPanel, which deactivates the
 * object after 0.33 s.
 */
using UnityEngine;
using System.Collections;
using Game;

public class MainMenuPanelController : MonoBehaviour
{
	/// <summary>
	/// Set true 0.5 s after the panel is shown and false by MyDestroy; read through IsEnableKey.
	/// </summary>
	public bool isEnableKey = false;

	public GameObject  dispTitleBG_1;
	public GameObject  menuBtnRoot;
	public GameObject[] menuBtns;
	public GameObject  focusInfo;
	public GameObject  focusInfoText;
	public GameObject  btnB;
	public GameObject  btnY;
	public GameObject  fadeBlack;
	public Texture[]   focusTextures;

	/// <summary>
	/// Target local positions of the six buttons, one per child index: two columns (x -590 and -30)
	/// by three rows (y 200, 20, -160). Entry i is filled left to right, then top to bottom.
	/// </summary>
	private readonly Vector3[] initBtnPoses = {
		new Vector3(-590, 200),
		new Vector3( -30, 200),
		new Vector3(-590,  20),
		new Vector3( -30,  20),
		new Vector3(-590,-160),
		new Vector3( -30,-160)
	};

	void Awake() {
		if (dispTitleBG_1.GetComponent<AnimationSolver>()   == null) {
			dispTitleBG_1.AddComponent<AnimationSolver>();
		}
		if (menuBtnRoot.GetComponent<AnimationSolver>()   == null) {
			menuBtnRoot.AddComponent<AnimationSolver>();
		}
		// Replaces whatever the inspector assigned. The root needs at least six children, or
		// GetChild throws.
		menuBtns = new GameObject[6];
		for (var i = 0; i < 6; i++) {
			menuBtns[i] = menuBtnRoot.transform.GetChild(i).gameObject;
			if (menuBtns[i].GetComponent<AnimationSolver>()   == null) {
				menuBtns[i].AddComponent<AnimationSolver>();
			}
		}
		if (focusInfo.GetComponent<AnimationSolver>()			  == null) {
			focusInfo.AddComponent<AnimationSolver>();
		}
		if (focusInfoText.GetComponent<AnimationSolver>()	      == null) {
			focusInfoText.AddComponent<AnimationSolver>();
		}
		if (btnB.GetComponent<AnimationSolver>()			      == null) {
			btnB.AddComponent<AnimationSolver>();
		}
		if (btnY.GetComponent<AnimationSolver>()			      == null) {
			btnY.AddComponent<AnimationSolver>();
		}
		if (fadeBlack.GetComponent<AnimationSolver>()			  == null) {
			fadeBlack.AddComponent<AnimationSolver>();
		}
		// The panel stays inactive until it is shown. It must be active again before OnShowWindow,
		// because Unity cannot start coroutines on an inactive object.
		gameObject.GetComponent<UIPanel>().alpha = 1;
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Prompt texts: one asks whether to resume a suspended game, the other whether to return to
	/// the title screen.
	/// </summary>
	public const string IDS_MSG_PAUSEDATA = "中断データがあります。対局を再開しますか？\n（再開後、中断データは破棄されます）\n（新規対局を行うには中断している対局を終わらせる必要があります）";
	public const string IDS_MSG_GOTITLE = "タイトル画面へ戻ります。\nよろしいですか？";

	public void OnShowWindow()
	{
        // 初期化
        OnInitWindow();
		
		StartCoroutine(FadeIn(0f));

        // ロックを解除する
        StartCoroutine(ChangeLockState());
	}

	/// <summary>
	/// Runs alongside FadeIn, so keys unlock at 0.5 s, before FadeIn sets button focus at about 1
	/// s.
	/// </summary>
	IEnumerator ChangeLockState(){
		yield return new WaitForSeconds(0.5f);
		isEnableKey = true;
	}

    public void MyDestroy()
    {
        isEnableKey = false;
        // 周りを消す
        FadeoutPanel();
    }

	public void OnInitWindow()
	{
		// 全部初期化する
		// かぶせ画面
		dispTitleBG_1.GetComponent<UIWidget>().alpha = 0f;
		// Starts 100 units to the right, matching the start position FadeIn slides the background
		// in from.
		dispTitleBG_1.transform.localPosition = new Vector3(100, 0, 0);

		// ボタン表示部分
		menuBtnRoot.GetComponent<AnimationSolver>().SetInit(new Vector3(0, 0, 0), 0f, Vector3.one);

		// 各ボタン
		for (int i = 0; i < 6; i++) {
			// Every button is collapsed onto the root's origin and hidden; FadeIn moves each one
			// out to its slot in initBtnPoses.
			menuBtns [i].GetComponent<UITexture> ().alpha      = 0;
			menuBtns [i].transform.localPosition = Vector3.zero;
			menuBtns [i].transform.localScale = Vector3.one;
		}
			
		// フォーカス時の情報
		focusInfo.GetComponent<UIWidget>().alpha = 0f;
		focusInfo.transform.localPosition = new Vector3(-100, 0, 0);

		// キー周り
		btnB.GetComponent<UITexture> ().alpha    = 0f;
		btnB.transform.localPosition = new Vector3(-700f, -482f, 0f);
		btnB.transform.GetChild (0).GetComponent<UITexture> ().alpha    = 0f;
		btnY.GetComponent<UITexture> ().alpha    = 0f;
		btnY.transform.localPosition = new Vector3(700f, -482f, 0f);
		btnY.transform.GetChild (0).GetComponent<UITexture> ().alpha    = 0f;

		// ブラック
		fadeBlack.GetComponent<UITexture> ().alpha = 0f;
		
        // Besides the visuals, each show restarts the BGM, clears the continue-game flag and
        // resets the opponent tab selection to 0.
        SoundManager.m_pYomiSound.PlayBGM(GameEngine.WSD_BGM_SETTING);

        GameEngine.isContinueGame = false;

        SelOppTab.Instance.g_nSelOppTabButtonSelect = 0;
    }

	IEnumerator FadeIn(float delay){
        // ロード時の音楽を消す
        SoundManager.m_pYomiSound.PlayMenuAudio();

        yield return new WaitForSeconds(delay);

		transform.GetComponent<UIPanel>().alpha = 1f;

		// 既定メニュー
		dispTitleBG_1.GetComponent<AnimationSolver>().FadeIn(
			0.33f,0.35f,
			new Vector3(100,0,0),new Vector3(0,0,0),
			0, 1f);
		// Same call shape as the background, but with a shorter second timing value (0.16 instead
		// of 0.35) and no movement.
		menuBtnRoot.GetComponent<AnimationSolver>().FadeIn(
			0.33f,0.16f,
			new Vector3(0,0,0),new Vector3(0,0,0),
			0, 1f);

		// フォーカス時の情報
		focusInfo.GetComponent<AnimationSolver>().FadeIn(
			0.33f,0.35f,
			new Vector3(-100,0,0),new Vector3(0,0,0),
			0, 1f);

		// 各ボタン
		for (int i = 0; i < 6; i++) {
			// Each button travels from the origin to initBtnPoses[i]; for example, button 3 ends
			// at (-30, 20).
			menuBtns [i].GetComponent<AnimationSolver>().FadeIn(
				0.43f,0.07f,
				new Vector3(0,0,0),initBtnPoses[i],
				0, 1f);
		}

		// B説明
		btnB.GetComponent<AnimationSolver>().FadeIn(
			0.43f,0.25f+0.02f,
			new Vector3(-700f, -482f, 0f),new Vector3(-700f, -482f, 0f),
			0, 1f);
		btnY.GetComponent<AnimationSolver>().FadeIn(
			0.43f,0.25f+0.02f,
			new Vector3(700,-482,0),new Vector3(700,-482,0),
			0, 1f);

		// フォーカステキスト変更
		ChangeFocusText(GetComponent<MainMenuPanelButtons>().idx);

		// Focus is applied only after the entry animations have had a second to run.
		yield return new WaitForSeconds(1f);

		GetComponent<MainMenuPanelButtons>().SetFocus();
	}

	public void FadeoutPanel() {
        // メニュー音消す
        SoundManager.m_pYomiSound.FadeOutMenuAudio();

        // Starts from the current position rather than a fixed one, so a panel closed
        // mid-animation does not jump.
        dispTitleBG_1.GetComponent<AnimationSolver>().FadeOut(
			0.0f,0.3f,
			dispTitleBG_1.transform.localPosition,new Vector3(0,20,0),
			1f, 0);

		menuBtnRoot.GetComponent<AnimationSolver>().FadeOut(
			0.0f,0.3f,
			new Vector3(0,0,0),new Vector3(0,0,0),
			1f, 0,
			Vector3.one,Vector3.one*0.9f);

		// These three elements fade to alpha 0 over 0.3 s with plain tweens instead of the
		// AnimationSolver.
		TweenAlpha.Begin(focusInfo, 0.3f, 0);
		TweenAlpha.Begin(btnB, 0.3f, 0);
		TweenAlpha.Begin(btnY, 0.3f, 0);
		
		for(int i = 0; i < 6; i++) {
			menuBtns[i].GetComponent<AnimationSolver>().LooseFocus();
		}
		// The 0.33 s delay is slightly longer than the 0.3 s fades, so they finish before the
		// object is deactivated.
		StartCoroutine(HidePanel(0.33f));
	}

	IEnumerator HidePanel(float delay) {
		yield return new WaitForSeconds(delay);
		gameObject.SetActive(false);
	}

    /// <summary>
    /// Swaps the focus caption in three steps. First it slides from x 0 to 20 while its last pair
    /// goes 1 to 0 over 1/12 s. At 0.1 s the texture changes. Then it slides from x -20 back to 0
    /// with 0 to 1. The index must be valid for focusTextures.
    /// </summary>
    public void ChangeFocusText(int index) {
        focusInfoText.GetComponent<AnimationSolver>().FadeIn(0, 1/12f, new Vector3(0f, -384f), new Vector3(20, -384), 1, 0);
        StartCoroutine(ChangeTexture(index, 0.1f));
        focusInfoText.GetComponent<AnimationSolver>().FadeIn(0.1f, 1/12f, new Vector3(-20, -384), new Vector3(0f, -384f), 0, 1);
    }

	/// <summary>
	/// Because 0.1 s is later than the 1/12 s (about 0.083 s) first step, the swap happens between
	/// the two caption animations.
	/// </summary>
	IEnumerator ChangeTexture(int index, float t) {
		yield return new WaitForSeconds(t);
		focusInfoText.GetComponent<UITexture>().mainTexture = focusTextures[index];
	}

	public void EnableKey ( bool enable ){
		isEnableKey = enable;
	}

	public bool IsEnableKey (){
		return isEnableKey;
	}
}
