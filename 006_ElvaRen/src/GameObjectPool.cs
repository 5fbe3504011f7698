/// <summary>
/// Global-namespace subclass of Lift.GameObjectPool that adds no members.
/// </summary>
public class GameObjectPool : Lift.GameObjectPool
{
	public  GameObjectPool(){}
}
