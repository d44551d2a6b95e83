/*
 * One possible drop: an item id, an amount range, a rarity tier and a chance. The tier decides how
 * NpcDropData and RareDropTable pick the drop, and there the chance is rolled only for special
 * drops.
 */
using System;

namespace DropEditor.com.impl
{
	public class NpcDrop
	{

		/// <summary>
		/// One generator, shared by every drop, for the amount draws.
		/// </summary>
		public static readonly Random random = new Random();
		public int item;
		public int minimumAmount;
		public int maximumAmount;
		public DropType dropType;
		public float chance;

		public int getItem()
		{
			return item;
		}

		public void setItem(int item)
		{
			this.item = item;
		}

		public int getMinimumAmount()
		{
			return minimumAmount;
		}

		public void setMinimumAmount(int minimumAmount)
		{
			this.minimumAmount = minimumAmount;
		}

		/// <summary>
		/// Passes with chance percent, so chance must lie between 0 and 100, or PercentageRoll
		/// throws.
		/// </summary>
		public bool roll()
		{
			if (PercentageRoll.roll(this.chance))
				return true;
			return false;
		}

		public float getChance()
		{
			return chance;
		}

		public void setChance(float chance)
		{
			this.chance = chance;
		}

		public NpcDrop(int item, int minimumAmount, int maximumAmount, DropType dropType, float chance)
		{
			this.item = item;
			this.minimumAmount = minimumAmount;
			this.maximumAmount = maximumAmount;
			this.dropType = dropType;
			this.chance = chance;
		}

		public int getMaximumAmount()
		{
			return maximumAmount;
		}

		public Item getRandomAmount()
		{
			Item it = new Item(item);
			// A maximum equal to or below the minimum gives exactly the minimum, so a minimum of 7
			// and a maximum of 3 yield 7.
			if (this.maximumAmount < this.minimumAmount || this.maximumAmount == this.minimumAmount)
			{
				return it.setAmount(this.minimumAmount);
			}
			else
			{
				// Next excludes its upper bound, so the + 1 lets amounts run from min to max. For
				// min 5 and max 10 the result is 5 to 10.
				int ran = random.Next(this.maximumAmount - this.minimumAmount + 1);
				if (ran < 0)
					ran = 0;
				it.setAmount(this.minimumAmount + ran);
				return it;
			}
		}

		public void setMaximumAmount(int maximumAmount)
		{
			this.maximumAmount = maximumAmount;
		}

		public DropType getDropType()
		{
			return this.dropType;
		}

		public void setDropType(DropType dropType)
		{
			this.dropType = dropType;
		}

	}
}
