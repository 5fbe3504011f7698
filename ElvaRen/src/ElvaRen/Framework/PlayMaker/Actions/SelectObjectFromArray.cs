/*
 * Stores the Value of objects[index] in storeObject and finishes. An index outside the array
 * throws IndexOutOfRangeException and stores nothing.
 */
using HutongGames.PlayMaker;

namespace ElvaRen.Framework.PlayMaker.Actions
{
    [ActionCategory("ElvaRen")]
    public class SelectObjectFromArray : FsmStateAction
    {
        public FsmObject[] objects;
        [RequiredField]
        [UIHint(UIHint.Variable)]
        public FsmObject storeObject;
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
