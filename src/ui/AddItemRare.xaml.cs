/*
 * Shows a window that builds one NpcDrop from typed fields and appends it to a RareDropTable's
 * possibleDrops list. Typing an item id previews the matching sprite and item name. Picking index
 * 5 in the rarity box, SPECIAL, reveals the chance field. Add checks the fields, adds the drop,
 * asks the RareDropTableWindow to redraw its list and then saves the rare tables through
 * NpcDropSystem. The window is left open for further entries.
 */
using DropEditor.com;
using DropEditor.com.impl;
using DropEditor.com.table;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace DropEditor.ui
{
    /// <summary>
    /// Interaction logic for AddItemRare.xaml
    /// </summary>
    public partial class AddItemRare : Window
    {
        private RareDropTableWindow owner;
        private RareDropTable data;

        /// <summary>
        /// Drop type to rarity box position; the reverse of VALUES.
        /// </summary>
        private static readonly Dictionary<DropType, int> DATA = new Dictionary<DropType, int>()
        {
            { DropType.COMMON, 0 },
            { DropType.UNCOMMON, 1 },
            { DropType.RARE, 2 },
            { DropType.VERY_RARE, 3 },
            { DropType.ALWYAYS, 4 },
            { DropType.SPECIAL, 5 }
        };

        /// <summary>
        /// Converts the rarity box's index to a drop type, so index 3 becomes VERY_RARE. Only 0 to
        /// 5 are keys, so an empty selection can't be looked up.
        /// </summary>
        private static readonly Dictionary<int, DropType> VALUES = new Dictionary<int, DropType>()
        {
            { 0, DropType.COMMON },
            { 1, DropType.UNCOMMON },
            { 2, DropType.RARE },
            { 3, DropType.VERY_RARE },
            { 4, DropType.ALWYAYS },
            { 5, DropType.SPECIAL }
        };

        public AddItemRare(RareDropTableWindow owner, RareDropTable data)
        {
            this.data = data;
            this.owner = owner;
            InitializeComponent();
        }

        private void txtItemId_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Builds the path from the program folder, so id 250 becomes sprites\250.png
                // beside the executable. Any exception, such as from text that isn't a number,
                // stops the update partway and is ignored by the empty catch.
                Uri imageUri = new Uri(AppDomain.CurrentDomain.BaseDirectory + "\\sprites\\" + Int32.Parse(txtItemId.Text) + ".png");
                BitmapImage image = new BitmapImage(imageUri);
                ItemDefinition def = ItemDefinition.forId(Int32.Parse(txtItemId.Text));
                imgImage.Source = image;
                lblItemName.Text = def.name;
            }
            catch
            {

            }
        }

        private void cmbRarity_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Guards against the event firing during InitializeComponent, before the chance label
            // and box exist.
            if (lblChance == null || txtChance == null) return;
            if (cmbRarity.SelectedIndex == 5)
            {
                lblChance.Visibility = Visibility.Visible;
                txtChance.Visibility = Visibility.Visible;
            }
            else {
                lblChance.Visibility = Visibility.Hidden;
                txtChance.Visibility = Visibility.Hidden;
            }
        }

        private void btnAdd_Click(object sender, RoutedEventArgs e)
        {
            // Text that doesn't parse is refused with a message, and nothing is added.
            if (!Int32.TryParse(txtItemId.Text, out _) || !Int32.TryParse(txtMinimum.Text, out _) || !Int32.TryParse(txtMaximum.Text, out _)
                || (cmbRarity.SelectedIndex == 5 && !float.TryParse(txtChance.Text, out _)))
            {
                MessageBox.Show("The item and amounts must be whole numbers, and the chance a number");
                return;
            }
            if (cmbRarity.SelectedIndex == 5)
            {
                // A SPECIAL drop keeps the typed chance.
                NpcDrop drop = new NpcDrop(Int32.Parse(txtItemId.Text), Int32.Parse(txtMinimum.Text), Int32.Parse(txtMaximum.Text), DropType.SPECIAL, float.Parse(txtChance.Text));
                data.possibleDrops.Add(drop);
            }
            else {
                // Drops that aren't SPECIAL are stored with a chance of 0.
                NpcDrop drop = new NpcDrop(Int32.Parse(txtItemId.Text), Int32.Parse(txtMinimum.Text), Int32.Parse(txtMaximum.Text), VALUES[cmbRarity.SelectedIndex], 0f);
                data.possibleDrops.Add(drop);
            }
            Console.WriteLine("SAVINNG DATA FOR: ");
            // The owner window redraws from the table that now holds the new drop.
            owner.updateDropList();
            // Saves the rare drop tables, not the per-NPC drops that AddItem saves.
            NpcDropSystem.get().saveRareDrops();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
