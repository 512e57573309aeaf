/*
 * Pages through help images loaded from Resources, showing a link button on just one page, and
 * fades its board and buttons in and out through AnimationSolver. OnShowWindow resets to the first
 * page, starts the fade-in and enables input half a second later. MyDestroy disables input, fades
 * out, then after 0.33 s strips leftover tweens and deactivates the object. Commands come either
 * from HelpWndButton clicks or from the B, Left and Right keys polled in Update. Both routes end
 * in OnCommand, which ignores everything while isEnableKey is false.
 */
using UnityEngine;
using System.Collections;

public class HelpWnd : MonoBehaviour 
{
	/// <summary>
	/// Gate for every command. It stays false until ChangeLockState runs 0.5 s after OnShowWindow,
	/// and MyDestroy clears it again.
	/// </summary>
	private bool isEnableKey = false;

	public GameObject btnBack;
	public GameObject btnPrev;
	public GameObject btnNext;
	public GameObject btnLink;
	public GameObject board;
	public GameObject fadeBlack;

	/// <summary>
	/// Set in Awake, so it refers to whichever HelpWnd woke most recently.
	/// </summary>
	public static HelpWnd Instance;

	/// <summary>
	/// Zero-based page index kept in 0..HELP_PAGE_COUNT-1; the image file number is one greater.
	/// </summary>
	private int m_nPageNo;
	private const int HELP_PAGE_COUNT = 26;
	private const string SUPPORT_SITE_URL = "https://www.support-site.example/pc/help/";

	/// <summary>
	/// Every part that later receives FadeIn calls gets an AnimationSolver here if it lacks one, so
	/// those calls never find a missing component.
	/// </summary>
	void Awake()
	{
		Instance = this;

		/*
		 * ここから、AnimationSolver所持分が付いていなければ作成して付ける
		 */
		if (transform.GetComponent<AnimationSolver> () == null) {
			gameObject.AddComponent<AnimationSolver> ();	//子ウィンドウに付いていることもある
		}
		if (btnBack.GetComponent<AnimationSolver> () == null) {
			btnBack.AddComponent<AnimationSolver> ();
		}
		if (btnPrev.GetComponent<AnimationSolver> () == null) {
			btnPrev.AddComponent<AnimationSolver> ();
		}
		if (btnNext.GetComponent<AnimationSolver> () == null) {
			btnNext.AddComponent<AnimationSolver> ();
		}
		if (btnLink.GetComponent<AnimationSolver> () == null) {
			btnLink.AddComponent<AnimationSolver> ();
		}
		if (board.GetComponent<AnimationSolver> () == null) {
			board.AddComponent<AnimationSolver> ();
		}
		if (fadeBlack.GetComponent<AnimationSolver> () == null) {
			fadeBlack.AddComponent<AnimationSolver> ();
		}

		// Alpha is restored to 1 before deactivating, so the window starts hidden but fully opaque
		// for the next show.
		gameObject.GetComponent<UIPanel> ().alpha = 1.0f;		//Awakeなのでallaを書き換えてもよい
		gameObject.SetActive (false);							// アニメーション用設定した初期値に出来るだけ近づける
	}

	/// <summary>
	/// シーン変更など後処理受けなかったらTweenがさらに溜まってくエラー対策
	/// </summary>
	public void DestroyBeforeAnimation()
	{
		if (board.GetComponent<TweenPosition> () != null) {
			Destroy (board.GetComponent<TweenPosition> ());
		}
		if (board.GetComponent<TweenAlpha> () != null) {
			Destroy (board.GetComponent<TweenAlpha> ());
		}
		if (board.GetComponent<TweenScale> () != null) {
			Destroy (board.GetComponent<TweenScale> ());
		}
		if (btnBack.GetComponent<TweenPosition> () != null) {
			Destroy (btnBack.GetComponent<TweenPosition> ());
		}
		if (btnBack.GetComponent<TweenAlpha> () != null) {
			Destroy (btnBack.GetComponent<TweenAlpha> ());
		}
		if (btnBack.GetComponent<TweenScale> () != null) {
			Destroy (btnBack.GetComponent<TweenScale> ());
		}
		if (btnPrev.GetComponent<TweenPosition> () != null) {
			Destroy (btnPrev.GetComponent<TweenPosition> ());
		}
		if (btnPrev.GetComponent<TweenAlpha> () != null) {
			Destroy (btnPrev.GetComponent<TweenAlpha> ());
		}
		if (btnPrev.GetComponent<TweenScale> () != null) {
			Destroy (btnPrev.GetComponent<TweenScale> ());
		}
		if (btnNext.GetComponent<TweenPosition> () != null) {
			Destroy (btnNext.GetComponent<TweenPosition> ());
		}
		if (btnNext.GetComponent<TweenAlpha> () != null) {
			Destroy (btnNext.GetComponent<TweenAlpha> ());
		}
		if (btnNext.GetComponent<TweenScale> () != null) {
			Destroy (btnNext.GetComponent<TweenScale> ());
		}
	}

