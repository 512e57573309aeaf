/*
 * Base class for time-driven tweens; the component's enabled flag is its play state. Each Update
 * moves timePrograss along 0..1 in playDirection. Every write to timePrograss evaluates
 * animationCurve and passes both the curved and the raw value to updateValue, which subclasses
 * override to apply them. A Once run stops at its end, invokes event_finish and disables itself; a
 * Loop run wraps to the opposite end.
 */
using UnityEngine;

namespace EVNEVAN.UI.Tween
{
    public class TweenBase : MonoBehaviour
    {
        public enum PlayMode
        {
            None,
            Once,       //1회 재생
            Loop        //무한 반복
        }
        public PlayMode playMode = PlayMode.Once;
        public AnimationCurve animationCurve;
        public bool ignoreTimeScale = true;
        public float playTime = 1;
        public UnityEngine.Events.UnityEvent event_finish;

        /// <summary>
        /// 1 plays toward 1 and -1 toward 0; only PlayForward and PlayReverse change it.
        /// </summary>
        protected float playDirection = 1;

        float deltaTime { get{ 
            return ( ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime  );
        } }
        private float p_timePrograss;
        public float timePrograss
        {
            get
            {
                return p_timePrograss;
            }
            set
            {
                p_timePrograss = value;
                // Update, GotoFirst and GotoLast all write through this setter, and that write is
                // what applies the value.
                updateValue(animationCurve.Evaluate(p_timePrograss), p_timePrograss);
            }
        }

        public virtual void updateValue( float playProgress , float timeProgress )
        {

        }

        public void PlayForward(bool resetPos)
        {
            playDirection = 1;
            if ( resetPos )
            GotoFirst();
            Play();
        }

        public void PlayReverse(bool resetPos)
        {
            playDirection = -1;
            if (resetPos)
                GotoLast();
            Play();
        }

        public void Play()
        {
            this.enabled = true;
        }

        public void Pause()
        {
            this.enabled = false;
        }


        public void GotoFirst()
        {
            timePrograss = 0;
        }
        public void GotoLast()
        {
            timePrograss = 1;
        }

        void Update()
        {
            if (playTime <= 0)
            {
                this.enabled = false;
                return;
            }


            // Each frame adds deltaTime / playTime in the play direction; with playTime 2 and a
            // 0.1 s frame, progress moves by 0.05.
            timePrograss += deltaTime * playDirection / playTime;
            // A step can pass the end. From 0.98 the next step reaches 1.03, and updateValue has
            // already run with that value before the lines below reset progress to 1 (Once) or 0
            // (Loop) and run it again; the 0.03 left over is dropped.
            if (timePrograss >= 1 && playDirection > 0 || timePrograss <= 0 && playDirection < 0)
            {
                if (playMode == PlayMode.Loop)
                {
                    if (timePrograss >= 1)
                    {
                        timePrograss = 0;
                    }
                    else
                    {
                        timePrograss = 1;
                    }
                }
                else
                {
                    if (timePrograss >= 1)
                    {
                        timePrograss = 1;
                    }
                    else
                    {
                        timePrograss = 0;
                    }
                    event_finish.Invoke();
                    this.enabled = false;
                }

            }


        }
    }
}
