/*
 * Message struct announcing an enemy's death, carrying the BaseEnemy that died.
 */
using ElvaRen.Framework;

namespace ElvaRen.Messages.Tentacles2Touch
{
	
	public struct EnemyMessages
	{
		public struct EnemyDeath : Message
		{
			public readonly BaseEnemy Enemy;

			public EnemyDeath(BaseEnemy enemy)
			{
				Enemy = enemy;
			}
		}
	}
	
}
