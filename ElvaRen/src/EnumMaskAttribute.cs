/*
 * Property attribute that carries no data and is allowed only on fields.
 */
using System;
using UnityEngine;

[AttributeUsage(AttributeTargets.Field)]
public class EnumMaskAttribute : PropertyAttribute
{
	public EnumMaskAttribute() { }
}
