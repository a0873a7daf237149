using System.Windows.Controls;

namespace Cyclone.UserInterface.Views
{
    /// <summary>
    /// Interaction logic for CommandHistoryView.xaml
    /// </summary>
    public partial class CommandHistoryView : UserControl
    {
        public CommandHistoryView()
        {
            InitializeComponent();
        }
    }
}
