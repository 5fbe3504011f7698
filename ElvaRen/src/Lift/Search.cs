/*
 * Static GameObject helpers: one picks whichever of two objects lies closer to a point, and one
 * tests whether an object has a component type. Only Nearest gets a native wrapper.
 */
using UnityEngine;


namespace Lift
{
    public static class Search
    {
        public static GameObject Nearest( Vector3 pos, GameObject go1, GameObject go2 )
        {
            // Squared distances keep the same order as real distances without a square root. On a
            // tie, such as 4 against 4, go1 is returned.
            var sqDist1 = (go1.transform.position - pos).sqrMagnitude;
            var sqDist2 = (go2.transform.position - pos).sqrMagnitude;

            if (sqDist1 > sqDist2)
                return go2;

            return go1;
        }

        public static bool HasComponent<T>(GameObject go) where T : Component
        {
            // True when GetComponent finds a T on this GameObject itself.
            return go.GetComponent<T>() != null;
        }

        #region Warp API
        public static unsafe long NearestNative(long instance, long* args)
        {
            // The Vector3 arrives boxed behind a handle, and the chosen GameObject goes back as a
            // new handle.
            return WinRTBridge.GCHandledObjects.ObjectToGCHandle(Lift.Search.Nearest((UnityEngine.Vector3)WinRTBridge.GCHandledObjects.GCHandleToObject(*args), (UnityEngine.GameObject)WinRTBridge.GCHandledObjects.GCHandleToObject(*(args + 1)), (UnityEngine.GameObject)WinRTBridge.GCHandledObjects.GCHandleToObject(*(args + 2))));
        }
        #endregion
    }
}
