/*
 * Code-behind for a WPF UserControl whose content is declared in XAML; the constructor only loads
 * that markup through InitializeComponent.
 */
using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Primitives
{
    /// <summary>
    /// Interaction logic for LoadCellCalibrationView.xaml
    /// </summary>
    public partial class LoadCellCalibrationView : UserControl
    {
        public LoadCellCalibrationView()
        {
            this.InitializeComponent();
        }
    }
}
