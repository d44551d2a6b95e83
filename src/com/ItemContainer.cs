/*
 * Gathers items into one list and merges stacks that share an id, by adding each new amount to the
 * stack already held.
 */
using System.Collections.Generic;

namespace DropEditor.com
{
	public class ItemContainer
	{

		public List<Item> items = new List<Item>();

		public void addList(List<Item> itemsToAdd)
		{
			foreach (Item item in itemsToAdd)
			{
				add(item);
			}
		}

		public void add(Item item)
		{
			foreach (Item held in items)
			{
				if (held.id == item.id)
				{
					held.amount += item.amount;
					return;
				}
			}
			// The passed object itself is stored, so later merges change its amount.
			items.Add(item);
		}
	}
}
