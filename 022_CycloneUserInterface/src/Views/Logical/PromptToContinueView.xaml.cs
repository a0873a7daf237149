using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Logical
{
    /// <summary>
    /// Interaction logic for PromptToContinueView.xaml
    /// </summary>
    public partial class PromptToContinueView : UserControl
    {
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public PromptToContinueView()
        {
            // Loads the XAML layout for the prompt step settings.
            InitializeComponent();
        }
        #endregion
    }
}
