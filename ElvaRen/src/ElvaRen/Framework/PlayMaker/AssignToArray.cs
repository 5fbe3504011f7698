/*
 * PlayMaker action that writes a game object variable into the slot of an FsmGameObject array
 * chosen by an index variable, then finishes.
 */
using HutongGames.PlayMaker;

namespace ElvaRen.Framework.PlayMaker
{
	[ActionCategory("ElvaRen")]
	public class AssignToArray : FsmStateAction
	{
		public FsmGameObject[] objects;

		[UIHint(UIHint.Variable)]
		[RequiredField]
		public FsmGameObject newValue;
		
		[RequiredField]
		[UIHint(UIHint.Variable)]
		public FsmInt index;
		
		public override void Reset()
		{
			this.objects = null;
			this.index = null;
			this.newValue = null;
		}

		public override void OnEnter()
		{
			// The index must lie between 0 and objects.Length - 1.
			this.objects[this.index.Value].Value = this.newValue.Value;
			Finish();
		}
	}
}
