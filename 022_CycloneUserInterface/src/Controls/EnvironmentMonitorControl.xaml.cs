/*
 * Code-behind for a user control; the constructor does nothing beyond InitializeComponent, which
 * loads the XAML-defined content.
 */
using System.Windows.Controls;

namespace Cyclone.UserInterface.Controls
{
    /// <summary>
    /// Interaction logic for EnvironmentMonitorControl.xaml
    /// </summary>
    public partial class EnvironmentMonitorControl : UserControl
    {
        public EnvironmentMonitorControl()
        {
            InitializeComponent();
        }
    }
}
