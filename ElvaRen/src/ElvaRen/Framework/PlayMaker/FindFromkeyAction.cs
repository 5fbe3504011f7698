/*
 * PlayMaker action that looks up a key object in an editable table of key/value object pairs and
 * stores the paired value. OnEnter scans the table in order and stops at the first entry whose key
 * equals KeyToFind, sending FoundMatch. If no key matches, it clears storeResult and sends
 * NoMatch. The nested pair type implements Unity's serialization hooks so that both of its fields
 * are serialized with the table.
 */
using System;
using System.Xml.Serialization;
using HutongGames.PlayMaker;
using UnityEngine;

namespace ElvaRen.Framework.PlayMaker
{
	[ActionCategory("ElvaRen")]
	public class FindFromkeyAction : FsmStateAction
	{
		[System.Serializable]
		public class KeyValuePair : IUnitySerializable
		{
			public FsmObject Value;
			public FsmObject Key;
			
			public virtual void Unity_Serialize()
			{
				if (Value == null)
				{
					Value = new FsmObject();
				}
				Value.Unity_Serialize();
				if (Key == null)
				{
					Key = new FsmObject();
				}
				Key.Unity_Serialize();
			}
			
			public virtual void Unity_Deserialize()
			{
				if (Value == null)
				{
					Value = new FsmObject();
				}
				Value.Unity_Deserialize();
				if (Key == null)
				{
					Key = new FsmObject();
				}
				Key.Unity_Deserialize();
			}
			
			public virtual void Unity_RemapPPtrs()
			{
				if (Value != null)
				{
					Value.Unity_RemapPPtrs();
				}
				if (Key != null)
				{
					Key.Unity_RemapPPtrs();
				}
			}
		}
		
		public FindFromkeyAction.KeyValuePair[] LookupTable;
		
		[RequiredField]
		public FsmObject KeyToFind;
		
		[RequiredField]
		[UIHint(UIHint.FsmGameObject)]
		public FsmObject storeResult;
		
		public FsmEvent FoundMatch;
		
		public FsmEvent NoMatch;
		
		public override void Reset()
		{
            LookupTable = null;
            storeResult = null;
            KeyToFind = null;
            FoundMatch = null;
            NoMatch = null;
		}
		
		public override void OnEnter()
		{
			int i = 0;
			while (i < this.LookupTable.Length)
			{
				// == on the stored objects means a match is the same object. With duplicate keys
				// the earliest entry wins, and an unset key matches an unset KeyToFind.
				if (this.LookupTable[i].Key.Value == this.KeyToFind.Value)
				{
					this.storeResult.Value = this.LookupTable[i].Value.Value;
					base.Fsm.Event(this.FoundMatch);
					this.Finish();
					return;
				}
				i++;
			}
			this.storeResult.Value = null;
			base.Fsm.Event(this.NoMatch);
			this.Finish();
		}
    }
}
