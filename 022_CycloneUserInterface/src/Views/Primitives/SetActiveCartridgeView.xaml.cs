/*
 * Code-behind for a WPF user control; the constructor only calls InitializeComponent, which builds
 * the control from its XAML.
 */
using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Primitives
{
    /// <summary>
    /// Interaction logic for SetActiveCartridgeView.xaml
    /// </summary>
    public partial class SetActiveCartridgeView : UserControl
    {
        public SetActiveCartridgeView()
        {
            this.InitializeComponent();
        }
    }
}
