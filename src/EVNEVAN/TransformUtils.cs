/*
 * Finds a descendant by a slash-separated path under a component's transform and returns the
 * component of type T on it.
 */
using UnityEngine;

namespace EVNEVAN
{
    public static class TransformUtils
    {
        public static T GetChild<T>(this Component parent, string path) where T : Component
        {
            return parent.transform.Find(path).GetComponent<T>();
        }
    }
}
