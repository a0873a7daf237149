/*
 * Code-behind for a user control defined entirely in XAML, with a constructor that only loads that
 * markup.
 */
using System.Windows.Controls;

namespace Cyclone.UserInterface.Controls
{
    /// <summary>
    /// Interaction logic for PressvacMonitorControl.xaml
    /// </summary>
    public partial class PressvacMonitorControl : UserControl
    {
        public PressvacMonitorControl()
        {
            InitializeComponent();
        }
    }
}
