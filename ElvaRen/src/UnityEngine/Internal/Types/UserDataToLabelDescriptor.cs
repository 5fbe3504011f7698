/*
 * Describes UserDataToLabel: CreateInstance builds one through its parameterless constructor on
 * each call, and GetSystemType returns its Type.
 */
using System;
using UnityEngine;
using UnityEngine.Internal;

namespace UnityEngine.Internal.Types
{
    public sealed class UserDataToLabelDescriptor : RuntimeTypeInfoBase
    {
        public override System.Object CreateInstance()
        {
            return new UserDataToLabel();
        }

        public override Type GetSystemType()
        {
            return typeof(UserDataToLabel);
        }
    }
}
