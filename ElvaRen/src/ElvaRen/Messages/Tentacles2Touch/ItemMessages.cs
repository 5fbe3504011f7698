/*
 * Message structs for item events: picking up a BasePickup, collecting coins within a maximum
 * distance, acquiring a new ItemType, and offering a shop selection. ShopSelectionCreated stores
 * the caller's array by reference, so later changes to that array show through the message.
 */
namespace ElvaRen.Messages.Tentacles2Touch
{
	using UnityEngine;
	using ElvaRen.Framework;


	public struct ItemMessages
	{
		#region Pickup messages
		public struct PickedUp : Message
		{
			public readonly BasePickup Pickup;

			public PickedUp(BasePickup pickup)
			{
				Pickup = pickup;
			}
		}

		public struct CollectCoinsInRange : Message
		{
			public readonly float MaxDistance;
			
			public CollectCoinsInRange(float maxDistance)
			{
				MaxDistance = maxDistance;
			}	
		}
		#endregion

		public struct NewItemAquired : Message
		{
			public readonly ItemType ItemType;

			public NewItemAquired(ItemType itemType)
			{
				ItemType = itemType;
			}
		}


		public struct ShopSelectionCreated : Message
		{
			public ItemType[] ItemsForSale;
			
			public ShopSelectionCreated(ItemType[] itemsForSale)
			{
				ItemsForSale = itemsForSale;
			}
		}
	}
}
