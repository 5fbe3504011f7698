/*
 * Describes UpgradeTree, named without the UnityTest prefix: CreateInstance returns a new
 * UpgradeTree and GetSystemType its Type.
 */
using System;
using UnityEngine;
using UnityEngine.Internal;

namespace UnityEngine.Internal.Types
{
    public sealed class UpgradeTreeDescriptor : RuntimeTypeInfoBase
    {
        public override System.Object CreateInstance()
        {
            return new UpgradeTree();
        }

        public override Type GetSystemType()
        {
            return typeof(UpgradeTree);
        }
    }
}
