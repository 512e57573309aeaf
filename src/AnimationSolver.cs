/*
 * Drives NGUI tween-based effects on the GameObject this component sits on: click squash,
 * slide-in, pulsing focus glow, disabled and enabled looks, and delayed fades of position, scale
 * and alpha. Every effect is built from DelayCall coroutines. Each one runs a start action at once
 * and an end action after a real-time wait, and each action resets a tween's progress before
 * calling Begin on TweenScale, TweenPosition or TweenAlpha. The entry points pass a dictionary
 * holding the target's Transform, its UITexture and, for button effects, the UITexture on its
 * first child, which serves as a glow overlay. All these coroutines run on this component, so
 * StopAllCoroutines in the focus and enable methods cancels every pending step, and isSelected
 * decides whether the focus pulses restart themselves.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AnimationSolver : MonoBehaviour {

	/// <summary>
	/// Signature of the start and end actions that DelayCall runs; both receive the same
	/// dictionary, so values the caller puts in are read back by key and cast.
	/// </summary>
	public delegate void DelayFunc(Dictionary<string, object> param);

	/// <summary>
	/// Local y that the slide-in in playAnimation2 starts from; x and z keep their current values.
	/// </summary>
	public float fromPos;
	/// <summary>
	/// Local y that the slide-in in playAnimation2 ends at.
	/// </summary>
	public float toPos;
	/// <summary>
	/// While true, playAnimation3 and playAnimation4 restart themselves every 1.5 seconds; SetFocus
	/// and SetFocus1 set it, LooseFocus and SetDisable clear it, and SetEnable leaves it unchanged.
	/// </summary>
	public bool isSelected = false;
    /// <summary>
    /// Which component kind PlayFadeInAnimation and PlayFadeOutAnimation stored under btn_image: 0
    /// for UITexture, 1 for UIWidget, 2 for UIPanel. It is written before the delay and read when
    /// the start action runs, so it holds one value for the whole component rather than one per
    /// fade.
    /// </summary>
    private int imageType;

    /// <summary>
    /// Runs start at once, waits delayTime seconds, then runs end. With isRealTime the clock is
    /// realtimeSinceStartup, which keeps running when timeScale is zero, so these effects still
    /// play while the game is paused. A delayTime of zero or less skips the wait, and then both
    /// actions run in the same frame, inside the StartCoroutine call.
    /// </summary>
    public IEnumerator DelayCall(float delayTime, bool isRealTime, Dictionary<string, object> param, DelayFunc start, DelayFunc end)
    {
        if (start != null)
        {
            start(param);
        }

        if (delayTime > 0f)
        {
            // The deadline is fixed once; for example, a call at time 10.00 with a delay of 0.16
            // ends at 10.16.
            float targetTime = delayTime + (isRealTime
                ? Time.realtimeSinceStartup
                : Time.time);
            while (true)
            {
                // The comparison is strict, so end runs at the first end of frame after the
                // deadline has passed, which can be up to one frame late.
                if (targetTime < (isRealTime
                    ? Time.realtimeSinceStartup
                    : Time.time))
                {
                    break;
                }

                yield return new WaitForEndOfFrame();
            }
        }

        if (end != null)
        {
            end(param);
        }
    }

    /// <summary>
    /// Click handler: blocks repeat clicks for 0.3 seconds, just under the roughly 0.32 seconds the
    /// press animation takes.
    /// </summary>
    public void On_Click()
    {
        DisableCollider(0.3f);
        StartCoroutine(playAnimation1(this.gameObject));
    }
    /// <summary>
    /// Turns off the BoxCollider so the button takes no input, and re-enables it after t seconds
    /// with Invoke; without a BoxCollider it does nothing. Invoke is not cancelled by
    /// StopAllCoroutines, so the collider comes back even if a focus call stops the animation.
    /// </summary>
    private void DisableCollider(float t)
    {
        if (this.transform.GetComponent<BoxCollider>() == null) return;

        this.transform.GetComponent<BoxCollider>().enabled = false;
        Invoke("EnableCollider", t);
    }
    /// <summary>
    /// Called only by name through Invoke, after DisableCollider has confirmed that a BoxCollider
    /// exists.
    /// </summary>
    private void EnableCollider()
    {
        this.transform.GetComponent<BoxCollider>().enabled = true;
    }
    /// <summary>
    /// Slides this object from fromPos to toPos in y while fading it in.
    /// </summary>
    public void ShowButton()
    {
        StartCoroutine(playAnimation2(this.gameObject));
    }
    /// <summary>
    /// Press feedback for a button made of a UITexture with a glow UITexture as its first child.
    /// Three chains run side by side on real time. Scale goes from 1 to 0.8 over 0.16 s, then from
    /// 0.8 to 1.2 over 0.16 s. Glow alpha goes from 0 to 0.4 over 0.16 s. Button alpha is set to 1,
    /// then fades to 0 starting at 0.16 s. At about 0.32 s a nested step snaps alpha back to 1,
    /// scale to 1 and glow to 0.
    /// </summary>
    public IEnumerator playAnimation1(GameObject target)
    {
        Dictionary<string, object> param = new Dictionary<string, object>();
        param.Add("btn_image", target.GetComponent<UITexture>());
        param.Add("btn_trans", target.transform);
        param.Add("cbtn_image", target.transform.GetChild(0).GetComponent<UITexture>());
        // Each step writes the start value itself and sets tweenFactor to 0 before Begin, so a
        // tween left half-done by an earlier click starts again from the value just set rather
        // than from where it stopped.
        StartCoroutine(DelayCall(0.16f, true, param, (Param) => {
            ((Transform)Param["btn_trans"]).localScale = Vector3.one;
            if(((Transform)Param["btn_trans"]).gameObject.GetComponent<TweenScale>() != null)
            {
                ((Transform)Param["btn_trans"]).gameObject.GetComponent<TweenScale>().tweenFactor = 0;
            }
            TweenScale.Begin(((Transform)Param["btn_trans"]).gameObject, 0.16f, Vector3.one * 0.8f);
        }, (Param) => {
            if (((Transform)Param["btn_trans"]).gameObject.GetComponent<TweenScale>() != null)
            {
                ((Transform)Param["btn_trans"]).gameObject.GetComponent<TweenScale>().tweenFactor = 0;
            }
            ((Transform)Param["btn_trans"]).localScale = Vector3.one * 0.8f;
            TweenScale.Begin(((Transform)Param["btn_trans"]).gameObject, 0.16f, Vector3.one * 1.2f);
        }));
        // Glow chain; its end action only sets the glow back to 0 and starts no further tween.
        StartCoroutine(DelayCall(0.16f, true, param, (Param) => {
            ((UITexture)param["cbtn_image"]).alpha = 0;
            if (((UITexture)Param["cbtn_image"]).gameObject.GetComponent<TweenScale>() != null)
            {
                ((UITexture)Param["cbtn_image"]).gameObject.GetComponent<TweenScale>().tweenFactor = 0;
            }
            TweenAlpha.Begin(((UITexture)param["cbtn_image"]).gameObject, 0.16f, 0.4f);
        }, (Param) => {
            ((UITexture)param["cbtn_image"]).alpha = 0;
            if (((UITexture)Param["cbtn_image"]).gameObject.GetComponent<TweenScale>() != null)
            {
                ((UITexture)Param["cbtn_image"]).gameObject.GetComponent<TweenScale>().tweenFactor = 0;
            }
        }));
        StartCoroutine(DelayCall(0.16f, true, param, (Param) => {
            ((UITexture)Param["btn_image"]).alpha = 1;
        }, (Param) => {
            if (((UITexture)Param["btn_image"]).gameObject.GetComponent<TweenScale>() != null)
            {
                ((UITexture)Param["btn_image"]).gameObject.GetComponent<TweenScale>().tweenFactor = 0;
            }
            TweenAlpha.Begin(((UITexture)Param["btn_image"]).gameObject, 0.16f, 0);
            // This second wait is started from the first end action, so its end runs about 0.32 s
            // after the click; the empty start action exists only because DelayCall takes both.
            StartCoroutine(DelayCall(0.16f, true, param, (Param1) => {
            }, (Param1) => {
                if (((UITexture)Param["btn_image"]).gameObject.GetComponent<TweenAlpha>() != null)
                {
                    ((UITexture)Param["btn_image"]).gameObject.GetComponent<TweenAlpha>().tweenFactor = 0;
                }
                if (((Transform)Param["btn_trans"]).gameObject.GetComponent<TweenScale>() != null)
                {
                    ((Transform)Param["btn_trans"]).gameObject.GetComponent<TweenScale>().tweenFactor = 0;
                }
                if (((UITexture)Param["cbtn_image"]).gameObject.GetComponent<TweenAlpha>() != null)
                {
                    ((UITexture)Param["cbtn_image"]).gameObject.GetComponent<TweenAlpha>().tweenFactor = 0;
                }
                // Duration 0 makes these Begin calls land on their targets at once, leaving the
                // button at full alpha, scale 1 and no glow.
                TweenAlpha.Begin(((UITexture)Param["btn_image"]).gameObject, 0, 1);
                TweenScale.Begin(((Transform)Param["btn_trans"]).gameObject, 0, Vector3.one * 1f);
                TweenAlpha.Begin(((UITexture)param["cbtn_image"]).gameObject, 0, 0);
            }));
        }));
        // The work runs in the coroutines started above; this only ends the wrapper coroutine.
        yield return null;
    }

    /// <summary>
    /// Slide-in: over 0.16 s the object moves from (x, fromPos, z) to (x, toPos, z) while its
    /// UITexture fades from 0 to 1. The end action is empty, so nothing happens when the wait is
    /// over.
    /// </summary>
    public IEnumerator playAnimation2(GameObject target)
    {
        Dictionary<string, object> param = new Dictionary<string, object>();
        param.Add("btn_image", target.GetComponent<UITexture>());
        param.Add("btn_trans", target.transform);
        StartCoroutine(DelayCall(0.16f, true, param, (Param) => {
            ((Transform)Param["btn_trans"]).localPosition = new Vector3(((Transform)Param["btn_trans"]).localPosition.x, fromPos, ((Transform)Param["btn_trans"]).localPosition.z);
            if(((Transform)Param["btn_trans"]).gameObject.GetComponent<TweenPosition>() != null)
            {
                ((Transform)Param["btn_trans"]).gameObject.GetComponent<TweenPosition>().tweenFactor = 0;
            }
            // The target position is read after y was set to fromPos, but only its x and z are
            // used, and the line above left those unchanged.
            TweenPosition.Begin(((Transform)Param["btn_trans"]).gameObject, 0.16f, new Vector3(((Transform)Param["btn_trans"]).localPosition.x, toPos, ((Transform)Param["btn_trans"]).localPosition.z));
            ((UITexture)param["btn_image"]).alpha = 0;
            if (((UITexture)Param["btn_image"]).gameObject.GetComponent<TweenAlpha>() != null)
            {
                ((UITexture)Param["btn_image"]).gameObject.GetComponent<TweenAlpha>().tweenFactor = 0;
            }
            TweenAlpha.Begin(((UITexture)param["btn_image"]).gameObject, 0.16f, 1);
        }, (Param) => {
        }));


        yield return null;

    }
    /// <summary>
    /// Focus pulse with glow; one cycle takes 1.5 s on real time. From 0 to 0.5 s, scale goes from
    /// 1 to 1.05 and glow from 0 to 0.4. From 0.5 to 1.0 s both hold, because those tweens begin
    /// and end on the same values. From 1.0 to 1.5 s, scale returns to 1 and glow to 0.
    /// </summary>
    public IEnumerator playAnimation3(GameObject target)
    {
        Dictionary<string, object> param = new Dictionary<string, object>();
        param.Add("btn_image", target.GetComponent<UITexture>());
        param.Add("btn_trans", target.transform);
        param.Add("cbtn_image", target.transform.GetChild(0).GetComponent<UITexture>());
        StartCoroutine(DelayCall(0.5f, true, param, (Param) => {
            ((Transform)Param["btn_trans"]).localScale = Vector3.one;
            if (((Transform)Param["btn_trans"]).gameObject.GetComponent<TweenScale>() != null)
            {
                ((Transform)Param["btn_trans"]).gameObject.GetComponent<TweenScale>().tweenFactor = 0;
            }
            TweenScale.Begin(((Transform)Param["btn_trans"]).gameObject, 0.5f, Vector3.one * 1.05f);
            ((UITexture)param["cbtn_image"]).alpha = 0;
            if (((UITexture)Param["cbtn_image"]).gameObject.GetComponent<TweenAlpha>() != null)
            {
                ((UITexture)Param["cbtn_image"]).gameObject.GetComponent<TweenAlpha>().tweenFactor = 0;
            }
            TweenAlpha.Begin(((UITexture)param["cbtn_image"]).gameObject, 0.5f, 0.4f);
        }, (Param) => {
            ((Transform)Param["btn_trans"]).localScale = Vector3.one * 1.05f;
            if (((Transform)Param["btn_trans"]).gameObject.GetComponent<TweenScale>() != null)
            {
                ((Transform)Param["btn_trans"]).gameObject.GetComponent<TweenScale>().tweenFactor = 0;
            }
            TweenScale.Begin(((Transform)Param["btn_trans"]).gameObject, 0.5f, Vector3.one * 1.05f);
            ((UITexture)param["cbtn_image"]).alpha = 0.4f;
            if (((UITexture)Param["cbtn_image"]).gameObject.GetComponent<TweenAlpha>() != null)
            {
                ((UITexture)Param["cbtn_image"]).gameObject.GetComponent<TweenAlpha>().tweenFactor = 0;
            }
            TweenAlpha.Begin(((UITexture)param["cbtn_image"]).gameObject, 0.5f, 0.4f);
            // The hold and fall steps are chained inside the first end action, so their timing
            // follows from it rather than from separate fixed delays.
            StartCoroutine(DelayCall(0.5f, true, param, (Param1) => {
            }, (Param1) => {
                ((Transform)Param1["btn_trans"]).localScale = Vector3.one * 1.05f;
                if (((Transform)Param["btn_trans"]).gameObject.GetComponent<TweenScale>() != null)
                {
                    ((Transform)Param["btn_trans"]).gameObject.GetComponent<TweenScale>().tweenFactor = 0;
                }
                TweenScale.Begin(((Transform)Param1["btn_trans"]).gameObject, 0.5f, Vector3.one * 1f);
                ((UITexture)Param1["cbtn_image"]).alpha = 0.4f;
                if (((UITexture)Param["cbtn_image"]).gameObject.GetComponent<TweenAlpha>() != null)
                {
                    ((UITexture)Param["cbtn_image"]).gameObject.GetComponent<TweenAlpha>().tweenFactor = 0;
                }
                TweenAlpha.Begin(((UITexture)Param1["cbtn_image"]).gameObject, 0.5f, 0);
            }));
        }));
        // A restart is scheduled only while selected, and the check is repeated after 1.5 s, so a
        // LooseFocus or SetDisable during the cycle ends the loop; their StopAllCoroutines also
        // drops this pending restart.
        if (isSelected)
        {
            StartCoroutine(DelayCall(1.5f, true, param, (Param) => {
            }, (Param) => {
                // Starts a new cycle on the same object, repeating until isSelected turns false.
                if (isSelected) { StartCoroutine(playAnimation3(((Transform)Param["btn_trans"]).gameObject)); }
            }));
        }
        yield return null;
    }

    /// <summary>
    /// Same 1.5 s scale pulse as playAnimation3 (1 to 1.05, hold, back to 1) but with no glow, so
    /// it needs no first child.
    /// </summary>
    public IEnumerator playAnimation4(GameObject target)
    {
        Dictionary<string, object> param = new Dictionary<string, object>();
        param.Add("btn_image", target.GetComponent<UITexture>());
        param.Add("btn_trans", target.transform);
        StartCoroutine(DelayCall(0.5f, true, param, (Param) => {
            ((Transform)Param["btn_trans"]).localScale = Vector3.one;
            if (((Transform)Param["btn_trans"]).gameObject.GetComponent<TweenScale>() != null)
            {
                ((Transform)Param["btn_trans"]).gameObject.GetComponent<TweenScale>().tweenFactor = 0;
            }
            TweenScale.Begin(((Transform)Param["btn_trans"]).gameObject, 0.5f, Vector3.one * 1.05f);
        }, (Param) => {
            ((Transform)Param["btn_trans"]).localScale = Vector3.one * 1.05f;
            if (((Transform)Param["btn_trans"]).gameObject.GetComponent<TweenScale>() != null)
            {
                ((Transform)Param["btn_trans"]).gameObject.GetComponent<TweenScale>().tweenFactor = 0;
            }
            TweenScale.Begin(((Transform)Param["btn_trans"]).gameObject, 0.5f, Vector3.one * 1.05f);
            StartCoroutine(DelayCall(0.5f, true, param, (Param1) => {
            }, (Param1) => {
                ((Transform)Param1["btn_trans"]).localScale = Vector3.one * 1.05f;
                if (((Transform)Param["btn_trans"]).gameObject.GetComponent<TweenScale>() != null)
                {
                    ((Transform)Param["btn_trans"]).gameObject.GetComponent<TweenScale>().tweenFactor = 0;
                }
                TweenScale.Begin(((Transform)Param1["btn_trans"]).gameObject, 0.5f, Vector3.one * 1f);
            }));
        }));
        // Same self-restart rule as in playAnimation3.
        if (isSelected)
        {
            StartCoroutine(DelayCall(1.5f, true, param, (Param) => {
            }, (Param) => {
                if (isSelected) { StartCoroutine(playAnimation4(((Transform)Param["btn_trans"]).gameObject)); }
            }));
        }
        yield return null;
    }

    /// <summary>
    /// Places this object at once, with no tween. Alpha goes to the first of UITexture, UIWidget,
    /// UIPanel or UILabel found, and is left alone if none is present.
    /// </summary>
    public void SetInit(Vector3 startPos, float startAlpha, Vector3 startScale)
    {
        this.transform.localPosition = startPos;
        this.transform.localScale = startScale;
        if (this.transform.GetComponent<UITexture>() != null)
        {
            this.transform.GetComponent<UITexture>().alpha = startAlpha;
        }
        else if(this.transform.GetComponent<UIWidget>() != null)
        {
            this.transform.GetComponent<UIWidget>().alpha = startAlpha;
        }
        else if (this.transform.GetComponent<UIPanel>() != null)
        {
            this.transform.GetComponent<UIPanel>().alpha = startAlpha;
        }
        else if (this.transform.GetComponent<UILabel>() != null)
        {
            this.transform.GetComponent<UILabel>().alpha = startAlpha;
        }
    }
    /// <summary>
    /// Overload that moves and fades but keeps scale at 1.
    /// </summary>
    public void FadeIn(float delay, float duration, Vector3 startPos, Vector3 targetPos, float startAlpha, float targetAlpha)
    {
        FadeIn(delay, duration, startPos, targetPos, startAlpha, targetAlpha, Vector3.one, Vector3.one);
    }
    /// <summary>
    /// Overload that fades and scales in place; the position is read now, when FadeIn is called,
    /// not when the delay ends.
    /// </summary>
    public void FadeIn(float delay, float duration, float startAlpha, float targetAlpha, Vector3 startScale, Vector3 targetScale)
    {
        FadeIn(delay, duration, this.gameObject.transform.localPosition,
            this.gameObject.transform.localPosition, startAlpha, targetAlpha, startScale, targetScale);
    }
    /// <summary>
    /// Overload that only fades, with scale set to 1 and the current position kept.
    /// </summary>
    public void FadeIn(float delay, float duration, float startAlpha, float targetAlpha)
    {
        FadeIn(delay, duration, this.gameObject.transform.localPosition
            , this.gameObject.transform.localPosition, startAlpha, targetAlpha, Vector3.one, Vector3.one);
    }
    /// <summary>
    /// Full form that every other FadeIn overload calls; it returns at once, and the animation runs
    /// as a coroutine on this component.
    /// </summary>
    public void FadeIn(float delay, float duration, Vector3 startPos, Vector3 targetPos, float startAlpha, float targetAlpha, Vector3 startScale, Vector3 targetScale)
    {
        StartCoroutine(PlayFadeInAnimation(this.gameObject, delay, duration, startPos, targetPos, startAlpha, targetAlpha, startScale, targetScale));
    }
	/// <summary>
	/// Waits delay seconds of scaled game time, then tweens position, scale and alpha from the
	/// given start values to the targets over durationTime. The delay uses WaitForSeconds, which
	/// stops while timeScale is zero, whereas DelayCall afterwards uses real time. All three tweens
	/// start in DelayCall's start action and the end action is empty, so DelayCall here only starts
	/// them and then waits out the duration.
	/// </summary>
	private IEnumerator PlayFadeInAnimation(GameObject target, float delay, float durationTime, 
		Vector3 startPos, Vector3 targetPos, float startAlpha, float targetAlpha, Vector3 startScale, Vector3 targetScale)
	{
        Dictionary<string, object> param = new Dictionary<string, object>();

        // Order matters: the first matching component is taken, so an object with a UITexture is
        // faded through it rather than through a UIWidget or UIPanel.
        if(target.GetComponent<UITexture>() != null)
        {
            param.Add("btn_image", target.GetComponent<UITexture>());
            imageType = 0;
        }
        else if(target.GetComponent<UIWidget>() != null)
        {
            param.Add("btn_image", target.GetComponent<UIWidget>());
            imageType = 1;
        }
        else if (target.GetComponent<UIPanel>() != null)
        {
            param.Add("btn_image", target.GetComponent<UIPanel>());
            imageType = 2;
        }
        // This key is read by both the position and the scale steps below.
        param.Add("btn_trans", target.transform);

        yield return new WaitForSeconds(delay);
        // Example: with delay 0.2 and duration 0.3, the tweens start 0.2 s of game time after the
        // call and end about 0.3 s later.
        StartCoroutine(DelayCall(durationTime, true, param, (Param) =>
        {
            ((Transform)Param["btn_trans"]).localPosition = startPos;
            if (((Transform)Param["btn_trans"]).gameObject.GetComponent<TweenPosition>() != null)
            {
                ((Transform)Param["btn_trans"]).gameObject.GetComponent<TweenPosition>().tweenFactor = 0;
            }
            TweenPosition.Begin(((Transform)Param["btn_trans"]).gameObject, durationTime, targetPos);
            ((Transform)Param["btn_trans"]).localScale = startScale;
            if (((Transform)Param["btn_trans"]).gameObject.GetComponent<TweenScale>() != null)
            {
                ((Transform)Param["btn_trans"]).gameObject.GetComponent<TweenScale>().tweenFactor = 0;
            }
            TweenScale.Begin(((Transform)Param["btn_trans"]).gameObject, durationTime, targetScale);
            // Branches on imageType so that btn_image is cast back to the type it was stored as.
            if(imageType == 0)
            {
                ((UITexture)param["btn_image"]).alpha = startAlpha;
                if (((UITexture)Param["btn_image"]).gameObject.GetComponent<TweenAlpha>() != null)
                {
                    ((UITexture)Param["btn_image"]).gameObject.GetComponent<TweenAlpha>().tweenFactor = 0;
                }
                TweenAlpha.Begin(((UITexture)param["btn_image"]).gameObject, durationTime, targetAlpha);
            }
            else if(imageType == 1)
            {
                ((UIWidget)param["btn_image"]).alpha = startAlpha;
                if (((UIWidget)Param["btn_image"]).gameObject.GetComponent<TweenAlpha>() != null)
                {
                    ((UIWidget)Param["btn_image"]).gameObject.GetComponent<TweenAlpha>().tweenFactor = 0;
                }
                TweenAlpha.Begin(((UIWidget)param["btn_image"]).gameObject, durationTime, targetAlpha);
            }
            else if(imageType == 2)
            {
                ((UIPanel)param["btn_image"]).alpha = startAlpha;
                if (((UIPanel)Param["btn_image"]).gameObject.GetComponent<TweenAlpha>() != null)
                {
                    ((UIPanel)Param["btn_image"]).gameObject.GetComponent<TweenAlpha>().tweenFactor = 0;
                }
                TweenAlpha.Begin(((UIPanel)param["btn_image"]).gameObject, durationTime, targetAlpha);
            }
        }, (Param) =>
        {
        }));


        yield return null;

    }
    /// <summary>
    /// The FadeOut overloads mirror FadeIn and set the same defaults.
    /// </summary>
    public void FadeOut(float delay, float duration, Vector3 startPos, Vector3 targetPos, float startAlpha, float targetAlpha)
    {
        FadeOut(delay, duration, startPos, targetPos, startAlpha, targetAlpha, Vector3.one, Vector3.one);
    }
    public void FadeOut(float delay, float duration, float startAlpha, float targetAlpha, Vector3 startScale, Vector3 targetScale)
    {
        FadeOut(delay, duration, this.gameObject.transform.localPosition,
            this.gameObject.transform.localPosition, startAlpha, targetAlpha, startScale, targetScale);
    }
    public void FadeOut(float delay, float duration, float startAlpha, float targetAlpha)
    {
        FadeOut(delay, duration, this.gameObject.transform.localPosition
            , this.gameObject.transform.localPosition, startAlpha, targetAlpha, Vector3.one, Vector3.one);
    }
    public void FadeOut(float delay, float duration, Vector3 startPos, Vector3 targetPos, float startAlpha, float targetAlpha, Vector3 startScale, Vector3 targetScale)
    {
        StartCoroutine(PlayFadeOutAnimation(this.gameObject, delay, duration, startPos, targetPos, startAlpha, targetAlpha, startScale, targetScale));
    }
    /// <summary>
    /// Same steps as PlayFadeInAnimation; whether the object fades in or out depends only on the
    /// start and target alpha passed in, for example 1 and 0.
    /// </summary>
    private IEnumerator PlayFadeOutAnimation(GameObject target, float delay, float durationTime,
        Vector3 startPos, Vector3 targetPos, float startAlpha, float targetAlpha, Vector3 startScale, Vector3 targetScale)
    {
        Dictionary<string, object> param = new Dictionary<string, object>();
        if (target.GetComponent<UITexture>() != null)
        {
            param.Add("btn_image", target.GetComponent<UITexture>());
            imageType = 0;
        }
        else if (target.GetComponent<UIWidget>() != null)
        {
            param.Add("btn_image", target.GetComponent<UIWidget>());
            imageType = 1;
        }
        else if (target.GetComponent<UIPanel>() != null)
        {
            param.Add("btn_image", target.GetComponent<UIPanel>());
            imageType = 2;
        }
        param.Add("btn_trans", target.transform);

        yield return new WaitForSeconds(delay);
        StartCoroutine(DelayCall(durationTime, true, param, (Param) =>
        {
            ((Transform)Param["btn_trans"]).localPosition = startPos;
            if (((Transform)Param["btn_trans"]).gameObject.GetComponent<TweenPosition>() != null)
            {
                ((Transform)Param["btn_trans"]).gameObject.GetComponent<TweenPosition>().tweenFactor = 0;
            }
            TweenPosition.Begin(((Transform)Param["btn_trans"]).gameObject, durationTime, targetPos);
            ((Transform)Param["btn_trans"]).localScale = startScale;
            if (((Transform)Param["btn_trans"]).gameObject.GetComponent<TweenScale>() != null)
            {
                ((Transform)Param["btn_trans"]).gameObject.GetComponent<TweenScale>().tweenFactor = 0;
            }
            TweenScale.Begin(((Transform)Param["btn_trans"]).gameObject, durationTime, targetScale);
            if (imageType == 0)
            {
                ((UITexture)param["btn_image"]).alpha = startAlpha;
                if (((UITexture)Param["btn_image"]).gameObject.GetComponent<TweenAlpha>() != null)
                {
                    ((UITexture)Param["btn_image"]).gameObject.GetComponent<TweenAlpha>().tweenFactor = 0;
                }
                TweenAlpha.Begin(((UITexture)param["btn_image"]).gameObject, durationTime, targetAlpha);
            }
            else if (imageType == 1)
            {
                ((UIWidget)param["btn_image"]).alpha = startAlpha;
                if (((UIWidget)Param["btn_image"]).gameObject.GetComponent<TweenAlpha>() != null)
                {
                    ((UIWidget)Param["btn_image"]).gameObject.GetComponent<TweenAlpha>().tweenFactor = 0;
                }
                TweenAlpha.Begin(((UIWidget)param["btn_image"]).gameObject, durationTime, targetAlpha);
            }
            else if (imageType == 2)
            {
                ((UIPanel)param["btn_image"]).alpha = startAlpha;
                if (((UIPanel)Param["btn_image"]).gameObject.GetComponent<TweenAlpha>() != null)
                {
                    ((UIPanel)Param["btn_image"]).gameObject.GetComponent<TweenAlpha>().tweenFactor = 0;
                }
                TweenAlpha.Begin(((UIPanel)param["btn_image"]).gameObject, durationTime, targetAlpha);
            }
        }, (Param) =>
        {
        }));


        yield return null;

    }
	/// <summary>
	/// Starts the glowing focus pulse. StopAllCoroutines first cancels any press, fade or earlier
	/// pulse steps on this component, so two pulse loops never run at once.
	/// </summary>
	public void SetFocus()
	{
        isSelected = true;
        StopAllCoroutines();
        StartCoroutine (playAnimation3(this.gameObject));
        

	}

	/// <summary>
	/// Ends focus: clears isSelected, cancels pending steps, and over 0.1 s fades the glow child
	/// out and scales the object back to 1. It needs a first child, since the glow is taken from
	/// it.
	/// </summary>
	public void LooseFocus()
	{
        isSelected = false;
        StopAllCoroutines();
        TweenAlpha.Begin(this.transform.GetChild(0).gameObject, 0.1f, 0f);
        TweenScale.Begin(this.transform.gameObject, 0.1f, Vector3.one);
    }
    /// <summary>
    /// Focus without glow, using playAnimation4, with the same cancel-then-start order as SetFocus.
    /// </summary>
    public void SetFocus1()
    {
        isSelected = true;
        StopAllCoroutines();
        StartCoroutine(playAnimation4(this.gameObject));


    }

    /// <summary>
    /// Hides the glow child and sets scale back to 1 without a tween.
    /// </summary>
    private void SetInitBtn()
	{
        this.transform.GetChild (0).GetComponent<UITexture> ().alpha = 0;
        this.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// Halts the scale and alpha tweens on this object and the alpha tween on the glow child;
    /// the next Begin call enables them again.
    /// </summary>
    private void StopTweens()
    {
        TweenScale ts = this.GetComponent<TweenScale>();
        if (ts != null) ts.enabled = false;
        TweenAlpha ta = this.GetComponent<TweenAlpha>();
        if (ta != null) ta.enabled = false;
        TweenAlpha ga = this.transform.GetChild(0).GetComponent<TweenAlpha>();
        if (ga != null) ga.enabled = false;
    }

    /// <summary>
    /// Disabled look, applied at once: scale 0.95, button alpha 0.5 and no glow. Clearing
    /// isSelected and stopping coroutines keeps a running pulse from overwriting these values.
    /// </summary>
    public void SetDisable() {
        isSelected = false;
        StopAllCoroutines();
        StopTweens();
        this.gameObject.transform.localScale  = Vector3.one * 0.95f;
        this.gameObject.GetComponent<UITexture> ().alpha = 0.5f;

        this.gameObject.transform.GetChild (0).GetComponent<UITexture> ().alpha = 0;
    }

    /// <summary>
    /// Enabled look, applied at once: scale 1, full alpha and no glow. isSelected keeps its value,
    /// but with the coroutines stopped no pulse restarts until a focus method is called again.
    /// </summary>
    public void SetEnable() {
        StopAllCoroutines();
        StopTweens();
        this.gameObject.transform.localScale  = Vector3.one;
        this.gameObject.GetComponent<UITexture> ().alpha = 1.0f;
        this.gameObject.transform.GetChild (0).GetComponent<UITexture> ().alpha = 0;
    }

    /// <summary>
    /// Press feedback for command buttons: locks input for 0.3 s, tints the glow child with red 1,
    /// green 1, blue 0.5 at alpha 0, then plays playCmdBtnAni.
    /// </summary>
    public void ClickCmdButton() {
        if (this.transform.GetComponent<BoxCollider>() != null)
        {
            this.transform.GetComponent<BoxCollider>().enabled = false;
            DisableCollider(0.3f);
        }

        // Setting a color with alpha 0 also clears the glow before the flash below raises its
        // alpha.
        this.transform.GetChild (0).GetComponent<UITexture> ().color = new Color (1, 1, 0.5f, 0);

        StartCoroutine (playCmdBtnAni (this.gameObject));
    }
    /// <summary>
    /// Two chains run on real time. Scale goes from 1 to 0.9 over 0.1 s, then back to 1 over 0.1 s.
    /// Glow alpha goes from 0 to 0.7 over 0.02 s, then down to 0 over 0.16 s. The whole press lasts
    /// about 0.2 s, inside the 0.3 s input lock.
    /// </summary>
    public IEnumerator playCmdBtnAni(GameObject target){
        Dictionary<string, object> param = new Dictionary<string, object>();
        param.Add("btn_image", target.GetComponent<UITexture>());
        param.Add("btn_trans", target.transform);
        param.Add("cbtn_image", target.transform.GetChild(0).GetComponent<UITexture>());
        StartCoroutine(DelayCall(0.1f, true, param, (Param) => {
            ((Transform)Param["btn_trans"]).localScale = Vector3.one;
            if (((Transform)Param["btn_trans"]).gameObject.GetComponent<TweenScale>() != null)
            {
                ((Transform)Param["btn_trans"]).gameObject.GetComponent<TweenScale>().tweenFactor = 0;
            }
            TweenScale.Begin(((Transform)Param["btn_trans"]).gameObject, 0.1f, Vector3.one * 0.9f);
        }, (Param) => {
            ((Transform)Param["btn_trans"]).localScale = Vector3.one * 0.9f;
            if (((Transform)Param["btn_trans"]).gameObject.GetComponent<TweenScale>() != null)
            {
                ((Transform)Param["btn_trans"]).gameObject.GetComponent<TweenScale>().tweenFactor = 0;
            }
            TweenScale.Begin(((Transform)Param["btn_trans"]).gameObject, 0.1f, Vector3.one * 1f);
        }));
        StartCoroutine(DelayCall(0.02f, true, param, (Param) => {
            ((UITexture)param["cbtn_image"]).alpha = 0;
            if (((UITexture)Param["cbtn_image"]).gameObject.GetComponent<TweenAlpha>() != null)
            {
                ((UITexture)Param["cbtn_image"]).gameObject.GetComponent<TweenAlpha>().tweenFactor = 0;
            }
            // The 0.02 s rise, little more than one frame at 60 frames per second, makes the flash
            // appear almost at once.
            TweenAlpha.Begin(((UITexture)param["cbtn_image"]).gameObject, 0.02f, 0.7f);
        }, (Param) => {
            ((UITexture)param["cbtn_image"]).alpha = 0.7f;
            if (((UITexture)Param["cbtn_image"]).gameObject.GetComponent<TweenAlpha>() != null)
            {
                ((UITexture)Param["cbtn_image"]).gameObject.GetComponent<TweenAlpha>().tweenFactor = 0;
            }
            TweenAlpha.Begin(((UITexture)param["cbtn_image"]).gameObject, 0.16f, 0f);
        }));
        yield return null;
    }

    void OnEnable()
	{
	}
	void OnDisable()
	{
		
	}

}