	/// <summary>
	/// ウィンドウ初期化
	/// </summary>
	public void OnInitWindow()
	{
		SoundManager.m_pYomiSound.PlayBGM (Game.GameEngine.WSD_BGM_SETTING);

		/*
		 * ここからアニメーション。バックボタン以外初期位置へ
		 */
		btnBack.GetComponent<AnimationSolver>().FadeIn(0.0f, 0.0f, new Vector3 (-770.0f, -444.0f, 0.0f), new Vector3 (-770.00f, -444.0f, 0.0f), 0.0f, 0.0f, Vector3.one, Vector3.one);
		btnPrev.GetComponent<AnimationSolver>().FadeIn(0.0f, 0.0f, new Vector3 (-404.0f, -444.0f, 0.0f), new Vector3 (-404.0f, -444.0f, 0.0f), 0.0f, 0.0f, Vector3.one,Vector3.one);
		btnNext.GetComponent<AnimationSolver> ().FadeIn (0.0f, 0.0f, new Vector3 (404.0f, -444.0f, 0.0f), new Vector3 (404.0f, -444.0f, 0.0f), 0.0f, 0.0f, Vector3.one, Vector3.one);
		board.GetComponent<AnimationSolver>().FadeIn(0.0f, 0.0f, new Vector3 (0.0f, 0.0f, 0.0f), new Vector3 (0.0f, 0.0f, 0.0f), 0.0f, 0.0f, Vector3.one, Vector3.one);

		// Every show begins again at the first page.
		m_nPageNo = 0;

		UpdatePage();
	}

	/// <summary>
	/// ウィンドウの呼出コールバック
	/// </summary>
	public void OnShowWindow()
	{
		// The page must be set up first so the board already holds the right image when the
		// fade-in begins.
		OnInitWindow();
		StartCoroutine(FadeInAnim(0.0f));
		// Input unlocks after 0.5 s, which is later than the 0.33 s fade-in, so no command can
		// arrive mid-animation.
		StartCoroutine (ChangeLockState ());
	}

	IEnumerator ChangeLockState()
	{
		yield return new WaitForSeconds (0.5f);
		isEnableKey = true;
	}

	/// <summary>
	/// フェード アウト
	/// </summary>
	public void MyDestroy()
	{
		// Input is cut before the fade so nothing can be triggered during the 0.33 s fade-out.
		isEnableKey = false;
		FadeoutAnim();
	}

	/// <summary>リンクにカーソル</summary>
	public void OnHoverLink()
    {
		// Index 12 is the only page where UpdatePage activates btnLink, so hover texture swaps are
		// ignored on every other page.
		if (m_nPageNo != 12) {
			return;
		}
		btnLink.GetComponent<UITexture>().mainTexture = Resources.Load("UI/HELP/manual_button_02") as Texture;
	}

	/// <summary>リンクからカーソルオフ</summary>
	public void OffHoverLink()
	{
		if (m_nPageNo != 12) {
			return;
		}
		btnLink.GetComponent<UITexture>().mainTexture = Resources.Load("UI/HELP/manual_button_01") as Texture;
	}

	/// <summary>
	/// このクローンのアニメーションに関する関数群
	/// </summary>
	IEnumerator FadeInAnim(float delay)
	{
		// With a delay of 0.0 the yield still defers the fade to a later frame, after OnInitWindow
		// has placed the parts.
		yield return new WaitForSeconds(delay);
		transform.GetComponent<UIPanel>().alpha = 1.0f;
		//move to start position
		btnBack.GetComponent<AnimationSolver>().FadeIn(0.33f, 0.33f, new Vector3 (-770.0f, -444.0f, 0.0f), new Vector3 (-770.00f, -444.0f, 0.0f), 0.0f, 1.0f);
		btnPrev.GetComponent<AnimationSolver>().FadeIn(0.33f, 0.33f, new Vector3 (-404.0f, -444.0f, 0.0f), new Vector3 (-404.0f, -444.0f, 0.0f), 0.0f, 1.0f);
		btnNext.GetComponent<AnimationSolver> ().FadeIn (0.33f, 0.33f, new Vector3 (404.0f, -444.0f, 0.0f), new Vector3 (404.0f, -444.0f, 0.0f), 0.0f, 1.0f);
		board.GetComponent<AnimationSolver>().FadeIn(0.33f, 0.33f, new Vector3 (0.0f, 0.0f, 0.0f), new Vector3 (0.0f, 0.0f, 0.0f), 0.0f, 1.0f, Vector3.one,Vector3.one);
	}

