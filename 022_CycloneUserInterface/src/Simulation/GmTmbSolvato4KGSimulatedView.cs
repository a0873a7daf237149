/*
 * Code-behind for a WPF window that does nothing beyond loading its XAML layout via
 * InitializeComponent.
 */
using System.Windows;

namespace Cyclone.UserInterface.Simulation
{
    /// <summary>
    /// Interaction logic for GmTmbSolvato4KGSimulatedView.xaml
    /// </summary>
    public partial class GmTmbSolvato4KGSimulatedView : Window
    {
        #region Constructor
        public GmTmbSolvato4KGSimulatedView()
        {
            InitializeComponent();
        }
        #endregion
    }
}
