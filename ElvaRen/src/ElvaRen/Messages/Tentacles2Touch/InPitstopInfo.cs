/*
 * Defines the message that queues a shopkeeper speech bubble in the pitstop, with a priority that
 * InPitstopInfoQueue uses to order and preempt messages.
 */
using ElvaRen.Framework;
using UnityEngine;

namespace ElvaRen.Messages.Tentacles2Touch
{
	public struct InPitstopInfo
	{
		public struct InPitstopMessage : Message
		{
			public ShopkeeperMessage Message;
			public int Priority;

			/// <summary>
			/// Priority defaults to 0; InPitstopInfoQueue treats 99 as show-now.
			/// </summary>
			public InPitstopMessage( ShopkeeperMessage message )
			{
				Message = message;
				Priority = 0;
			}

			public InPitstopMessage( ShopkeeperMessage message, int priority )
			{
				Message = message;
				Priority = priority;
			}
		}
	}
}
