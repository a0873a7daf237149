using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.OperationalSequence
{
    /// <summary>
    /// Interaction logic for WizardSequenceView.xaml
    /// </summary>
    public partial class WizardSequenceView : UserControl
    {
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public WizardSequenceView()
        {
            // Must run first so the XAML-defined content and bindings exist before the view is
            // shown.
            InitializeComponent();
        }
        #endregion
    }
}
