using System.Windows.Controls;

namespace Cyclone.UserInterface.Controls
{
    /// <summary>
    /// Interaction logic for SelectableListView.xaml
    /// </summary>
    public partial class SelectableListView : UserControl
    {
        /// <summary>
        /// Builds the selectable list view from its markup; it has no code-behind logic.
        /// </summary>
        public SelectableListView()
        {
            InitializeComponent();
        }
    }
}
