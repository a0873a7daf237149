/*
 * Code-behind for a WPF UserControl; constructing it runs InitializeComponent, loading the paired
 * XAML, and this part adds no logic.
 */
using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Primitives
{
    /// <summary>
    /// Interaction logic for GeoCalibrationView.xaml
    /// </summary>
    public partial class GeoCalibrationView : UserControl
    {
        public GeoCalibrationView()
        {
            this.InitializeComponent();
        }
    }
}
