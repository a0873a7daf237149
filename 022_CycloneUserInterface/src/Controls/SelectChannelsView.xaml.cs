using System.Windows.Controls;

namespace Cyclone.UserInterface.Controls
{
    /// <summary>
    /// Interaction logic for SelectChannelsView.xaml
    /// </summary>
    public partial class SelectChannelsView : UserControl
    {
        /// <summary>
        /// Builds the channel selection view from its markup; it has no code-behind logic.
        /// </summary>
        public SelectChannelsView()
        {
            InitializeComponent();
        }
    }
}
