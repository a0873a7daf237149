using System.Windows.Controls;

namespace Cyclone.UserInterface.Controls
{
    /// <summary>
    /// Interaction logic for PollResultsView.xaml
    /// </summary>
    public partial class PollResultsView : UserControl
    {
        /// <summary>
        /// Builds the poll results view from its markup; it has no code-behind logic.
        /// </summary>
        public PollResultsView()
        {
            InitializeComponent();
        }
    }
}
