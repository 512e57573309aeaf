/*
 * ActionComponent gives actions a common DoAction, so they can be chained through nextAction.
 * ActiveGameObject fires on its chosen lifecycle trigger and, after an optional delay, sets every
 * object in target active or inactive according to flag. It then starts the next action in the
 * chain.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace EVNEVAN.Utils.Action
{
    public class ActionComponent : MonoBehaviour
    {
        public virtual void DoAction() { }
    }
    public class ActiveGameObject : ActionComponent
    {
        public enum ActiveGameObjectType
        {
            /// <summary>
            /// Start fires once. OnEnable_Start fires on every enable, the first included. OnEnable
            /// skips the first enable, because Unity calls OnEnable before Start, while isStart is
            /// still false.
            /// </summary>
            None = -1,
            Start = 0,
            OnEnable_Start = 1,
            OnDisable = 2,
            OnEnable = 3,
        }

        public ActiveGameObjectType eventTrigger;
        public float delayTime;
        public List<GameObject> target;

        public ActionComponent nextAction;
        bool isStart;

        public bool flag = true;

        public override void DoAction()
        {
            if (delayTime > 0 && gameObject.activeInHierarchy)
                StartCoroutine(DelayAction());
            else
                RunAction();
        }

        IEnumerator DelayAction()
        {
            yield return new WaitForSeconds(delayTime);
            RunAction();
        }

        private void RunAction()
        {
            foreach (var item in target)
            {
                // Every entry in target must be non-null.
                item.SetActive(flag);
            }
            if (nextAction != null)
            {
                nextAction.DoAction();
            }
        }

        void Start()
        {
            if (eventTrigger == ActiveGameObjectType.Start)
            {
                DoAction();
            }
            isStart = true;
        }

        void OnEnable()
        {
            if (eventTrigger == ActiveGameObjectType.OnEnable_Start || (isStart && eventTrigger == ActiveGameObjectType.OnEnable))
            {
                DoAction();
            }
        }
        void OnDisable()
        {
            if (eventTrigger == ActiveGameObjectType.OnDisable)
            {
                DoAction();
            }

        }
    }
}
