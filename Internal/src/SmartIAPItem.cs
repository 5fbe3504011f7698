using UnityEngine;

/// <summary>
/// Price is a float amount; show formattedPrice to players instead of formatting price yourself.
/// </summary>
public class SmartIAPItem
{
    public string title = string.Empty;
        // Product title, e.g. "Jumping Joe".

    public string description = string.Empty;
        // Product description, e.g. "Complete the game with Jumping Joe the giraffe"

    public float price = 0;
        // Product price.
        // For displaying a price string including the currency symbol, use formattedPrice.

    public string type = string.Empty;
        // Type of product

    public string currency = string.Empty;
        // The currency code for the product's price

    public string formattedPrice = string.Empty;
        // The formatted price
        // Includes the price and the currency symbol, e.g. "$9.99"

    public SmartIAPItem()
    {
    }

    protected internal SmartIAPItem(System.UIntPtr dummy)
    {
    }
}
