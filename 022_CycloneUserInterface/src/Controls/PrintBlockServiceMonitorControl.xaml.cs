/*
 * Code-behind for a user control whose content comes from its XAML; the constructor does nothing
 * beyond loading that markup.
 */
using System.Windows.Controls;

namespace Cyclone.UserInterface.Controls
{
    /// <summary>
    /// Interaction logic for PrintBlockServiceMonitorControl.xaml
    /// </summary>
    public partial class PrintBlockServiceMonitorControl : UserControl
    {
        public PrintBlockServiceMonitorControl()
        {
            InitializeComponent();
        }
    }
}