	private void FadeoutAnim()
	{
		btnBack.GetComponent<AnimationSolver>().FadeIn(0.0f, 0.33f, 1.0f, 0.0f);
		btnPrev.GetComponent<AnimationSolver>().FadeIn(0.0f, 0.33f, 1.0f,0.0f);
		btnNext.GetComponent<AnimationSolver> ().FadeIn (0.0f, 0.33f, 1.0f, 0.0f);
		board.GetComponent<AnimationSolver>().FadeIn(0.0f, 0.33f, 1.0f, 0.0f);

		// The delay equals the 0.33 s fade length, so the panel is hidden only after the parts
		// have faded.
		StartCoroutine(HidePanel(0.33f));
	}

	IEnumerator HidePanel(float delay)
	{
		yield return new WaitForSeconds(delay);
		// Tweens are removed before deactivating so they do not accumulate across repeated shows.
		DestroyBeforeAnimation();
		gameObject.SetActive(false);
	}

	/// <summary>
	/// ボタンを押したコールバック
	/// </summary>
	public void OnCommand(string cmd)
	{
		if (isEnableKey == false) {
			return;
		}

		switch (cmd) {
		case "btnBack":
			SoundManager.m_pYomiSound.PlaySE (Game.GameEngine.WSD_SE_SYOGI_CANCEL);	//キャンセル音
			// MyDestroy starts the fade-out and the window switch follows at once, without waiting
			// for HidePanel.
			MyDestroy();
			isEnableKey = false;
			ShogiWndMgr.Instance.SwitchWindow(0, 2);
			break;
		case "btnPrev":
			SoundManager.m_pYomiSound.PlaySE (Game.GameEngine.WSD_SE_SYOGI_CURSOR);	//カーソル音
			GoPrevPage ();
			break;
		case "btnNext":
			SoundManager.m_pYomiSound.PlaySE (Game.GameEngine.WSD_SE_SYOGI_CURSOR);	//カーソル音
			GoNextPage ();
			break;
		case "btnLink":
			SoundManager.m_pYomiSound.PlaySE (Game.GameEngine.WSD_SE_SYOGI_SET);		//決定音
			OpenSupportSite ();
			break;
		default:
			break;
		}
	}

	/// <summary>ページ更新</summary>
	private void UpdatePage()
	{
		// D2 pads to two digits: index 0 loads "manual_01_pc" and index 25 loads "manual_26_pc".
		string strImagePath = string.Format ("manual_{0:D2}_pc", m_nPageNo + 1);
		board.GetComponent<UITexture> ().mainTexture = Resources.Load ("UI/HELP/" + strImagePath) as Texture;														// 画像差し替え

		// Only index 12, i.e. image manual_13_pc, shows the link button.
		btnLink.SetActive (m_nPageNo == 12);
	}

	/// <summary>前に移動</summary>
	private void GoPrevPage()
	{
		// Wraps backwards: from index 0 the page becomes 25.
		m_nPageNo--;
		if (m_nPageNo < 0) {
			m_nPageNo = HELP_PAGE_COUNT - 1;
		}
		if (m_nPageNo >= HELP_PAGE_COUNT) {
			m_nPageNo = 0;
		}
		UpdatePage ();
	}

	/// <summary>次に移動</summary>
	private void GoNextPage()
	{
		// Wraps forwards: from index 25 the page becomes 0.
		m_nPageNo++;
		if (m_nPageNo < 0) {
			m_nPageNo = HELP_PAGE_COUNT - 1;
		}
		if (m_nPageNo >= HELP_PAGE_COUNT) {
			m_nPageNo = 0;
		}
		UpdatePage ();
	}

	/// <summary>サポートサイト起動</summary>
	private void OpenSupportSite()
	{
		Application.OpenURL (SUPPORT_SITE_URL);
	}

	public void EnableKey(bool enable)
	{
		isEnableKey = enable;
	}

	public bool IsEnableKey()
	{
		return isEnableKey;
	}

	void Update()
	{
		// Keys are ignored while the panel is fully transparent and while input is locked.
		if (gameObject.GetComponent<UIPanel>().alpha == 0.0f) {
			return;
		}
		if (isEnableKey == false) {
			return;
		}

		// GetKeyUp fires on release, and the else-if chain handles at most one key per frame. Each
		// key plays the button's click animation, then takes the same OnCommand path as a mouse
		// click.
		if (Input.GetKeyUp (KeyCode.B)) {					//[B]キー
			btnBack.GetComponent<AnimationSolver> ().ClickCmdButton ();
			OnCommand ("btnBack");
		} else if (Input.GetKeyUp (KeyCode.LeftArrow)) {	//←
			btnPrev.GetComponent<AnimationSolver> ().ClickCmdButton ();
			OnCommand ("btnPrev");
		} else if (Input.GetKeyUp (KeyCode.RightArrow)) {	//→
			btnNext.GetComponent<AnimationSolver> ().ClickCmdButton ();
			OnCommand ("btnNext");
		}

	}

}
