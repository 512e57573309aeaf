/*
 * Tints the uGUI Image on this object from startValue to endValue. Color.Lerp clamps the curve
 * value, so an overshooting curve holds at either end colour.
 */
using UnityEngine;
using UnityEngine.UI;

namespace EVNEVAN.UI.Tween
{
    public class TweenImageColor : TweenBase
    {
        public Color startValue;
        public Color endValue;
        /// <summary>
        /// Found on first use, so the Image must sit on the same GameObject.
        /// </summary>
        private Image p_target;
        public Image target
        {
            get
            {
                if (p_target == null)
                {
                    p_target = GetComponent<Image>();
                }
                return p_target;
            }
        }
        public override void updateValue(float playProgress, float timeProgress)
        {
            target.color = Color.Lerp(startValue, endValue, playProgress);
            base.updateValue(playProgress, timeProgress);
        }
    }
}
