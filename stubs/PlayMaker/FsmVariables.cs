// Stands in for the PlayMaker plug-in's named variables (namespace HutongGames.PlayMaker): the Fsm* value holders
// that actions take as parameters, and the per-machine and global variable stores.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;

namespace HutongGames.PlayMaker
{
	/// <summary>
	/// A parameter that holds its own value, or names a machine variable (UseVariable). With
	/// UseVariable set and no name, the parameter is None: left unset.
	/// </summary>
	public abstract class NamedVariable
	{
		public string Name;
		public bool UseVariable;

		public bool IsNone
		{
			get { return UseVariable && string.IsNullOrEmpty(Name); }
		}
	}

	public class FsmFloat : NamedVariable
	{
		public float Value;
		public static implicit operator FsmFloat(float value) { return new FsmFloat { Value = value }; }
	}

	public class FsmInt : NamedVariable
	{
		public int Value;
		public static implicit operator FsmInt(int value) { return new FsmInt { Value = value }; }
	}

	public class FsmBool : NamedVariable
	{
		public bool Value;
		public static implicit operator FsmBool(bool value) { return new FsmBool { Value = value }; }
	}

	public class FsmString : NamedVariable
	{
		public string Value = string.Empty;
		public static implicit operator FsmString(string value) { return new FsmString { Value = value }; }
	}

	public class FsmColor : NamedVariable
	{
		public Color Value;
		public static implicit operator FsmColor(Color value) { return new FsmColor { Value = value }; }
	}

	public class FsmGameObject : NamedVariable
	{
		public GameObject Value;
		public static implicit operator FsmGameObject(GameObject value) { return new FsmGameObject { Value = value }; }
	}

	public class FsmTexture : NamedVariable
	{
		public Texture Value;
		public static implicit operator FsmTexture(Texture value) { return new FsmTexture { Value = value }; }
	}

	/// <summary>Holds any engine object; the engine's serializer writes it like the components that own it.</summary>
	public class FsmObject : NamedVariable, IUnitySerializable
	{
		public Object Value;
		public static implicit operator FsmObject(Object value) { return new FsmObject { Value = value }; }

		public virtual void Unity_Serialize()
		{
			SerializedStateWriter.Instance.WriteString(Name);
			SerializedStateWriter.Instance.WriteBoolean(UseVariable);
			SerializedStateWriter.Instance.Align();
			SerializedStateWriter.Instance.WriteUnityEngineObject(Value);
		}

		public virtual void Unity_Deserialize()
		{
			Name = SerializedStateReader.Instance.ReadString();
			UseVariable = SerializedStateReader.Instance.ReadBoolean();
			SerializedStateReader.Instance.Align();
			Value = SerializedStateReader.Instance.ReadUnityEngineObject() as Object;
		}

		public virtual void Unity_RemapPPtrs()
		{
			if (!ReferenceEquals(Value, null))
			{
				Value = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(Value) as Object;
			}
		}
	}

	/// <summary>
	/// A machine's (or the globals') variables by name. A variable asked for is made on first use
	/// and then kept, so a value set under a name is read back under it.
	/// </summary>
	public class FsmVariables
	{
		private readonly Dictionary<string, NamedVariable> variables = new Dictionary<string, NamedVariable>();

		private T Find<T>(string name) where T : NamedVariable, new()
		{
			NamedVariable variable;
			if (!variables.TryGetValue(name, out variable))
			{
				variable = new T { Name = name };
				variables[name] = variable;
			}
			return (T)variable;
		}

		public FsmInt FindFsmInt(string name) { return Find<FsmInt>(name); }
		public FsmObject FindFsmObject(string name) { return Find<FsmObject>(name); }
		public FsmObject GetFsmObject(string name) { return Find<FsmObject>(name); }
		public FsmGameObject GetFsmGameObject(string name) { return Find<FsmGameObject>(name); }
	}
}
