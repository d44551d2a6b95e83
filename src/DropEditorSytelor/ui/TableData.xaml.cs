/*
 * Turns pasted tab-separated drop-table rows into drops for one NPC's drop data. Each row of
 * txtInput goes through convertToNpcDrop, which reads the item name, quantity and rarity from
 * columns 1 to 3 and may yield several drops. Valid drops are appended to data, then the owner
 * window's list is refreshed and all drops are saved.
 */
using DropEditor;
using DropEditor.com;
using DropEditor.com.impl;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace DropEditorSytelor.ui
{
    public partial class TableData : Window
    {
        private readonly MainWindow owner;
        private readonly NpcDropData data;

        public TableData(MainWindow owner, NpcDropData data)
        {
            InitializeComponent();
            this.owner = owner;
            this.data = data;
        }

        private void btnImport_Click(object sender, RoutedEventArgs e)
        {
            // Each row is handled on its own. Any exception while parsing it, including one from
            // iterating a null list for an unknown item name, only skips that row.
            for (int i = 0; i < txtInput.LineCount; i++)
            {
                try
                {
                    // An unknown item name gives item 0, or 1 when noted, and such drops are
                    // skipped below.
                    List<NpcDrop> drops = convertToNpcDrop(txtInput.GetLineText(i));
                    
                    
                    foreach(NpcDrop drop in drops)
                    {
                        if (drop == null || drop.item == 0 || drop.item == 1)
                        {
                            continue;
                        }
                        data.getDrops().Add(drop);
                    }
                    
                }
                catch
                {
                    continue;
                }
            }
            // Refresh and save run once after all rows, even when nothing was added.
            owner.updateDropList();
            NpcDropSystem.get().saveDrops();
        }

        private List<NpcDrop> convertToNpcDrop(String line)
        {
            List<NpcDrop> drops = new List<NpcDrop>();

            // A row needs at least four columns, or parts[3] throws and the row is skipped.
            String[] parts = line.Split('\t');
            int noted = 0;
            int min = 0;
            int max = 0;
            // VERY_RARE is kept when the rarity text matches none of the names below.
            DropType type = DropType.VERY_RARE;
            float chance = 0;

            String typeString = parts[3];
            String quantityString = parts[2];
            quantityString = quantityString.Replace(",", "");
            if (quantityString.Contains("(noted)"))
            {
                noted = 1;
                // This removes the last seven characters, "(noted)", and the commas. For example,
                // "1,000 (noted)" becomes "1000 ", which int.Parse accepts because trailing spaces
                // are allowed.
                quantityString = parts[2].Substring(0, parts[2].Length - 7).Replace(",", "");
            }
            String itemName = parts[1];

            int amountForItems = 0;
            int item = 0;

            //Gets the item id, or gives up on the line if it doesn't exist

            try
            {
                // A noted item takes the id right after the unnoted one, since noted is 0 or 1.
                item = ItemDefinition.getIdForName(itemName) + noted;
            } catch
            {
                return null; 
            }
            

            //Removes a trailing bracketed suffix from the type
            if (typeString.Contains("["))
            {
                // This cuts the last three characters, so "Rare[1]" becomes "Rare".
                typeString = typeString.Substring(0, typeString.Length - 3);
            }


            List<int> amounts = new List<int>();
            //Checks if the drop contains a list of amounts
            if (quantityString.Contains(";"))
            {
                // A list such as "5;10;15" gives amounts 5, 10 and 15 and amountForItems 3, so
                // three fixed-amount drops are built below.
                String[] amount = quantityString.Replace(",", "").Split(';');
                amountForItems = amount.Length;

                foreach(String s in amount)
                {
                    amounts.Add(int.Parse(s.Replace(";", "")));
                }
              
            }
            else if (quantityString.Contains("–"))
            {
                // Only an en dash matches here: "3–7" gives min 3 and max 7. A plain hyphen falls
                // to the single-number case and fails to parse.
                String[] range = quantityString.Split('–');
                min = int.Parse(range[0]);
                max = int.Parse(range[1]);
            }
            else
            {
                // A single number sets min and max equal. Its amounts entry goes unused because
                // amountForItems stays 0.
                amounts.Add(int.Parse(quantityString.Replace(";", "")));
                min = int.Parse(quantityString.Replace(";", ""));
                max = int.Parse(quantityString.Replace(";", ""));
            }

            //Gets the drop type
           

            if (typeString.ToLower().Equals("always"))
            {
                type = DropType.ALWYAYS;
            } else if (typeString.ToLower().Equals("common"))
            {
                type = DropType.COMMON;
            }
            else if (typeString.ToLower().Equals("uncommon"))
            {
                type = DropType.UNCOMMON;
            }
            else if (typeString.ToLower().Equals("rare"))
            {
                type = DropType.RARE;
            }
            else if (typeString.ToLower().Equals("very rare"))
            {
                type = DropType.VERY_RARE;
            }
            
            
            if(typeString.Contains("("))
            {
                String[] oddsParts = typeString.Split('(');
                String[] fraction = oddsParts[1].Replace(")", "").Split('/');

                // For odds text such as "Rare (1/128)", chance becomes 1/128*100 = 0.78125, a
                // percentage, and the type is forced to SPECIAL.
                chance = (float.Parse(fraction[0]) / int.Parse(fraction[1].Replace(",", "")) * 100);

                type = DropType.SPECIAL;
            }
            

            // Without a semicolon list, one drop spans min to max. Otherwise the loop makes one
            // drop per listed amount.
            if (amountForItems == 0)
            {
                NpcDrop drop = new NpcDrop(item, min, max, type, chance);
                drops.Add(drop);
            }
            for (int i = 0; i < amountForItems; i++)
            {
                NpcDrop drop = new NpcDrop(item, amounts[i], amounts[i], type,chance);
                drops.Add(drop);
            }

            
            return drops;
        }
    }
}
