/*
 * Checks how a pasted wiki entry becomes an NpcDrop. The item name is looked up in the loaded item
 * definitions, the two numbers become the amount range, and the rarity text, here in lower case,
 * maps to a drop type.
 */
using DropEditor.com;
using DropEditor.com.impl;
using DropEditor.com.rswikia;
using System;
using Xunit;

namespace DropEditor.Tests
{
    public class ImportTests
    {
        [Fact]
        public void aPastedEntryWithAKnownNameBecomesADrop()
        {
            ItemDefinition.load();

            NpcDrop drop = new RsWikiaItem("Iron bar", new[] { 2, 5 }, "very rare").convertToNpcDrop();

            Assert.Equal(3, drop.item);
            Assert.Equal(2, drop.minimumAmount);
            Assert.Equal(5, drop.maximumAmount);
            Assert.Equal(DropType.VERY_RARE, drop.dropType);

            // An unknown name is refused, so the import skips it.
            Assert.Throws<Exception>(() => new RsWikiaItem("No such item", new[] { 1, 1 }, "Common").convertToNpcDrop());
        }
    }
}
