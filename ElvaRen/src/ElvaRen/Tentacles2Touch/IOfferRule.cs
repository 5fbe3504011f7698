/*
 * Contract for a shop rule that turns a sequence of candidate items into one offered item and
 * reports a name.
 */
using System.Collections.Generic;

namespace ElvaRen.Tentacles2Touch
{
	public interface IOfferRule
	{
		ItemType CreateItem(IEnumerable<ItemType> items);

		string Name();
	}
}
