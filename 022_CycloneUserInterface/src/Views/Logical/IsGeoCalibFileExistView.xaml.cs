using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Logical
{
    /// <summary>
    /// Interaction logic for IsGeoCalibFileExistView.xaml
    /// </summary>
    public partial class IsGeoCalibFileExistView : UserControl
    {
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public IsGeoCalibFileExistView()
        {
            // Loads the XAML layout; this view adds no code-behind logic.
            InitializeComponent();
        }
        #endregion
    }
}
