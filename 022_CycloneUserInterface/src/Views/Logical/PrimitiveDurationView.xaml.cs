using System.Windows;
using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Logical
{
    /// <summary>
    /// Interaction logic for PrimitiveDurationView.xaml
    /// </summary>
    public partial class PrimitiveDurationView : UserControl
    {
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public PrimitiveDurationView()
        {
            // Builds the XAML content; duration settings are bound, not handled here.
            InitializeComponent();
        }
        #endregion
    }
}
