using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Logical
{
    /// <summary>
    /// Interaction logic for PromptYesNoView.xaml
    /// </summary>
    public partial class PromptYesNoView : UserControl
    {
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public PromptYesNoView()
        {
            // Loads the XAML layout; yes and no handling lives in the bound view model.
            InitializeComponent();
        }
        #endregion
    }
}
