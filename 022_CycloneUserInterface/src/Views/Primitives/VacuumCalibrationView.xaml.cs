/*
 * Code-behind for a WPF user control; its constructor calls InitializeComponent to build the
 * element tree from the XAML.
 */
using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Primitives
{
    /// <summary>
    /// Interaction logic for VacuumCalibrationView.xaml
    /// </summary>
    public partial class VacuumCalibrationView : UserControl
    {
        public VacuumCalibrationView()
        {
            this.InitializeComponent();
        }
    }
}
