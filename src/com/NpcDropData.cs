/*
 * Holds one drop table that is shared by a list of npc ids, and rolls a kill's loot from it.
 * generateDropList adds every always drop and at most one special. It then adds either a rare drop
 * table item or one tier item, tried from very rare down to common. Each tier's chance comes from
 * dropChances, and PercentageRoll does the roll.
 */
using DropEditor.com.impl;
using DropEditor.com.table;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DropEditor.com
{
	public class NpcDropData
	{

		private static readonly Random random = new Random();

		public List<int> npcList;
		public bool rareDropTableAccess;
		public float rareDropTableChance;
		public Dictionary<DropType, float> dropChances;
		public List<NpcDrop> drops;

        /// <summary>
        /// With a single entry, the list is emptied whatever id is passed. Otherwise only the first
        /// occurrence of the id is removed, and the break leaves the loop before the changed list
        /// is enumerated again, which would throw.
        /// </summary>
        public void removeNpc(int id)
        {
            if(npcList.Count == 1)
            {
                npcList.Clear();
            } else {
                foreach (int i in npcList)
                {
                    if (id == i)
                    {
                        npcList.Remove(id);
                        break;
                    }
                }
            }            
        }

        /// <summary>
        /// Any table that lists the id makes this throw, this one included, so this method never
        /// adds an id twice.
        /// </summary>
        public void addNpc(int id)
        {
            foreach(NpcDropData data in NpcDropSystem.get().getNpcDropData())
            {
                foreach(int i in data.npcList)
                {
                    if (i == id)
                        throw new Exception("Npc already has a drop table. Go to the npc and remove them");
                }
            }
            npcList.Add(id);
        }

		public NpcDropData(List<int> npcList, bool rareDropTableAccess, float rareDropTableChance, Dictionary<DropType, float> dropChances, List<NpcDrop> drops)
		{
			this.npcList = npcList;
			this.rareDropTableAccess = rareDropTableAccess;
			this.rareDropTableChance = rareDropTableChance;
			this.dropChances = dropChances;
			this.drops = drops;
		}

		/// <summary>
		/// Draws drops at random until one of the asked type comes up, so the loop ends only if
		/// such a drop exists; each caller checks contains first.
		/// </summary>
		private Item getRandomFor(DropType dropType)
		{
			Item it = null;
			while (it == null)
			{
				NpcDrop d = this.drops[random.Next(this.drops.Count)];
				if (d.getDropType() == dropType)
				{
					it = d.getRandomAmount();
				}
			}

			return it;
		}

		public List<Item> generateDropList()
		{
			List<Item> drop = new List<Item>();
			Item it = null;
			Item special = null;
			foreach (NpcDrop d in this.drops)
			{
				if (d.dropType == DropType.ALWYAYS)
					drop.Add(d.getRandomAmount());

			}
			// Specials are tried in list order, each with its own chance, and the first one that
			// succeeds is the only special kept.
			foreach (NpcDrop d in this.drops)
			{
				if (d.getDropType() == DropType.SPECIAL)
				{
					if (d.roll())
					{
						special = d.getRandomAmount();
						break;
					}
				}
			}

			// Once the rare drop table has been rolled, all the tier steps below are skipped, even
			// when the table gave nothing.
			bool accessed = false;

			if (this.rareDropTableAccess)
			{
				if (PercentageRoll.roll(this.rareDropTableChance))
				{
					// The rare table may roll nothing, and then nothing is added.
					Item rare = NpcDropSystem.get().rareDropTable.generateDropList();
					if (rare != null)
						drop.Add(rare);
					accessed = true;
				}
			}

			// it is still null here, so the tiers run from very rare downward, and each is tried
			// only after the one above it failed. For very rare at 1 and rare at 5, a rare item
			// comes with a chance of 0.99 × 0.05 ≈ 4.95%.
			if (it == null && !accessed)
			{
				if (contains(DropType.VERY_RARE))
				{
					if (PercentageRoll.roll(getChanceFor(DropType.VERY_RARE)))
						it = getRandomFor(DropType.VERY_RARE);
				}
			}
			if (it == null && !accessed)
			{

				if (contains(DropType.RARE))
				{
					if (PercentageRoll.roll(getChanceFor(DropType.RARE)))
						it = getRandomFor(DropType.RARE);
				}
			}
			if (it == null && !accessed)
			{
				if (contains(DropType.UNCOMMON))
				{
					if (PercentageRoll.roll(getChanceFor(DropType.UNCOMMON)))
						it = getRandomFor(DropType.UNCOMMON);
				}
			}
			if (it == null && !accessed)
			{
				if (contains(DropType.COMMON))
				{
					if (PercentageRoll.roll(getChanceFor(DropType.COMMON)))
						it = getRandomFor(DropType.COMMON);
				}
			}
			if (it != null)
				drop.Add(it);

			if (special != null)
				drop.Add(special);
			return drop;
		}

		private Boolean contains(DropType d)
		{
			foreach (NpcDrop i in this.drops)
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
			// A type missing from dropChances gets 0, which passes the roll only when the random
			// draw is exactly 0.
			return 0;
		}

		private bool exists(DropType key)
		{
			foreach (NpcDrop d in this.drops)
			{
				if (d.getDropType() == key)
					return true;
			}
			return false;
		}

		public List<int> getNpcList()
		{
			return npcList;
		}

		public void setNpcList(List<int> npcList)
		{
			this.npcList = npcList;
		}

		public bool isRareDropTableAccess()
		{
			return rareDropTableAccess;
		}

		public void setRareDropTableAccess(bool rareDropTableAccess)
		{
			this.rareDropTableAccess = rareDropTableAccess;
		}

		public float getRareDropTableChance()
		{
			return rareDropTableChance;
		}

		public void setRareDropTableChance(float rareDropTableChance)
		{
			this.rareDropTableChance = rareDropTableChance;
		}

		public Dictionary<DropType, float> getDropChances()
		{
			return dropChances;
		}

		public void setDropChances(Dictionary<DropType, float> dropChances)
		{
			this.dropChances = dropChances;
		}

		public List<NpcDrop> getDrops()
		{
			return drops;
		}
	}
}
