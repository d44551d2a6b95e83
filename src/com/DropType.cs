/*
 * Rarity tiers of a drop; Json.NET writes each as its position, 0 to 5.
 */
namespace DropEditor.com
{
	public enum DropType {
		ALWYAYS, // always
		COMMON,
		UNCOMMON,
		RARE,
		VERY_RARE,
		SPECIAL
	}
}
