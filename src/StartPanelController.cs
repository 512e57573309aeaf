/*
 * Runs the title panel's show and hide sequence. Awake makes sure every animated object has an
 * AnimationSolver. Start calls OnShowWindow, which resets all visuals through OnInitWindow and
 * then starts two coroutines: FadeIn staggers the fades, and ChangeLockState unlocks input after
 * 0.5 s. The StartPanelButtons component on the same object is shared state, through isEnableKey
 * and idx. FadeIn sets idx, then hands focus to that component once the fades are done. MyDestroy
 * turns off input and focus, fades the title audio, and deactivates the panel after a short delay.
 */
using System.Collections;
using UnityEngine;

public class StartPanelController : MonoBehaviour
{
	public GameObject fadeBlack;
	public GameObject logo_root;
	public GameObject logo_1;
	public GameObject fromStartBtn;
	public GameObject continueBtn;
	public GameObject helpBtn;

	/// <summary>
	/// These message texts start empty and are filled in by OnInitWindow each time the panel is
	/// shown, so any values set in the inspector are overwritten at that point.
	/// </summary>
	public string IDS_MAKE_PLAYDATA_TITLE = string.Empty;
	public string IDS_SAVE_COMPLETE_TITLE = string.Empty;
	public string IDS_AUTOSAVE_TITLE = string.Empty;
	public string IDS_LOAD_PLAYDATA_TITLE = string.Empty;
	public string IDS_LOAD_COMPLETE_TITLE = string.Empty;
	public string IDS_OVERWRITE_TITLE = string.Empty;
	public string IDS_DAMAGEDATA_TITLE = string.Empty;

	/// <summary>
	/// Adds an AnimationSolver to each animated object that lacks one, so the
	/// GetComponent&lt;AnimationSolver&gt;() calls in FadeIn and MyDestroy find one; every
	/// referenced object must be assigned or this throws.
	/// </summary>
	private void Awake()
	{
		if (fadeBlack.GetComponent<AnimationSolver>() == null)
		{
			fadeBlack.AddComponent<AnimationSolver>();
		}

		if (logo_root.GetComponent<AnimationSolver>() == null)
		{
			logo_root.AddComponent<AnimationSolver>();
		}
		
		if (logo_1.GetComponent<AnimationSolver>() == null)
		{
			logo_1.AddComponent<AnimationSolver>();
		}

		if (fromStartBtn.GetComponent<AnimationSolver>() == null)
		{
			fromStartBtn.AddComponent<AnimationSolver>();
		}

		if (continueBtn.GetComponent<AnimationSolver>() == null)
		{
			continueBtn.AddComponent<AnimationSolver>();
		}

		if (helpBtn.GetComponent<AnimationSolver>() == null)
		{
			helpBtn.AddComponent<AnimationSolver>();
		}
	}

	private void OnInitWindow()
	{
		// メッセージ文
		IDS_MAKE_PLAYDATA_TITLE = "プレイデータを作成します。\nセーブが完了するまで、\n電源を切らずにお待ちください…";
		IDS_SAVE_COMPLETE_TITLE = "セーブが完了しました。";
		IDS_AUTOSAVE_TITLE = "このアニメーションの表示中はオートセーブを行っています。\nデータが破損する可能性がありますので、\n電源を切らないようにしてください。";
		IDS_LOAD_PLAYDATA_TITLE = "プレイデータのロード中です。\nロードが完了するまで、電源を切らずにお待ちください。";
		IDS_LOAD_COMPLETE_TITLE = "ロードが完了しました。";
		IDS_OVERWRITE_TITLE = "プレイデータを上書きしますか？\n（プレイデータが初期化されます）";
		IDS_DAMAGEDATA_TITLE = "プレイデータに破損等が発生したため、再作成します。";

		// Every animated element starts at alpha 0, at the same position its FadeIn call later
		// animates from, while fadeBlack is fully opaque, so the screen starts covered.
		this.logo_root.GetComponent<UITexture>().alpha = 0f;
		this.fromStartBtn.GetComponent<UITexture>().alpha = 0f;
		this.fromStartBtn.transform.localPosition = new Vector3(10f, -370f, 0f);
		this.fromStartBtn.transform.localScale = Vector3.one;
		(this.fromStartBtn.transform.GetChild(0)).GetComponent<UITexture>().alpha = 0f;
		this.continueBtn.GetComponent<UITexture>().alpha = 0f;
		this.continueBtn.transform.localPosition = new Vector3(610f, -370f, 0f);
		this.continueBtn.transform.localScale = Vector3.one;
		(this.continueBtn.transform.GetChild(0)).GetComponent<UITexture>().alpha = 0f;
		this.helpBtn.GetComponent<UITexture>().alpha = 0f;
		this.helpBtn.transform.localPosition = new Vector3(-736f, -502f, 0f);
		(this.helpBtn.transform.GetChild(0)).GetComponent<UITexture>().alpha = 0f;
		this.logo_1.GetComponent<UITexture>().alpha = 0f;
		this.fadeBlack.GetComponent<UITexture>().alpha = 1f;
		SoundManager.m_pYomiSound.PlayBGM(Game.GameEngine.WSD_BGM_TITLE);
	}

	private void Start()
	{
		OnShowWindow();
	}

	public void OnShowWindow()
	{
		OnInitWindow();
		// Input stays locked until ChangeLockState enables it 0.5 s later, which matches the
		// duration of the fadeBlack fade-out.
		StartCoroutine(FadeIn(0f));
		StartCoroutine(ChangeLockState());
	}

	private IEnumerator ChangeLockState()
	{
		yield return new WaitForSeconds(0.5f);
		transform.GetComponent<StartPanelButtons>().isEnableKey = true;
	}

