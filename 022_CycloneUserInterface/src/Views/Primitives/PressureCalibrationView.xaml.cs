/*
 * WPF control code-behind; construction only builds its XAML-defined visual tree.
 */
using System.Windows.Controls;
namespace Cyclone.UserInterface.Views.Primitives;

public partial class PressureCalibrationView : UserControl
{
    public PressureCalibrationView()
    {
        InitializeComponent();
    }
}
