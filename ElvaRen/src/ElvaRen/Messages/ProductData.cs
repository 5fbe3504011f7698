namespace ElvaRen.Messages
{
	/// <summary>
	/// One store listing as the platform layer reports it (CommerceMessages.ReceivedInAppData).
	/// An offer with no listing keeps the default value, whose empty FormattedPrice marks it
	/// unavailable.
	/// </summary>
	public struct ProductData
	{
		public string ProductId;

		public string Name;

		public string FormattedPrice;

		public bool IsConsumable;
	}
}
