/*
 * Code-behind for a WPF window; its constructor only calls InitializeComponent to build the layout
 * declared in XAML.
 */
using System.Windows;

namespace Cyclone.UserInterface.Simulation
{
    /// <summary>
    /// Interaction logic for FwArbelLoadCellsAndInPlaceView.xaml
    /// </summary>
    public partial class FwArbelLoadCellsAndInPlaceView : Window
    {
        public FwArbelLoadCellsAndInPlaceView()
        {
            InitializeComponent();
        }
    }
}
