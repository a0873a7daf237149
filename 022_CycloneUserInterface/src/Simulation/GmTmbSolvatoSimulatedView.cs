/*
 * Code-behind for a WPF window that only loads its XAML layout through InitializeComponent.
 */
using System.Windows;

namespace Cyclone.UserInterface.Simulation
{
    /// <summary>
    /// Interaction logic for GmTmbSolvatoSimulatedView.xaml
    /// </summary>
    public partial class GmTmbSolvatoSimulatedView : Window
    {
        #region Constructor
        public GmTmbSolvatoSimulatedView()
        {
            InitializeComponent();
        }
        #endregion
    }
}
