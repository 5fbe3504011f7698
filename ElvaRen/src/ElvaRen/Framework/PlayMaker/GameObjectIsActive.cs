/*
 * PlayMaker action that tests whether a game object is active in the hierarchy, writes the answer
 * to a bool variable and sends either the True or the False event before finishing.
 */
using System.Xml.Serialization;
using HutongGames.PlayMaker;


namespace ElvaRen.Framework.PlayMaker
{
    [ActionCategory("ElvaRen")]
    public class GameObjectIsActive : FsmStateAction
    {
        [UIHint(UIHint.FsmGameObject)]
        public FsmGameObject targetGameObject;

        public FsmBool outResult;
        public FsmEvent True;
        public FsmEvent False;

        public override void Reset()
        {
            outResult = null;
            True = null;
            False = null;
            targetGameObject = null;
        }

        public override void OnEnter()
        {
            // activeInHierarchy is false when the object or any of its parents is inactive. A
            // missing object also counts as inactive and takes the False path.
            if (targetGameObject.Value != null && targetGameObject.Value.activeInHierarchy)
            {
                outResult.Value = true;
                Fsm.Event(True);
            }
            else
            {
                outResult.Value = false;
                Fsm.Event(False);
            }
            Finish();
        }
    }
}
