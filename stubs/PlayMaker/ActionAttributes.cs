// Stands in for the PlayMaker plug-in's action attributes (namespace HutongGames.PlayMaker): the editor hints that
// actions carry on their class and fields. They hold their arguments; nothing reads them outside the editor.
using System;

namespace HutongGames.PlayMaker
{
	public enum ActionCategory
	{
		Application,
		Device
	}

	public enum UIHint
	{
		Variable,
		FsmGameObject,
		FsmString
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ActionCategoryAttribute : Attribute
	{
		public ActionCategoryAttribute(string category) { Category = category; }
		public ActionCategoryAttribute(ActionCategory category) : this(category.ToString()) { }
		public string Category { get; private set; }
	}

	public sealed class TooltipAttribute : Attribute
	{
		public TooltipAttribute(string text) { Text = text; }
		public string Text { get; private set; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class RequiredFieldAttribute : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class UIHintAttribute : Attribute
	{
		public UIHintAttribute(UIHint hint) { Hint = hint; }
		public UIHint Hint { get; private set; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class CheckForComponentAttribute : Attribute
	{
		public CheckForComponentAttribute(Type type) { Type = type; }
		public Type Type { get; private set; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class ObjectTypeAttribute : Attribute
	{
		public ObjectTypeAttribute(Type type) { Type = type; }
		public Type Type { get; private set; }
	}
}
