/*
 * Code-behind for a WPF window whose only work is loading its XAML layout through
 * InitializeComponent.
 */
using System.Windows;

namespace Cyclone.UserInterface.Simulation
{
    /// <summary>
    /// Interaction logic for GmTmbArbelSimulatedView.xaml
    /// </summary>
    public partial class GmTmbArbelSimulatedView : Window
    {
        #region Constructor
        public GmTmbArbelSimulatedView()
        {
            InitializeComponent();
        }
        #endregion
    }
}
