/*
 * Code-behind for a WPF user control; construction loads the elements and bindings defined in the
 * matching XAML.
 */
using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Primitives
{
    /// <summary>
    /// Interaction logic for BlockFloodSensorCalibrationView.xaml
    /// </summary>
    public partial class BlockFloodSensorCalibrationView : UserControl
    {
        public BlockFloodSensorCalibrationView()
        {
            this.InitializeComponent();
        }
    }
}
