using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Logical
{
    /// <summary>
    /// Interaction logic for EnterValueView.xaml
    /// </summary>
    public partial class EnterValueView : UserControl
    {
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public EnterValueView()
        {
            // Loads the XAML; entered values flow through its bindings, not through this class.
            InitializeComponent();
        }
        #endregion
    }
}
