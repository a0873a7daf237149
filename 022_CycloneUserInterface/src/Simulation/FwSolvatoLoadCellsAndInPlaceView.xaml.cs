/*
 * Code-behind for a WPF window that only loads its XAML-defined layout through
 * InitializeComponent.
 */
using System.Windows;

namespace Cyclone.UserInterface.Simulation
{
    /// <summary>
    /// Interaction logic for FwSolvatoLoadCellsAndInPlaceView.xaml
    /// </summary>
    public partial class FwSolvatoLoadCellsAndInPlaceView : Window
    {
        #region Constructor
        public FwSolvatoLoadCellsAndInPlaceView()
        {
            InitializeComponent();
        }
        #endregion
    }
}
