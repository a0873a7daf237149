using System.Windows;
using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Logical
{
    /// <summary>
    /// Interaction logic for IsWetWasteEnabledView.xaml
    /// </summary>
    public partial class IsWetWasteEnabledView : UserControl
    {
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public IsWetWasteEnabledView()
        {
            // Loads the XAML; the view relies entirely on bindings.
            InitializeComponent();
        }
        #endregion
    }
}
