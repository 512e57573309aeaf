/*
 * Routes keyboard shortcuts and on-screen button presses on the shogi screen to the game engine,
 * the menu, replay and analysis, depending on which button group is showing. ShowSelctedButtonRoot
 * makes one group the only active child and records it in selectedRoot. Update (keys) and
 * PressedButton (clicks) then dispatch by that group. DeactivateButtons and ActivateButtons dim or
 * restore the group and switch its BlockTouch collider, whose enabled state is also the "blocked"
 * flag Update reads. Auto replay runs as a coroutine kept in GameRes.cReplay, and m_isReplaying
 * locks out the other replay keys while it starts and runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Button groups should be direct children of this object, because HideAllButtons only hides
/// children and ShowSelctedButtonRoot relies on it to hide the previous group. The object also
/// needs a UIPanel, which Awake and Update read.
/// </summary>
public class ControlButton_Root : MonoBehaviour	// 全ボタンの親
{
	//////////////////////////////
	// ボタンの大部類
	public enum BUTTON_ROOT
	{
		/// <summary>
		/// NONE is the starting value. With it Update handles no keys, and the switches in
		/// ShowSelctedButtonRoot, DeactivateButtons and ActivateButtons fall to default and do
		/// nothing.
		/// </summary>
		NONE = -1,

		// Game関連
		VSCPU,		// コンピューター対戦
		VS2P,		// 2P対戦
		VSPAIR,		// ペア将棋
		REPLAY,		// リプレイ中
		INPUT,		// 棋譜入力中
		SELECT,		// 作成した棋譜を選択し中
		SELECT_02,	// サンプル棋譜を選択中?
		TUME,		// 詰将棋中
		ROOM,		// 大部屋
		DOJO,		// 道場対戦
	};
	/// <summary>
	/// In this class only ShowSelctedButtonRoot assigns this. Update, DeactivateButtons and
	/// ActivateButtons all branch on it, so it must match the group that is actually visible.
	/// </summary>
	public BUTTON_ROOT selectedRoot = BUTTON_ROOT.NONE;

	// Flags
	public bool isEnableKey = false;

	// button Reference
	public GameObject btn_VSCPU;
	/// <summary>
	/// Each group object must have a child named BlockTouch with a BoxCollider, because Start and
	/// the dim/restore methods look it up by that name and would throw on null otherwise.
	/// </summary>
	public GameObject btn_VS2P;
	public GameObject btn_VSPAIR;
	public GameObject btn_Replay;
	public GameObject btn_Input;
	public GameObject btn_Select;
	public GameObject btn_Select_02;
	public GameObject btn_Dojo;

	/// <summary>
	/// Like the game groups above, these two only take part in show/hide and dim/restore. Their
	/// clicks are forwarded by PressedButton, and Update has no key branch for them.
	/// </summary>
	public GameObject btn_Tume;
	public GameObject btn_Room;

	// Control Buttons
	public GameObject[] vsCpuBtns;
	/// <summary>
	/// Update picks entries by fixed index, so the order set in the inspector matters. vsCpuBtns is
	/// 0 analysis, 1 menu, 2 hint, 3 mata; vs2PBtns and vsDojoBtns are 0 menu, 1 hint, 2 mata.
	/// Every entry needs a UITexture for dimming.
	/// </summary>
	public GameObject[] vs2PBtns;
	/// <summary>
	/// Replay indices used by Update: 0 analysis, 1 menu, 2 the button B animates (it stops
	/// replay), 3 auto play, 4 next, 5 prev, 6 last, 7 first. Index 2 is also treated specially by
	/// DeactivateButtons and ActivateButtons. Each entry needs its own BoxCollider.
	/// </summary>
	public GameObject[] vsReplayBtns;
	/// <summary>
	/// vsInputBtns is 0 menu and 1 mata. vsSelectBtns[0] is the back button. In ActivateButtons
	/// each vsSelectBtns entry must also have at least one child with a UITexture.
	/// </summary>
	public GameObject[] vsInputBtns;
	public GameObject[] vsSelectBtns;
	public GameObject[] vsSelect2Btns;
	public GameObject[] vsDojoBtns;
	public GameObject[] vsPairBtns;

	/// <summary>
	/// These are only dimmed and restored. No key or index lookup touches them.
	/// </summary>
	public GameObject[] vsTumeBtns;
	public GameObject[] vsRoomBtns;

	// Instance
	public static ControlButton_Root Instance = null;

	// private
	private GameObject btn_VSCPU_Touch;
	/// <summary>
	/// Cached in Start. Update reads their BoxCollider.enabled: true means the group is dimmed and
	/// blocked.
	/// </summary>
	private GameObject btn_VS2P_Touch;
	private GameObject btn_VSPAIR_Touch;
	private GameObject btn_Replay_Touch;
	private GameObject btn_Input_Touch;
	private GameObject btn_Select_Touch;
	private GameObject btn_Select_02_Touch;
	private GameObject btn_Dojo_Touch;
	private GameObject btn_Tume_Touch;
	private GameObject btn_Room_Touch;
	/// <summary>
	/// Set true as soon as StartReplay begins, and cleared only by ActivateButtons in its REPLAY
	/// case. While it is true, every replay key except B is ignored.
	/// </summary>
	private bool m_isReplaying = false;

	void Awake()
	{
		Instance = this;

		// Forcing alpha to 1 matters because Update ignores keys whenever the panel alpha is
		// anything other than exactly 1.0.
		gameObject.GetComponent<UIPanel>().alpha = 1.0f;
		// The object starts hidden, so Start and Update run only after other code activates it.
		gameObject.SetActive(false);
	}

	// Use this for initialization
	void Start ()
	{
		// Start runs on first activation, so any call to Update or DeactivateButtons for a group
		// comes after these caches are filled.
		btn_VSCPU_Touch = this.btn_VSCPU.transform.Find("BlockTouch").gameObject;
		btn_VS2P_Touch = this.btn_VS2P.transform.Find("BlockTouch").gameObject;
		btn_VSPAIR_Touch = this.btn_VSPAIR.transform.Find("BlockTouch").gameObject;
		btn_Replay_Touch = this.btn_Replay.transform.Find("BlockTouch").gameObject;
		btn_Input_Touch = this.btn_Input.transform.Find("BlockTouch").gameObject;
		btn_Select_Touch = this.btn_Select.transform.Find("BlockTouch").gameObject;
		btn_Select_02_Touch = this.btn_Select_02.transform.Find("BlockTouch").gameObject;
		btn_Dojo_Touch = this.btn_Dojo.transform.Find("BlockTouch").gameObject;

		btn_Tume_Touch = this.btn_Tume.transform.Find("BlockTouch").gameObject;
		btn_Room_Touch = this.btn_Room.transform.Find("BlockTouch").gameObject;
	}
	
	// Update is called once per frame
	void Update ()
	{		
		// キー入力不可
		if (!isEnableKey)	return;
		// メッセージ表示中
		if (MessageControl.ME.IsActivated ())	return;
		// 不透明度が1以下
		if (gameObject.GetComponent<UIPanel>().alpha != 1.0f)	return;
		// 分析中
		if (GameRes.g_GameRes.analysis_Root.activeSelf)	return;
		// ゲームメッセージ表示中
		if (GameRes.g_GameRes.gameMes_Root.transform.childCount != 0)	return;
		// セーブ画面かオープン画面が開いている
		if (SavePanelManager.Instance.gameObject.activeSelf || OpenPanelManager.Instance.gameObject.activeSelf)	return;
		// ローディング中
		if (GameRes.g_GameRes.loadingObj.activeSelf)	return;

		// 選択状態
		if (selectedRoot == BUTTON_ROOT.VSCPU)		// コンピューター対戦
		{
			// B is checked before the blocked-state return below. So while the group is blocked, B
			// still works and clears the held piece; when not blocked, it performs mata.
			if (Input.GetKeyUp(KeyCode.B))		// 待った
			{
				if (btn_VSCPU_Touch.GetComponent <BoxCollider>().enabled)	// 持ち駒クリア
				{
					GameRes.g_GameRes.CancelKoma (true);
				}
				else if (!btn_VSCPU_Touch.GetComponent <BoxCollider>().enabled)
				{
					PlayClickedAnim(vsCpuBtns[3]);
					Game.GameEngine.onMataBtnClicked ();
				}
			}

			// Every key below B is ignored while the group is blocked.
			if (btn_VSCPU_Touch.GetComponent <BoxCollider>().enabled)	return;

			if (Input.GetKeyUp(KeyCode.Y))		// メニュー
			{
				PlayClickedAnim(vsCpuBtns[1]);
				GameRes.g_GameRes.menu_Root.SetActive(true);
				GameRes.g_GameRes.menu_Root.GetComponent<Menu_Root>().OnInitWindow ();
				isEnableKey = false;
			}
			else if (Input.GetKeyUp(KeyCode.X))		// 指す
			{
				// The click animation plays even when the kifu-input or pair-mode check below then
				// rejects the hint.
				PlayClickedAnim(vsCpuBtns[2]);

				// 棋譜入力中かペアリング中は押下不可
				if (Global.IsKifuInput () || Global.IsPairMode ())	return ;

				// コマが未選択かつ移動演出が終了している
				if (Game.GameEngine.IsKomaPickked () == 0 && Game.GameEngine.MM_IsOtherMoving () == 0)
				{
					Game.GameEngine.OnHint();
				}
			}
			else if (Input.GetKeyUp(KeyCode.L))		// 分析
			{
				// Keys are turned off at once and turned back on at the end of ShowAnalysis, after
				// its 0.3 s wait. This keeps a second L press from starting another analysis.
				isEnableKey = false;
				PlayClickedAnim(vsCpuBtns[0]);
				Game.GameEngine.PlayEM (Game.GameEngine.WSD_SE_SYOGI_SET);

				// 棋譜読み上げ中止
				ShogiYomiage.Instance.YomiAgeSoundStop();
				StartCoroutine(ShowAnalysis());
			}
		}
		else if (selectedRoot == BUTTON_ROOT.VS2P)	// 2P対戦
		{
			// Same flow as the computer branch, without an analysis key, and with the mata button
			// at index 2 instead of 3.
			if (Input.GetKeyUp(KeyCode.B))		// 待った
			{
				if (btn_VS2P_Touch.GetComponent <BoxCollider>().enabled)	// 持ち駒クリア
				{
					GameRes.g_GameRes.CancelKoma (true);
				}
				else if (!btn_VS2P_Touch.GetComponent <BoxCollider>().enabled)
				{
					PlayClickedAnim(vs2PBtns[2]);
					Game.GameEngine.onMataBtnClicked ();
				}
			}
			
			if (btn_VS2P_Touch.GetComponent <BoxCollider>().enabled)	return;
			
			if (Input.GetKeyUp(KeyCode.Y))		// メニュー
			{
				PlayClickedAnim(vs2PBtns[0]);
				GameRes.g_GameRes.menu_Root.SetActive(true);
				GameRes.g_GameRes.menu_Root.GetComponent<Menu_Root>().OnInitWindow ();
				isEnableKey = false;
			}
			else if (Input.GetKeyUp(KeyCode.X))		// 指す
			{
				PlayClickedAnim(vs2PBtns[1]);

				// 棋譜入力中かペアリング中は押下不可
				if (Global.IsKifuInput () || Global.IsPairMode ())	return ;
				
				// コマが未選択かつ移動演出が終了している
				if (Game.GameEngine.IsKomaPickked () == 0 && Game.GameEngine.MM_IsOtherMoving () == 0)
				{
					Game.GameEngine.OnHint();
				}
			}
		}
		else if (selectedRoot == BUTTON_ROOT.INPUT)	// 棋譜入力
		{
			if (Input.GetKeyUp(KeyCode.B))		// 待った
			{
				if (btn_Input_Touch.GetComponent <BoxCollider>().enabled)	// 持ち駒クリア
				{
					GameRes.g_GameRes.CancelKoma (true);
				}
				else if (!btn_Input_Touch.GetComponent <BoxCollider>().enabled)
				{
					PlayClickedAnim(vsInputBtns[1]);
					Game.GameEngine.onMataBtnClicked ();
				}
			}
			
			if (btn_Input_Touch.GetComponent <BoxCollider>().enabled)	return;
			
			if (Input.GetKeyUp(KeyCode.Y))		// メニュー
			{
				PlayClickedAnim(vsInputBtns[0]);
				GameRes.g_GameRes.menu_Root.SetActive(true);
				// Kifu input opens the menu in its kifu-input form. Only menu and mata keys exist
				// here.
				GameRes.g_GameRes.menu_Root.GetComponent<Menu_Root>().OnInitWindowForKifuInput ();
				isEnableKey = false;
			}
		}
		else if (selectedRoot == BUTTON_ROOT.REPLAY)	// リプレイ中
		{
			// DeactivateButtons never turns on the replay group's BlockTouch; it disables the
			// individual buttons instead. So during auto replay this check passes, and B can still
			// stop playback.
			if (btn_Replay_Touch.GetComponent <BoxCollider>().enabled)	return;

			if (Input.GetKeyUp(KeyCode.Y))		// メニュー
			{
				// A replay is running or about to start, so the menu stays closed.
				if (m_isReplaying)	return ;

				PlayClickedAnim(vsReplayBtns[1]);
				GameRes.g_GameRes.menu_Root.SetActive(true);

				// Replay is reached from both games and kifu input, so the menu form follows the
				// current game mode.
				if (Global.g_userInfo.GetGameMode () == Global.GAME_MODE.MODE_KIFU_INPUT)
					GameRes.g_GameRes.menu_Root.GetComponent<Menu_Root>().OnInitWindowForKifuInput ();
				else
					GameRes.g_GameRes.menu_Root.GetComponent<Menu_Root>().OnInitWindow ();

				isEnableKey = false;
			}
			else if (Input.GetKeyUp(KeyCode.A) || Input.GetKeyUp (KeyCode.Return) || Input.GetKeyUp (KeyCode.KeypadEnter) || Input.GetKeyUp (KeyCode.Space))		// 自動再生
			{
				if (m_isReplaying)	return ;

				// Index 3 is animated, and the same object is passed to StartReplay, which
				// disables its collider once playback begins.
				PlayClickedAnim(vsReplayBtns[3]);
				Game.GameEngine.PlayEM (Game.GameEngine.WSD_SE_SYOGI_SET);
				StartCoroutine (StartReplay (vsReplayBtns[3]));
			}
			else if (Input.GetKeyUp (KeyCode.B))
			{
				// Stops playback at once, unlike the on-screen pause path, which waits 0.3 s in
				// StopReplay. ActivateButtons then clears m_isReplaying and restores the buttons.
				PlayClickedAnim(vsReplayBtns[2]);

				Game.GameEngine.PlayEM (Game.GameEngine.WSD_SE_SYOGI_CANCEL);

				if (GameRes.g_GameRes.cReplay != null)
				{
					StopCoroutine(GameRes.g_GameRes.cReplay);
				}
				GameRes.g_GameRes.cReplay = null;
				ActivateButtons ();
			}
			else if (Input.GetKeyUp(KeyCode.L))		// 分析
			{
				if (m_isReplaying)	return ;

				isEnableKey = false;
				Game.GameEngine.PlayEM (Game.GameEngine.WSD_SE_SYOGI_SET);
				PlayClickedAnim(vsReplayBtns[0]);
				StartCoroutine(ShowAnalysis());
			}
			else if (Input.GetKeyUp(KeyCode.UpArrow))		// 最初の指し手へ
			{
				if (m_isReplaying)	return ;
				PlayClickedAnim (vsReplayBtns[7]);
				// The controller codes 1, 9, 2 and 6 are the same ones PressedButton sends for the
				// first, last, previous and next buttons.
				Game.GameEngine.OnController (1, true);
			}
			else if (Input.GetKeyUp(KeyCode.DownArrow))		// 最後の指し手へ
			{
				if (m_isReplaying)	return ;
				PlayClickedAnim (vsReplayBtns[6]);
				Game.GameEngine.OnController (9, true);
			}
			else if (Input.GetKeyUp(KeyCode.LeftArrow))		// 前の指し手へ
			{
				if (m_isReplaying)	return ;
				PlayClickedAnim(vsReplayBtns[5]);
				Game.GameEngine.OnController (2, true);
			}
			else if (Input.GetKeyUp(KeyCode.RightArrow))		// 先の指し手へ
			{
				if (m_isReplaying)	return ;
				PlayClickedAnim(vsReplayBtns[4]);
				Game.GameEngine.OnController (6, true);
			}
		}
		else if (selectedRoot == BUTTON_ROOT.SELECT)	// 棋譜の選択中
		{
			// Confirming by key here runs the same steps as onSelectBtnClicked, but without its
			// 0.2 s delay and without a click animation.
			if (btn_Select_Touch.GetComponent <BoxCollider>().enabled)	return;
			
			if (Input.GetKeyUp (KeyCode.A) || Input.GetKeyUp (KeyCode.Return) || Input.GetKeyUp (KeyCode.KeypadEnter) || Input.GetKeyUp (KeyCode.Space))		// 選択
			{
				// ゲーム中でないと処理を通さない
				if (!Global.IsContinueGame ())	return ;

				Game.GameEngine.PlayEM (Game.GameEngine.WSD_SE_SYOGI_SET);
				// If the engine is already in kifu replay mode, the game restarts. Otherwise the
				// game is stopped and the bar switches to the replay group.
				if (Game.GameEngine.m_bKifuReplayMode != 0)
				{
					Game.GameEngine.OnRestart ();
				}
				else
				{
					Game.GameEngine.SetGameState ();
					Game.GameEngine.OnGameStop (false, false);
					ShowSelctedButtonRoot (BUTTON_ROOT.REPLAY);
				}
			}
			else if (Input.GetKeyUp (KeyCode.B))		// 戻る
			{
				PlayClickedAnim(vsSelectBtns[0]);

				// Order matters: the timer is killed first, the buttons hide after 0.2 s, the
				// board hides after 0.5 s, and the window switch is requested immediately.
				Game.GameEngine.KillTimer (0);
				StartCoroutine (HideAllButtons (0.2f));
				Game.GameEngine.ResetTimeCount ();
				StartCoroutine (HideGameBoard (0.5f));
				ShogiWndMgr.Instance.SwitchWindow(1, 3);
			}
			else if (Input.GetKeyUp(KeyCode.LeftArrow))		// 前の指し手へ
			{
				// In selection mode the left and right keys step through moves with no click
				// animation and no replay lock.
				Game.GameEngine.OnController (2, true);
			}
			else if (Input.GetKeyUp(KeyCode.RightArrow))		// 先の指し手へ
			{
				Game.GameEngine.OnController (6, true);
			}
		}
		else if (selectedRoot == BUTTON_ROOT.DOJO)	// 道場対戦中
		{
			// Same blocked/unblocked B handling as the computer branch, with mata at
			// vsDojoBtns[2].
			if (Input.GetKeyUp(KeyCode.B))		// 待った
			{
				if (btn_Dojo_Touch.GetComponent <BoxCollider>().enabled)	// 持ち駒クリア
				{
					GameRes.g_GameRes.CancelKoma (true);
				}
				else if (!btn_Dojo_Touch.GetComponent <BoxCollider>().enabled)
				{
					PlayClickedAnim(vsDojoBtns[2]);
					Game.GameEngine.onMataBtnClicked ();
				}
			}
			
			if (btn_Dojo_Touch.GetComponent <BoxCollider>().enabled)	return;
			
			if (Input.GetKeyUp(KeyCode.Y))		// メニュー
			{
				PlayClickedAnim(vsDojoBtns[0]);
				GameRes.g_GameRes.menu_Root.SetActive(true);
				GameRes.g_GameRes.menu_Root.GetComponent<Menu_Root>().OnInitWindowForDojo ();
				isEnableKey = false;
			}
			else if (Input.GetKeyUp(KeyCode.X))		// 指す
			{
				PlayClickedAnim(vsDojoBtns[1]);
				
				// 棋譜入力中かペアリング中は押下不可
				if (Global.IsKifuInput () || Global.IsPairMode ())	return ;
				
				// コマが未選択かつ移動演出が終了している
				if (Game.GameEngine.IsKomaPickked () == 0 && Game.GameEngine.MM_IsOtherMoving () == 0)
				{
					Game.GameEngine.OnHint();
				}
			}
		}
		else if (selectedRoot == BUTTON_ROOT.VSPAIR)	// ペア将棋対戦中
		{
			// Pair mode has no B branch, so nothing here gets past the blocked check.
			// ActivateButtons only unblocks this group when pair mode is on and it is the human's
			// turn.
			if (btn_VSPAIR_Touch.GetComponent <BoxCollider>().enabled)	return;

			if (Input.GetKeyUp(KeyCode.Y))		// メニュー
			{
				PlayClickedAnim(vsPairBtns[0]);
				GameRes.g_GameRes.menu_Root.SetActive(true);
				// The pair group shares the dojo form of the menu.
				GameRes.g_GameRes.menu_Root.GetComponent<Menu_Root>().OnInitWindowForDojo ();
				isEnableKey = false;
			}
			else if (Input.GetKeyUp(KeyCode.X))		// 指す
			{
				// ペアリング中のみ
				if (!Global.IsPairMode ())	return ;
				
				PlayClickedAnim(vsPairBtns[1]);
				Game.GameEngine.PlayEM (Game.GameEngine.WSD_SE_SYOGI_SET);

				// コマが未選択かつ移動演出が終了している
				if (Game.GameEngine.IsKomaPickked () == 0 && Game.GameEngine.MM_IsOtherMoving () == 0)
				{
					Game.GameEngine.OnPairFriendThink_InMyTurn ();
				}
			}
		}
	}

	//////////////////////////////
	// ボタン表示判定 全部無効化,特定を有効化

	public IEnumerator HideAllButtons (float delay)
	{
		// Delayed form used when the back action must let the click animation play first.
		yield return new WaitForSeconds (delay);
		HideAllButtons ();
	}

	/// <summary>
	/// Hides every direct child of this object, whichever group is showing, and also disables keys.
	/// </summary>
	public void HideAllButtons ()
	{
		isEnableKey = false;

		for (int i=0; i<transform.childCount; i++)
		{
			transform.GetChild(i).gameObject.SetActive(false);
		}
	}

	// ボタン表示, 指定したボタンごとの有効/無効化
	public void ShowSelctedButtonRoot (BUTTON_ROOT btnRoot)
	{
		// Hiding everything first ensures only one group is visible. Keys are then enabled even
		// for NONE, where Update simply matches no branch.
		HideAllButtons ();
		selectedRoot = btnRoot;
		isEnableKey = true;

		switch (btnRoot)
		{
		case BUTTON_ROOT.VSCPU:		// コンピューター対戦
			btn_VSCPU.SetActive (true);
			break;
		case BUTTON_ROOT.VS2P:		// 2P対戦
			btn_VS2P.SetActive (true);
			break;
		case BUTTON_ROOT.VSPAIR:	// ペア将棋
			btn_VSPAIR.SetActive (true);
			break;
		case BUTTON_ROOT.REPLAY:	// リプレイ中
			btn_Replay.SetActive (true);
			break;
		case BUTTON_ROOT.INPUT:		// 棋譜入力中
			btn_Input.SetActive (true);
			break;
		case BUTTON_ROOT.SELECT:	// 棋譜の選択中
			btn_Select.SetActive (true);
			break;
		case BUTTON_ROOT.SELECT_02:	// 棋譜の選択中（デフォルト）
			btn_Select_02.SetActive (true);
			break;
		case BUTTON_ROOT.ROOM:		// 大部屋場所選択中
			btn_Room.SetActive (true);
			break;
		case BUTTON_ROOT.TUME:		// 詰将棋場所選択中
			btn_Tume.SetActive (true);
			break;
		case BUTTON_ROOT.DOJO:		// 道場対戦
			btn_Dojo.SetActive (true);
			break;
		default:
			break;
		}
	}

	// ボタンの拡大, 不透明度, 当たり判定の無効化
	public void DeactivateButtons (bool enableKey = false)
	{
		// The caller decides whether keys stay on. StartReplay passes true so B can still stop
		// playback.
		isEnableKey = enableKey;

		switch (selectedRoot)
		{
		case BUTTON_ROOT.VSCPU:		// コンピューター対戦
			for (int i=0; i<vsCpuBtns.Length; i++)
			{
				// A dimmed button is 95% size at half alpha; ActivateButtons undoes exactly this.
				vsCpuBtns [i].transform.localScale = Vector3.one * 0.95f;
				vsCpuBtns [i].GetComponent <UITexture> ().alpha = 0.5f;
			}
			// Enabling BlockTouch is what Update treats as "blocked". For most groups the buttons'
			// own colliders are not touched.
			btn_VSCPU.transform.Find ("BlockTouch").GetComponent <BoxCollider>().enabled = true;
			break;
		case BUTTON_ROOT.VS2P:		// 2P対戦
			for (int i=0; i<vs2PBtns.Length; i++)
			{
				vs2PBtns [i].transform.localScale = Vector3.one * 0.95f;
				vs2PBtns [i].GetComponent <UITexture> ().alpha = 0.5f;
			}
			btn_VS2P.transform.Find ("BlockTouch").GetComponent <BoxCollider>().enabled = true;
			break;
		case BUTTON_ROOT.VSPAIR:	// ペア将棋
			for (int i=0; i<vsPairBtns.Length; i++)
			{
				vsPairBtns [i].transform.localScale = Vector3.one * 0.95f;
				vsPairBtns [i].GetComponent <UITexture> ().alpha = 0.5f;
			}
			btn_VSPAIR.transform.Find ("BlockTouch").GetComponent <BoxCollider>().enabled = true;
			break;
		case BUTTON_ROOT.REPLAY:	// リプレイ中
			// 自動再生だけタッチ有効化
			for (int i=0; i<vsReplayBtns.Length; i++)
			{
				// During replay, index 2 (the button B animates) is the only one left full size
				// and clickable; every other replay button loses its collider. The group's
				// BlockTouch stays untouched.
				if (i != 2)	// 自動再生
				{
					vsReplayBtns [i].transform.localScale = Vector3.one * 0.95f;
					vsReplayBtns [i].GetComponent <UITexture> ().alpha = 0.5f;
					vsReplayBtns [i].GetComponent <BoxCollider>().enabled = false;
				}
				else
				{
					vsReplayBtns [i].transform.localScale = Vector3.one;
					vsReplayBtns [i].GetComponent <UITexture> ().alpha = 1.0f;
					vsReplayBtns [i].GetComponent <BoxCollider>().enabled = true;
				}
			}
			break;
		case BUTTON_ROOT.INPUT:		// 棋譜入力中
			for (int i=0; i<vsInputBtns.Length; i++)
			{
				vsInputBtns [i].transform.localScale = Vector3.one * 0.95f;
				vsInputBtns [i].GetComponent <UITexture> ().alpha = 0.5f;
			}
			btn_Input.transform.Find ("BlockTouch").GetComponent <BoxCollider>().enabled = true;
			break;
		case BUTTON_ROOT.SELECT:	// 棋譜の選択中
			for (int i=0; i<vsSelectBtns.Length; i++)
			{
				vsSelectBtns [i].transform.localScale = Vector3.one * 0.95f;
				vsSelectBtns [i].GetComponent <UITexture> ().alpha = 0.5f;
			}
			btn_Select.transform.Find ("BlockTouch").GetComponent <BoxCollider>().enabled = true;
			break;
		case BUTTON_ROOT.SELECT_02:	// 棋譜の選択中（デフォルト）
			for (int i=0; i<vsSelect2Btns.Length; i++)
			{
				vsSelect2Btns [i].transform.localScale = Vector3.one * 0.95f;
				vsSelect2Btns [i].GetComponent <UITexture> ().alpha = 0.5f;
			}
			btn_Select_02.transform.Find ("BlockTouch").GetComponent <BoxCollider>().enabled = true;
			break;
		case BUTTON_ROOT.ROOM:	// 大部屋場所選択中
			for (int i=0; i<vsRoomBtns.Length; i++)
			{
				vsRoomBtns [i].transform.localScale = Vector3.one * 0.95f;
				vsRoomBtns [i].GetComponent <UITexture> ().alpha = 0.5f;
			}
			btn_Room.transform.Find ("BlockTouch").GetComponent <BoxCollider>().enabled = true;
			break;
		case BUTTON_ROOT.TUME:	// 詰将棋場所選択中
			for (int i=0; i<vsTumeBtns.Length; i++)
			{
				vsTumeBtns [i].transform.localScale = Vector3.one * 0.95f;
				vsTumeBtns [i].GetComponent <UITexture> ().alpha = 0.5f;
			}
			btn_Tume.transform.Find ("BlockTouch").GetComponent <BoxCollider>().enabled = true;
			break;
		case BUTTON_ROOT.DOJO:		// 道場対戦
			for (int i=0; i<vsDojoBtns.Length; i++)
			{
				vsDojoBtns [i].transform.localScale = Vector3.one * 0.95f;
				vsDojoBtns [i].GetComponent <UITexture> ().alpha = 0.5f;
			}
			btn_Dojo.transform.Find ("BlockTouch").GetComponent <BoxCollider>().enabled = true;
			break;
		default:
			break;
		}
	}

	// ボタンの拡大, 不透明度, 当たり判定の有効化
	public void ActivateButtons ()
	{
		// Keys come back only when no message is showing. Otherwise isEnableKey keeps its earlier
		// value.
		if (!MessageControl.ME.IsActivated ())
		{
			isEnableKey = true;
		}

		switch (selectedRoot)
		{
		case BUTTON_ROOT.VSCPU:		// コンピューター対戦
			for (int i=0; i<vsCpuBtns.Length; i++)
			{
				vsCpuBtns [i].transform.localScale = Vector3.one;
				vsCpuBtns [i].GetComponent <UITexture> ().alpha = 1.0f;
			}
			btn_VSCPU.transform.Find ("BlockTouch").GetComponent <BoxCollider>().enabled = false;
			break;
		case BUTTON_ROOT.VS2P:		// 2P対戦
			for (int i=0; i<vs2PBtns.Length; i++)
			{
				vs2PBtns [i].transform.localScale = Vector3.one;
				vs2PBtns [i].GetComponent <UITexture> ().alpha = 1.0f;
			}
			btn_VS2P.transform.Find ("BlockTouch").GetComponent <BoxCollider>().enabled = false;
			break;
		case BUTTON_ROOT.VSPAIR:	// ペア将棋
			// ペアリング有効かつ自分の手番のときのみ
			if (Global.IsPairMode () && Game.GameEngine.MM_GetPairTurn () == Game.GameEngine.MM_PAIR_TURN.ID_PAIR_TURN_HUMAN)
			{
				// If pair mode is off or it is not the human's turn, the pair group stays dimmed
				// and blocked.
				for (int i=0; i<vsPairBtns.Length; i++)
				{
					vsPairBtns [i].transform.localScale = Vector3.one;
					vsPairBtns [i].GetComponent <UITexture> ().alpha = 1.0f;
				}
				btn_VSPAIR.transform.Find ("BlockTouch").GetComponent <BoxCollider>().enabled = false;
			}
			break;
		case BUTTON_ROOT.REPLAY:	// リプレイ中
			// The mirror of the replay state in DeactivateButtons: every button becomes clickable
			// except index 2, which is dimmed because nothing is playing to stop.
			for (int i=0; i<vsReplayBtns.Length; i++)
			{
				vsReplayBtns [i].transform.localScale = Vector3.one;
				vsReplayBtns [i].GetComponent <UITexture> ().alpha = 1.0f;
				vsReplayBtns [i].GetComponent <BoxCollider>().enabled = true;
			}
			vsReplayBtns [2].transform.localScale = new Vector3 (0.95f, 0.95f, 0.95f);
			vsReplayBtns [2].GetComponent <BoxCollider>().enabled = false;
			vsReplayBtns [2].GetComponent <UITexture> ().alpha = 0.5f;
			
			// Clearing the flag here is what lets a pending StartReplay, still in its 0.3 s wait,
			// notice the stop and exit without starting.
			m_isReplaying = false;
			break;
		case BUTTON_ROOT.INPUT:		// 棋譜入力中
			for (int i=0; i<vsInputBtns.Length; i++)
			{
				vsInputBtns [i].transform.localScale = Vector3.one;
				vsInputBtns [i].GetComponent <UITexture> ().alpha = 1.0f;
			}
			btn_Input.transform.Find ("BlockTouch").GetComponent <BoxCollider>().enabled = false;
			break;
		case BUTTON_ROOT.SELECT:	// 棋譜の選択中
			for (int i=0; i<vsSelectBtns.Length; i++)
			{
				vsSelectBtns [i].transform.localScale = Vector3.one;
				// The first child of each select button is made fully transparent whenever the
				// group is restored.
				vsSelectBtns[i].transform.GetChild(0).gameObject.GetComponent<UITexture>().alpha = 0.0f;
				vsSelectBtns [i].GetComponent <UITexture> ().alpha = 1.0f;
			}
			btn_Select.transform.Find ("BlockTouch").GetComponent <BoxCollider>().enabled = false;
			break;
		case BUTTON_ROOT.SELECT_02:	// 棋譜の選択中（デフォルト）
			for (int i=0; i<vsSelect2Btns.Length; i++)
			{
				vsSelect2Btns [i].transform.localScale = Vector3.one;
				vsSelect2Btns [i].GetComponent <UITexture> ().alpha = 1.0f;
			}
			btn_Select_02.transform.Find ("BlockTouch").GetComponent <BoxCollider>().enabled = false;
			break;
		case BUTTON_ROOT.ROOM:	// 大部屋場所選択中
			for (int i=0; i<vsRoomBtns.Length; i++)
			{
				vsRoomBtns [i].transform.localScale = Vector3.one;
				vsRoomBtns [i].GetComponent <UITexture> ().alpha = 1.0f;
			}
			btn_Room.transform.Find ("BlockTouch").GetComponent <BoxCollider>().enabled = false;
			break;
		case BUTTON_ROOT.TUME:	// 詰将棋場所選択中
			for (int i=0; i<vsTumeBtns.Length; i++)
			{
				vsTumeBtns [i].transform.localScale = Vector3.one;
				vsTumeBtns [i].GetComponent <UITexture> ().alpha = 1.0f;
			}
			btn_Tume.transform.Find ("BlockTouch").GetComponent <BoxCollider>().enabled = false;
			break;
		case BUTTON_ROOT.DOJO:		// 道場対戦
			for (int i=0; i<vsDojoBtns.Length; i++)
			{
				vsDojoBtns [i].transform.localScale = Vector3.one;
				vsDojoBtns [i].GetComponent <UITexture> ().alpha = 1.0f;
			}
			btn_Dojo.transform.Find ("BlockTouch").GetComponent <BoxCollider>().enabled = false;
			break;
		default:
			break;
		}
	}

	// 各ボタン押下
	public void PressedButton (GameObject obj)
	{
		// 動作不可
		if (!isEnableKey)	return;
		// メッセージ表示中
		if (MessageControl.ME.IsActivated ())	return;
		// ローディング中
		if (GameRes.g_GameRes.loadingObj.activeSelf)	return ;

		// アニメーション
		PlayClickedAnim (obj);

		// Dispatch goes first by the parent group's object name, then by the clicked button's
		// name. Renaming either object in the scene silently stops the click from being handled.
		// The click animation has already played by this point.
		switch (obj.transform.parent.name)
		{
		case "btn_VSCPU":			// コンピューター対戦
			switch (obj.name)
			{
			// Same steps as the L key in Update: keys off, sound, reading aloud stopped, analysis
			// opened after a delay.
			case "btn_showAnalysis":	// 分析ボタン
				isEnableKey = false;
				Game.GameEngine.PlayEM (Game.GameEngine.WSD_SE_SYOGI_SET);

				// 棋譜読み上げ中止
				ShogiYomiage.Instance.YomiAgeSoundStop();
				StartCoroutine(ShowAnalysis());
				break;
			case "btn_menu":			// メニュー
				// Menu opens straight away here; isEnableKey is not changed on this path.
				GameRes.g_GameRes.menu_Root.SetActive(true);
				GameRes.g_GameRes.menu_Root.GetComponent<Menu_Root>().OnInitWindow ();
				break;
			case "btn_hint":			// 指す
				// 棋譜入力中かペアリング中は押下不可
				if (Global.IsKifuInput () || Global.IsPairMode ())	return ;

				// コマが未選択かつ移動演出が終了している
				if (Game.GameEngine.IsKomaPickked () == 0 && Game.GameEngine.MM_IsOtherMoving () == 0)
				{
					Game.GameEngine.OnHint();
				}
				break;
			case "btn_mata":			// 待った
				Game.GameEngine.onMataBtnClicked ();
				break;
			}
			break;
		case "btn_VS2P":			// 2P対戦
			switch (obj.name)
			{
			case "btn_menu":			// メニュー
				GameRes.g_GameRes.menu_Root.SetActive(true);
				GameRes.g_GameRes.menu_Root.GetComponent<Menu_Root>().OnInitWindow ();
				break;
			case "btn_hint":			// 指す
				// 棋譜入力中かペアリング中は押下不可
				if (Global.IsKifuInput () || Global.IsPairMode ())	return ;
				
				// コマが未選択かつ移動演出が終了している
				if (Game.GameEngine.IsKomaPickked () == 0 && Game.GameEngine.MM_IsOtherMoving () == 0)
				{
					Game.GameEngine.OnHint();
				}
				break;
			case "btn_mata":			// 待った
				Game.GameEngine.onMataBtnClicked ();
				break;
			}
			break;
		case "btn_VSPAIR":			// ペア将棋
			switch (obj.name)
			{
			case "btn_menu":			// メニュー
				GameRes.g_GameRes.menu_Root.SetActive(true);
				GameRes.g_GameRes.menu_Root.GetComponent<Menu_Root>().OnInitWindowForDojo ();
				break;
			case "btn_pass":			// パス
				// ペアリング中のみ
				if (!Global.IsPairMode ())	return ;

				// The sound plays once pair mode is confirmed, even if a piece is held or a move
				// animation is still running.
				Game.GameEngine.PlayEM (Game.GameEngine.WSD_SE_SYOGI_SET);
				// コマが未選択かつ移動演出が終了している
				if (Game.GameEngine.IsKomaPickked () == 0 && Game.GameEngine.MM_IsOtherMoving () == 0)
				{
					Game.GameEngine.OnPairFriendThink_InMyTurn ();
				}
				break;
			}
			break;
		case "btn_Replay":			// リプレイ中
			switch (obj.name)
			{
			case "btn_showAnalysis":	// 分析ボタン
				isEnableKey = false;
				Game.GameEngine.PlayEM (Game.GameEngine.WSD_SE_SYOGI_SET);
				StartCoroutine(ShowAnalysis ());
				break;
			case "btn_menu":			// メニュー
				GameRes.g_GameRes.menu_Root.SetActive(true);
				if (Global.g_userInfo.GetGameMode () == Global.GAME_MODE.MODE_KIFU_INPUT)
					GameRes.g_GameRes.menu_Root.GetComponent<Menu_Root>().OnInitWindowForKifuInput ();
				else
					GameRes.g_GameRes.menu_Root.GetComponent<Menu_Root>().OnInitWindow ();
				break;
			case "btn_pauseReplay":		// 自動再生停止
				Game.GameEngine.PlayEM (Game.GameEngine.WSD_SE_SYOGI_CANCEL);
				// Waits 0.3 s before stopping, then restores the buttons through ActivateButtons.
				StartCoroutine (StopReplay ());
				break;
			case "btn_startReplay":		// 自動再生
				Game.GameEngine.PlayEM (Game.GameEngine.WSD_SE_SYOGI_SET);
				// The pressed button is passed on so StartReplay can disable its collider after
				// the delay.
				StartCoroutine (StartReplay (obj));
				break;
			case "btn_moveNext":		// 次へ
				Game.GameEngine.OnController (6, true);
				break;
			case "btn_movePrev":		// 前へ
				Game.GameEngine.OnController (2, true);
				break;
			case "btn_moveLast":		// 最後へ
				Game.GameEngine.OnController (9, true);
				break;
			case "btn_moveFirst":		// 最初へ
				Game.GameEngine.OnController (1, true);
				break;
			}
			break;
		case "btn_Input":			// 棋譜入力中
			switch (obj.name)
			{
			case "btn_menu":			// メニュー
				GameRes.g_GameRes.menu_Root.SetActive(true);
				GameRes.g_GameRes.menu_Root.GetComponent<Menu_Root>().OnInitWindowForKifuInput ();
				break;
			// In kifu input, the button named btn_movePrev triggers mata.
			case "btn_movePrev":		// 待った
				Game.GameEngine.onMataBtnClicked ();
				break;
			}
			break;
		case "btn_Select":			// 棋譜の選択中
			switch (obj.name)
			{
			case "btn_back":			// 戻る
				Game.GameEngine.KillTimer (0);
				// Same back sequence as the B key in selection mode.
				StartCoroutine (HideAllButtons (0.2f));
				Game.GameEngine.ResetTimeCount ();
				StartCoroutine (HideGameBoard (0.5f));
				ShogiWndMgr.Instance.SwitchWindow(1, 3);
				break;
			case "btn_select":		// 決定
				// Delayed through a coroutine so the click animation can show before the state
				// changes.
				StartCoroutine (onSelectBtnClicked());
				break;
			}
			break;
		case "btn_Select_02":		// 棋譜の選択中（デフォルト）
			switch (obj.name)
			{
			case "btn_back":			// 戻る
				// Both cases here are empty, so clicks on this group only animate.
				break;
			case "btn_startGame":		// 開始
				break;
			}
			break;
		case "btn_Dojo":			// 道場対戦
			switch (obj.name)
			{
			case "btn_menu":			// メニュー
				GameRes.g_GameRes.menu_Root.SetActive(true);
				GameRes.g_GameRes.menu_Root.GetComponent<Menu_Root>().OnInitWindowForDojo ();
				break;
			case "btn_tip":				// 指す
				// 棋譜入力中かペアリング中は押下不可
				if (Global.IsKifuInput () || Global.IsPairMode ())	return ;
				
				// コマが未選択かつ移動演出が終了している
				if (Game.GameEngine.IsKomaPickked () == 0 && Game.GameEngine.MM_IsOtherMoving () == 0)
				{
					Game.GameEngine.OnHint();
				}
				break;
			case "btn_mata":			// 待った
				Game.GameEngine.onMataBtnClicked ();
				break;
			}
			break;
		case "btn_Tume":			// 詰将棋選択中
			// 詰将棋情報更新中は処理を通さない
			if (!TR_Root.Instance.isEnableKey)	return ;
			
			switch (obj.name)
			{
			case "btn_select":			// 選択
				TR_Root.Instance.OnCommand ("ID_BTN_TUME_SELECT");
				break;
			case "btn_next":			// 詰将棋
				TR_Root.Instance.OnCommand ("ID_BTN_TUME_NEXT");
				break;
			case "btn_mata":			// 戻る
				TR_Root.Instance.OnCommand ("ID_BTN_TUME_BACK");
				break;
			}
			break;
		case "btn_Room":			// 大部屋場所選択中
			switch (obj.name)
			{
			case "btn_exit":			// 戻る
				// Room clicks are passed to CR_Root as fixed command strings, with no further
				// checks here.
				CR_Root.Instance.OnCommand ("ID_BTN_ROOM_EXIT");
				break;
			case "btn_prev":			// 前へ
				CR_Root.Instance.OnCommand ("ID_BTN_ROOM_PREV");
				break;
			case "btn_next":			// 次へ
				CR_Root.Instance.OnCommand ("ID_BTN_ROOM_NEXT");
				break;
			}
			break;
		default:
			break;
		}
	}

	// リプレイボタン
	public IEnumerator StartReplay (GameObject obj)
	{
		// Raised before the wait so that, during the 0.3 s delay, the other replay keys in Update
		// are already locked out.
		m_isReplaying = true;
		yield return new WaitForSeconds (0.3f);

		// 待機中に停止された場合は開始しない
		if (!m_isReplaying)	yield break;

		// 指すスピードを決める
		float timeIntervalAutoPlay = 1.2f;	// 自動再生時のコマの移動時間

		// Maps the kifu speed option to seconds per move: 2 gives 2.0, 1 gives 1.2, 0 gives 0.7,
		// and any other value falls back to 1.2.
		int nPlaySpeed = Global.g_optionSetInfo.GetKifuSpeed ();
		switch (nPlaySpeed)
		{
		case 2:	// 遅;
			timeIntervalAutoPlay = 2.0f;
			break;
		case 1:	// 普通;
			timeIntervalAutoPlay = 1.2f;
			break;
		case 0:	// 早;
			timeIntervalAutoPlay = 0.7f;
			break;
		default:
			timeIntervalAutoPlay = 1.2f;
			break;
		}

		// Dims the replay group but keeps keys enabled, so B can still stop the playback.
		DeactivateButtons (true);
		obj.GetComponent <BoxCollider> ().enabled = false;
		// Stops any earlier playback first, so two replay coroutines never run at once. The handle
		// is stored so the B key and StopReplay can stop it.
		if (GameRes.g_GameRes.cReplay != null)
		{
			StopCoroutine (GameRes.g_GameRes.cReplay);
		}
		// ReplayKoma is started on this component, which is why StopCoroutine on this component
		// can stop it.
		GameRes.g_GameRes.cReplay = StartCoroutine (GameRes.g_GameRes.ReplayKoma (timeIntervalAutoPlay));
	}

	// リプレイボタン
	public IEnumerator StopReplay ()
	{
		yield return new WaitForSeconds (0.3f);
		if (GameRes.g_GameRes.cReplay != null)
		{
			StopCoroutine (GameRes.g_GameRes.cReplay);
		}
		GameRes.g_GameRes.cReplay = null;
		// Restores buttons and clears m_isReplaying after the coroutine is stopped.
		ActivateButtons ();
	}

	// ボタン有効化
	public void EnableButton (float delay, GameObject obj, bool bEnable)
	{
		// Full size, opaque and clickable when true; 95% size, half alpha and not clickable when
		// false. These are the same values DeactivateButtons and ActivateButtons use.
		if (bEnable)
		{
			obj.transform.localScale = Vector3.one;
			obj.GetComponent <UITexture> ().alpha = 1.0f;
			obj.GetComponent <BoxCollider>().enabled = true;
		}
		else
		{
			obj.transform.localScale = Vector3.one * 0.95f;
			obj.GetComponent <UITexture> ().alpha = 0.5f;
			obj.GetComponent <BoxCollider>().enabled = false;
		}
	}

	// 分析開始
	private IEnumerator ShowAnalysis ()
	{
		// The wait lets the click animation and sound play before the analysis panel covers the
		// board.
		yield return new WaitForSeconds (0.3f);

		// プレイモード（-1:リプレイ中 0:棋譜入力中 1:ゲーム中）;
		int nPlayMode = 0; int nStatus = GameExtern.ShogiDXLib.DoSS_GetStatus (ref nPlayMode);
		// The GameRes key handling is turned off and the analysis panel is activated. Update here
		// also returns early while that panel is active.
		GameRes.g_GameRes.EnableKey (false);
		GameRes.g_GameRes.analysis_Root.SetActive (true);
		AnalyticsButton.Instance.isEnableKey = true;
		AnalyticsButton.Instance.ShowButtonForPlaying ();

		// index表示を初期化する
		AnalysisGraph.Instance.DrawDotLine ();
		int nCurrentPos = GameExtern.ShogiDXLib.DoSS_GetCurrentPos (0);
		// Positions the visible window of the analysis graph. Below move 10 the window starts at
		// 0. From move 10 on, the window starts 8 before the current move; for example move 15
		// gives indexPos 7, so the current move sits 8 places into the window.
		if (nCurrentPos < 10)
		{
			AnalysisGraph.Instance.indexPos = 0;
		}
		else
		{
			AnalysisGraph.Instance.indexPos = nCurrentPos - 8;
		}
		GameRes.g_GameRes.UpdateAnalysisKifuInfo (AnalysisGraph.Instance.indexPos);

		AnalysisGraph.Instance.DrawSelectedVerticalLine (nCurrentPos);
		// The horizontal marker uses the current move's offset within the window: the move number
		// itself below 10, otherwise the fixed offset 8 that follows from indexPos = nCurrentPos -
		// 8.
		AnalysisGraph.Instance.DrawSelectedHorizontalLine (nCurrentPos < 10 ? nCurrentPos : 8);

		// Re-enables the keys that were turned off before the analysis started.
		isEnableKey = true;
	}

	// ボタンおした時のアニメーション再生
	public void PlayClickedAnim (GameObject obj)
	{
		// Adds the AnimationSolver on first use, so button objects don't need it set up in
		// advance.
		if (obj.GetComponent <AnimationSolver> () == null)		obj.AddComponent <AnimationSolver> ();
		obj.GetComponent <AnimationSolver> ().ClickCmdButton ();
	}

	// ゲームボード非表示
	public IEnumerator HideGameBoard (float sec)
	{
		yield return new WaitForSeconds (sec);
		// Delayed so the board hides after the buttons, which the back action hides at 0.2 s.
		Game.GameEngine.DeactiveGameBoard();
	}

	// 引数のオブジェクトを指定の時間後にタッチ処理無効化
	private IEnumerator DisableGameObject (float sec, GameObject obj)
	{
		yield return new WaitForSeconds (sec);
		// Only the collider is disabled; the scale and alpha of the object are left as they are.
		obj.GetComponent <BoxCollider> ().enabled = false;
	}

	public IEnumerator onSelectBtnClicked ()
	{
		// The 0.2 s wait lets the click animation play. The game state is checked after the wait,
		// so the check sees the state at that later moment.
		yield return new WaitForSeconds (0.2f);

		// ゲーム中でないと処理を通さない
		if (!Global.IsContinueGame ())	yield break;

		Game.GameEngine.PlayEM (Game.GameEngine.WSD_SE_SYOGI_SET);
		// Same branch as confirming by key in Update: restart if already in kifu replay mode,
		// otherwise stop the game and show the replay group.
		if (Game.GameEngine.m_bKifuReplayMode != 0)
		{
			Game.GameEngine.OnRestart ();
		}
		else
		{
			Game.GameEngine.SetGameState ();
			Game.GameEngine.OnGameStop (false, false);
			ShowSelctedButtonRoot (BUTTON_ROOT.REPLAY);
		}
	}

}
