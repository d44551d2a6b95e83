/*
 * Exercises kill emulation: how NpcDropData turns its drops into an item list, how a rare table
 * hit takes the place of the tier roll, how amounts are drawn, how ItemContainer stacks items, and
 * the range check on percentage rolls. The tables use a single common tier at 100, so the tier
 * outcome is fixed.
 */
using DropEditor.com;
using DropEditor.com.impl;
using DropEditor.com.table;
using System;
using System.Collections.Generic;
using Xunit;

namespace DropEditor.Tests
{
    public class EmulationTests
    {
        private static Dictionary<DropType, float> commonOnly()
        {
            return new Dictionary<DropType, float>() { { DropType.COMMON, 100 } };
        }

        [Fact]
        public void aKillGivesTheAlwaysTierAndSpecialDrops()
        {
            // Always drops come on every kill, and the common tier at 100 picks its only drop with
            // amount 3. Each special drop rolls its own chance: 100 lands and 0 does not, so the
            // list is 2, 5, 6 in table order.
            NpcDropData data = new NpcDropData(new List<int>() { 1 }, false, 0, commonOnly(), new List<NpcDrop>() {
                new NpcDrop(2, 1, 1, DropType.ALWYAYS, 0),
                new NpcDrop(5, 3, 3, DropType.COMMON, 0),
                new NpcDrop(6, 1, 1, DropType.SPECIAL, 100),
                new NpcDrop(7, 1, 1, DropType.SPECIAL, 0)
            });

            List<Item> drop = data.generateDropList();

            Assert.Equal(new[] { 2, 5, 6 }, drop.ConvertAll(i => i.id));
            Assert.Equal(3, drop[1].amount);
        }

        [Fact]
        public void aRareTableHitTakesTheRareTablesDropInsteadOfTheTier()
        {
            // The rare table is set on the shared system, and with access at chance 100 the hit
            // replaces the npc's common drop 5 with the rare table's 7.
            NpcDropSystem.get().rareDropTable = new RareDropTable(new List<NpcDrop>() { new NpcDrop(7, 1, 1, DropType.COMMON, 0) }, commonOnly());
            NpcDropData data = new NpcDropData(new List<int>() { 1 }, true, 100, commonOnly(), new List<NpcDrop>() {
                new NpcDrop(5, 1, 1, DropType.COMMON, 0)
            });

            Assert.Equal(7, Assert.Single(data.generateDropList()).id);

            // A hit on a rare table that rolls nothing adds nothing.
            NpcDropSystem.get().rareDropTable = new RareDropTable(new List<NpcDrop>(), commonOnly());
            Assert.Empty(data.generateDropList());
        }

        [Fact]
        public void amountsRunFromMinimumToMaximumBothIncluded()
        {
            NpcDrop drop = new NpcDrop(995, 1, 2, DropType.COMMON, 0);
            HashSet<int> amounts = new HashSet<int>();
            // With 200 draws, both 1 and 2 almost surely appear, so a maximum left out of the
            // range would show up here.
            for (int i = 0; i < 200; i++)
                amounts.Add(drop.getRandomAmount().amount);

            Assert.Equal(new HashSet<int>() { 1, 2 }, amounts);
        }

        [Fact]
        public void theContainerMergesOneItemIdIntoOneStack()
        {
            ItemContainer container = new ItemContainer();
            container.addList(new List<Item>() { new Item(995, 100), new Item(2) });
            // A second add of id 995 joins the existing stack instead of adding a third entry, so
            // 100 plus 50 gives 150.
            container.addList(new List<Item>() { new Item(995, 50) });

            Assert.Equal(2, container.items.Count);
            Assert.Equal(150, container.items[0].amount);
        }

        [Fact]
        public void rollsOutsideZeroToHundredThrow()
        {
            // Chances above 100 or below 0 throw, while 100 itself is inside the range and the
            // roll succeeds.
            Assert.Throws<Exception>(() => PercentageRoll.roll(100.5f));
            Assert.Throws<Exception>(() => PercentageRoll.roll(-1));
            Assert.True(PercentageRoll.roll(100));
        }
    }
}
