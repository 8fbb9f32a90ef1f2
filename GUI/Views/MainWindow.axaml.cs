/*
 * Builds the main window by loading its markup-defined layout on construction.
 */
using Avalonia;
using Avalonia.Controls;

namespace GUI.Views
{
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }
    }
}
