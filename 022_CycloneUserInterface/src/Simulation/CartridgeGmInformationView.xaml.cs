/*
 * Code-behind for a WPF user control; its constructor only calls InitializeComponent to build the
 * layout declared in XAML.
 */
using System.Windows.Controls;

namespace Cyclone.UserInterface.Simulation
{
    /// <summary>
    /// Interaction logic for CartridgeGmInformationView.xaml
    /// </summary>
    public partial class CartridgeGmInformationView : UserControl
    {
        public CartridgeGmInformationView()
        {
            InitializeComponent();
        }
    }
}