	/// <summary>
	/// Input is cut first, so no press reaches StartPanelButtons during the 0.33 s before HidePanel
	/// deactivates the panel.
	/// </summary>
	public void MyDestroy()
	{
		transform.GetComponent<StartPanelButtons>().isEnableKey = false;
		fromStartBtn.GetComponent<AnimationSolver>().LooseFocus();
		continueBtn.GetComponent<AnimationSolver>().LooseFocus();
		StartCoroutine(HidePanel(0.33f));
		SoundManager.m_pYomiSound.FadeOutTitleAudio();
	}

	private IEnumerator FadeIn(float delay)
	{
		SoundManager.m_pYomiSound.PlayTitleAudio();
		yield return new WaitForSeconds(delay);
		transform.GetComponent<UIPanel>().alpha = 1f;
		fadeBlack.GetComponent<AnimationSolver>().FadeOut(0f, 0.5f, fadeBlack.transform.localPosition, fadeBlack.transform.localPosition, 1f, 0f);
		// Logo timeline: the first argument steps through 0, 0.5 and 0.75. Scale goes from 1 up to
		// 1.1, back down to 0.95, then to 1, while alpha rises from 0 to 0.66 and then to 1.
		logo_root.GetComponent<AnimationSolver>().FadeIn(0f, 0.5f, logo_root.transform.localPosition, logo_root.transform.localPosition, 0f, 0.66f, Vector3.one, Vector3.one * 1.1f);
		logo_root.GetComponent<AnimationSolver>().FadeIn(0.5f, 0.25f, logo_root.transform.localPosition, logo_root.transform.localPosition, 0.66f, 1f, Vector3.one * 1.1f, Vector3.one * 0.95f);
		logo_root.GetComponent<AnimationSolver>().FadeIn(0.75f, 0.08f, logo_root.transform.localPosition, logo_root.transform.localPosition, 1f, 1f, Vector3.one * 0.95f, Vector3.one);
		logo_root.GetComponent<AnimationSolver>().FadeIn(0.75f, 0.08f, logo_root.transform.localPosition, logo_root.transform.localPosition, 1f, 1f, Vector3.one * 0.95f, Vector3.one);
		// logo_1 alpha goes 0 to 1, then 1 to 0, then quickly 0 to 1 and 1 to 0 again at 1 s and
		// 1.08 s, so it ends hidden.
		logo_1.GetComponent<AnimationSolver>().FadeIn(0f, 0.5f, logo_1.transform.localPosition, logo_1.transform.localPosition, 0f, 1f);
		logo_1.GetComponent<AnimationSolver>().FadeIn(0.5f, 0.25f, logo_1.transform.localPosition, logo_1.transform.localPosition, 1f, 0f);
		logo_1.GetComponent<AnimationSolver>().FadeIn(1f, 0.08f, logo_1.transform.localPosition, logo_1.transform.localPosition, 0f, 1f);
		logo_1.GetComponent<AnimationSolver>().FadeIn(1.08f, 0.08f, logo_1.transform.localPosition, logo_1.transform.localPosition, 1f, 0f);
		// The main buttons rise 52 units (y from -370 to -318) from the positions OnInitWindow
		// set; the help button rises 20 units.
		fromStartBtn.GetComponent<AnimationSolver>().FadeIn(0.43f, 0.07f, new Vector3(10f, -370f, 0f), new Vector3(10f, -318f, 0f), 0f, 1f);
		// With saved data, the continue button is clickable and idx is 1. Without it, the collider
		// is off so the button can't be pressed, and it is greyed, held at 0.95 scale and faded
		// only to a partial alpha. In both cases the color alpha is 0, so the button stays hidden
		// until its fade starts.
		if (Global.IsExistUserData())
		{
			transform.GetComponent<StartPanelButtons>().idx = 1;
			continueBtn.GetComponent<BoxCollider>().enabled = true;
			continueBtn.GetComponent<UITexture>().color = new Color(1f, 1f, 1f, 0f);
			continueBtn.GetComponent<AnimationSolver>().FadeIn(0.43f, 0.07f, new Vector3(610f, -370f, 0f), new Vector3(610f, -318f, 0f), 0f, 1f, Vector3.one, Vector3.one);
		}
		else
		{
			transform.GetComponent<StartPanelButtons>().idx = 0;
			continueBtn.GetComponent<BoxCollider>().enabled = false;
			continueBtn.GetComponent<UITexture>().color = new Color(0.5f, 0.5f, 0.5f, 0f);
			continueBtn.GetComponent<AnimationSolver>().FadeIn(0.43f, 0.07f, new Vector3(610f, -370f, 0f), new Vector3(610f, -318f, 0f), 0f, 0.64705884f, Vector3.one * 0.95f, Vector3.one * 0.95f);
		}
		helpBtn.GetComponent<AnimationSolver>().FadeIn(0.5f, 0.3f, new Vector3(-736f, -502f, 0f), new Vector3(-736f, -482f, 0f), 0f, 1f);
		// Focus waits 1 s, which is after every button fade ends: 0.43 + 0.07 = 0.5 s, and the
		// help button at 0.5 + 0.3 = 0.8 s.
		yield return new WaitForSeconds(1f);
		transform.GetComponent<StartPanelButtons>().SetFocus();
	}

	private IEnumerator HidePanel(float delay)
	{
		yield return new WaitForSeconds(delay);
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Sets the same input flag that ChangeLockState and MyDestroy toggle.
	/// </summary>
	public void EnableKey(bool enable)
	{
		transform.GetComponent<StartPanelButtons>().isEnableKey = enable;
	}
}
