/*
 * Runs the credits screen. Awake registers the static Instance, gives the panel and its parts an
 * AnimationSolver, then hides the object. ShogiWndMgr later clears old tweens with
 * DestroyBeforeAnimation and calls OnShowWindow, which presets each part's pose, plays the fade-in
 * and unlocks input 0.5 s later. Pressing B or clicking btnB plays the cancel sound, fades out,
 * hides the panel and asks ShogiWndMgr to return to the main menu. The isEnableKey flag gates each
 * input path.
 */
using UnityEngine;
using System.Collections;

public class CreditWnd : MonoBehaviour
{
    /// <summary>
    /// Input lock: false until 0.5 s into a show and cleared again when leaving, so B presses
    /// during the fade-out are ignored.
    /// </summary>
    private bool isEnableKey = false;
    public GameObject dispTitle;
    public GameObject btnB;
    public GameObject board;
    public GameObject fadeBlack;

    public static CreditWnd Instance = null;

    public CreditWnd()
    {
    }


    void Awake()
    {
        Instance = this;
        // Later GetComponent<AnimationSolver>() calls on these objects assume the component
        // exists, so one is added where missing.
        if (transform.GetComponent<AnimationSolver>() == null)
        {
            gameObject.AddComponent<AnimationSolver>();
        }
        if(dispTitle.GetComponent<AnimationSolver>() == null)
        {
            dispTitle.AddComponent<AnimationSolver>();
        }
        if(btnB.GetComponent<AnimationSolver>() == null)
        {
            btnB.AddComponent<AnimationSolver>();
        }
        if(board.GetComponent<AnimationSolver>() == null)
        {
            board.AddComponent<AnimationSolver>();
        }
        if (fadeBlack.GetComponent<AnimationSolver>() == null)
        {
            fadeBlack.AddComponent<AnimationSolver>();
        }
        
        // Alpha is set to 1 before deactivating, so the panel is visible when it is next
        // activated.
        gameObject.GetComponent<UIPanel>().alpha = 1;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Removes tween components left by the previous fade so the next FadeIn starts without them;
    /// the panel itself and fadeBlack are not touched.
    /// </summary>
    public void DestroyBeforeAnimation()
    {
        if (dispTitle.GetComponent<TweenPosition>() != null)
            Destroy(dispTitle.GetComponent<TweenPosition>());
        if (dispTitle.GetComponent<TweenAlpha>() != null)
            Destroy(dispTitle.GetComponent<TweenAlpha>());
        if (dispTitle.GetComponent<TweenScale>() != null)
            Destroy(dispTitle.GetComponent<TweenScale>());
        if (board.GetComponent<TweenPosition>() != null)
            Destroy(board.GetComponent<TweenPosition>());
        if (board.GetComponent<TweenAlpha>() != null)
            Destroy(board.GetComponent<TweenAlpha>());
        if (board.GetComponent<TweenScale>() != null)
            Destroy(board.GetComponent<TweenScale>());
        if (btnB.GetComponent<TweenPosition>() != null)
            Destroy(btnB.GetComponent<TweenPosition>());
        if (btnB.GetComponent<TweenAlpha>() != null)
            Destroy(btnB.GetComponent<TweenAlpha>());
        if (btnB.GetComponent<TweenScale>() != null)
            Destroy(btnB.GetComponent<TweenScale>());
    }

    public void OnInitWindow()
    {
        SoundManager.m_pYomiSound.PlayBGM(Game.GameEngine.WSD_BGM_SETTING);
        // Each call passes the same start and end position, so parts are placed without moving,
        // for example the title at x=100, where FadeInAnim starts it.
        dispTitle.GetComponent<AnimationSolver>().FadeIn(0f, 0f,
            new Vector3(100f, 0f, 0f), new Vector3(100f, 0f, 0f),
            0f, 0f);
        btnB.GetComponent<AnimationSolver>().FadeIn(0f, 0f,
            new Vector3(-700, -505f, 0f), new Vector3(-700f, -505f, 0f),
            0f, 0f, Vector3.one, Vector3.one);
        board.GetComponent<AnimationSolver>().FadeIn(0f, 0f,
            new Vector3(0, -33f, 0f), new Vector3(0, -33f, 0f), 0f, 0f, Vector3.zero, Vector3.zero);
    }

    public void OnShowWindow()
    {
        OnInitWindow();



        // Both coroutines start together: the fade-in begins at once and keys unlock at 0.5 s.
        StartCoroutine(FadeInAnim(0f));
        StartCoroutine(ChangeLockState());
    }

    IEnumerator ChangeLockState()
    {
        yield return new WaitForSeconds(0.5f);
        isEnableKey = true;
    }

    public void MyDestroy()
    {
        isEnableKey = false;
        FadeoutAnim();
    }

    IEnumerator FadeInAnim(float delay)
    {
        yield return new WaitForSeconds(delay);
        transform.GetComponent<UIPanel>().alpha = 1;
        // The title slides from x=100 to 0, btnB rises 20 units from y=-505 to -485, and the board
        // grows from 0.8375 to 0.9375 scale.
        dispTitle.GetComponent<AnimationSolver>().FadeIn(0.33f, 0.33f,
            new Vector3(100f, 0f, 0f), new Vector3(0f, 0f, 0f),
            0f, 1f);
        btnB.GetComponent<AnimationSolver>().FadeIn(0.33f, 0.33f,
            new Vector3(-700f, -505f, 0), new Vector3(-700f, -485f, 0),
            0f, 1f);
        board.GetComponent<AnimationSolver>().FadeIn(0.33f, 0.33f,
            new Vector3(0f, -33f, 0f), new Vector3(0f, -33f, 0f),
            0f, 1f, new Vector3(0.8375f, 0.8375f, 1f), new Vector3(0.9375f, 0.9375f, 1f));
    }

    void FadeoutAnim()
    {
        // Zero panel alpha also makes Update skip key reads until HidePanel restores it.
        transform.GetComponent<UIPanel>().alpha = 0;
        dispTitle.GetComponent<AnimationSolver>().FadeIn(0f, 0.3f,
            new Vector3(0f, 0f, 0f), new Vector3(0f, 20f, 0f),
            1f, 0f);
        btnB.GetComponent<AnimationSolver>().FadeIn(0f, 0.3f,
            1f, 0f);
        board.GetComponent<AnimationSolver>().FadeIn(0f, 0.3f,
            1f, 0f);
        // 0.33 s is just past the 0.3 argument of the fade-out calls; HidePanel then removes
        // tweens, restores alpha 1 and deactivates the object.
        StartCoroutine(HidePanel(0.33f));
    }

    IEnumerator HidePanel(float delay)
    {
        yield return new WaitForSeconds(delay);
        DestroyBeforeAnimation();
        transform.GetComponent<UIPanel>().alpha = 1;
        gameObject.SetActive(false);
    }

    public void OnCommand(string cmd)
    {
        if (!isEnableKey) return;
        switch (cmd)
        {
            case "btnB":
                SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_CANCEL);
                this.MyDestroy();
                ShogiWndMgr.Instance.SwitchWindow(1, (int)ShogiWndMgr.APP_WND_ID.APP_WND_MAINMENU);
                isEnableKey = false;
                break;
            default:
                break;
        }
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
        // Releasing B behaves like clicking btnB: the click animation plays and the same command
        // runs.
        if (gameObject.GetComponent<UIPanel>().alpha == 0) return;
        if (!isEnableKey) return;


        if (Input.GetKeyUp(KeyCode.B))
        {
            btnB.GetComponent<AnimationSolver>().ClickCmdButton();
            OnCommand("btnB");
        }
    }
}
