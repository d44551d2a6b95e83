/*
 * Exercises the drop table store reached through NpcDropSystem.get(): npc tables and the rare drop
 * table saved to files and loaded back, and the rule that an npc id belongs to one table only. All
 * three tests change the same shared instance, so each test first sets the fields it relies on.
 */
using DropEditor.com;
using DropEditor.com.impl;
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace DropEditor.Tests
{
    public class DropSystemTests
    {
        /// <summary>
        /// Builds a table for the given npc ids with rare table access at a 2.5 chance, common at
        /// 100 and rare at 5, one always drop, and one special drop of 1 to 3 at 12.5.
        /// </summary>
        private static NpcDropData table(params int[] npcs)
        {
            Dictionary<DropType, float> chances = new Dictionary<DropType, float>() { { DropType.COMMON, 100 }, { DropType.RARE, 5 } };
            return new NpcDropData(new List<int>(npcs), true, 2.5f, chances, new List<NpcDrop>() {
                new NpcDrop(2, 1, 1, DropType.ALWYAYS, 0),
                new NpcDrop(6, 1, 3, DropType.SPECIAL, 12.5f)
            });
        }

        [Fact]
        public void savedTablesLoadBackTheSame()
        {
            NpcDropSystem system = NpcDropSystem.get();
            system.npcDropData = new List<NpcDropData>() { table(1, 3) };
            // Saving writes to NpcDropSystem.FILE, and the list is cleared before loading, so
            // whatever is checked afterwards must have come from the file.
            system.saveDrops();
            system.npcDropData = new List<NpcDropData>();
            system.loadDrops();

            // The file spells the tier ALWAYS while the enum member is ALWYAYS, and the assertions
            // below check that it reads back as that member.
            Assert.Contains("\"dropType\": \"ALWAYS\"", File.ReadAllText(NpcDropSystem.FILE));
            NpcDropData loaded = Assert.Single(system.getNpcDropData());
            Assert.Equal(new List<int>() { 1, 3 }, loaded.npcList);
            Assert.True(loaded.rareDropTableAccess);
            Assert.Equal(2.5f, loaded.rareDropTableChance);
            Assert.Equal(5, loaded.dropChances[DropType.RARE]);
            Assert.Equal(DropType.ALWYAYS, loaded.drops[0].dropType);
            Assert.Equal(DropType.SPECIAL, loaded.drops[1].dropType);
            Assert.Equal(3, loaded.drops[1].maximumAmount);
            Assert.Equal(12.5f, loaded.drops[1].chance);
            // getDataFor finds a table through any npc id in its list, here the second one.
            Assert.Same(loaded, system.getDataFor(3));
        }

        [Fact]
        public void shippedRareTableLoadsAndSavesBackTheSame()
        {
            NpcDropSystem system = NpcDropSystem.get();
            // The shipped rare table holds four drops, the last at VERY_RARE. The test adds a
            // fifth drop, saves, discards the in-memory copy and reloads it.
            system.loadRareDropTable();
            Assert.Equal(4, system.rareDropTable.possibleDrops.Count);
            Assert.Equal(0.8f, system.rareDropTable.dropChances[DropType.VERY_RARE]);
            Assert.Equal(DropType.VERY_RARE, system.rareDropTable.possibleDrops[3].dropType);

            system.rareDropTable.possibleDrops.Add(new NpcDrop(5, 2, 4, DropType.SPECIAL, 50));
            system.saveRareDrops();
            system.rareDropTable = null;
            system.loadRareDropTable();

            Assert.Equal(5, system.rareDropTable.possibleDrops.Count);
            Assert.Equal(DropType.SPECIAL, system.rareDropTable.possibleDrops[4].dropType);
            Assert.Equal(100, system.rareDropTable.dropChances[DropType.COMMON]);

            // Removing the added drop and saving again puts the file back to its four shipped
            // drops, so later runs see the same starting data.
            system.rareDropTable.possibleDrops.RemoveAt(4);
            system.saveRareDrops();
        }

        [Fact]
        public void anNpcSitsInOneTableOnly()
        {
            NpcDropData first = table(1);
            NpcDropData second = table(2);
            NpcDropSystem.get().npcDropData = new List<NpcDropData>() { first, second };

            // addNpc refuses an id that another table in the system's list already holds and
            // throws this exact message, while a new id is accepted and becomes findable.
            Exception e = Assert.Throws<Exception>(() => second.addNpc(1));
            Assert.Equal("Npc already has a drop table. Go to the npc and remove them", e.Message);
            second.addNpc(4);
            Assert.Same(second, NpcDropSystem.get().getDataFor(4));

            // removeNpc takes out only the given id, and removing the last one leaves the list
            // empty.
            second.removeNpc(4);
            Assert.Equal(new List<int>() { 2 }, second.npcList);
            second.removeNpc(2);
            Assert.Empty(second.npcList);
        }
    }
}
