/*
 * Code-behind for a WPF window; its constructor does nothing beyond InitializeComponent, which
 * builds the layout declared in XAML.
 */
using System.Windows;

namespace Cyclone.UserInterface.Simulation
{
    /// <summary>
    /// Interaction logic for FwSolvato4kgLoadCellsAndInPlaceView.xaml
    /// </summary>
    public partial class FwSolvato4KGLoadCellsAndInPlaceView : Window
    {
        public FwSolvato4KGLoadCellsAndInPlaceView()
        {
            InitializeComponent();
        }
    }
}
