/*
 * Shows a loading window with a spinning indicator. ShowLoadingWindow fades the panel in, waits
 * 0.6 s, asks ShogiWndMgr to show the window chosen by SetNextWindow, then hides itself.
 * SetNextWindow must therefore be called before ShowLoadingWindow.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// ローディングウィンドウのコンポーネント
/// </summary>
public class Loading : MonoBehaviour
{
	public static Loading Instance;

	public enum LOADING_TASK_ID
	{
		LOADING_TASK_STAGE0 = 0x00,
		LOADING_TASK_STAGE1,
		LOADING_TASK_STAGE2,
		LOADING_TASK_STAGE3,
		LOADING_TASK_STAGE4,
		LOADING_TASK_STAGE5,
		LOADING_TASK_STAGE6,
		LOADING_TASK_STAGE7,
		LOADING_TASK_STAGE8,
	}

	public Transform rotateRoot;
	public int m_nTaskId;
	private int m_nNextWindowId;

	private float lastRotateTime;
	private float timeInterval = 0.1f;


	void Awake()
	{
		Instance = this;
		if (transform.GetComponent<AnimationSolver>() == null) {
			gameObject.AddComponent<AnimationSolver> ();	//子ウィンドウに付いていることもある
		}
		gameObject.GetComponent<UIPanel>().alpha = 1.0f;		//Awakeなのでallaを書き換えてもよい
		gameObject.SetActive(false);							// アニメーション用設定した初期値に出来るだけ近づける
	}

	/// <summary>
	/// インジケータ回転アニメーション
	/// </summary>
	void FixedUpdate()
	{
		// The indicator does not spin while the panel is fully transparent.
		if (gameObject.GetComponent<UIPanel>().alpha == 0.0f) {
			return;
		}
		// Rotates in 22.5 degree steps at most once every 0.1 s, so a full turn takes 16 steps, at
		// least 1.6 s.
		if(Time.time - lastRotateTime > timeInterval) {
			lastRotateTime = Time.time;
			rotateRoot.localEulerAngles -= new Vector3(0.0f, 0.0f, 22.5f);
		}
	}

	/// <summary>ローディングタスクのID</summary>
	public void SetTask(int nTaskId)
	{
		m_nTaskId = nTaskId;
	}

	public void SetNextWindow(int nWindowId)
	{
		m_nNextWindowId = nWindowId;	//この値は、表示される時のクロスフェードアニメーションで見せ終わったら遷移、で使用
	}

	public void ShowLoadingWindow()
	{
		StartCoroutine(ShowLoadingAnimation());
	}

	IEnumerator ShowLoadingAnimation()
	{
		transform.GetComponent<AnimationSolver>().FadeIn(0.0f, 0.0f, 0.0f, 1.0f);		// ディクソルブ
		yield return new WaitForSeconds(0.6f);
		ShogiWndMgr.Instance.ShowNextWindow(m_nNextWindowId);
		// The object is deactivated and alpha reset to 1, matching the state Awake leaves, so the
		// next show starts the same way.
		gameObject.SetActive (false);
		gameObject.GetComponent<UIPanel> ().alpha = 1.0f;
	}
}
