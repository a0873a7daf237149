using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.OperationalSequence
{
    /// <summary>
    /// Interaction logic for OperationalSequenceView.xaml
    /// </summary>
    public partial class OperationSequenceView : UserControl
    {
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public OperationSequenceView()
        {
            // Loads the XAML layout; any bindings or handlers declared there only take effect
            // after this call.
            InitializeComponent();
        }
        #endregion
    }
}
