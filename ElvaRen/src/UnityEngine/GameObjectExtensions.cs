/*
 * Fetches a component by the type T, so interfaces work; returns null when none is found.
 */
using UnityEngine;

namespace UnityEngine
{
    public static class GameObjectExtensions
    {
        public static T GetInterface<T>(this GameObject gameObject) where T : class
        {
            return gameObject.GetComponent(typeof (T)) as T;
        }
    }
}
