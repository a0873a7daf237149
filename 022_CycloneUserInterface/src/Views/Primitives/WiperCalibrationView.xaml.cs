/*
 * Code-behind for a WPF user control; the constructor only calls InitializeComponent, which loads
 * the layout from its XAML.
 */
using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Primitives
{
    /// <summary>
    /// Interaction logic for WiperCalibrationView.xaml
    /// </summary>
    public partial class WiperCalibrationView : UserControl
    {
        public WiperCalibrationView()
        {
            this.InitializeComponent();
        }
    }
}
