using UnityEngine;

/// <summary>
/// 解析画面のボタン（btnStart:解析開始 btnB:戻る）と解析中の表示
/// </summary>
public class AnalyticsButton : MonoBehaviour
{
	public static AnalyticsButton Instance;

	public bool isEnableKey;
	public bool isAnalysing;

	public GameObject btnStart;
	public GameObject btnB;
	public GameObject progressObj;		// 解析中に回る（RotateObj）

	void Awake()
	{
		Instance = this;
		if (btnStart.GetComponent<AnimationSolver>() == null)
		{
			btnStart.AddComponent<AnimationSolver>();
		}
		if (btnB.GetComponent<AnimationSolver>() == null)
		{
			btnB.AddComponent<AnimationSolver>();
		}
	}

	// 解析していない時のボタン表示
	public void ShowButtonForPlaying()
	{
		isAnalysing = false;
		progressObj.SetActive(false);
		ActivateButtons();
	}

	public void ActivateButtons()
	{
		btnStart.GetComponent<UITexture>().alpha = 1f;
		btnStart.GetComponent<BoxCollider>().enabled = true;
		btnB.GetComponent<UITexture>().alpha = 1f;
		btnB.GetComponent<BoxCollider>().enabled = true;
	}

	private void DeactivateButtons()
	{
		btnStart.GetComponent<UITexture>().alpha = 0.5f;
		btnStart.GetComponent<BoxCollider>().enabled = false;
	}

	public void StartProgressAnimation()
	{
		progressObj.SetActive(true);
		progressObj.GetComponent<RotateObj>().bRotate = true;
	}

	public void StopProgressAnimation()
	{
		progressObj.GetComponent<RotateObj>().bRotate = false;
		progressObj.SetActive(false);
	}

	public void PressedButton(GameObject obj)
	{
		if (!isEnableKey) return;
		if (obj == btnStart)
		{
			if (isAnalysing) return;
			SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_SET);
			obj.GetComponent<AnimationSolver>().ClickCmdButton();
			isAnalysing = true;
			DeactivateButtons();
			Game.GameEngine.OnKaisekiStart();
		}
		else if (obj == btnB)
		{
			SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_CANCEL);
			obj.GetComponent<AnimationSolver>().ClickCmdButton();
			if (isAnalysing)		// 解析を止める
			{
				Game.GameEngine.OnKaisekiEnd();
				return;
			}
			isEnableKey = false;
			GameRes.g_GameRes.analysis_Root.SetActive(false);
			GameRes.g_GameRes.EnableKey(true);
		}
	}

	void Update()
	{
		if (!isEnableKey)
			return;

		if (Input.GetKeyUp(KeyCode.A) || Input.GetKeyUp(KeyCode.Return) || Input.GetKeyUp(KeyCode.KeypadEnter) || Input.GetKeyUp(KeyCode.Space))
		{
			PressedButton(btnStart);
		}
		else if (Input.GetKeyUp(KeyCode.B) || Input.GetKeyUp(KeyCode.L))
		{
			PressedButton(btnB);
		}
	}
}
