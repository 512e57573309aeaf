/*
 * Takes the object list of another ActiveGameObject and makes every object in it, except
 * flagTarget, follow flagTarget's own active state, or the opposite state when isReverseflag is
 * set. With the defaults, activating flagTarget deactivates the rest of the group. Triggers, delay
 * and chaining through nextAction work as in ActiveGameObject.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace EVNEVAN.Utils.Action
{
    public class ActiveGameObjectByObject : ActionComponent
    {
        public enum ActiveGameObjectType
        {
            None = -1,
            Start = 0,
            OnEnable_Start = 1,
            OnDisable = 2,
            OnEnable = 3,
        }

        public ActiveGameObjectType eventTrigger;
        public float delayTime;
        public ActiveGameObject gameObjectGroup;
        public GameObject flagTarget;

        public ActionComponent nextAction;
        /// <summary>
        /// Reads the other component's list each time it runs, so later changes to that list are
        /// seen; gameObjectGroup must be assigned before the action runs.
        /// </summary>
        public List<GameObject> group { get { return gameObjectGroup.target; } }

        bool isStart;

        public bool isReverseflag = true;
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
            foreach (var item in group)
            {
                if (flagTarget != item)
                {
                    // flagTarget is read when the action runs, after any delay, and must not be
                    // null. For example, with flagTarget active and isReverseflag true, the other
                    // objects are set inactive.
                    item.SetActive(isReverseflag ? !flagTarget.activeSelf : flagTarget.activeSelf);
                }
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
