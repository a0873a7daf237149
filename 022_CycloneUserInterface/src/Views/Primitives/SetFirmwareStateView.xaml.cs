/*
 * Code-behind for a WPF user control; the constructor runs InitializeComponent, which builds the
 * control tree from the paired XAML.
 */
using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Primitives
{
    /// <summary>
    /// Interaction logic for SetFirmwareStateView.xaml
    /// </summary>
    public partial class SetFirmwareStateView : UserControl
    {
        public SetFirmwareStateView()
        {
            this.InitializeComponent();
        }
    }
}
