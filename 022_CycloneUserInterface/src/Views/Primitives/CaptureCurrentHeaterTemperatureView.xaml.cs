/*
 * Code-behind for a WPF UserControl with no logic in this part; the constructor loads the paired
 * XAML through InitializeComponent, the generated partial-class method.
 */
using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Primitives
{
    /// <summary>
    /// Interaction logic for CaptureCurrentHeaterTemperatureView.xaml
    /// </summary>
    public partial class CaptureCurrentHeaterTemperatureView : UserControl
    {
        public CaptureCurrentHeaterTemperatureView()
        {
            this.InitializeComponent();
        }
    }
}
