/*
 * Keeps serialized references to original child transforms, their copies and the originals'
 * holder, and removes itself completely when the pre-build optimization step runs.
 */
using System;


using UnityEngine;
using Object = UnityEngine.Object;


using ElvaRen.Tentacles2Touch;


public class CopyAndRecreateChildren : MonoBehaviour, Assets.Code.Tentacles2Touch.Core.IPreBuildOptimizable
{
    public CopyAndRecreateChildren() { }

    protected internal CopyAndRecreateChildren(UIntPtr dummy) : base(dummy) { }

    [SerializeField]
    protected bool isInitialized;

    [SerializeField]
    protected Transform[] childrenOriginals;
    [SerializeField]
    protected Transform[] childrenCopies;
    [SerializeField]
    protected Transform originalsHolder;


    public void OnPreBuildOptimize()
    {
        // DestroyImmediate removes the component right away instead of at the end of the frame.
        DestroyImmediate(this);
    }
}
