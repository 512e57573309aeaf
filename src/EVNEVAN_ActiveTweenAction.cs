/*
 * Drives a set of NGUI UITweener components from this object's lifecycle. Start, OnEnable and
 * OnDisable each hand their own configured PlayMode to Play, which applies that mode to every
 * tweener in the array. Start can also schedule this object to be deactivated or destroyed after a
 * delay. Unity calls OnEnable before Start, so an object that is active at load runs isPlayEnable
 * first and isPlayStart right after it.
 */
using UnityEngine;
using System.Collections;

public class EVNEVAN_ActiveTweenAction : MonoBehaviour {
    
    public enum PlayMode
    {
        None,
        PlayForword,
        PlayBack,
        SkipBegin,
        SkipEnd
    }

    [Range(0,10)]
    [Tooltip("if this value is 0, this action is ignore... ")]
    public float deactiveThisGameObjectDelayTimeWhenStart;
    [Tooltip("if this value is 0, this action is ignore... ")]
    [Range(0, 10)]
    public float destoryThisGameObjectDelayTimeWhenStart;

    /// <summary>
    /// When set, each mode first moves tweenFactor to the end it starts from (0 for forward, 1 for
    /// reverse), so the tween replays in full instead of continuing from where it stands.
    /// </summary>
    public bool isForcePlay;
    [Space(30)]
    public UITweener[] tweeners;
    public PlayMode isPlayStart;
    public PlayMode isPlayDisable;
    public PlayMode isPlayEnable;

    public void Play(PlayMode mode)
    {
        // None matches no case, so a trigger set to None does nothing.
        switch (mode)
        {
            case PlayMode.PlayForword:
                for (int i = 0; i < tweeners.Length; i++)
                {
                    if (isForcePlay) tweeners[i].tweenFactor = 0.0f;
                    tweeners[i].PlayForward();
                }
                break;
            case PlayMode.PlayBack:
                for (int i = 0; i < tweeners.Length; i++)
                {
                    if (isForcePlay) tweeners[i].tweenFactor = 1.0f;
                    tweeners[i].PlayReverse();
                }
                break;
            case PlayMode.SkipBegin:
                for (int i = 0; i < tweeners.Length; i++)
                {
                    if (isForcePlay) tweeners[i].tweenFactor = 0.0f;
                    tweeners[i].PlayForward();
                    // The tweener is started forward and then disabled at once, so Unity gives it
                    // no further Update calls and it does not keep running on its own.
                    tweeners[i].enabled = false;
                }
                break;
            case PlayMode.SkipEnd:
                for (int i = 0; i < tweeners.Length; i++)
                {
                    if (isForcePlay) tweeners[i].tweenFactor = 1.0f;
                    tweeners[i].PlayReverse();
                    tweeners[i].enabled = false;
                }
                break;
        }
    }
    IEnumerator destroyThisGameObject(float delaytime)
    {
        yield return new WaitForSeconds(delaytime);
        // Unity's equality treats a destroyed component as null, so if this one is destroyed
        // during the wait, the delayed call is skipped.
        if(this != null)
            Destroy(this.gameObject);
    }
    IEnumerator deactiveThisGameObject(float delaytime)
    {
        yield return new WaitForSeconds(delaytime);
        if (this != null)
            this.gameObject.SetActive(false);
    }
    void Start()
    {
        if (deactiveThisGameObjectDelayTimeWhenStart > 0)
        {
            StartCoroutine(deactiveThisGameObject(deactiveThisGameObjectDelayTimeWhenStart));
        }
        if (destoryThisGameObjectDelayTimeWhenStart > 0)
        {
            Destroy(this.gameObject, destoryThisGameObjectDelayTimeWhenStart);
        }

        Play(isPlayStart);
    }



    void OnDisable()
    {
        Play(isPlayDisable);
    }

    void OnEnable()
    {
        Play(isPlayEnable);
    }
}
