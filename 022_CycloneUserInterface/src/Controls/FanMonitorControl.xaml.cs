using System.Windows.Controls;

namespace Cyclone.UserInterface.Controls
{
    /// <summary>
    /// Interaction logic for FanMonitorControl.xaml
    /// </summary>
    public partial class FanMonitorControl : UserControl
    {
        public FanMonitorControl()
        {
            // Builds the layout declared in the XAML; named elements are null until it runs.
            InitializeComponent();
        }
    }
}
