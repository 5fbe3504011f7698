using System;

/// <summary>
/// What an item is. Bit flags, so a rule or filter can name several categories in one value
/// (ItemType.IsCategory tests for any overlap); an item carries one of them. Zero is none.
/// </summary>
[Flags]
public enum ItemCategory
{
	Egg = 1 << 0,
	Hammer = 1 << 1,
	Gold = 1 << 2,
	AmmoPack = 1 << 3,
	PowerResource = 1 << 4,
	Temporary = 1 << 5,
	ShieldUpgrade = 1 << 6,
	BombUpgrade = 1 << 7,
	BezerkUpgrade = 1 << 8,
	ReviveToken = 1 << 9,
	Body = 1 << 10,
	Eye = 1 << 11,
	Tentacle = 1 << 12,
	Trail = 1 << 13
}

/// <summary>
/// Named groups of ItemCategory flags, with the same bit values.
/// </summary>
[Flags]
public enum ItemCategoryMask
{
	Gear = ItemCategory.Body | ItemCategory.Eye | ItemCategory.Tentacle | ItemCategory.Trail
}
