using System.Windows;

namespace DropEditorSytelor.ui
{
    /// <summary>
    /// Shown by MainWindow while the definitions and drop tables load.
    /// </summary>
    public partial class LoadingScreen : Window
    {
        public LoadingScreen()
        {
            InitializeComponent();
        }
    }
}
