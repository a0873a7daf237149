/*
 * Code-behind for a display control built from its XAML, with the markup loaded when the control
 * is constructed.
 */
using System.Windows;
using System.Windows.Controls;

namespace Cyclone.UserInterface.Controls
{
    /// <summary>
    /// Interaction logic for ScaleStatusDisplay.xaml
    /// </summary>
    public partial class ScaleStatusDisplay : UserControl
    {
        public ScaleStatusDisplay()
        {
            // Loads the compiled markup and connects its named elements and handlers, so it must
            // run before any of them are used.
            InitializeComponent();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {

        }
    }
}
