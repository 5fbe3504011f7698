using System;

/// <summary>
/// Oriented bounding box. Only the engine's type table names it; no script here uses it.
/// </summary>
public class OBB
{
	public OBB()
	{
	}

	protected internal OBB(UIntPtr dummy)
	{
	}
}
