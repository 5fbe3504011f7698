/*
 * Describes XBoxLiveLogin: CreateInstance returns a new XBoxLiveLogin on each call, and
 * GetSystemType returns its Type.
 */
using System;
using UnityEngine;
using UnityEngine.Internal;

namespace UnityEngine.Internal.Types
{
    public sealed class XBoxLiveLoginDescriptor : RuntimeTypeInfoBase
    {
        public override System.Object CreateInstance()
        {
            return new XBoxLiveLogin();
        }

        public override Type GetSystemType()
        {
            return typeof(XBoxLiveLogin);
        }
    }
}
