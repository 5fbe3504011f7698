/// <summary>
/// Which items a shop offer rule set draws from; kept with the rule set as its int value. The
/// code names no value.
/// </summary>
public enum ShopItemFilter
{
}
