/*
 * Searches the loaded item definitions and lists the matches as ItemControl entries; a search runs
 * from the button or when Return is pressed.
 */
using DropEditor.com;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace DropEditor.ui
{
    /// <summary>
    /// Interaction logic for ItemList.xaml
    /// </summary>
    public partial class ItemList : Window
    {
        public ItemList()
        {
            InitializeComponent();
            lblItemsLoaded.Text = "Items Loaded: " + ItemDefinition.definitions.Count;
        }

        private void button_Click(object sender, RoutedEventArgs e)
        {
            search();
        }

        /// <summary>
        /// Text that parses as a number shows the single item with that id. Anything else, or any
        /// exception while building that entry, falls through to a name search.
        /// </summary>
        private void search()
        {
            stkMain.Children.Clear();
            try
            {
                int id = int.Parse(txtSearch.Text);
                ItemDefinition def = ItemDefinition.forId(id);
                stkMain.Children.Add(new ItemControl(def));
            }
            catch
            {
                // Name searches need at least three characters; shorter text leaves the list
                // empty, since it was already cleared.
                if (txtSearch.Text.Length < 3) return;
                foreach(ItemDefinition definition in ItemDefinition.definitions)
                {
                    // Definitions without a usable name, including the literal text "null", are
                    // skipped.
                    if (definition == null || definition.name == "null" || definition.name == null || definition.name == "") continue;
                    // The match is a case-insensitive substring test, so "rune" finds "Rune
                    // sword".
                    if (definition.name.ToLower().Contains(txtSearch.Text.ToLower()))
                    {
                        if(definition != null) stkMain.Children.Add(new ItemControl(definition));
                    }
                }
            }
        }

        private void txtSearch_KeyUp(object sender, KeyEventArgs e)
        {
            if(e.Key == Key.Return)
            {
                search();
            }
        }

        /// <summary>
        /// The window is hidden as it closes, so MainWindow.btnOpenItemList_Click finds it hidden
        /// and opens a new list.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            this.Visibility = Visibility.Hidden;
        }
    }
}
