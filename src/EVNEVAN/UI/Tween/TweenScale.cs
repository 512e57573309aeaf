/*
 * Scales this object's transform from startValue to endValue along the tween curve.
 */
using UnityEngine;
using UnityEngine.UI;

namespace EVNEVAN.UI.Tween
{
    public class TweenScale : TweenBase
    {
        public Vector3 startValue;
        public Vector3 endValue;
        private Transform p_target;
        public Transform target
        {
            get
            {
                if (p_target == null)
                {
                    p_target = this.transform;
                }
                return p_target;
            }
        }
        public override void updateValue(float playProgress, float timeProgress)
        {
            // LerpUnclamped lets curve values outside 0..1 overshoot: from (1,1,1) to (2,2,2), a
            // curve value of 1.2 gives (2.2,2.2,2.2).
            target.localScale = Vector3.LerpUnclamped(startValue, endValue, playProgress);
            base.updateValue(playProgress, timeProgress);
        }
    }
}
