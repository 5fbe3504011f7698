/*
 * Declares an action in the ElvaRen category with no fields or overrides of its own.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace ElvaRen.Framework.PlayMaker
{
    [ActionCategory("ElvaRen")]
    public class SetDraggablePanelScaleAction : FsmStateAction
    {
       
    }
}
