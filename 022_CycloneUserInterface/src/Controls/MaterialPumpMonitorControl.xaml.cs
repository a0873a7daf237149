/*
 * Code-behind for a user control whose layout and bindings are all in its XAML; the constructor
 * only loads it.
 */
using System.Windows.Controls;

namespace Cyclone.UserInterface.Controls
{
    /// <summary>
    /// Interaction logic for MaterialPumpMonitorControl.xaml
    /// </summary>
    public partial class MaterialPumpMonitorControl : UserControl
    {
        public MaterialPumpMonitorControl()
        {
            InitializeComponent();
        }
    }
}
