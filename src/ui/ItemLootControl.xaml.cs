/*
 * Shows one looted item stack: its sprite, a shortened amount colored by size, and tooltips with
 * the id, name, unit price and full amount.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using DropEditor.com;
using DropEditorSytelor.com;

namespace DropEditor.ui
{
    /// <summary>
    /// Interaction logic for ItemLootControl.xaml
    /// </summary>
    public partial class ItemLootControl : UserControl
    {
        public Item item;
        public ItemLootControl(Item item)
        {
            InitializeComponent();
            this.item = item;
            // A missing sprite file leaves the image empty, and the loot is still shown.
            try
            {
                Uri uri = new Uri(AppDomain.CurrentDomain.BaseDirectory + "\\sprites\\" + item.id + ".png");
                BitmapImage image = new BitmapImage(uri);
                imgImage.Source = image;
            }
            catch
            {
            }
            lblAmount.Text = format(item.amount);
            // The name is blank when the id has no definition; the price gets group separators and
            // a gp suffix.
            imgImage.ToolTip = item.id + " : " + ItemDefinition.forId(item.id)?.name + " : " + PriceDefinition.getPriceFor(item.id).ToString("N0") + "gp";
            lblAmount.ToolTip = String.Format("{0:n}",item.amount);
            lblAmount.Foreground = getBrushFor(item.amount);
        }

        /// <summary>
        /// Amounts up to 99,999 (zero and negatives included) are yellow, 100,000 through 9,999,999
        /// white, and anything larger green. These are the same bands format uses.
        /// </summary>
        public SolidColorBrush getBrushFor(int number)
        {
            if (number > 99999 && number <= 9999999)
            {
                return new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFFF"));
            }
            else if (number > 9999999 && number <= int.MaxValue)
            {
                return new SolidColorBrush((Color)ColorConverter.ConvertFromString("#7EFF78"));
            }
            return new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFF378"));
        }

        /// <summary>
        /// Integer division truncates, so 150,000 shows as 150K, 1,999,999 as 1,999K and 12,345,678
        /// as 12M. Smaller amounts are shown in full with separators.
        /// </summary>
        public String format(int number)
        {
            if (number > 99999 && number <= 9999999)
            {
                return String.Format("{0:n0}", (number / 1000)) + "K";
            } else if(number > 9999999 && number <= int.MaxValue){
                return String.Format("{0:n0}", (number / 1000000)) + "M";
            }
            return String.Format("{0:n0}",number);
        }
    }
}
