using System;

/// <summary>
/// A state machine component with no behaviour of its own beyond FSMMonoBehaviour's: states are
/// added and entered from outside. Only the type registry names it.
/// </summary>
public class FSMObject : FSMMonoBehaviour
{
    public FSMObject()
    {
    }

    protected internal FSMObject(UIntPtr dummy) : base(dummy)
    {
    }
}
