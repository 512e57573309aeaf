/*
 * Shows a message in a fading panel through the static OnShowWindow and hides it again with Close.
 * ME points to the most recently woken instance. hideRoutine lets a new message cancel a pending
 * hide, so the new text is not blanked by an earlier Close.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SceneMessage : MonoBehaviour
{
    public static SceneMessage ME;

    public GameObject msgBG;

    public GameObject msgText;

    private Coroutine hideRoutine;

    void Awake()
    {
        ME = this;

        // msgBG is looked up by child name, replacing any inspector value; msgText must be
        // assigned in the inspector.
        msgBG = transform.Find("msgWnd_BG").gameObject;
        InitAnimation();
    }

    // Use this for initialization
    void Start()
    {

    }

    void InitAnimation()
    {
        if (msgBG.GetComponent<AnimationSolver>() == null)
        {
            msgBG.AddComponent<AnimationSolver>();
        }

        if (msgText.GetComponent<AnimationSolver>() == null)
        {
            msgText.AddComponent<AnimationSolver>();
        }
    }

    void OnInitWindow(string str)
    {
        msgBG.GetComponent<AnimationSolver>().FadeIn(0f, 0f, 0f, 0f, Vector3.one * 0.9f, Vector3.one * 0.9f);

        msgText.GetComponent<UILabel>().text = str;
    }

    /// <summary>
    /// Static, so an instance's Awake must have run first; until then ME is null.
    /// </summary>
    public static void OnShowWindow(string msgText)
    {
        if (ME.hideRoutine != null)
        {
            ME.StopCoroutine(ME.hideRoutine);
            ME.hideRoutine = null;
        }
        ME.OnInitWindow(msgText);
        ME.StartCoroutine(ME.FadeIn(0f));
    }

    public void Close()
    {
        FadeOutAnim();
        if (hideRoutine != null)
        {
            StopCoroutine(hideRoutine);
        }
        // The panel's alpha drops to 0 after 1/6 s, matching the background's fade-out length.
        hideRoutine = StartCoroutine(HideAfterFade());
    }

    private IEnumerator HideAfterFade()
    {
        yield return new WaitForSeconds(0.16666667f);
        transform.GetComponent<UIPanel>().alpha = 0;
        hideRoutine = null;
    }

    IEnumerator FadeIn(float delay)
    {
        yield return new WaitForSeconds(delay);
        this.transform.GetComponent<UIPanel>().alpha = 1.0f;
        msgBG.GetComponent<AnimationSolver>().FadeIn(0f, 0.16666667f, 0f, 1f, Vector3.one * 0.9f, Vector3.one);

        msgText.GetComponent<AnimationSolver>().FadeIn(0f, 0.16666667f, 0f, 1f);

        yield return new WaitForSeconds(0.5f);
    }

    void FadeOutAnim()
    {
        msgBG.GetComponent<AnimationSolver>().FadeIn(0f, 0.16666667f, 1f, 0f, Vector3.one, Vector3.one * 0.9f);
        msgText.GetComponent<AnimationSolver>().FadeIn(0f, 0.1f, 1f, 0f);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
