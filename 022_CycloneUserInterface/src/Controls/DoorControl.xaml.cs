using System.Windows.Controls;

namespace Cyclone.UserInterface.Controls
{
    /// <summary>
    /// Interaction logic for DoorControl.xaml
    /// </summary>
    public partial class DoorControl : UserControl
    {
        public DoorControl()
        {
            // Builds the layout declared in the XAML; named elements are null until it runs.
            InitializeComponent();
        }
    }
}
