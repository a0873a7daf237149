/*
 * Code-behind for a WPF UserControl; its constructor only calls InitializeComponent, which builds
 * the visual tree declared in the matching XAML.
 */
using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Primitives
{
    /// <summary>
    /// Interaction logic for CalibrateCartridgeView.xaml
    /// </summary>
    public partial class CalibrateCartridgeView : UserControl
    {
        public CalibrateCartridgeView()
        {
            this.InitializeComponent();
        }
    }
}
