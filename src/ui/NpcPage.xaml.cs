/*
 * Represents one open NPC tab in MainWindow's tab strip. Clicking its background or text
 * highlights the tab and has the owner load that NPC's data by id. The remove control takes the
 * tab out of the strip. A single static reference tracks the highlighted tab across all instances,
 * so selecting one clears the previous one.
 */
using DropEditor.com;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace DropEditor.ui
{
    /// <summary>
    /// Interaction logic for NpcPage.xaml
    /// </summary>
    public partial class NpcPage : UserControl
    {
        private static readonly SolidColorBrush UNSELECTED = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#262831"));
        private static readonly SolidColorBrush SELECTED = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#31343F"));

        private NpcDefinitions npc;
        private int pos;
        private MainWindow owner;
        /// <summary>
        /// Shared by every tab; select keeps it pointing at the tab currently highlighted.
        /// </summary>
        private static NpcPage selected;
        public NpcPage(int pos, NpcDefinitions npc, MainWindow owner)
        {
            this.pos = pos;
            this.npc = npc;
            this.owner = owner;
            InitializeComponent();
            lblText.Text = npc.id + " : " + npc.name + " : " + npc.combat;
        }

        public void select() {
            if (selected != null) selected.unselect();
            selected = this;
            recSelected.Visibility = Visibility.Visible;
            recBackground.Fill = SELECTED;
            // A selected tab grows from 48 to 50 pixels along with the highlight rectangle.
            this.Height = 50;
        }

        public void unselect()
        {
            recSelected.Visibility = Visibility.Hidden;
            recBackground.Fill = UNSELECTED;
            this.Height = 48;
        }

        private void txtRemove_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Closing the highlighted tab, or the last remaining one, hides the owner's NPC detail
            // and new-NPC panels. Otherwise they would keep showing data for a tab that is gone.
            if(this == selected)
            {
                owner.grdSelectedNpc.Visibility = Visibility.Hidden;
                owner.grdNewNpc.Visibility = Visibility.Hidden;
            }
            if(owner.stkTabs.Children.Count == 1)
            {
                owner.grdSelectedNpc.Visibility = Visibility.Hidden;
                owner.grdNewNpc.Visibility = Visibility.Hidden;
            }
            owner.stkTabs.Children.Remove(this);
        }

        private void UserControl_MouseUp(object sender, MouseButtonEventArgs e)
        {
        }

        private void recBackground_MouseUp(object sender, MouseButtonEventArgs e)
        {
            select();
            owner.loadNpc(npc.id);
        }

        private void lblText_MouseUp(object sender, MouseButtonEventArgs e)
        {
            select();
            owner.loadNpc(npc.id);
        }
    }
}
