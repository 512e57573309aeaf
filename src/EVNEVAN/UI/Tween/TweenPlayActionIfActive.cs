/*
 * Runs DoAction each time this component is enabled, the first activation included.
 */
using UnityEngine;

namespace EVNEVAN.UI.Tween
{
    public class TweenPlayActionIfActive : TweenPlayActionBase
    {
        void OnEnable()
        {
            this.DoAction();
        }
        
    }
}
