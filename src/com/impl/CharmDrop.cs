namespace DropEditor.com.impl
{
	/// <summary>
	/// Special-type drop whose item id is the charm's enum value.
	/// </summary>
	public class CharmDrop : NpcDrop
	{
		/// <summary>
		/// An enum's GetHashCode returns its underlying value, so GOLD gives id 12158.
		/// </summary>
		public CharmDrop(Charms ch, int min, int max, float chance) : base(ch.GetHashCode(), min, max, DropType.SPECIAL, chance)
		{

		}



	}
}
