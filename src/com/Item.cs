/*
 * A stack of one item id with an amount. The setters for id and amount return the same object, so
 * calls can be chained. The slot starts at 0, and no constructor sets it.
 */
namespace DropEditor.com
{
	public class Item
	{

		public int id;
		public int amount;
		private int slot;

		public Item(int id, int amount)
		{
			this.id = id;
			this.amount = amount;
		}

		public Item(int id) : this(id, 1)
		{
		}

		public int getId()
		{
			return id;
		}

		public Item setId(int id)
		{
			this.id = id;
			return this;
		}

		public int getAmount()
		{
			return amount;
		}

		public int getSlot()
		{
			return slot;
		}

		public void setSlot(int slot)
		{
			this.slot = slot;
		}

		public Item setAmount(int amount)
		{
			this.amount = amount;
			return this;
		}
	}
}
