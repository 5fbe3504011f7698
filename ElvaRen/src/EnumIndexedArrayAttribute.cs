/*
 * Property attribute holding one enum Type, which is set once in its constructor.
 */
using UnityEngine;
using System;

public class EnumIndexedArrayAttribute : PropertyAttribute
{
    public EnumIndexedArrayAttribute(Type enumType) { EnumType = enumType; }
    public Type EnumType { private set; get; }
}
