/*
 * Charm kinds whose values CharmDrop uses directly as item ids.
 */
namespace DropEditor.com.impl
{
	public enum Charms
	{
		GOLD = 12158,
		GREEN = 12159,
		CRIMSON = 12160,
		BLUE = 12163
	}
}
