/// <summary>
/// How a gold pack is pitched in the shop. Stored as its int value in the item assets; the code
/// names no value.
/// </summary>
public enum UpsellType
{
}
