/*
 * Draws one NpcDrop as a row in MainWindow's stkDrops panel: sprite, item name, minimum and
 * maximum amounts, and a coloured badge that shows its rarity, or its chance for SPECIAL drops.
 * The Edit menu grows the row to editedHeight and opens an inline editor filled from the drop.
 * Confirm writes the parsed values straight into that same NpcDrop object, redraws the row through
 * update and saves all drops. Delete removes both the row and the drop from MainWindow.data.drops
 * and saves. The lookup tables need an entry for each drop type shown, or their lookups throw.
 */
using DropEditor.com;
using DropEditor.com.impl;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace DropEditor.ui
{
    /// <summary>
    /// Interaction logic for InterfaceDrop.xaml
    /// </summary>
    public partial class InterfaceDrop : UserControl
    {
        /// <summary>
        /// Badge colour for each drop type, read by setRarity.
        /// </summary>
        private static readonly Dictionary<DropType, SolidColorBrush> BACKGROUNDS = new Dictionary<DropType, SolidColorBrush>()
        {
            { DropType.ALWYAYS, new SolidColorBrush((Color)ColorConverter.ConvertFromString("#38909E"))},
            { DropType.COMMON,  new SolidColorBrush((Color)ColorConverter.ConvertFromString("#188B1D"))},
            { DropType.UNCOMMON, new SolidColorBrush((Color)ColorConverter.ConvertFromString("#9C971A"))},
            { DropType.RARE, new SolidColorBrush((Color)ColorConverter.ConvertFromString("#CD7000"))},
            { DropType.VERY_RARE, new SolidColorBrush((Color)ColorConverter.ConvertFromString("#C10101"))},
            { DropType.SPECIAL, new SolidColorBrush((Color)ColorConverter.ConvertFromString("#7201C1"))}
        };

        /// <summary>
        /// Badge text for each type; SPECIAL drops show their chance instead of this text.
        /// </summary>
        private static readonly Dictionary<DropType, string> STRINGS = new Dictionary<DropType, string>()
        {
            { DropType.ALWYAYS, "Always"},
            { DropType.COMMON,  "Common"},
            { DropType.UNCOMMON, "Uncommon"},
            { DropType.RARE, "Rare"},
            { DropType.VERY_RARE, "Very Rare"},
            { DropType.SPECIAL, "Special"}
        };

        /// <summary>
        /// Row height with the editor closed; editedHeight leaves room for the edit grid.
        /// </summary>
        private static int uneditedHeight = 35;
        private static int editedHeight = 72;

        private NpcDrop drop;
        private MainWindow owner;

        /// <summary>
        /// Drop type to rarity box index, used to preselect the box when editing; VALUES is the
        /// reverse and is used on Confirm.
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

        private static readonly Dictionary<int, DropType> VALUES = new Dictionary<int, DropType>()
        {
            { 0, DropType.COMMON },
            { 1, DropType.UNCOMMON },
            { 2, DropType.RARE },
            { 3, DropType.VERY_RARE },
            { 4, DropType.ALWYAYS },
            { 5, DropType.SPECIAL }
        };

        public InterfaceDrop(NpcDrop drop, MainWindow owner)
        {
            this.drop = drop;
            this.owner = owner;
            // The constructor has no InitializeComponent call of its own; update makes it.
            update();
        }

        private void update()
        {
            Console.WriteLine("UPDATE: " + drop.getItem());
            ItemDefinition def = ItemDefinition.forId(drop.getItem());
            // The generated InitializeComponent loads the XAML only on its first call, so when
            // btnConfirm_Click calls update again only the fields below are refreshed.
            InitializeComponent();
            // A missing sprite file leaves the image empty, and an item without a definition shows
            // no name, so the row is still built.
            try
            {
                Uri imageUri = new Uri(AppDomain.CurrentDomain.BaseDirectory + "\\sprites\\" + drop.getItem() + ".png");
                BitmapImage image = new BitmapImage(imageUri);
                imgImage.Source = image;
            }
            catch
            {
            }
            lblName.Text = def?.name;
            // The n0 format adds group separators and no decimals, so 12500 shows as 12,500 in an
            // English culture.
            lblMin.Text = string.Format("{0:n0}", drop.minimumAmount);
            lblMax.Text = string.Format("{0:n0}", drop.maximumAmount);
            setRarity();
        }

        public void setRarity()
        {
            recRarity.Fill = BACKGROUNDS[drop.getDropType()];
            if(drop.getDropType() == DropType.SPECIAL)
            {
                // A SPECIAL drop shows its chance as a percentage, so 2.5 becomes 2.5%.
                lblRarity.Text = "" + drop.getChance() + "%";
            } else
            {
                lblRarity.Text = STRINGS[drop.getDropType()];
            }
        }

        private void menEdit_Click(object sender, RoutedEventArgs e)
        {
            this.Height = editedHeight;
            grdEdit.Visibility = Visibility.Visible;
            // The editor is refilled from the drop each time it opens, which discards text left
            // over from a cancelled edit.
            txtItem.Text = "" + drop.item;
            txtMin.Text = "" + drop.minimumAmount;
            txtMax.Text = "" + drop.maximumAmount;
            if(drop.dropType == DropType.SPECIAL)
            {
                lblChanceText.Visibility = Visibility.Visible;
                txtChance.Visibility = Visibility.Visible;
                txtChance.Text = "" + drop.chance;
            } else {
                lblChanceText.Visibility = Visibility.Hidden;
                txtChance.Visibility = Visibility.Hidden;
            }
            // Setting the index can raise cmbRarity_SelectionChanged, which sets the chance
            // field's visibility again to match.
            cmbRarity.SelectedIndex = DATA[drop.dropType];
        }

        private void cmbRarity_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Guards against the event firing during InitializeComponent, before the chance
            // controls exist.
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

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Only hides the editor; the drop keeps its values.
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
            if(cmbRarity.SelectedIndex == 5)
            {
                float chance = float.Parse(txtChance.Text);
                // Index 5 maps to SPECIAL through VALUES.
                drop.dropType = VALUES[cmbRarity.SelectedIndex];
                drop.chance = chance;
                drop.item = Int32.Parse(txtItem.Text);
                drop.minimumAmount = Int32.Parse(txtMin.Text);
                drop.maximumAmount = Int32.Parse(txtMax.Text);
            } else
            {
                // This branch doesn't touch drop.chance, so a drop changed away from SPECIAL keeps
                // its old chance value in the object.
                drop.dropType = VALUES[cmbRarity.SelectedIndex];
                drop.item = Int32.Parse(txtItem.Text);
                drop.minimumAmount = Int32.Parse(txtMin.Text);
                drop.maximumAmount = Int32.Parse(txtMax.Text);
            }
            grdEdit.Visibility = Visibility.Hidden;
            this.Height = uneditedHeight;
            // Redraws name, amounts and badge from the changed drop.
            update();
            NpcDropSystem.get().saveDrops();
        }

        private void menDelete_Click(object sender, RoutedEventArgs e)
        {
            MessageBoxResult result = MessageBox.Show("Are you sure ou want to delete this drop?", "Delete Drop?", MessageBoxButton.YesNo, MessageBoxImage.Question);
            if (result == MessageBoxResult.Yes)
            {
                // Removes this row from the owner's panel and the same drop object from the static
                // data list, so the display and the saved data match.
                owner.stkDrops.Children.Remove(this);
                MainWindow.data.drops.Remove(drop);
                NpcDropSystem.get().saveDrops();
            }
        }
    }
}
