/*
 * Plays, reverses or pauses TweenBase components on demand. DoAction applies the chosen PlayMode
 * to the assigned target or, when target is empty, to every TweenBase on this object and its
 * children. Subclasses decide when DoAction runs.
 */
using UnityEngine;

namespace EVNEVAN.UI.Tween
{
    public class TweenPlayActionBase : MonoBehaviour
    {
        public enum PlayMode
        {
            Play,
            PlayForward,
            PlayReverse,
            Pause
        }
        public TweenBase target;
        public PlayMode playMode;

        /// <summary>
        /// Used only by PlayForward and PlayReverse: when true, the tween first jumps to progress 0
        /// or 1, so it replays from its start rather than from where it stopped.
        /// </summary>
        public bool resetPlayPos = true;
        public void DoAction()
        {
            if (target == null)
            {
                // Without the includeInactive argument, tweens on inactive children are not
                // returned and so are left alone.
                TweenBase[] tweens = base.GetComponentsInChildren<TweenBase>();
                foreach (TweenBase tween in tweens)
                {
                    switch (playMode)
                    {
                        case PlayMode.Play:
                            tween.Play();
                            break;
                        case PlayMode.PlayForward:
                            tween.PlayForward(resetPlayPos);
                            break;
                        case PlayMode.PlayReverse:
                            tween.PlayReverse(resetPlayPos);
                            break;
                        case PlayMode.Pause:
                            tween.Pause();
                            break;
                    }
                }

            }
            else
            {
                switch (playMode)
                {
                    case PlayMode.Play:
                        target.Play();
                        break;
                    case PlayMode.PlayForward:
                        target.PlayForward(resetPlayPos);
                        break;
                    case PlayMode.PlayReverse:
                        target.PlayReverse(resetPlayPos);
                        break;
                    case PlayMode.Pause:
                        target.Pause();
                        break;
                }
            }
        }

    }
}
