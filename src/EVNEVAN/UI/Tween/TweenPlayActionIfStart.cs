/*
 * Runs DoAction once, when Unity calls this component's Start.
 */
using UnityEngine;

namespace EVNEVAN.UI.Tween
{
    public class TweenPlayActionIfStart : TweenPlayActionBase
    {
        void Start()
        {
            this.DoAction();
        }
    }
}
