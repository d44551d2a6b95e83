/*
 * A shared table of drops that NpcDropData rolls when a table has rare drop table access; each
 * roll yields at most one item. A special that passes its own chance wins. Otherwise the tiers are
 * tried from very rare down to common, with chances taken from dropChances, and the first success
 * is returned. Entries of type ALWYAYS are never picked.
 */
using DropEditor.com.impl;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DropEditor.com.table
{
	public class RareDropTable
	{

		public static readonly Random random = new Random();

		public List<NpcDrop> possibleDrops;
		public Dictionary<DropType, float> dropChances;

		public RareDropTable(List<NpcDrop> possibleDrops, Dictionary<DropType, float> dropChances)
		{
			this.possibleDrops = possibleDrops;
			this.dropChances = dropChances;
		}
		private Item getRandomFor(DropType dropType)
		{
			Item it = null;
			while (it == null)
			{
				// Redraws until the type matches; generateDropList checks contains first, so the
				// loop can end.
				NpcDrop d = this.possibleDrops[random.Next(this.possibleDrops.Count)];
				if (d.getDropType() == dropType)
				{
					it = d.getRandomAmount();
				}
			}


			return it;
		}

		public Item generateDropList()
		{
			Item it = null;
			foreach (NpcDrop d in this.possibleDrops)
			{
				if (d.getDropType() == DropType.SPECIAL)
				{
					if (d.roll())
					{
						it = d.getRandomAmount();
						break;
					}
				}
			}

			// Only a special sets it, so any special that passes skips all the tiers.
			if (it == null)
			{
				if (contains(DropType.VERY_RARE))
				{
					if (PercentageRoll.roll(getChanceFor(DropType.VERY_RARE)))
						return getRandomFor(DropType.VERY_RARE);
				}
			}
			if (it == null)
			{

				if (contains(DropType.RARE))
				{
					if (PercentageRoll.roll(getChanceFor(DropType.RARE)))
						return getRandomFor(DropType.RARE);
				}
			}
			if (it == null)
			{
				if (contains(DropType.UNCOMMON))
				{
					if (PercentageRoll.roll(getChanceFor(DropType.UNCOMMON)))
						return getRandomFor(DropType.UNCOMMON);
				}
			}
			if (it == null)
			{
				if (contains(DropType.COMMON))
				{
					if (PercentageRoll.roll(getChanceFor(DropType.COMMON)))
						return getRandomFor(DropType.COMMON);
				}
			}
			// null when every roll failed. With the window's default chances of 0.8, 5, 17 and
			// 100, common always passes, so a table that holds a common drop never gives null.
			return it;
		}

		private Boolean contains(DropType d)
		{
			foreach (NpcDrop i in this.possibleDrops)
			{
				if (i.getDropType() == d)
					return true;
			}
			return false;
		}

		/**
		 * What is the % chance to succeed
		 * @param d The drop type
		 * @return What the chance is for this type of drop
		 */
		private float getChanceFor(DropType d)
		{
			foreach (var entry in this.dropChances)
			{
				if (entry.Key == d)
					return entry.Value;
			}
			return 0;
		}

		private bool exists(DropType key)
		{
			foreach (NpcDrop d in this.possibleDrops)
			{
				if (d.getDropType() == key)
					return true;
			}
			return false;
		}
	}
}
