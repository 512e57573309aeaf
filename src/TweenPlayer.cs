/*
 * Plays a group of UITweener components together: forward, in reverse, or in each tween's current
 * direction. Reading the targets property fills the array on first use from the children of
 * targetParent, or of this GameObject if neither is set. Awake reads it first, so the lookup runs
 * early. With resetFlag set, each tween is moved to its start or end before it plays.
 */
using UnityEngine;

public class TweenPlayer : MonoBehaviour
{
    [Header("When targetParent is not null, targets array is filled up automatically. ")]
    public GameObject targetParent;

    [Header("Should fill up targets array if targetParent field is null.")]
    public UITweener[] m_targets;

    public bool resetFlag;

    public UITweener[] targets
    {
        get
        {
            if (m_targets.Length == 0 && targetParent == null)
            {
                targetParent = gameObject;
            }
            // An array set in the inspector is kept as it is. If the search finds no tweens, the
            // array stays empty and the search runs again on every read.
            if (m_targets.Length == 0 && targetParent != null)
            {
                m_targets = targetParent.GetComponentsInChildren<UITweener>();
            }
            return m_targets;
        }
    }

    void Awake()
    {
		if(targets == null || targets.Length ==0)
		{
			Debug.LogError("targets is nothing! check this Scripts in inspector.");
		}
    }

    public void PlayForward ()
	{
        for (int i = 0; i < targets.Length; i++)
        {
            if(resetFlag)
            {
                // A factor of 0 makes a forward play start again from the beginning.
                targets[i].tweenFactor = 0;
            }

            targets[i].PlayForward();
        }
    }
	
	public void PlayReverse ()
	{
        for (int i = 0; i < targets.Length; i++)
        {
            if (resetFlag)
            {
                // A factor of 1 makes a reverse play start again from the end.
                targets[i].tweenFactor = 1;
            }

            targets[i].PlayReverse();
        }
    }

    public void Play()
    {
        for (int i = 0; i < targets.Length; i++)
        {
            targets[i].Play();
        }
    }
}
