/*
 * Message carrying the name of the state the shop keeper should switch to.
 */
using ElvaRen.Framework;
namespace ElvaRen.Messages.Tentacles2Touch
{
	public struct ChangeShopKeeperState : Message
	{
		public readonly string stateName; 

		public ChangeShopKeeperState(string stateName)
		{
			this.stateName = stateName;

		}
	}

}
