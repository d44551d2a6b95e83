/*
 * Shows one item definition as a clickable entry with its sprite, id and name. Releasing the mouse
 * on it copies the id to the clipboard. It also copies the id into the item id box of each
 * add-item dialog that MainWindow or RareDropTableWindow currently holds.
 */
using DropEditor.com;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;

namespace DropEditor.ui
{
    /// <summary>
    /// Interaction logic for ItemControl.xaml
    /// </summary>
    public partial class ItemControl : UserControl
    {
        private ItemDefinition item;
        public ItemControl(ItemDefinition item)
        {
            this.item = item;
            InitializeComponent();
            // Both paths set the same labels, so a sprite that fails to load only leaves the image
            // empty.
            try
            {
                Uri uri = new Uri(AppDomain.CurrentDomain.BaseDirectory + "\\sprites\\" + item.id + ".png");
                BitmapImage image = new BitmapImage(uri);
                imgImage.Source = image;
                lblItemName.Text = "" + item.id + "    " + item.name;
                lblDefinition.Text = "";
            }
            catch
            {
                lblItemName.Text = "" + item.id + "    " + item.name;
                lblDefinition.Text = "";
            }
        }

        private void UserControl_MouseUp(object sender, MouseButtonEventArgs e)
        {
            Clipboard.SetText("" + item.id);
            // If both dialogs are open, both are filled.
            if(MainWindow.addItem != null)
            {
                MainWindow.addItem.txtItemId.Text = "" + item.id;
            }

            if(RareDropTableWindow.addItem != null)
            {
                RareDropTableWindow.addItem.txtItemId.Text = "" + item.id;
            }
        }
    }
}
