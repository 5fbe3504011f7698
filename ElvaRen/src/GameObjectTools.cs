/*
 * Reflection and hierarchy helpers: one copies every instance field of a component onto another
 * component of the same type, and the other lists a game object together with all of its
 * descendants.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class GameObjectTools
{
	public GameObjectTools()
	{
	}

	protected internal GameObjectTools(System.UIntPtr dummy)
	{
	}

	public static void CopyComponentFields<T>(T fromObj, T toObj) where T : Component
	{
		List<FieldInfo> fields = new List<FieldInfo>(100);
		GetAllFields(typeof(T), fields);
		
		foreach(FieldInfo fi in fields)
		{
			fi.SetValue(toObj, fi.GetValue(fromObj));
		}
	}
	
	private static void GetAllFields(Type type, List<FieldInfo> fields)
	{
		IEnumerable<FieldInfo> thisLevelFields = type.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
		
		fields.AddRange(thisLevelFields);
		
		// DeclaredOnly returns only the fields of the current level, so the method recurses up the
		// base types. It stops before UnityEngine.Object or object.
		if(type.BaseType != typeof(UnityEngine.Object) && type.BaseType != typeof(object))
			GetAllFields(type.BaseType, fields);
	}
	
	public static void GetGameObjectHierarchy(GameObject gameObject, List<GameObject> gameObjects)
	{
		gameObjects.Add(gameObject);
		var childTransforms = gameObject.GetComponentsInChildren<Transform>(true);
		foreach(var childTransform in childTransforms)
		{
			// Only direct children recurse, so each descendant, inactive ones included, is added
			// once in depth-first order.
			if(childTransform != gameObject.transform && childTransform.parent == gameObject.transform)
			{
				GetGameObjectHierarchy(childTransform.gameObject, gameObjects);
			}
		}
	}
}
