/*
 * Switches an object on and off according to its distance along the main path. Each instance adds
 * itself to the static allObjects list, and an outside updater calls CheckPathInterval with the
 * current path window. Inside the window the object is enabled and outside it is disabled; an
 * object left behind the window's start can be destroyed instead. Objects with a collider but no
 * rigidbody among their children, or with forceComponentDisabler set, are toggled through a
 * ComponentDisabler rather than SetActive.
 */
using System;
using System.Collections.Generic;


using UnityEngine;
using Object = UnityEngine.Object;


using ElvaRen.Framework;

using ElvaRen.Tentacles2Touch;


namespace ElvaRen.Tentacles2Touch
{
    public class DeactivateOnPathDistance : PositionOnMainPath, Assets.Code.Tentacles2Touch.Core.IPreBuildOptimizable
    {
        /// <summary>
        /// Holds the last state that was applied. It starts false, so the object counts as active
        /// until the first call outside the window.
        /// </summary>
        public bool IsDisabled { get; set; }


        /// <summary>
        /// These offsets from pathPosition give the object's extent on the path. With both at 0,
        /// the object is active only while pathPosition is strictly inside the window.
        /// </summary>
        public float activeIntervalMin = 0f;
        public float activeIntervalMax = 0f;

        public bool destroyWhenBehindLemmy = false;
 
        ComponentDisabler componentDisabler;
        bool useComponentDisabler = false;
        public bool forceComponentDisabler;


        public static List<DeactivateOnPathDistance> allObjects = new List<DeactivateOnPathDistance>(100);
        public bool IsInitialized;


        protected override void Start()
        {
            base.Start();

            Initialize();
        }
        /// <summary>
        /// Clears the flags so Initialize runs again before the build, even if Start already ran;
        /// the object leaves allObjects first, so Initialize lists it once.
        /// </summary>
        public void OnPreBuildOptimize()
        {
            allObjects.RemoveSwapLast(this);
            IsInitialized = false;
            useComponentDisabler = false;

            Initialize();
        }
        /// <summary>
        /// IsInitialized prevents a second entry in allObjects when both Start and
        /// OnPreBuildOptimize run.
        /// </summary>
        void Initialize()
        {
            if (IsInitialized)
            {
                return;
            }

            IsInitialized = true;


            allObjects.Add(this);


            var collider = GetComponentInChildren<Collider>();
            var rigidbody = GetComponentInChildren<Rigidbody>();

            // && binds tighter than ||, so this reads as "(collider and no rigidbody) or forced".
            if (collider != null && rigidbody == null
                || forceComponentDisabler)
            {
                useComponentDisabler = true;
            }

            if (useComponentDisabler
                || forceComponentDisabler)
            {
                componentDisabler = gameObject.GetComponent<ComponentDisabler>();

                if (componentDisabler == null)
                {
                    componentDisabler = gameObject.AddComponent<ComponentDisabler>();
                }
            }
        }
        protected override void OnDestroy()
        {
            base.OnDestroy();

            allObjects.RemoveSwapLast(this);
        }
        /// <summary>
        /// Example with window [400, 700], activeIntervalMin -10 and activeIntervalMax 50: at
        /// pathPosition 380, 430 &gt; 400 and 370 &lt; 700, so the object is enabled. At
        /// pathPosition 340, 390 &lt; 400, so it is destroyed if destroyWhenBehindLemmy is set and
        /// disabled otherwise.
        /// </summary>
        public void CheckPathInterval(float pathIntervalMin, float pathIntervalMax)
        {
            if (pathPosition + activeIntervalMax < pathIntervalMin
                && destroyWhenBehindLemmy)
            {
                Destroy(gameObject);
            }
            else if (pathPosition + activeIntervalMax > pathIntervalMin
                     && pathPosition + activeIntervalMin < pathIntervalMax)
            {
                // Work happens only on a state change, so repeated calls within the same zone do
                // nothing.
                if (IsDisabled)
                {
                    IsDisabled = false;

                    if (useComponentDisabler)
                    {
                        componentDisabler.EnableComponents();
                    }
                    else
                    {
                        gameObject.SetActive(true);
                    }
                }
            }
            else
            {
                // This branch also catches an edge exactly equal to a window bound, so such an
                // object is disabled and never destroyed.
                if (IsDisabled == false)
                {
                    IsDisabled = true;

                    if (useComponentDisabler)
                    {
                        componentDisabler.DisableComponents();
                    }
                    else
                    {
                        gameObject.SetActive(false);
                    }
                }
            }
        }
    }
}
