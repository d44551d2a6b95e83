/*
 * Shows one rare-table drop as a row with a sprite, the item name, minimum and maximum amounts and
 * a colored rarity badge, plus an inline editor that expands the row. The edit menu copies the
 * drop's fields into text boxes. Confirming parses them back into the same NpcDrop object, redraws
 * the row and saves the rare drops through NpcDropSystem. Deleting removes the row from the owning
 * window and the drop from the shared rare table, then saves.
 */
using DropEditor.com;
using DropEditor.com.impl;
using DropEditorSytelor.com;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace DropEditor.ui
{
    /// <summary>
    /// Interaction logic for InterfaceDropRare.xaml
    /// </summary>
    public partial class InterfaceDropRare : UserControl
    {
        /// <summary>
        /// Badge colors per drop type. setRarity indexes this map and STRINGS directly, so a drop
        /// type absent from either map throws KeyNotFoundException.
        /// </summary>
        private static readonly Dictionary<DropType, SolidColorBrush> BACKGROUNDS = new Dictionary<DropType, SolidColorBrush>() { 
            {DropType.ALWYAYS , new SolidColorBrush((Color)ColorConverter.ConvertFromString("#38909E")) },
            {DropType.COMMON , new SolidColorBrush(Color.FromRgb(24, 139, 29)) },
            {DropType.UNCOMMON , new SolidColorBrush((Color)ColorConverter.ConvertFromString("#9C971A")) },
            {DropType.RARE , new SolidColorBrush((Color)ColorConverter.ConvertFromString("#CD7000")) },
            {DropType.VERY_RARE , new SolidColorBrush((Color)ColorConverter.ConvertFromString("#C10101")) },
            {DropType.SPECIAL , new SolidColorBrush((Color)ColorConverter.ConvertFromString("#7201C1")) },
        };


        private static readonly Dictionary<DropType, string> STRINGS = new Dictionary<DropType, string>() {
            {DropType.ALWYAYS , "Always" },
            {DropType.COMMON , "Common" },
            {DropType.UNCOMMON , "Uncommon" },
            {DropType.RARE , "Rare" },
            {DropType.VERY_RARE , "Very Rare" },
            {DropType.SPECIAL , "Special" },
        };

        private NpcDrop drop;
        private RareDropTableWindow owner;

        /// <summary>
        /// Row height when only the summary shows; editedHeight makes room for the edit grid.
        /// </summary>
        private static int uneditedHeight = 35;
        private static int editedHeight = 72;

        public InterfaceDropRare(NpcDrop drop, RareDropTableWindow owner)
        {
            this.drop = drop;
            this.owner = owner;
            update();
        }

        /// <summary>
        /// Fills the row from the drop's current values. It runs from the constructor and again
        /// after an edit is confirmed. The name stays blank when the item has no definition.
        /// </summary>
        private void update()
        {
            ItemDefinition definition = ItemDefinition.forId(drop.getItem());
            InitializeComponent();
            // A missing sprite file leaves the image empty, and an item without a definition shows
            // no name, so the row is still built.
            try
            {
                Uri uri = new Uri(AppDomain.CurrentDomain.BaseDirectory + "\\sprites\\" + drop.getItem() + ".png");
                BitmapImage image = new BitmapImage(uri);
                imgImage.Source = image;
            }
            catch
            {
            }
            lblName.Text = definition?.name;
            // The n0 format groups digits and drops decimals, so 25000 reads as 25,000 in an
            // English culture.
            lblMin.Text = String.Format("{0:n0}", drop.minimumAmount);
            lblMax.Text = String.Format("{0:n0}", drop.maximumAmount);
            setRarity();
        }

        public void setRarity()
        {
            recRarity.Fill = BACKGROUNDS[drop.getDropType()];
            // Special drops show their numeric chance, so 2.5 gives "2.5%"; other types show the
            // fixed label.
            if (drop.getDropType() == DropType.SPECIAL)
            {
                lblRarity.Text = drop.getChance() + "%";
            }
            else
            {
                lblRarity.Text = STRINGS[drop.getDropType()];
            }
        }

        /// <summary>
        /// DATA and VALUES are inverse maps between drop types and positions in cmbRarity, so the
        /// combo box items must be listed in this order. Position 5 is SPECIAL, which is the value
        /// the handlers below test for.
        /// </summary>
        private static readonly Dictionary<DropType, int> DATA = new Dictionary<DropType, int>() { 
            {DropType.COMMON , 0 },
            {DropType.UNCOMMON , 1 },
            {DropType.RARE , 2 },
            {DropType.VERY_RARE , 3 },
            {DropType.ALWYAYS , 4 },
            {DropType.SPECIAL , 5 },
        };

        private static readonly Dictionary<int, DropType> VALUES = new Dictionary<int, DropType>() {
            {0,DropType.COMMON },
            {1,DropType.UNCOMMON },
            {2,DropType.RARE },
            {3,DropType.VERY_RARE },
            {4,DropType.ALWYAYS },
            {5,DropType.SPECIAL },
        };

        /// <summary>
        /// Opens the editor pre-filled from the drop. The chance box appears only for special
        /// drops, and the combo box is set to the drop's current type.
        /// </summary>
        private void menEdit_Click(object sender, RoutedEventArgs e)
        {
            this.Height = editedHeight;
            grdEdit.Visibility = Visibility.Visible;
            txtItem.Text = "" + drop.item;
            txtMin.Text = "" + drop.minimumAmount;
            txtMax.Text = "" + drop.maximumAmount;
            if (drop.dropType == DropType.SPECIAL)
            {
                lblChanceText.Visibility = Visibility.Visible;
                txtChance.Visibility = Visibility.Visible;
                txtChance.Text = "" + drop.chance;
            }
            else
            {
                lblChanceText.Visibility = Visibility.Hidden;
                txtChance.Visibility = Visibility.Hidden;
            }
            cmbRarity.SelectedIndex = DATA[drop.dropType];
        }

        private void cmbRarity_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectionChanged can fire while InitializeComponent is still creating the controls,
            // before these fields are assigned, so the handler returns until they exist.
            if (lblChanceText == null || txtChance == null) return;
            if (cmbRarity.SelectedIndex == 5)
            { 
                lblChanceText.Visibility = Visibility.Visible;
                txtChance.Visibility = Visibility.Visible;
            }
            else
            {
                lblChanceText.Visibility = Visibility.Hidden;
                txtChance.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Collapses the editor without touching the drop; the text boxes keep their text until
        /// menEdit_Click refills them.
        /// </summary>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            grdEdit.Visibility = Visibility.Hidden;
            this.Height = uneditedHeight;
        }

        private void btnConfirm_Click(object sender, RoutedEventArgs e)
        {
            // Text that doesn't parse is refused with a message before any field of the drop
            // changes.
            if (!Int32.TryParse(txtItem.Text, out _) || !Int32.TryParse(txtMin.Text, out _) || !Int32.TryParse(txtMax.Text, out _)
                || (cmbRarity.SelectedIndex == 5 && !float.TryParse(txtChance.Text, out _)))
            {
                MessageBox.Show("The item and amounts must be whole numbers, and the chance a number");
                return;
            }
            // Both branches set the type, item and amounts. Only a special drop takes the new
            // chance, so other types keep whatever chance the drop already had.
            if(cmbRarity.SelectedIndex == 5)
            {
                float chance = float.Parse(txtChance.Text);
                drop.dropType = VALUES[cmbRarity.SelectedIndex];
                drop.chance = chance;
                drop.item = int.Parse(txtItem.Text);
                drop.minimumAmount = int.Parse(txtMin.Text);
                drop.maximumAmount = int.Parse(txtMax.Text);
            }
            else
            {
                drop.dropType = VALUES[cmbRarity.SelectedIndex];
                drop.item = int.Parse(txtItem.Text);
                drop.minimumAmount = int.Parse(txtMin.Text);
                drop.maximumAmount = int.Parse(txtMax.Text);
            }
            grdEdit.Visibility = Visibility.Hidden;
            this.Height = uneditedHeight;
            // Redraws the row from the edited drop, then persists the rare drops.
            update();
            NpcDropSystem.get().saveRareDrops();
        }

        private void menDelete_Click(object sender, RoutedEventArgs e)
        {
            MessageBoxResult result = MessageBox.Show("Are you sure ou want to delete this drop?", "Delete Drop?", MessageBoxButton.YesNo, MessageBoxImage.Question);
            if (result == MessageBoxResult.Yes)
            {
                // Removes the row and also the drop from the list held in
                // RareDropTableWindow.rareDrop, so the save that follows no longer includes it.
                owner.stkDrops.Children.Remove(this);
                RareDropTableWindow.rareDrop.possibleDrops.Remove(drop);
                NpcDropSystem.get().saveRareDrops();
            }
        }
    }
}
