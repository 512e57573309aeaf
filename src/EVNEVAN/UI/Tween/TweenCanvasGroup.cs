/*
 * Fades a CanvasGroup's alpha between startValue and endValue as the tween advances, and also
 * switches its input flags. While a run is in progress, the group stays interactable but lets
 * raycasts through. When a run ends, the group takes input only if alpha is at least 0.1.
 */
using UnityEngine;

namespace EVNEVAN.UI.Tween
{
    public class TweenCanvasGroup : TweenBase
    {
        [Range(0,1)]
        public float startValue;
        [Range(0, 1)]
        public float endValue = 1;

        private CanvasGroup p_target;
        public CanvasGroup target
        {
            get
            {
                if (p_target == null)
                {
                    p_target = GetComponent<CanvasGroup>();
                }
                return p_target;
            }
        }

        public override void updateValue( float playProgress, float timeProgress )
        {
            // Mathf.Lerp clamps the curve value to 0..1, so a curve overshoot never moves alpha
            // outside the two set values; from 0 to 1, a curve value of 0.5 gives 0.5.
            target.alpha = Mathf.Lerp(startValue, endValue, playProgress);

            if (timePrograss >= 1 && playDirection > 0 || timePrograss <= 0 && playDirection < 0)
            {
                if (target.alpha < 0.1f)
                {
                    target.interactable = false;
                    target.blocksRaycasts = false;
                }
                else
                {
                    target.interactable = true;
                    target.blocksRaycasts = true;
                }
            }
            else
            {
                if (!target.interactable)
                {
                    target.interactable = true;
                }
                if (target.blocksRaycasts)
                {
                    target.blocksRaycasts = false;
                }
            }
            base.updateValue(playProgress, timeProgress);
        }
    }
}
