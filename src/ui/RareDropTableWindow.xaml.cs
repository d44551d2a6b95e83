/*
 * A WPF window for editing the rare drop table. It shows the four tier chances in text boxes,
 * lists the table's drops filtered by tier, and opens an add dialog. The table and the dialog are
 * held in static fields, so every open window of this kind shares them. Saving the chances writes
 * the whole rare drop table file through NpcDropSystem at once.
 */
using DropEditor.com;
using DropEditor.com.impl;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace DropEditor.ui
{
    /// <summary>
    /// Interaction logic for RareDropTableWindow.xaml
    /// </summary>
    public partial class RareDropTableWindow : Window
    {
        public static com.table.RareDropTable rareDrop;
        public static AddItemRare addItem;

        public RareDropTableWindow(com.table.RareDropTable rareDrop)
        {
            // Assigned before InitializeComponent, so a call to updateDropList made while the
            // controls are created already sees this table.
            RareDropTableWindow.rareDrop = rareDrop;
            InitializeComponent();
            // A table loaded without chances gets these defaults, and they stay only in memory
            // until the next save.
            if(rareDrop.dropChances == null)
            {
                rareDrop.dropChances = new Dictionary<DropType, float>()
                {
                    { DropType.COMMON, 100 },
                    { DropType.UNCOMMON, 17 },
                    { DropType.RARE, 5 },
                    { DropType.VERY_RARE, .8f },
                };
            }
            // The indexer throws if a loaded table lacks any of these four keys.
            txtCommonChances.Text = rareDrop.dropChances[DropType.COMMON] + "";
            txtUncommonChances.Text = rareDrop.dropChances[DropType.UNCOMMON] + "";
            txtRareChances.Text = rareDrop.dropChances[DropType.RARE] + "";
            txtVeryRareChances.Text = rareDrop.dropChances[DropType.VERY_RARE] + "";
            // The rows are built once the window's controls exist.
            updateDropList();
        }

        private void btnAdd_Click(object sender, RoutedEventArgs e)
        {
            // Each click makes a new dialog and replaces the static reference to the last one.
            addItem = new AddItemRare(this, rareDrop);
            addItem.Show();
        }

        /// <summary>
        /// Text that is not a number in any box is refused with a message, and nothing changes.
        /// </summary>
        private void btnUpdate_Click(object sender, RoutedEventArgs e)
        {
            // All four boxes are checked before any of them is written, so one bad box can't leave
            // the chances half changed. Numbers outside 0 to 100 pass here and are saved;
            // PercentageRoll throws on them only when the table is rolled.
            if (!float.TryParse(txtCommonChances.Text, out _) || !float.TryParse(txtUncommonChances.Text, out _)
                || !float.TryParse(txtRareChances.Text, out _) || !float.TryParse(txtVeryRareChances.Text, out _))
            {
                MessageBox.Show("The chances must be numbers");
                return;
            }
            rareDrop.dropChances[DropType.COMMON] = float.Parse(txtCommonChances.Text);
            rareDrop.dropChances[DropType.UNCOMMON] = float.Parse(txtUncommonChances.Text);
            rareDrop.dropChances[DropType.RARE] = float.Parse(txtRareChances.Text);
            rareDrop.dropChances[DropType.VERY_RARE] = float.Parse(txtVeryRareChances.Text);
            // Writes the whole rare table, drops included, and shows a message if writing fails.
            NpcDropSystem.get().saveRareDrops();
        }

        public void updateDropList()
        {
            if (stkDrops == null)
                return;
            // A table without drops gets an empty list, and nothing is drawn because there are no
            // rows to show; the panel is not cleared on this path.
            if (rareDrop.possibleDrops == null)
            {
                rareDrop.possibleDrops = new List<NpcDrop>();
                return;
            }
            else
            {
                stkDrops.Children.Clear();
                // Index 0 shows every drop, and 1 to 6 each show one type, in DropType order from
                // ALWYAYS to SPECIAL. With no selection, which is index -1, the panel is just
                // emptied.
                if (cmbFilter.SelectedIndex == 0)
                {
                    foreach (NpcDrop d in rareDrop.possibleDrops)
                    {
                        stkDrops.Children.Add(new InterfaceDropRare(d, this));
                    }
                }

                if (cmbFilter.SelectedIndex == 1)
                {
                    foreach (NpcDrop d in rareDrop.possibleDrops)
                    {

                        if (d.dropType == DropType.ALWYAYS)
                            stkDrops.Children.Add(new InterfaceDropRare(d, this));
                    }
                }

                if (cmbFilter.SelectedIndex == 2)
                {
                    foreach (NpcDrop d in rareDrop.possibleDrops)
                    {

                        if (d.dropType == DropType.COMMON)
                            stkDrops.Children.Add(new InterfaceDropRare(d, this));
                    }
                }

                if (cmbFilter.SelectedIndex == 3)
                {
                    foreach (NpcDrop d in rareDrop.possibleDrops)
                    {

                        if (d.dropType == DropType.UNCOMMON)
                            stkDrops.Children.Add(new InterfaceDropRare(d, this));
                    }
                }

                if (cmbFilter.SelectedIndex == 4)
                {
                    foreach (NpcDrop d in rareDrop.possibleDrops)
                    {

                        if (d.dropType == DropType.RARE)
                            stkDrops.Children.Add(new InterfaceDropRare(d, this));
                    }
                }

                if (cmbFilter.SelectedIndex == 5)
                {
                    foreach (NpcDrop d in rareDrop.possibleDrops)
                    {

                        if (d.dropType == DropType.VERY_RARE)
                            stkDrops.Children.Add(new InterfaceDropRare(d, this));
                    }
                }

                if (cmbFilter.SelectedIndex == 6)
                {
                    foreach (NpcDrop d in rareDrop.possibleDrops)
                    {

                        if (d.dropType == DropType.SPECIAL)
                            stkDrops.Children.Add(new InterfaceDropRare(d, this));
                    }
                }
            }

        }

        /// <summary>
        /// Rebuilds the rows each time the filter changes.
        /// </summary>
        private void cmbFilter_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            updateDropList();
        }
    }
}
