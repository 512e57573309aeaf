/*
 * Coroutines that call a function after a wait, either once or repeatedly. The function's
 * arguments travel in DelayCall_Param, a string-keyed bag built by chaining Add. The returned
 * IEnumerator does nothing until it is passed to StartCoroutine, and it stops along with the
 * component that started it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace EVNEVAN.DelayRoutine
{
    public delegate void DelayCall_Func(DelayCall_Param p);
    public delegate float DelayCall_LoopFunc(DelayCall_Param p);

    public static class DelayCall
    {
        public static IEnumerator Excute(DelayCall_Param p, float delaytime, DelayCall_Func func, bool isRealtime = false)
        {
            if (!isRealtime)
            {
                yield return new WaitForSeconds(delaytime);
            }
            else
            {
                // Polls realtimeSinceStartup every frame, so the wait is measured in real seconds
                // and ends on the first frame at or after the deadline.
                float targetTime = Time.realtimeSinceStartup + delaytime;
                while (targetTime > Time.realtimeSinceStartup)
                {
                    yield return null;
                }
            }
            func(p);
        }

        public static IEnumerator ExcuteLoop( DelayCall_Param p , float startDelay, DelayCall_LoopFunc func , bool isRealtime = false)
        {
            // The first wait always uses WaitForSeconds, whatever isRealtime says.
            yield return new WaitForSeconds(startDelay);

            // The value func returns sets the delay before its next call, and 0 or less ends the
            // loop. If func returns 0.5, then 0.5, then 0, it runs three times, half a second
            // apart.
            float delay = func(p);
            while ( delay > 0 )
            {
                if (!isRealtime)
                {
                    yield return new WaitForSeconds(delay);
                }
                else
                {
                    float targetTime = Time.realtimeSinceStartup + delay;
                    while (targetTime > Time.realtimeSinceStartup)
                    {
                        yield return null;
                    }
                }
                delay = func(p);
            }
        }
    }
    public class DelayCall_Param
    {
        public Dictionary<string, object> saved;
        private DelayCall_Param()
        {
            saved = new Dictionary<string, object>();
        }

        /// <summary>
        /// Builds a new empty instance on every read, as in DelayCall_Param.Create.Add("hp", 3).
        /// </summary>
        public static DelayCall_Param Create
        {
            get
            {
                return new DelayCall_Param();
            }
        }

        /// <summary>
        /// Adding a name again overwrites its earlier value; returning this allows chaining.
        /// </summary>
        public DelayCall_Param Add(string name, object obj)
        {
            if (saved.ContainsKey(name))
            {
                saved[name] = obj;
            }
            else
            {
                saved.Add(name, obj);
            }
            return this;
        }

        public object vO(string name)
        {
            return saved[name];
        }

        /// <summary>
        /// Unboxing needs the exact stored type: a value added as 3 reads through vI, but vF on it
        /// throws InvalidCastException. A missing name throws KeyNotFoundException.
        /// </summary>
        public int vI(string name)
        {
            return (int)saved[name];
        }

        public float vF(string name)
        {
            return (float)saved[name];
        }

        public byte vB(string name)
        {
            return (byte)saved[name];
        }
        public bool vb(string name)
        {
            return (bool)saved[name];
        }

        public string vS(string name)
        {
            return (string)saved[name];
        }

        public T vC<T>(string name) where T : Component
        {
            return (T)saved[name];
        }
    }
}
