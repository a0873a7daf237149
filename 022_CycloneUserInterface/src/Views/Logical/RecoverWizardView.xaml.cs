using System.Windows;
using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Logical
{
    /// <summary>
    /// Interaction logic for RecoverWizardView.xaml
    /// </summary>
    public partial class RecoverWizardView : UserControl
    {
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public RecoverWizardView()
        {
            // Loads the XAML layout; the view has no code-behind behaviour.
            InitializeComponent();
        }
        #endregion
    }
}
