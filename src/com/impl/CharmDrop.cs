namespace DropEditor.com.impl
{
	/// <summary>
	/// Special-type drop whose item id is the charm's enum value.
	/// </summary>
	public class CharmDrop : NpcDrop
	{
		/// <summary>
		/// The charm's enum value is its item id, so GOLD gives id 12158.
		/// </summary>
		public CharmDrop(Charms ch, int min, int max, float chance) : base((int) ch, min, max, DropType.SPECIAL, chance)
		{

		}



	}
}
