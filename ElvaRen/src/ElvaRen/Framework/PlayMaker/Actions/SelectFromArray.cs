/*
 * Copies the game object at position index of objects into storeObject and finishes. The index is
 * used as is, so it must lie within the array or the lookup throws.
 */
using HutongGames.PlayMaker;

namespace ElvaRen.Framework.PlayMaker.Actions
{
    [ActionCategory("ElvaRen")]
    public class SelectFromArray : FsmStateAction
    {
        public FsmGameObject[] objects;
        [RequiredField]
        [UIHint(UIHint.Variable)]
        public FsmGameObject storeObject;
        [RequiredField]
        [UIHint(UIHint.Variable)]
        public FsmInt index;
        public override void Reset()
        {
            objects = null;
            index = null;
        }

        public override void OnEnter()
        {
            storeObject.Value = objects[index.Value].Value;
            Finish();
        }
    }
}
