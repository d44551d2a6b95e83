/*
 * Shows a window that builds one NpcDrop from typed fields and appends it to the drop list of the
 * NpcDropData it was given. Typing an item id previews its sprite and name, and choosing the
 * SPECIAL rarity reveals a chance field. On Add the fields are checked, the drop is added, the
 * owning MainWindow redraws its list and NpcDropSystem saves the drops. The window stays open, so
 * several drops can be added in a row.
 */
using DropEditor.com;
using DropEditor.com.impl;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace DropEditor.ui
{
    /// <summary>
    /// Interaction logic for AddItem.xaml
    /// </summary>
    public partial class AddItem : Window
    {
        private MainWindow owner;
        private NpcDropData data;

        /// <summary>
        /// Maps each drop type to its position in the rarity combo box; VALUES below is the
        /// reverse.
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
        /// Turns the rarity combo's selected index into a drop type. It only has keys 0 to 5, so a
        /// rarity has to be selected before Add.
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

        public AddItem(MainWindow owner, NpcDropData data)
        {
            this.data = data;
            this.owner = owner;
            InitializeComponent();
        }

        private void txtItemId_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // The sprite path is the program folder plus the id, so id 100 loads
                // sprites\100.png. Any exception, such as from text that isn't a number, ends the
                // update early and is ignored, so the preview keeps its last image or name.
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
            // The event can fire while InitializeComponent is still building the window, before
            // these fields are set.
            if (lblChance == null || txtChance == null) return;
            if(cmbRarity.SelectedIndex == 5)
            {
                lblChance.Visibility = Visibility.Visible;
                txtChance.Visibility = Visibility.Visible;
            } else { 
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
            if(cmbRarity.SelectedIndex == 5)
            {
                // Special drops keep the typed percentage.
                NpcDrop drop = new NpcDrop(Int32.Parse(txtItemId.Text), Int32.Parse(txtMinimum.Text), Int32.Parse(txtMaximum.Text), DropType.SPECIAL, float.Parse(txtChance.Text));
                data.getDrops().Add(drop);
            } else {
                // Rarities other than SPECIAL are stored with a chance of 0.
                NpcDrop drop = new NpcDrop(Int32.Parse(txtItemId.Text), Int32.Parse(txtMinimum.Text), Int32.Parse(txtMaximum.Text), VALUES[cmbRarity.SelectedIndex], 0f);
                data.getDrops().Add(drop);
            }
            Console.WriteLine("SAVINNG DATA FOR: ");
            // The owner's list is redrawn from the same data object that now holds the new drop.
            owner.updateDropList();
            NpcDropSystem.get().saveDrops();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
