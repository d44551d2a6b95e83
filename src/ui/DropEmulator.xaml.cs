/*
 * Simulates a chosen number of kills of one NPC by calling its NpcDropData.generateDropList once
 * per kill and piling the results into an ItemContainer. It then lists each item and the value
 * summed from PriceDefinition. The container lives as long as the window, so Start adds to earlier
 * runs until Clear empties it.
 */
using DropEditor.com;
using DropEditorSytelor.com;
using System;
using System.Windows;
using System.Windows.Controls;

namespace DropEditor.ui
{
    /// <summary>
    /// Interaction logic for DropEmulator.xaml
    /// </summary>
    public partial class DropEmulator : Window
    {
        private ItemContainer container;
        private NpcDropData data;

        public DropEmulator(NpcDropData data)
        {
            InitializeComponent();
            this.data = data;
            try
            {
                // Names the first NPC in the data's list; an empty list or a failed lookup falls
                // back to unknown.
                txtTarget.Text = "Target: " + NpcDefinitions.forId(data.getNpcList()[0]).name;
            } catch {
                txtTarget.Text = "Target: unknown";
            }
            container = new ItemContainer();
        }

        private void btnStart_Click(object sender, RoutedEventArgs e)
        {
            // A kill count that isn't a whole number is refused with a message.
            if (!Int32.TryParse(txtMinimum.Text, out _))
            {
                MessageBox.Show("The number of kills must be a whole number");
                return;
            }
            // Only the display is cleared here; items from earlier runs stay in the container and
            // are listed again.
            stkItems.Children.Clear();
            // The kill count is reparsed on every iteration.
            for(int i = 0; i < Int32.Parse(txtMinimum.Text); i++)
            {
                container.addList(data.generateDropList());
            }
            long total = 0;

            foreach(Item item in container.items) {
                Console.WriteLine("For item: " + string.Format("{0:n0}", (long) item.amount * PriceDefinition.getPriceFor(item.id)));
                // The amount is widened to long before multiplying, so 2,000,000 of an item priced
                // 5,000 gives 10,000,000,000 instead of overflowing int.
                long amount = (long) item.amount * PriceDefinition.getPriceFor(item.id);
                total += amount;
                stkItems.Children.Add(new ItemLootControl(item));
            }
            txtValue.Text = "Total Value: " + total.ToString("N0");

        }

        private void btnClear_Click(object sender, RoutedEventArgs e)
        {
            stkItems.Children.Clear();
            container.items.Clear();
        }
    }
}
