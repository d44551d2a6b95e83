/*
 * Turns one drop row, made of a name, a quantity pair and a rarity word, into an NpcDrop, and
 * resolves the name through ItemDefinition.
 */
using DropEditor.com.impl;
using System;

namespace DropEditor.com.rswikia
{
    public class RsWikiaItem
    {
        public string name;
        public int[] quantity;
        public string rarity;

        public RsWikiaItem(string name, int[] quantity, string rarity)
        {
            this.name = name;
            this.quantity = quantity;
            this.rarity = rarity;
        }

        public NpcDrop convertToNpcDrop()
        {
            // getIdForName returns 0 when the name is not found.
            int id = ItemDefinition.getIdForName(name);

            if(id == 0)
                throw new Exception("Cannot find item sorry");

            // The drop starts as COMMON with chance 0, and a rarity word that matches none of the
            // tests below keeps COMMON.
            NpcDrop drop = new NpcDrop(0, 0, 0, DropType.COMMON, 0);
            drop.item = id;
            // quantity must hold at least two values, which are read as minimum and maximum.
            drop.minimumAmount = quantity[0];
            drop.maximumAmount = quantity[1];
           // The comparisons ignore case, so "VERY RARE" also gives VERY_RARE; no test yields
           // SPECIAL.
           if(rarity.ToLower() == "Always".ToLower())
                drop.setDropType(DropType.ALWYAYS);
            if (rarity.ToLower() == "Uncommon".ToLower())
                drop.setDropType(DropType.UNCOMMON);
            if (rarity.ToLower() == "Common".ToLower())
                drop.setDropType(DropType.COMMON);
            if (rarity.ToLower() == "Rare".ToLower())
                drop.setDropType(DropType.RARE);
            if (rarity.ToLower() == "Very rare".ToLower())
                drop.setDropType(DropType.VERY_RARE);
            return drop;
        }
    }
}
