/*
 * Tints an NGUI UITexture on this object between startValue and endValue along the tween curve.
 */
using UnityEngine;
using UnityEngine.UI;

namespace EVNEVAN.UI.Tween
{
    public class TweenUIColor : TweenBase
    {
        public Color startValue;
        public Color endValue;
        private UITexture p_target;
        public UITexture target
        {
            get
            {
                if (p_target == null)
                {
                    p_target = GetComponent<UITexture>();
                }
                return p_target;
            }
        }
        public override void updateValue(float playProgress, float timeProgress)
        {
            // Unclamped, so curve values past 1 carry each channel beyond endValue: red going from
            // 0 to 0.5 at a curve value of 1.5 becomes 0.75.
            target.color = Color.LerpUnclamped(startValue, endValue, playProgress);
            base.updateValue(playProgress, timeProgress);
        }
    }
}
