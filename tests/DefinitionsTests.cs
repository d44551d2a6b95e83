/*
 * Checks that the shipped npc, item and price definitions load and then answer lookups by id and
 * by name. It also checks what those lookups return for keys they don't know.
 */
using DropEditor.com;
using DropEditorSytelor.com;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DropEditor.Tests
{
    public class DefinitionsTests
    {
        [Fact]
        public void startLoadsTheShippedDefinitionsAndPrices()
        {
            NpcDefinitions.load();
            ItemDefinition.load();
            PriceDefinition.load();

            Assert.Equal("Wolf", NpcDefinitions.forId(2).name);
            Assert.Equal(3, ItemDefinition.getIdForName("Iron bar"));
            Assert.Equal(995, ItemDefinition.getIdForName("Coins"));
            // An unknown name gives 0 rather than throwing, and an unknown price id further down
            // gives -1.
            Assert.Equal(0, ItemDefinition.getIdForName("No such item"));
            Assert.Equal(880, PriceDefinition.getPriceFor(6));
            // The noted iron bar (4) takes the selling price of the unnoted one (3).
            Assert.Equal(290, PriceDefinition.getPriceFor(4));
            Assert.Equal(-1, PriceDefinition.getPriceFor(12345));
        }
    }
}
