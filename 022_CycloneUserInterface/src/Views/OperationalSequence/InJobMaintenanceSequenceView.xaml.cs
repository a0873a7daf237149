using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.OperationalSequence
{
    /// <summary>
    /// Interaction logic for InJobMaintenanceSequenceView.xaml
    /// </summary>
    public partial class InJobMaintenanceSequenceView : UserControl
    {
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public InJobMaintenanceSequenceView()
        {
            // InitializeComponent builds the control tree from the XAML; without it the view shows
            // nothing and no named elements exist.
            InitializeComponent();
        }
        #endregion
    }
}
