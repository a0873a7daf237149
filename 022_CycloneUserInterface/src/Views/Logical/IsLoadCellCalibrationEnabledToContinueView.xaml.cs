/*
 * Code-behind for a WPF user control that holds no state or handlers, so its look and behaviour
 * come from its XAML.
 */
using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Logical
{
    /// <summary>
    /// Interaction logic for IsLoadCellCalibrationEnabledToContinueView.xaml
    /// </summary>
    public partial class IsLoadCellCalibrationEnabledToContinueView : UserControl
    {
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public IsLoadCellCalibrationEnabledToContinueView()
        {
            // Any constructor code added later that touches named elements must come after this
            // call.
            InitializeComponent();
        }
        #endregion
    }
}
