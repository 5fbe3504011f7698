/*
 * PlayMaker action that switches a Collider held in an object variable on or off when its state is
 * entered, then finishes in the same frame.
 */
using System;
using HutongGames.PlayMaker;
using UnityEngine;
using Delegate = System.Delegate;

namespace ElvaRen.Framework.PlayMaker.Actions
{
    [ActionCategory("ElvaRen")]
    public class ActivateCollider : FsmStateAction
    {
        public FsmBool enable;

        [UIHint(UIHint.FsmGameObject)]
        public FsmObject collider;

        public override void Reset()
        {
            collider = null;
        }

        public override void OnEnter()
        {
            // The cast gives null when the variable holds something other than a Collider, and
            // then nothing changes.
            Collider col = collider.Value as Collider;
            if (col != null)
            {
                col.enabled = enable.Value;
            }
            Finish();
        }
    }
}
