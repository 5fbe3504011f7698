/// <summary>
/// Subclasses Lift.GameObjectPool in the global namespace and forwards both constructors unchanged.
/// </summary>
public class GameObjectPool : Lift.GameObjectPool
{
	protected internal GameObjectPool(System.UIntPtr dummy) : base(dummy)
	{
	}

	public  GameObjectPool(){}
}
