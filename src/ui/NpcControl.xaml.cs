/*
 * Shows one NPC as a list entry with its id, name and combat level, and shades its background on
 * hover and press. Releasing the mouse on it asks the owning MainWindow to add that NPC to its tab
 * bar.
 */
using DropEditor.com;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace DropEditor.ui
{
    /// <summary>
    /// Interaction logic for NpcControl.xaml
    /// </summary>
    public partial class NpcControl : UserControl
    {
        /// <summary>
        /// DEFAULT restores the resting shade when the pointer leaves. SELECTED is applied on press
        /// and stays until the pointer leaves.
        /// </summary>
        private static readonly SolidColorBrush DEFAULT = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#262831"));
        private static readonly SolidColorBrush HOVER = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#414553"));
        private static readonly SolidColorBrush SELECTED = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#31343F"));

        public NpcDefinitions npc;
        private MainWindow owner;

        public NpcControl(NpcDefinitions npc, MainWindow owner)
        {
            InitializeComponent();
            this.npc = npc;
            lblNpcID.Text = npc.id.ToString();
            lblNpcName.Text = npc.name + " : " + npc.combat.ToString();
            this.owner = owner;
        }

        public void select() { }

        private void ctrlNpcControl_MouseEnter(object sender, MouseEventArgs e)
        {
            ctrlNpcControl.Background = HOVER;
        }

        private void ctrlNpcControl_MouseLeave(object sender, MouseEventArgs e)
        {
            ctrlNpcControl.Background = DEFAULT;
        }

        /// <summary>
        /// The add happens on MouseUp rather than MouseDown, so pressing alone only changes the
        /// shade.
        /// </summary>
        private void ctrlNpcControl_MouseUp(object sender, MouseButtonEventArgs e)
        {
            owner.addNpcToBar(npc);
        }

        private void ctrlNpcControl_MouseDown(object sender, MouseButtonEventArgs e)
        {
            ctrlNpcControl.Background = SELECTED;
        }
    }
}
