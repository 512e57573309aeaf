/*
 * Runs DoAction each time this component or its object is disabled.
 */
using UnityEngine;

namespace EVNEVAN.UI.Tween
{
    public class TweenPlayActionIfDeactive : TweenPlayActionBase
    {
        void OnDisable()
        {
            this.DoAction();
        }
    }
}
